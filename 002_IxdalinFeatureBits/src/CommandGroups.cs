namespace Ixdalin.FeatureBits
{
    /// <summary>
    /// Members have implicit values starting at 0, so inserting one shifts every member after it.
    /// </summary>
    public enum CommandGroups
    {
        Connection,
        System,
        AlarmsAndEvents,
        Area,
        Door,
        Output,
        Thermostat,
        Point,
        RemoteUser,
        Programming,
        Test,
        Diagnostic,
        FirmwareUpdate,
        Users
    }
}
