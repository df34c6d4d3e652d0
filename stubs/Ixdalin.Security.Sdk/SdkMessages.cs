// Stand-in of the panel SDK's commands and remaining events (Ixdalin.Security.SDK.Messages): the
// commands the facade publishes on the message bus, and the error, panel time and users added events.
using System;
using System.Collections.Generic;
using Ixdalin.Security.Sdk.Dtos;
using Ixdalin.Security.Sdk.Enumerations;
using Ixdalin.Security.Sdk.Messages;

namespace Ixdalin.Security.SDK.Messages
{
    public class SdkErrorEvent : SessionMessage
    {
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }

    public class PanelTimeEvent : SessionMessage
    {
        public DateTime PanelTime { get; set; }
    }

    public class PanelUsersAddedEvent : SessionMessage
    {
        public IList<PanelUserSummary> UserSummaries { get; set; }
    }

    public abstract class SessionCommand : SessionMessage
    {
        protected SessionCommand(int sessionId)
        {
            SessionId = sessionId;
        }
    }

    public abstract class AreasCommand : SessionCommand
    {
        protected AreasCommand(int sessionId, List<int> areaNumbers) : base(sessionId)
        {
            AreaNumbers = areaNumbers;
        }

        public List<int> AreaNumbers { get; }
    }

    public class ArmAreasCommand : AreasCommand
    {
        public ArmAreasCommand(int sessionId, List<int> areaNumbers, AreaCommands areaCommand, bool tryForceIfFails)
            : base(sessionId, areaNumbers)
        {
            AreaCommand = areaCommand;
            TryForceIfFails = tryForceIfFails;
        }

        public AreaCommands AreaCommand { get; }
        public bool TryForceIfFails { get; }
    }

    public class SilenceBellsCommand : AreasCommand
    {
        public SilenceBellsCommand(int sessionId, List<int> areaNumbers) : base(sessionId, areaNumbers) { }
    }

    public class ActivateBellsCommand : AreasCommand
    {
        public ActivateBellsCommand(int sessionId, List<int> areaNumbers) : base(sessionId, areaNumbers) { }
    }

    public class ResetSensorsCommand : AreasCommand
    {
        public ResetSensorsCommand(int sessionId, List<int> areaNumbers) : base(sessionId, areaNumbers) { }
    }

    public abstract class PointsCommand : SessionCommand
    {
        protected PointsCommand(int sessionId, List<int> pointNumbers) : base(sessionId)
        {
            PointNumbers = pointNumbers;
        }

        public List<int> PointNumbers { get; }
    }

    public class BypassPointsCommand : PointsCommand
    {
        public BypassPointsCommand(int sessionId, List<int> pointNumbers) : base(sessionId, pointNumbers) { }
    }

    public class UnbypassPointsCommand : PointsCommand
    {
        public UnbypassPointsCommand(int sessionId, List<int> pointNumbers) : base(sessionId, pointNumbers) { }
    }

    public class SetDoorModeCommand : SessionCommand
    {
        public SetDoorModeCommand(int sessionId, int doorNumber, DoorCommands doorCommand) : base(sessionId)
        {
            DoorNumber = doorNumber;
            DoorCommand = doorCommand;
        }

        public int DoorNumber { get; }
        public DoorCommands DoorCommand { get; }
    }

    public class ControlOutputCommand : SessionCommand
    {
        public ControlOutputCommand(int sessionId, int outputNumber, OutputCommands outputCommand) : base(sessionId)
        {
            OutputNumber = outputNumber;
            OutputCommand = outputCommand;
        }

        public int OutputNumber { get; }
        public OutputCommands OutputCommand { get; }
    }

    public class RefreshOutputTextCommand : SessionCommand
    {
        public RefreshOutputTextCommand(int sessionId) : base(sessionId) { }
    }

    public class RefreshDoorTextCommand : SessionCommand
    {
        public RefreshDoorTextCommand(int sessionId) : base(sessionId) { }
    }

    public class RefreshUserNamesCommand : SessionCommand
    {
        public RefreshUserNamesCommand(int sessionId) : base(sessionId) { }
    }

    public class RefreshCameraMetadataCommand : SessionCommand
    {
        public RefreshCameraMetadataCommand(int sessionId) : base(sessionId) { }
    }

    public class RefreshAuthorityLevelsCommand : SessionCommand
    {
        public RefreshAuthorityLevelsCommand(int sessionId) : base(sessionId) { }
    }

    public class GetPanelTimeCommand : SessionCommand
    {
        public GetPanelTimeCommand(int sessionId) : base(sessionId) { }
    }

    public class SyncPanelTimeCommand : SessionCommand
    {
        public SyncPanelTimeCommand(int sessionId) : base(sessionId) { }
    }

    public class SendReportCommand : SessionCommand
    {
        public SendReportCommand(int sessionId, DiagnosticReports diagnosticReport) : base(sessionId)
        {
            DiagnosticReport = diagnosticReport;
        }

        public DiagnosticReports DiagnosticReport { get; }
    }

    public class GetPanelUserCommand : SessionCommand
    {
        public GetPanelUserCommand(int sessionId, int userNumber) : base(sessionId)
        {
            UserNumber = userNumber;
        }

        public int UserNumber { get; }
    }
}
