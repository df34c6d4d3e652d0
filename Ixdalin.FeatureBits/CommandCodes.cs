/*
 * Gives each command a fixed integer code, grouped under section header comments. Every member has
 * an explicit value, so reordering lines does not change any number. The values skip 13–15,
 * 134–159 and 171–191, and 0 has no name. IPanelCharacteristicsService takes a CommandCodes value
 * to look up the formats supported for that command.
 */
namespace Ixdalin.FeatureBits
{
    /// <summary>
    /// The underlying type is int and the lowest named value is 1, so an unassigned CommandCodes
    /// field holds 0, which matches no command. Enum.IsDefined returns false for 0 and for the gap
    /// values, and ToString on such a value gives just the digits.
    /// </summary>
    public enum CommandCodes
    {
        // Connection
        UnauthenticatedCommands = 1,
        SetupEncryption = 2,
        PublicKey = 3,
        CheckEncryption = 4,
        TerminateSession = 5,
        PasscodeAndUserTypeCheck = 6,
        /// <summary>
        /// Value 7 is the last code under Connection; System resumes at 8 on the next line.
        /// </summary>
        RequestPermissionForPanelAction = 7,

        // System
        RequestAlarmMemorySummary = 8,
        RequestAllowedAreasForAreaAction = 9,
        RequestAllowedDoorsForDoorAction = 10,
        RequestPermissionForOutputAction = 11,
        RequestAllowedPointsForPointAction = 12,

        /// <summary>
        /// The jump from 12 to 16 leaves 13, 14 and 15 unnamed; a cast such as (CommandCodes)14
        /// still compiles and prints as "14".
        /// </summary>
        RequestProtocolVersion = 16,

        /// <summary>
        /// Set and Request date-time codes sit on adjacent numbers (17, 18); the UTC pair further
        /// down at 87 and 88 is a separate pair of codes, not a variant of these.
        /// </summary>
        SetPanelDateTime = 17,
        RequestPanelDateTime = 18,

        //AlarmsAndEvents
        ActivateWalkTest = 19,
        /// <summary>
        /// Walk test control starts at 19 on the previous line and its status request is the next
        /// code, 20.
        /// </summary>
        RequestWalkTestStatus = 20,
        RequestRawHistoryEvents = 21,
        RequestHistoryTextEvents = 22,

        //Area
        SetWatchMode = 23,
        ResetSensors = 24,
        SilenceBells = 25,
        ActivateBellTest = 26,
        SendReport = 27,
        DisplayTextAtKeypad = 28,
        SetSkedTime = 29,
        SetLateToCloseWindow = 30,
        RequestPanelCapacities = 31,
        RequestPanelSystemStatus = 32,
        RequestAlarmMemoryPriorities = 33,
        RequestAlarmAreasByPriority = 34,
        RequestAlarmMemoryDetail = 35,
        RequestConfiguredAreas = 36,
        RequestAreaAuthorities = 37,
        RequestAreaStatus = 38,
        ArmPanelAreas = 39,
        RequestAreasNotReadyToArm = 40,
        RequestAreaText = 41,
        SetAreaText = 42,

        //Door
        RequestConfiguredDoors = 43,
        RequestDoorStatus = 44,
        SetDoorState = 45,
        RequestDoorText = 46,
        SetDoorText = 47,

        //Output
        RequestConfiguredOutputs = 48,
        RequestOutputStatus = 49,
        SetOutputState = 50,
        RequestOutputText = 51,
        SetOutputText = 52,

        //Point
        RequestConfiguredPoints = 53,
        RequestPointsInArea = 54,
        RequestFaultedPoints = 55,
        RequestPointsStatus = 56,
        RequestBypassedPoints = 57,
        BypassPoints = 58,
        UnbypassPoints = 59,
        RequestPointText = 60,
        SetPointText = 61,

        //RemoteUser
        LoginRemoteUser = 62,
        ChangeRemoteAccessUserPasscode = 63,
        RequestUser = 64,
        AddUser = 65,
        DeleteUser = 66,
        /// <summary>
        /// The Programming header below holds a single code, 68, before Functional Testing starts
        /// at 69.
        /// </summary>
        EditUser = 67,
        //Programming
        RequestAuthorityLevelMap = 68,

        //Functional Testing
        RequestBusModuleDiagnostics = 69,
        RequestKeyfobLowBatteryDiagnostics = 70,
        RequestPointExtendedStatesDiagnostics = 71,
        RequestWirelessSignalStrengthDiagnostics = 72,
        ResetDiagnosticCounts = 73,
        RequestProductSerialIDandVersionInfo = 74,
        RequestNetworkInterfaceIdentifierInfo = 75,
        RequestSDI2NetworkModuleState = 76,
        RequestSdiFaultSummary = 77,
        RequestCellularDiagnostics = 78,
        RequestCellularHistoricalSignalStrength = 79,
        RequestEngineeringLoggingControlStates = 80,
        SetEngineeringLoggingControlState = 81,
        RequestCameraDiagnostics = 82,
        RequestExtendedCellularDiagnostics = 83,

        // Camera
        RequestCameraName = 84,
        RequestCameraLiveViewerData = 85,

        /// <summary>
        /// From 86 onward no section headers follow until Config In Place, so headers say nothing
        /// about the category of codes 86–133.
        /// </summary>
        RequestConfiguredCameras = 86,

        RequestPanelUtcDateTime = 87,
        SetPanelUTCDateTime = 88,

        /// <summary>
        /// Extended variants such as this one (89 beside 56) are separate codes, not a flag added
        /// to the base code; the same holds for 99 beside 21, 100 beside 69 and 101 beside 57.
        /// </summary>
        RequestPointsStatusExtended = 89,

        RequestUserInfo = 90,
        SetUserInfo = 91,

        RequestSkedInfo = 92,
        SetSkedInfo = 93,

        RequestOverallConfigChecksum = 94,

        SetSubscriptions = 95,

        RequestUserInformation = 96,
        SetUserInformation = 97,

        UserBasedLogin = 98,

        RequestRawHistoryEventsExtended = 99,

        RequestBusModuleDiagnosticsExtended = 100,

        RequestBypassedPointsExtended = 101,

        ServiceBypassPoints = 102,

        UpdateRestrictedUserAccess = 103,

        AuthorizeFirmwareUpdate = 104,

        PerformCustomFunction = 105,

        RequestCloudId = 106,

        RequestCardType = 107,

        SetCustomFunctionText = 108,

        RequestCustomFunctionText = 109,

        RequestAllowedFunctionsForAction = 110,

        RequestPanelTextCrcs = 111,

        FirmwareWriteItem = 112,

        RequestFirmwareCrc = 113,

        RequestItemSliceCrc = 114,

        RequestSubitemSliceCrc = 115,

        RequestPifDetail = 116,

        WriteItemSlice = 117,

        ReadItemSlice = 118,

        RequestConfigElementCrc = 119,

        RequestConfigElement = 120,

        WriteConfigElement = 121,

        StartFirmwareUpdate = 122,

        RequestFirmwareUpdateStatus = 123,

        RequestModuleFirmwareStatus = 124,

        RequestSupportedCommandList = 125,

        SilenceClearBells = 126,

        SetCameraText = 127,

        GetWirelessInfo = 128,

        SetWirelessInfo = 129,

        GetThermostatStatus = 130,

        SetThermostatStatus = 131,
        /// <summary>
        /// 132 and 133 below are the last codes before the jump to 160.
        /// </summary>
        SetPanicAlarm = 132,

        RequestEnabledAreas = 133,

        // Config In Place

        ReadConfigImage = 160,
        /// <summary>
        /// The Config In Place block starts at 160 on the previous line, after the unnamed range
        /// 134–159.
        /// </summary>
        WriteConfigImage = 161,
        RequestConfigFeatures = 162,
        CommitConfigImage = 163,
        RequestConfigChecksums = 164,
        RequestPanelSpecificData = 165,
        RequestConfigVersion = 166,
        RequestConfigBlockingFactors = 167,
        ReadBigData = 168,
        WriteBigData = 169,
        /// <summary>
        /// 170 is the last value before the unnamed range 171–191; the next block starts at 192.
        /// </summary>
        SendDomesticReport = 170,

        // Encryption
        AesCbcSetup = 192,
        /// <summary>
        /// The Encryption header covers AesCbc codes 192–196, but the same numeric run continues
        /// without a new header through 204 for unrelated names.
        /// </summary>
        AesCbcEncrypt = 193,
        AesCbcDecrypt = 194,
        AesCbcDone = 195,
        AesCbcMonteCarlo = 196,
        TestSubscription = 197,
        RequestSubscriptions = 198,
        RequestPanelDiagnostics = 199,
        RequestConfiguredUsers = 200,
        RequestConfiguredUserNames = 201,

        SetupEngineeringLogRetrieve = 202,
        GetEngineeringLogChunk = 203,

        /// <summary>
        /// 204 is the highest code; the trailing comma before the closing brace is allowed in C#
        /// enums.
        /// </summary>
        RequestPanelLanguage = 204,
    }
}
