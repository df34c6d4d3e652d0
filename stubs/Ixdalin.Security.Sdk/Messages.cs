// Stand-in of the panel SDK's messages (Ixdalin.Security.Sdk.Messages): the events the SDK publishes on
// its message bus and the panel user commands. Members are named as the facade's Cpp* struct fields.
using System;
using System.Collections.Generic;
using Ixdalin.Core;
using Ixdalin.Security.Sdk.Dtos;
using Ixdalin.Security.Sdk.Enumerations;

namespace Ixdalin.Security.Sdk.Messages
{
    internal interface ISessionMessage
    {
        int SessionId { get; }
    }

    public abstract class SessionMessage : ISessionMessage
    {
        public int SessionId { get; set; }
    }

    public class SessionConnectedEvent : SessionMessage
    {
        public DateTime PanelTimeAtLogin { get; set; }
        public Features Features { get; set; }
        public PanelFirmwareVersion PanelFirmwareVersion { get; set; }
        public IxdalinVersion AutomationProtocolVersion { get; set; }
    }

    public class SessionConnectFailedEvent : SessionMessage
    {
        public ActionResults ActionResult { get; set; }
        public string Message { get; set; }
        public string ExceptionMessage { get; set; }
    }

    public class SessionClosedEvent : SessionMessage
    {
        public SessionClosedReasons SessionClosedReason { get; set; }
    }

    public class ConnectionProgressEvent : SessionMessage
    {
        /// <summary>
        /// The connection mode; the facade always logs in with mode 2.
        /// </summary>
        public int ConnectionPhase { get; set; }
        public ConnectionProgress Progress { get; set; }
        public ActionResults ActionResult { get; set; }
    }

    public class FeaturesEvent : SessionMessage
    {
        public Features Features { get; set; }
    }

    public class OperationFailedEvent : SessionMessage
    {
        public string Operation { get; set; }
        public ActionResults ActionResult { get; set; }
        public string Message { get; set; }
        public string ErrorMessage { get; set; }
    }

    public class AreaAddedEvent : SessionMessage
    {
        public int AreaNumber { get; set; }
        public AreaArmStates NewAreaArmState { get; set; }
        public bool NewReadyToArm { get; set; }
        public IEnumerable<Alarm> NewAlarmList { get; set; }
    }

    public class AreaRemovedEvent : SessionMessage
    {
        public int AreaNumber { get; set; }
    }

    public class AreaArmStateEvent : SessionMessage
    {
        public int AreaNumber { get; set; }
        public AreaArmStates PreviousAreaArmState { get; set; }
        public AreaArmStates NewAreaArmState { get; set; }
        public bool PreviousReadyToArm { get; set; }
        public bool NewReadyToArm { get; set; }
    }

    public class AreaAlarmStateEvent : SessionMessage
    {
        public int AreaNumber { get; set; }
        public IEnumerable<Alarm> NewAlarmList { get; set; }
    }

    public class PointAddedEvent : SessionMessage
    {
        public int PointNumber { get; set; }
        public PointFaultStates PointFaultState { get; set; }
        public PointStatuses PointStatus { get; set; }
    }

    public class PointRemovedEvent : SessionMessage
    {
        public int PointNumber { get; set; }
    }

    public class PointStateChangedEvent : SessionMessage
    {
        public int PointNumber { get; set; }
        public PointFaultStates PreviousPointFaultState { get; set; }
        public PointStatuses PreviousPointStatus { get; set; }
        public PointFaultStates NewPointFaultState { get; set; }
        public PointStatuses NewPointStatus { get; set; }
    }

    public class PointAreaChangedEvent : SessionMessage
    {
        public int PointNumber { get; set; }
        public int PreviousAreaNumber { get; set; }
        public int NewAreaNumber { get; set; }
    }

    public class DoorAddedEvent : SessionMessage
    {
        public int DoorNumber { get; set; }
        public DoorModes DoorMode { get; set; }
    }

    public class DoorRemovedEvent : SessionMessage
    {
        public int DoorNumber { get; set; }
    }

    public class DoorStateChangedEvent : SessionMessage
    {
        public int DoorNumber { get; set; }
        public DoorModes PreviousDoorMode { get; set; }
        public DoorModes NewDoorMode { get; set; }
    }

    public class OutputAddedEvent : SessionMessage
    {
        public int OutputNumber { get; set; }
        public bool IsOn { get; set; }
    }

    public class OutputRemovedEvent : SessionMessage
    {
        public int OutputNumber { get; set; }
    }

    public class OutputStateChangedEvent : SessionMessage
    {
        public int OutputNumber { get; set; }
        public bool IsOn { get; set; }
    }

    public class CameraAddedEvent : SessionMessage
    {
        public int CameraNumber { get; set; }
    }

    public class CameraRemovedEvent : SessionMessage
    {
        public int Number { get; set; }
    }

    public class CameraAddressChangedEvent : SessionMessage
    {
        public int CameraNumber { get; set; }
        public string CameraAddress { get; set; }
    }

    public class EntityTextChangedEvent : SessionMessage
    {
        public int EntityNumber { get; set; }
        public EntityTextTypes EntityTextTypes { get; set; }
        public string EntityText { get; set; }
    }

    public class BatteryStateChangedEvent : SessionMessage
    {
        public BatteryStates PreviousBatteryState { get; set; }
        public BatteryStates NewBatteryState { get; set; }
    }

    public class PowerStateChangedEvent : SessionMessage
    {
        public PowerStates PreviousPowerState { get; set; }
        public PowerStates NewPowerState { get; set; }
    }

    public class EventLogStateChangedEvent : SessionMessage
    {
        public EventLogStates PreviousEventLogState { get; set; }
        public EventLogStates NewEventLogState { get; set; }
    }

    public class EventLogMessageEvent : SessionMessage
    {
        public DateTime TimeStamp { get; set; }
        public int EventLogNumber { get; set; }
        public int EventId { get; set; }
        public string ContactId { get; set; }
        public string LogMessage { get; set; }
        public int AreaNumber { get; set; }
        public int Param1 { get; set; }
        public int Param2 { get; set; }
        public int Param3 { get; set; }
    }

    public class AuthorityLevelAddedEvent : SessionMessage
    {
        public AuthorityLevel AuthorityLevel { get; set; }
    }

    public class AuthorityLevelChangedEvent : SessionMessage
    {
        public AuthorityLevel AuthorityLevel { get; set; }
    }

    public class PanelUserInfoEvent : PanelUser
    {
        public int SessionId { get; set; }
    }

    public class PanelUserUpdatedEvent : SessionMessage
    {
        public PanelUserSummary PanelUserSummary { get; set; }
    }

    public class PanelUserDeletedEvent : SessionMessage
    {
        public int UserNumber { get; set; }
    }

    public class AddPanelUserCommand : PanelUser, ISessionMessage
    {
        public int SessionId { get; set; }
    }

    public class UpdatePanelUserCommand : PanelUser, ISessionMessage
    {
        public int SessionId { get; set; }
    }

    public class DeletePanelUserCommand : SessionMessage
    {
        public DeletePanelUserCommand(int sessionId, int userNumber)
        {
            SessionId = sessionId;
            UserNumber = userNumber;
        }

        public int UserNumber { get; set; }
    }
}
