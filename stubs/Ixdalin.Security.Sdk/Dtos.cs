// Stand-in of the panel SDK's data objects (Ixdalin.Security.Sdk.Dtos): members are named as the
// facade's Cpp* struct fields, since AutoMapper maps by name.
using System.Collections.Generic;
using Ixdalin.Core.Enumerations;
using Ixdalin.Security.Sdk.Enumerations;

namespace Ixdalin.Security.Sdk.Dtos
{
    public class SdkProfile
    {
        public string PanelName { get; set; }
        public ProductIds ProductId { get; set; }
        public string PanelIpAddress { get; set; }
        public int PanelPort { get; set; }
        public string CloudPanelId { get; set; }
        public string ConnectionPasscode { get; set; }
        public Mode2ConnectionUsers Mode2ConnectionUser { get; set; }
    }

    /// <summary>
    /// A monitor the client asks for; -1 in either rate means never.
    /// </summary>
    public class RequestedEvent
    {
        public PanelEvents PanelEvent { get; set; }
        public int IntervalInSeconds { get; set; }
        public int MetadataRetrievalSeconds { get; set; }

        public override string ToString()
        {
            return $"{PanelEvent} interval {IntervalInSeconds}s, metadata {MetadataRetrievalSeconds}s";
        }
    }

    public class Alarm
    {
        public AlarmTypes AlarmType { get; set; }
        public AlarmEventDetailTypes ItemType { get; set; }
        public int ItemNumber { get; set; }
    }

    public class AreaAuthorityLevel
    {
        public int AreaNumber { get; set; }
        public int AuthorityLevel { get; set; }
    }

    /// <summary>
    /// One authority level and the permissions it grants.
    /// </summary>
    public class AuthorityLevel
    {
        public int LevelNumber { get; set; }
        public string Name { get; set; }
        public bool PasscodeArmAllAreas { get; set; }
        public bool ForceArm { get; set; }
        public bool PasscodeDisarmAllAreas { get; set; }
        public bool GoToArea { get; set; }
        public bool DisarmArea { get; set; }
        public bool KeyfobDisarmPerimeterPartial { get; set; }
        public bool AllOnInstant { get; set; }
        public bool AllOnDelay { get; set; }
        public bool PartOnInstant { get; set; }
        public bool PartOnDelay { get; set; }
        public bool WatchMode { get; set; }
        public bool FirmwareUpdate { get; set; }
        public bool ViewPointStatus { get; set; }
        public bool ViewEventMemory { get; set; }
        public bool ViewAreaStatus { get; set; }
        public bool KeyfobArm { get; set; }
        public bool BypassAPoint { get; set; }
        public bool UnbypassAPoint { get; set; }
        public bool SilenceBell { get; set; }
        public bool ResetSensors { get; set; }
        public bool ChangeOutputs { get; set; }
        public bool SilenceFunctions { get; set; }
        public bool IntrusionWalkTest { get; set; }
        public bool BellTest { get; set; }
        public bool SendReport { get; set; }
        public bool ChangeKeypadDisplay { get; set; }
        public bool ChangeDateandTime { get; set; }
        public bool ChangePasscodes { get; set; }
        public bool AddUser { get; set; }
        public bool DeleteUser { get; set; }
        public bool ChangeSkeds { get; set; }
        public bool ExtendClose { get; set; }
        public bool ManualFire { get; set; }
        public bool ManualPanic { get; set; }
        public bool RemoteProgram { get; set; }
        public bool DisplayRevisions { get; set; }
        public bool KeypadProgramming { get; set; }
        public bool ViewEventLog { get; set; }
        public bool FireWalkTest { get; set; }
        public bool InvisibleWalkTest { get; set; }
        public bool ServiceWalkTest { get; set; }
        public bool SendAreaOpeningClosings { get; set; }
        public bool SendPerimeterOpenClose { get; set; }
        public bool SendRestrictedOpen { get; set; }
        public bool SendRestrictedClose { get; set; }
        public bool SendDuress { get; set; }
        public bool CustomFunction1 { get; set; }
        public bool CustomFunction2 { get; set; }
        public bool CustomFunction3 { get; set; }
        public bool CustomFunction4 { get; set; }
        public bool CustomFunction5 { get; set; }
        public bool CustomFunction6 { get; set; }
        public bool CustomFunction7 { get; set; }
        public bool CustomFunction8 { get; set; }
        public bool CustomFunction9 { get; set; }
        public bool CustomFunction10 { get; set; }
        public bool CustomFunction11 { get; set; }
        public bool CustomFunction12 { get; set; }
        public bool CustomFunction13 { get; set; }
        public bool CustomFunction14 { get; set; }
        public bool CustomFunction15 { get; set; }
        public bool CustomFunction16 { get; set; }
        public bool CycleDoor { get; set; }
        public bool UnlockDoor { get; set; }
        public bool SecureDoor { get; set; }
        public bool GrantAccessWhileAllOn { get; set; }
        public bool GrantAccessWhilePartOn { get; set; }
        public bool GrantAccessWhileDisarmed { get; set; }
        public bool DisarmAreaWithtoken { get; set; }
        public bool DisarmOnlyTheinterior { get; set; }
        public bool RunCustomFunctionArmed { get; set; }
        public bool RunCustomFunctionDisarmed { get; set; }
        public bool DoorControll { get; set; }
        public bool ServiceMenu { get; set; }
        public bool Stay1Arm { get; set; }
        public bool Stay2Arm { get; set; }
        public bool AwayArm { get; set; }
        public bool Isolate { get; set; }
        public bool Unisolate { get; set; }
    }

    public class Features
    {
        public int NumberOfAreas { get; set; }
        public int NumberOfCameras { get; set; }
        public int NumberOfControlCenters { get; set; }
        public int NumberOfDoors { get; set; }
        public int NumberOfOnboardOutputs { get; set; }
        public int NumberOfOffboardOutputs { get; set; }
        public int NumberOfOutputs { get; set; }
        public int OnboardOutputStartNumber { get; set; }
        public int NumberOfPoints { get; set; }
        public bool SupportsCameras { get; set; }
        public bool SupportsDoors { get; set; }
        public bool ReportsAlarms { get; set; }
        public bool SupportsStayArming { get; set; }
        public bool SupportsAreaTextCrcs { get; set; }
        public bool SupportsCameraTextCrcs { get; set; }
        public bool SupportsDoorTextCrcs { get; set; }
        public bool SupportsOutputTextCrcs { get; set; }
        public bool SupportsPointTextCrcs { get; set; }
        public bool SupportsBatchCommands { get; set; }
        public bool SupportsUserBasedLogin { get; set; }
        public bool SupportsPies { get; set; }
    }

    public class PanelFirmwareVersion
    {
        public string VersionNumber { get; set; }
        public string Revision { get; set; }
    }

    public class PanelUserSummary
    {
        public int UserNumber { get; set; }
        public string Name { get; set; }
    }

    /// <summary>
    /// A panel user's record, as the panel stores it and as the user commands and user info event
    /// carry it.
    /// </summary>
    public class PanelUser
    {
        public int UserNumber { get; set; }
        public string Name { get; set; }
        public string PinCode { get; set; }
        public int UserGroup { get; set; }
        public int Languages { get; set; }
        public bool RfidSupervised { get; set; }
        public uint Rfid { get; set; }
        public int IdCardType { get; set; }
        public bool UserBasedRemoteAccess { get; set; }
        public uint SiteCode { get; set; }
        public uint CardData { get; set; }
        public List<AreaAuthorityLevel> AreaAuthorityLevels { get; set; } = new List<AreaAuthorityLevel>();

        public T CopyTo<T>(T target) where T : PanelUser
        {
            target.UserNumber = UserNumber;
            target.Name = Name;
            target.PinCode = PinCode;
            target.UserGroup = UserGroup;
            target.Languages = Languages;
            target.RfidSupervised = RfidSupervised;
            target.Rfid = Rfid;
            target.IdCardType = IdCardType;
            target.UserBasedRemoteAccess = UserBasedRemoteAccess;
            target.SiteCode = SiteCode;
            target.CardData = CardData;
            target.AreaAuthorityLevels = new List<AreaAuthorityLevel>(AreaAuthorityLevels);
            return target;
        }
    }
}
