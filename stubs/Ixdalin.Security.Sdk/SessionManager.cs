// Stand-in of the panel SDK's SessionManager (Ixdalin.Security.Sdk): sessions to the file-backed panel
// stand-in. It handles the commands published on its message bus and publishes the panel's events there:
// for each session it keeps its last view of the panel and, at connect, after every command and every
// requested interval, publishes an event for each difference that a requested monitor covers.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ixdalin.Cryptography;
using Ixdalin.FeatureBits;
using Ixdalin.Security.SDK._Internal.Services;
using Ixdalin.Security.SDK.Messages;
using Ixdalin.Security.Sdk.Dtos;
using Ixdalin.Security.Sdk.Enumerations;
using Ixdalin.Security.Sdk.Interfaces;
using Ixdalin.Security.Sdk.Messages;
using Ixdalin.TransportProvider;

namespace Ixdalin.Security.Sdk
{
    public class SessionManager
    {
        /// <summary>
        /// The live history message that ends each batch of event log messages.
        /// </summary>
        private const int PanelTimeEventId = 295;
        private const int ReportSentEventId = 200;

        private readonly TransportProviderFactory _transport;
        private readonly Dictionary<int, PanelSession> _sessions = new Dictionary<int, PanelSession>();
        private readonly object _panelLock = new object();
        private int _lastSessionId;

        public SessionManager(TransportProviderFactory transportProviderFactory, AesCrypto aesCrypto)
        {
            _transport = transportProviderFactory;
            MessageBus = new MessageBus();
            Handle<ArmAreasCommand>(CommandCodes.ArmPanelAreas, ArmAreas);
            Handle<SilenceBellsCommand>(CommandCodes.SilenceBells, (s, panel, c) => SetBells(panel, c.AreaNumbers, false));
            Handle<ActivateBellsCommand>(CommandCodes.ActivateBellTest, (s, panel, c) => SetBells(panel, c.AreaNumbers, true));
            Handle<ResetSensorsCommand>(CommandCodes.ResetSensors, ResetSensors);
            Handle<BypassPointsCommand>(CommandCodes.BypassPoints, (s, panel, c) => SetBypassed(panel, c.PointNumbers, true));
            Handle<UnbypassPointsCommand>(CommandCodes.UnbypassPoints, (s, panel, c) => SetBypassed(panel, c.PointNumbers, false));
            Handle<SetDoorModeCommand>(CommandCodes.SetDoorState, (s, panel, c) =>
            {
                Find(panel.Doors, d => d.Number, c.DoorNumber, "door").Mode = (DoorModes)c.DoorCommand;
                return true;
            });
            Handle<ControlOutputCommand>(CommandCodes.SetOutputState, (s, panel, c) =>
            {
                Find(panel.Outputs, o => o.Number, c.OutputNumber, "output").On = c.OutputCommand == OutputCommands.On;
                return true;
            });
            Handle<RefreshOutputTextCommand>(CommandCodes.RequestOutputText,
                (s, panel, c) => Texts(s, EntityTextTypes.Output, panel.Outputs.Select(o => (o.Number, o.Text))));
            Handle<RefreshDoorTextCommand>(CommandCodes.RequestDoorText,
                (s, panel, c) => Texts(s, EntityTextTypes.Door, panel.Doors.Select(d => (d.Number, d.Text))));
            Handle<RefreshUserNamesCommand>(CommandCodes.RequestConfiguredUserNames,
                (s, panel, c) => Texts(s, EntityTextTypes.User, panel.Users.Select(u => (u.UserNumber, u.Name))));
            Handle<RefreshCameraMetadataCommand>(CommandCodes.RequestCameraName, (s, panel, c) => Answer(panel.Cameras.Select(camera =>
                new CameraAddressChangedEvent { SessionId = s.Id, CameraNumber = camera.Number, CameraAddress = camera.Address })));
            Handle<RefreshAuthorityLevelsCommand>(CommandCodes.RequestAuthorityLevelMap, (s, panel, c) => Answer(panel.AuthorityLevels.Select(level =>
                new AuthorityLevelChangedEvent { SessionId = s.Id, AuthorityLevel = level })));
            Handle<GetPanelTimeCommand>(CommandCodes.RequestPanelDateTime, (s, panel, c) =>
                Answer(new[] { new PanelTimeEvent { SessionId = s.Id, PanelTime = panel.Clock } }));
            Handle<SyncPanelTimeCommand>(CommandCodes.SetPanelDateTime, (s, panel, c) =>
            {
                panel.ClockOffsetSeconds = 0;
                Publish(new PanelTimeEvent { SessionId = s.Id, PanelTime = panel.Clock });
                return true;
            });
            Handle<SendReportCommand>(CommandCodes.SendReport, (s, panel, c) =>
            {
                panel.EventLog.Add(new PanelLogEntry
                {
                    Number = panel.EventLog.Select(e => e.Number).DefaultIfEmpty().Max() + 1, EventId = ReportSentEventId, TimeStamp = panel.Clock,
                    ContactId = "", Message = $"{c.DiagnosticReport} sent", Param1 = (int)c.DiagnosticReport
                });
                return true;
            });
            Handle<AddPanelUserCommand>(CommandCodes.AddUser, (s, panel, c) =>
            {
                if (panel.Users.Any(u => u.UserNumber == c.UserNumber))
                {
                    throw new Refused(ActionResults.UserExists, $"The panel has a user {c.UserNumber} already");
                }
                panel.Users.Add(c.CopyTo(new PanelUser()));
                return UserStored(s, c);
            });
            Handle<UpdatePanelUserCommand>(CommandCodes.EditUser, (s, panel, c) =>
            {
                var index = panel.Users.IndexOf(Find(panel.Users, u => u.UserNumber, c.UserNumber, "user"));
                panel.Users[index] = c.CopyTo(new PanelUser());
                return UserStored(s, c);
            });
            Handle<GetPanelUserCommand>(CommandCodes.RequestUser, (s, panel, c) =>
                Answer(new[] { Find(panel.Users, u => u.UserNumber, c.UserNumber, "user").CopyTo(new PanelUserInfoEvent { SessionId = s.Id }) }));
            Handle<DeletePanelUserCommand>(CommandCodes.DeleteUser, (s, panel, c) =>
            {
                panel.Users.Remove(Find(panel.Users, u => u.UserNumber, c.UserNumber, "user"));
                Publish(new PanelUserDeletedEvent { SessionId = s.Id, UserNumber = c.UserNumber });
                return true;
            });
        }

        public MessageBus MessageBus { get; }

        public int InitializeSession(SdkProfile profile, ISessionLog sessionLog, int timeoutMs)
        {
            if (string.IsNullOrEmpty(profile?.PanelIpAddress) || profile.PanelPort <= 0)
            {
                throw new ArgumentException("The profile names no panel address and port", nameof(profile));
            }

            lock (_panelLock)
            {
                var session = new PanelSession(++_lastSessionId, profile, sessionLog);
                sessionLog.SessionId = session.Id;
                _sessions.Add(session.Id, session);
                return session.Id;
            }
        }

        public Task ConnectAutomationSession(int sessionId, List<RequestedEvent> requestedEvents, bool reconnect, TransportTypes transportType)
        {
            lock (_panelLock)
            {
                var session = _sessions[sessionId];
                session.Stop();
                session.RequestedEvents = requestedEvents;
                try
                {
                    Connect(session, transportType);
                }
                catch (Exception e)
                {
                    Publish(new SessionConnectFailedEvent
                    {
                        SessionId = sessionId, ActionResult = ActionResults.Exception, Message = "The panel could not be reached", ExceptionMessage = e.Message
                    });
                }
            }

            return Task.CompletedTask;
        }

        public void DisconnectSession(int sessionId)
        {
            lock (_panelLock)
            {
                var session = _sessions[sessionId];
                if (!session.Connected)
                {
                    return;
                }

                session.Stop();
                session.Log.LogSend(CommandCodes.TerminateSession.ToString(), "Terminate the session");
                session.Log.LogReply("ACK", "Session terminated");
                Publish(new SessionClosedEvent { SessionId = sessionId, SessionClosedReason = SessionClosedReasons.ClientRequested });
            }
        }

        public void DestroySession(int sessionId)
        {
            DisconnectSession(sessionId);
            lock (_panelLock)
            {
                _sessions.Remove(sessionId);
            }
        }

        private void Connect(PanelSession session, TransportTypes transportType)
        {
            var profile = session.Profile;
            var progress = (ConnectionProgress)0;
            session.Log.LogSend($"OPEN {profile.PanelIpAddress}:{profile.PanelPort} {transportType}", "Open the panel link");
            var panel = _transport.Read();
            if (panel.Address != profile.PanelIpAddress || panel.Port != profile.PanelPort)
            {
                ConnectFailed(session, progress, ActionResults.NoPanelAtAddress, $"No panel answers at {profile.PanelIpAddress}:{profile.PanelPort}");
                return;
            }
            if (panel.Transport != transportType)
            {
                ConnectFailed(session, progress, ActionResults.TransportNotSupported, $"The panel takes no {transportType} link");
                return;
            }
            Progress(session, progress |= ConnectionProgress.TransportOpened, "ACK");

            session.Log.LogSend($"{CommandCodes.PasscodeAndUserTypeCheck} ****** {profile.Mode2ConnectionUser}", "Log in");
            if (panel.Passcode != profile.ConnectionPasscode)
            {
                ConnectFailed(session, progress, ActionResults.AuthenticationFailed, "The panel refused the passcode");
                return;
            }
            Progress(session, progress |= ConnectionProgress.Authenticated, "ACK");

            session.Log.LogSend(CommandCodes.UnauthenticatedCommands.ToString(), "Request panel info and capabilities");
            var panelInfoBytes = PanelInfoBytes(panel);
            var service = Characteristics(panel, panelInfoBytes);
            var panelInfo = service.GetPanelInfo();
            Progress(session, progress | ConnectionProgress.CapabilitiesRead, Convert.ToHexString(panelInfoBytes));

            var features = Features(panel, service);
            session.Connected = true;
            Publish(new SessionConnectedEvent
            {
                SessionId = session.Id,
                PanelTimeAtLogin = panelInfo.PanelTimeAtLogin,
                Features = features,
                PanelFirmwareVersion = panelInfo.FirmwareVersion == null
                    ? null
                    : new PanelFirmwareVersion
                    {
                        VersionNumber = $"{panelInfo.FirmwareVersion.Major}.{panelInfo.FirmwareVersion.Minor}",
                        Revision = panelInfo.FirmwareVersion.Micro.ToString()
                    },
                AutomationProtocolVersion = panelInfo.IntrusionProtocolVersion
            });
            Publish(new FeaturesEvent { SessionId = session.Id, Features = features });

            Refresh(session, panel);
            var intervals = session.RequestedEvents
                .SelectMany(e => new[] { e.IntervalInSeconds, e.MetadataRetrievalSeconds })
                .Where(seconds => seconds > 0)
                .Distinct();
            foreach (var seconds in intervals)
            {
                var period = TimeSpan.FromSeconds(seconds);
                session.Timers.Add(new Timer(_ => Poll(session), null, period, period));
            }
        }

        private void Handle<T>(CommandCodes code, Func<PanelSession, Panel, T, bool> apply) where T : ISessionMessage
        {
            MessageBus.GetEvent<T>().Subscribe(command => Run(command, code, apply));
        }

        /// <summary>
        /// Sends a command to the panel: refused unless the panel's command bits announce its
        /// format 1. apply changes the panel and says whether it must be written back; it throws
        /// Refused, before changing anything, when the panel refuses the command.
        /// </summary>
        private void Run<T>(T command, CommandCodes code, Func<PanelSession, Panel, T, bool> apply) where T : ISessionMessage
        {
            var operation = typeof(T).Name;
            lock (_panelLock)
            {
                if (!_sessions.TryGetValue(command.SessionId, out var session) || !session.Connected)
                {
                    OperationFailed(command.SessionId, operation, new Refused(ActionResults.SessionNotConnected, "The session is not connected"));
                    return;
                }

                try
                {
                    session.Log.LogSend(code.ToString(), operation);
                    var panel = _transport.Read();
                    try
                    {
                        if (!Characteristics(panel).IsCommandFormatSupported(code, 1))
                        {
                            throw new Refused(ActionResults.CommandNotSupported, $"The panel does not announce {code}");
                        }
                        if (apply(session, panel, command))
                        {
                            _transport.Write(panel);
                        }
                        session.Log.LogReply("ACK", operation);
                    }
                    catch (Refused refused)
                    {
                        session.Log.LogReply($"NAK {refused.Result}", refused.Message);
                        OperationFailed(session.Id, operation, refused);
                    }
                    Refresh(session, panel);
                }
                catch (Exception e)
                {
                    Publish(new SdkErrorEvent { SessionId = session.Id, Message = $"{operation} failed: ", Exception = e });
                }
            }
        }

        private void OperationFailed(int sessionId, string operation, Refused refused)
        {
            Publish(new OperationFailedEvent
            {
                SessionId = sessionId, Operation = operation, ActionResult = refused.Result, Message = refused.Message, ErrorMessage = $"NAK {refused.Result}"
            });
        }

        private static T Find<T>(List<T> items, Func<T, int> number, int wanted, string kind)
        {
            var item = items.FirstOrDefault(i => number(i) == wanted);
            return item != null ? item : throw new Refused(ActionResults.UnknownItem, $"The panel has no {kind} {wanted}");
        }

        private static List<PanelArea> Areas(Panel panel, List<int> areaNumbers)
        {
            return areaNumbers.Select(n => Find(panel.Areas, a => a.Number, n, "area")).ToList();
        }

        /// <summary>
        /// An area that is not ready to arm is refused, unless tryForceIfFails, which bypasses its
        /// faulted points first. Disarming always goes through.
        /// </summary>
        private static bool ArmAreas(PanelSession session, Panel panel, ArmAreasCommand command)
        {
            var areas = Areas(panel, command.AreaNumbers);
            var arming = command.AreaCommand != AreaCommands.Disarm;
            var notReady = areas.Where(a => arming && !ReadyToArm(panel, a.Number)).ToList();
            if (notReady.Count > 0 && !command.TryForceIfFails)
            {
                throw new Refused(ActionResults.AreaNotReadyToArm, $"Area {string.Join(",", notReady.Select(a => a.Number))} is not ready to arm");
            }

            foreach (var point in panel.Points.Where(p => p.Faulted && notReady.Any(a => a.Number == p.Area)))
            {
                point.Bypassed = true;
            }
            areas.ForEach(a => a.ArmState = (AreaArmStates)command.AreaCommand);
            return true;
        }

        private static bool SetBells(Panel panel, List<int> areaNumbers, bool on)
        {
            foreach (var area in Areas(panel, areaNumbers))
            {
                panel.Outputs.Where(o => o.Number == area.BellOutput).ToList().ForEach(o => o.On = on);
            }
            return true;
        }

        /// <summary>
        /// Restores the areas' faulted points and clears their alarms.
        /// </summary>
        private static bool ResetSensors(PanelSession session, Panel panel, ResetSensorsCommand command)
        {
            foreach (var area in Areas(panel, command.AreaNumbers))
            {
                panel.Points.Where(p => p.Area == area.Number).ToList().ForEach(p => p.Faulted = false);
                area.Alarms.Clear();
            }
            return true;
        }

        private static bool SetBypassed(Panel panel, List<int> pointNumbers, bool bypassed)
        {
            var points = pointNumbers.Select(n => Find(panel.Points, p => p.Number, n, "point")).ToList();
            points.ForEach(p => p.Bypassed = bypassed);
            return true;
        }

        /// <summary>
        /// Publishes the panel's answers to a command that changes nothing; false, so the panel
        /// file is not written.
        /// </summary>
        private bool Answer<T>(IEnumerable<T> answers)
        {
            foreach (var answer in answers)
            {
                Publish(answer);
            }
            return false;
        }

        private bool Texts(PanelSession session, EntityTextTypes type, IEnumerable<(int Number, string Text)> texts)
        {
            return Answer(texts.Select(t => new EntityTextChangedEvent { SessionId = session.Id, EntityTextTypes = type, EntityNumber = t.Number, EntityText = t.Text }));
        }

        private bool UserStored(PanelSession session, PanelUser user)
        {
            Publish(user.CopyTo(new PanelUserInfoEvent { SessionId = session.Id }));
            Publish(new PanelUserUpdatedEvent
            {
                SessionId = session.Id, PanelUserSummary = new PanelUserSummary { UserNumber = user.UserNumber, Name = user.Name }
            });
            return true;
        }

        private void Progress(PanelSession session, ConnectionProgress progress, string reply)
        {
            session.Log.LogReply(reply, progress.ToString());
            Publish(new ConnectionProgressEvent { SessionId = session.Id, ConnectionPhase = 2, Progress = progress, ActionResult = ActionResults.Success });
        }

        private void ConnectFailed(PanelSession session, ConnectionProgress progress, ActionResults result, string message)
        {
            session.Log.LogReply($"NAK {result}", message);
            Publish(new ConnectionProgressEvent { SessionId = session.Id, ConnectionPhase = 2, Progress = progress, ActionResult = result });
            Publish(new SessionConnectFailedEvent { SessionId = session.Id, ActionResult = result, Message = message });
        }

        /// <summary>
        /// The panel info the panel sends: the file's bytes with the panel clock in bytes 14-18.
        /// </summary>
        private static byte[] PanelInfoBytes(Panel panel)
        {
            var bytes = Hex(panel.PanelInfo);
            var clock = panel.Clock;
            new[] { clock.Month, clock.Day, clock.Year - 2000, clock.Hour, clock.Minute }
                .Select(b => (byte)b).ToArray().CopyTo(bytes, 14);
            return bytes;
        }

        private static PanelCharacteristicsService Characteristics(Panel panel, byte[] panelInfoBytes = null)
        {
            return new PanelCharacteristicsService(new PanelCharacteristicsBytes
            {
                CommandBits = Hex(panel.CommandBits),
                FeatureBits = Hex(panel.FeatureBits),
                ProtocolBits = Hex(panel.ProtocolBits),
                PieBits = Hex(panel.PieBits),
                PanelInfoBytes = panelInfoBytes
            });
        }

        private static byte[] Hex(string hex) => hex == null ? null : Convert.FromHexString(hex);

        private static Features Features(Panel panel, IPanelCharacteristicsService service)
        {
            bool Supports(CommandCodes code, int format = 1) => service.IsCommandFormatSupported(code, format);
            var onboard = Math.Min(panel.OnboardOutputs, panel.Outputs.Count);
            return new Features
            {
                NumberOfAreas = panel.Areas.Count,
                NumberOfCameras = panel.Cameras.Count,
                NumberOfControlCenters = panel.ControlCenters,
                NumberOfDoors = panel.Doors.Count,
                NumberOfOnboardOutputs = onboard,
                NumberOfOffboardOutputs = panel.Outputs.Count - onboard,
                NumberOfOutputs = panel.Outputs.Count,
                OnboardOutputStartNumber = onboard > 0 ? panel.Outputs.Min(o => o.Number) : 0,
                NumberOfPoints = panel.Points.Count,
                SupportsCameras = Supports(CommandCodes.RequestConfiguredCameras),
                SupportsDoors = Supports(CommandCodes.RequestConfiguredDoors),
                ReportsAlarms = Supports(CommandCodes.RequestAlarmMemorySummary),
                SupportsStayArming = Supports(CommandCodes.ArmPanelAreas),
                SupportsAreaTextCrcs = Supports(CommandCodes.RequestAreaText, 4),
                SupportsCameraTextCrcs = Supports(CommandCodes.RequestCameraName, 2),
                SupportsDoorTextCrcs = Supports(CommandCodes.RequestDoorText, 2),
                SupportsOutputTextCrcs = Supports(CommandCodes.RequestOutputText, 4),
                SupportsPointTextCrcs = Supports(CommandCodes.RequestPointText, 4),
                SupportsBatchCommands = service.IsProtocolSupported(ProtocolCodes.StandardBatchCommands),
                SupportsUserBasedLogin = Supports(CommandCodes.UserBasedLogin),
                SupportsPies = service.IsProtocolSupported(ProtocolCodes.Pies)
            };
        }

        private void Poll(PanelSession session)
        {
            lock (_panelLock)
            {
                if (!session.Connected)
                {
                    return;
                }

                try
                {
                    session.Log.LogSend(CommandCodes.RequestPanelSystemStatus.ToString(), "Poll the panel state");
                    var panel = _transport.Read();
                    session.Log.LogReply("ACK", "Panel state");
                    Refresh(session, panel);
                }
                catch (Exception e)
                {
                    Publish(new SdkErrorEvent { SessionId = session.Id, Message = "Polling the panel failed: ", Exception = e });
                }
            }
        }

        /// <summary>
        /// Publishes an event for each difference between the session's last view of the panel and
        /// this one that a requested monitor covers, then keeps this one as the view.
        /// </summary>
        private void Refresh(PanelSession session, Panel panel)
        {
            var old = session.View ?? new Panel();
            var id = session.Id;
            if (session.Monitors(PanelEvents.BypassSensors))
            {
                Diff(old.Areas, panel.Areas, a => a.Number,
                    a => Publish(new AreaAddedEvent
                    {
                        SessionId = id, AreaNumber = a.Number, NewAreaArmState = a.ArmState, NewReadyToArm = ReadyToArm(panel, a.Number), NewAlarmList = a.Alarms
                    }),
                    a => Publish(new AreaRemovedEvent { SessionId = id, AreaNumber = a.Number }),
                    (before, a) =>
                    {
                        var wasReady = ReadyToArm(old, a.Number);
                        var isReady = ReadyToArm(panel, a.Number);
                        if (before.ArmState != a.ArmState || wasReady != isReady)
                        {
                            Publish(new AreaArmStateEvent
                            {
                                SessionId = id, AreaNumber = a.Number, PreviousAreaArmState = before.ArmState, NewAreaArmState = a.ArmState,
                                PreviousReadyToArm = wasReady, NewReadyToArm = isReady
                            });
                        }
                        if (!before.Alarms.Select(AlarmKey).SequenceEqual(a.Alarms.Select(AlarmKey)))
                        {
                            Publish(new AreaAlarmStateEvent { SessionId = id, AreaNumber = a.Number, NewAlarmList = a.Alarms });
                        }
                    });
                Diff(old.Points, panel.Points, p => p.Number,
                    p => Publish(new PointAddedEvent { SessionId = id, PointNumber = p.Number, PointFaultState = FaultState(p), PointStatus = Status(p) }),
                    p => Publish(new PointRemovedEvent { SessionId = id, PointNumber = p.Number }),
                    (before, p) =>
                    {
                        if (FaultState(before) != FaultState(p) || Status(before) != Status(p))
                        {
                            Publish(new PointStateChangedEvent
                            {
                                SessionId = id, PointNumber = p.Number, PreviousPointFaultState = FaultState(before), PreviousPointStatus = Status(before),
                                NewPointFaultState = FaultState(p), NewPointStatus = Status(p)
                            });
                        }
                        if (before.Area != p.Area)
                        {
                            Publish(new PointAreaChangedEvent { SessionId = id, PointNumber = p.Number, PreviousAreaNumber = before.Area, NewAreaNumber = p.Area });
                        }
                    });
            }

            if (session.Monitors(PanelEvents.DoorChanges))
            {
                Diff(old.Doors, panel.Doors, d => d.Number,
                    d =>
                    {
                        Publish(new DoorAddedEvent { SessionId = id, DoorNumber = d.Number, DoorMode = d.Mode });
                        TextChanged(id, EntityTextTypes.Door, d.Number, null, d.Text);
                    },
                    d => Publish(new DoorRemovedEvent { SessionId = id, DoorNumber = d.Number }),
                    (before, d) =>
                    {
                        if (before.Mode != d.Mode)
                        {
                            Publish(new DoorStateChangedEvent { SessionId = id, DoorNumber = d.Number, PreviousDoorMode = before.Mode, NewDoorMode = d.Mode });
                        }
                        TextChanged(id, EntityTextTypes.Door, d.Number, before.Text, d.Text);
                    });
            }

            if (session.Monitors(PanelEvents.OutputChanges))
            {
                Diff(old.Outputs, panel.Outputs, o => o.Number,
                    o =>
                    {
                        Publish(new OutputAddedEvent { SessionId = id, OutputNumber = o.Number, IsOn = o.On });
                        TextChanged(id, EntityTextTypes.Output, o.Number, null, o.Text);
                    },
                    o => Publish(new OutputRemovedEvent { SessionId = id, OutputNumber = o.Number }),
                    (before, o) =>
                    {
                        if (before.On != o.On)
                        {
                            Publish(new OutputStateChangedEvent { SessionId = id, OutputNumber = o.Number, IsOn = o.On });
                        }
                        TextChanged(id, EntityTextTypes.Output, o.Number, before.Text, o.Text);
                    });
            }

            if (session.Monitors(PanelEvents.CameraChanges))
            {
                Diff(old.Cameras, panel.Cameras, c => c.Number,
                    c =>
                    {
                        Publish(new CameraAddedEvent { SessionId = id, CameraNumber = c.Number });
                        Publish(new CameraAddressChangedEvent { SessionId = id, CameraNumber = c.Number, CameraAddress = c.Address });
                    },
                    c => Publish(new CameraRemovedEvent { SessionId = id, Number = c.Number }),
                    (before, c) =>
                    {
                        if (before.Address != c.Address)
                        {
                            Publish(new CameraAddressChangedEvent { SessionId = id, CameraNumber = c.Number, CameraAddress = c.Address });
                        }
                    });
            }

            if (session.Monitors(PanelEvents.PanelStatus))
            {
                if (old.Battery != panel.Battery)
                {
                    Publish(new BatteryStateChangedEvent { SessionId = id, PreviousBatteryState = old.Battery, NewBatteryState = panel.Battery });
                }
                if (old.Power != panel.Power)
                {
                    Publish(new PowerStateChangedEvent { SessionId = id, PreviousPowerState = old.Power, NewPowerState = panel.Power });
                }
                if (old.EventLogState != panel.EventLogState)
                {
                    Publish(new EventLogStateChangedEvent { SessionId = id, PreviousEventLogState = old.EventLogState, NewEventLogState = panel.EventLogState });
                }
            }

            if (session.Monitors(PanelEvents.UserChanges))
            {
                var added = New(old.Users, panel.Users, u => u.UserNumber)
                    .Select(u => new PanelUserSummary { UserNumber = u.UserNumber, Name = u.Name }).ToList();
                if (added.Count > 0)
                {
                    Publish(new PanelUsersAddedEvent { SessionId = id, UserSummaries = added });
                }
            }

            if (session.Monitors(PanelEvents.AuthorityLevelChanges))
            {
                foreach (var level in New(old.AuthorityLevels, panel.AuthorityLevels, l => l.LevelNumber))
                {
                    Publish(new AuthorityLevelAddedEvent { SessionId = id, AuthorityLevel = level });
                }
            }

            if (session.Monitors(PanelEvents.LiveHistory))
            {
                var entries = New(old.EventLog, panel.EventLog, e => e.Number).ToList();
                foreach (var entry in entries)
                {
                    Publish(new EventLogMessageEvent
                    {
                        SessionId = id, TimeStamp = entry.TimeStamp, EventLogNumber = entry.Number, EventId = entry.EventId, ContactId = entry.ContactId,
                        LogMessage = entry.Message, AreaNumber = entry.Area, Param1 = entry.Param1, Param2 = entry.Param2, Param3 = entry.Param3
                    });
                }
                if (entries.Count > 0)
                {
                    Publish(new EventLogMessageEvent
                    {
                        SessionId = id, TimeStamp = panel.Clock, EventLogNumber = entries.Max(e => e.Number), EventId = PanelTimeEventId, ContactId = "",
                        LogMessage = "Panel time"
                    });
                }
            }

            session.View = panel;
        }

        /// <summary>
        /// Calls added for each item new in after, kept for each item in both (before, after), then
        /// removed for each item gone from after.
        /// </summary>
        private static void Diff<T>(List<T> before, List<T> after, Func<T, int> number, Action<T> added, Action<T> removed, Action<T, T> kept)
        {
            foreach (var item in after)
            {
                var previous = before.FirstOrDefault(b => number(b) == number(item));
                if (previous == null)
                {
                    added(item);
                }
                else
                {
                    kept(previous, item);
                }
            }
            foreach (var item in New(after, before, number))
            {
                removed(item);
            }
        }

        private static IEnumerable<T> New<T>(List<T> before, List<T> after, Func<T, int> number)
        {
            return after.Where(a => before.All(b => number(b) != number(a)));
        }

        private void TextChanged(int sessionId, EntityTextTypes type, int number, string before, string after)
        {
            if (before != after)
            {
                Publish(new EntityTextChangedEvent { SessionId = sessionId, EntityTextTypes = type, EntityNumber = number, EntityText = after });
            }
        }

        private static (AlarmTypes, AlarmEventDetailTypes, int) AlarmKey(Alarm alarm) => (alarm.AlarmType, alarm.ItemType, alarm.ItemNumber);

        /// <summary>
        /// An area is ready to arm when none of its points is faulted unless bypassed.
        /// </summary>
        private static bool ReadyToArm(Panel panel, int areaNumber)
        {
            return !panel.Points.Any(p => p.Area == areaNumber && p.Faulted && !p.Bypassed);
        }

        private static PointFaultStates FaultState(PanelPoint point) => point.Faulted ? PointFaultStates.Faulted : PointFaultStates.Normal;

        private static PointStatuses Status(PanelPoint point) => point.Bypassed ? PointStatuses.Bypassed : PointStatuses.Active;

        private void Publish<T>(T message) => MessageBus.Publish(message);

        private class Refused : Exception
        {
            public Refused(ActionResults result, string message) : base(message)
            {
                Result = result;
            }

            public ActionResults Result { get; }
        }

        private class PanelSession
        {
            public PanelSession(int id, SdkProfile profile, ISessionLog log)
            {
                Id = id;
                Profile = profile;
                Log = log;
            }

            public int Id { get; }
            public SdkProfile Profile { get; }
            public ISessionLog Log { get; }
            public List<RequestedEvent> RequestedEvents { get; set; } = new List<RequestedEvent>();
            public List<Timer> Timers { get; } = new List<Timer>();
            public bool Connected { get; set; }
            public Panel View { get; set; }

            public bool Monitors(PanelEvents panelEvent) => RequestedEvents.Any(e => e.PanelEvent == panelEvent);

            public void Stop()
            {
                Connected = false;
                View = null;
                Timers.ForEach(t => t.Dispose());
                Timers.Clear();
            }
        }
    }
}
