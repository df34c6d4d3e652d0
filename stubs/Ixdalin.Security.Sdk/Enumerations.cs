// Stand-in of the panel SDK's enumerations (Ixdalin.Security.Sdk.Enumerations). Members and numbers are
// the stand-in's own; the native side passes and receives them as ints.
using System;

namespace Ixdalin.Security.Sdk.Enumerations
{
    public enum PanelEvents
    {
        BypassSensors = 0,
        DoorChanges = 1,
        OutputChanges = 2,
        CameraChanges = 3,
        PanelStatus = 4,
        UserChanges = 5,
        AuthorityLevelChanges = 6,
        LiveHistory = 7
    }

    public enum TransportTypes
    {
        Tcp = 1,
        Tls = 2
    }

    public enum ActionResults
    {
        Success = 0,
        NoPanelAtAddress = 1,
        TransportNotSupported = 2,
        AuthenticationFailed = 3,
        Exception = 4,
        SessionNotConnected = 5,
        CommandNotSupported = 6,
        UnknownItem = 7,
        AreaNotReadyToArm = 8,
        UserExists = 9
    }

    /// <summary>
    /// Steps of a connect, reported together as a bitmask in ConnectionProgressEvent.Progress.
    /// </summary>
    [Flags]
    public enum ConnectionProgress
    {
        TransportOpened = 1,
        Authenticated = 2,
        CapabilitiesRead = 4
    }

    public enum SessionClosedReasons
    {
        ClientRequested = 0
    }

    /// <summary>
    /// An area command sets the arm state of the same number.
    /// </summary>
    public enum AreaCommands
    {
        Disarm = 0,
        AllOnDelay = 1,
        AllOnInstant = 2,
        PartOnDelay = 3,
        PartOnInstant = 4
    }

    public enum AreaArmStates
    {
        Disarmed = 0,
        AllOnDelay = 1,
        AllOnInstant = 2,
        PartOnDelay = 3,
        PartOnInstant = 4
    }

    public enum AlarmTypes
    {
        Burglary = 1,
        Fire = 2,
        Gas = 3,
        Panic = 4,
        Trouble = 5
    }

    public enum AlarmEventDetailTypes
    {
        Point = 1,
        User = 2,
        Panel = 3
    }

    public enum PointFaultStates
    {
        Normal = 0,
        Faulted = 1
    }

    public enum PointStatuses
    {
        Active = 0,
        Bypassed = 1
    }

    public enum DoorCommands
    {
        Lock = 0,
        Unlock = 1,
        Cycle = 2,
        Secure = 3
    }

    /// <summary>
    /// A door command sets the mode of the same number.
    /// </summary>
    public enum DoorModes
    {
        Locked = 0,
        Unlocked = 1,
        Cycling = 2,
        Secured = 3
    }

    public enum OutputCommands
    {
        Off = 0,
        On = 1
    }

    public enum DiagnosticReports
    {
        TestReport = 1,
        StatusReport = 2
    }

    public enum BatteryStates
    {
        Normal = 0,
        Low = 1,
        Missing = 2
    }

    public enum PowerStates
    {
        AcOn = 0,
        AcOff = 1
    }

    public enum EventLogStates
    {
        Normal = 0,
        NearlyFull = 1,
        Overflow = 2
    }

    public enum EntityTextTypes
    {
        Door = 1,
        Output = 2,
        User = 3
    }
}
