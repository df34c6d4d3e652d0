/*
 * Exposes the security SDK's SessionManager to native code through plain ints, raw callback
 * pointers and marshalled Cpp structs. Command methods cast or map their arguments into SDK
 * command objects, publish them on the session manager's message bus, and rethrow any exception
 * inside a new System.Exception whose message carries the method name. Subscribe and Register
 * methods filter one bus event type by session id, map each event to its Cpp struct and call the
 * native function pointer. A failure inside any of those handlers goes to the per-session
 * SDK-error callback in _sdkErrorHandlers, which RegisterForSdkErrorEvent fills and DestroySession
 * empties after signalling _destroyedSessions. Area and alarm handlers also share one
 * AreaAlarmCache, so a newly added area is followed by the alarms already known for it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reactive.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using Ixdalin.Core.Enumerations;
using Ixdalin.Cryptography;
using Ixdalin.Security.Sdk;
using Ixdalin.Security.Sdk.Dtos;
using Ixdalin.Security.Sdk.Enumerations;
using Ixdalin.Security.Sdk.Interfaces;
using Ixdalin.Security.Sdk.Logging;
using Ixdalin.Security.Sdk.Messages;
using Ixdalin.Security.SDK._Internal.Services;
using Ixdalin.Security.SDK.Messages;
using Ixdalin.TransportProvider;
using Facade.AutoMapper;
using Facade.Structs;
using log4net;
using LogManager = ServiceStack.Logging.LogManager;
using Ixdalin.Core;
using System.Reactive;
using System.Reactive.Subjects;

namespace Facade
{
    /// <summary>
    /// One instance serves many sessions: InitializeSession returns an id, and every later call
    /// takes that id and passes it on, while bus events are matched to callbacks by the SessionId
    /// each event carries. The only per-session state held here is the error-handler dictionary,
    /// the destroyed-session signal, the alarm cache and the event-log counter.
    /// </summary>
    public class SessionManagerFacade
    {

        // Logging - internal file logging
        static ServiceStack.Logging.ILog Log = ServiceStack.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        // For History Dump work only
        private static readonly ServiceStack.Logging.ILog HistoryDumpLog = ServiceStack.Logging.LogManager.GetLogger("HistoryDump");

        /// <summary>
        /// Owns the sessions and the MessageBus; commands enter through MessageBus.Publish and
        /// events leave through MessageBus.GetEvent&lt;T&gt;, so this class keeps no list of
        /// sessions of its own.
        /// </summary>
        private readonly SessionManager _sessionManager;
        /// <summary>
        /// Converts in both directions between SDK DTOs, commands and events and the Cpp structs; a
        /// type pair with no configured map throws from Map, which inside a subscription lands in
        /// that handler's catch block.
        /// </summary>
        private readonly global::AutoMapper.IMapper _mapper;
        /// <summary>
        /// Native SDK-error callback per session id. Every subscription's catch block indexes this
        /// dictionary with its own session id, so a session with no entry here has nowhere to
        /// report a handler failure.
        /// </summary>
        private readonly Dictionary<int, IntPtr> _sdkErrorHandlers = new Dictionary<int, IntPtr>();
        /// <summary>
        /// Shared by the area-added, alarm-changed and area-removed subscriptions: area events go
        /// in through AddArea and RemoveArea, alarm-state events through UpdateAreaAlarms, which
        /// returns added and removed alarms, and Alarms(session, area) is read back when an area is
        /// added.
        /// </summary>
        private readonly AreaAlarmCache _areaAlarmCache;
        /// <summary>
        /// Count of event-log messages, incremented by every SubscribeToEventLogMessageEvent
        /// subscription on this instance whatever its session, and set back to zero when a message
        /// with EventId 295 is handled; it only feeds console output.
        /// </summary>
        private int _count;
        /// <summary>
        /// Receives the id of each destroyed session, which ends every subscription made for it.
        /// </summary>
        private readonly Subject<int> _destroyedSessions = new Subject<int>();

        /// <summary>
        /// Sets up logging first, then creates the session manager, the alarm cache and the mapper;
        /// every public method below relies on all three being set here, and nothing else assigns
        /// them.
        /// </summary>
        public SessionManagerFacade()
        {
            // LogFactory is a process-wide static, so each new facade also changes the factory
            // used by every ServiceStack logger created after this point, not only this class's
            // logger.
            ServiceStack.Logging.LogManager.LogFactory = new ServiceStack.Logging.Log4Net.Log4NetFactory(@"c:\logs\Ixdalin\CppWrapper\CppWrapper.config");
            // GetLogger uses the factory current at the time of the call, and the static
            // initializer ran before the factory was replaced above, so Log is fetched again to
            // come from the log4net factory.
            Log = ServiceStack.Logging.LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
            Log.Info("Started");
            // A new SessionManager per facade means sessions and bus events of one facade instance
            // are not visible through another.
            _sessionManager = new SessionManager(new TransportProviderFactory(), new AesCrypto());
            _areaAlarmCache = new AreaAlarmCache();
            _mapper = AutoMapperConfiguration.GetMapper();
        }

        /// <summary>
        /// Prints Marshal.SizeOf for each Cpp struct, which is the unmanaged size used when a
        /// struct is passed by ref to a native callback or read with PtrToStructure. These sizes
        /// must equal the native definitions for fields to line up on both sides. Output goes to
        /// the console, not to the log.
        /// </summary>
        public void WriteStructureSizes()
        {
            Console.WriteLine("Facade structure sizes ------------------");
            Console.WriteLine($"CppAuthorityLevelChanged: {Marshal.SizeOf<CppAuthorityLevelChanged>()}");
            Console.WriteLine($"CppAlarm: {Marshal.SizeOf<CppAlarm>()}");
            Console.WriteLine($"CppAreaAdded: {Marshal.SizeOf<CppAreaAdded>()}");
            Console.WriteLine($"CppAreaAlarmState: {Marshal.SizeOf<CppAreaAlarmState>()}");
            Console.WriteLine($"CppAreaArmState: {Marshal.SizeOf<CppAreaArmState>()}");
            Console.WriteLine($"CppAreaAuthorityLevel: {Marshal.SizeOf<CppAreaAuthorityLevel>()}");
            Console.WriteLine($"CppAreaRemoved: {Marshal.SizeOf<CppAreaRemoved>()}");
            Console.WriteLine($"CppBatteryStateChanged: {Marshal.SizeOf<CppBatteryStateChanged>()}");
            Console.WriteLine($"CppIxdalinVersion: {Marshal.SizeOf<CppIxdalinVersion>()}");
            Console.WriteLine($"CppAuthorityLevel: {Marshal.SizeOf<CppAuthorityLevel>()}");
            Console.WriteLine($"CppAuthorityLevelAdded: {Marshal.SizeOf<CppAuthorityLevelAdded>()}");
            Console.WriteLine($"CppCameraAdded: {Marshal.SizeOf<CppCameraAdded>()}");
            Console.WriteLine($"CppCameraAddressChanged: {Marshal.SizeOf<CppCameraAddressChanged>()}");
            Console.WriteLine($"CppCameraRemoved: {Marshal.SizeOf<CppCameraRemoved>()}");
            Console.WriteLine($"CppConnectionProgress: {Marshal.SizeOf<CppConnectionProgress>()}");
            Console.WriteLine($"CppControlOutputCommand: {Marshal.SizeOf<CppControlOutputCommand>()}");
            Console.WriteLine($"CppDoorAdded: {Marshal.SizeOf<CppDoorAdded>()}");
            Console.WriteLine($"CppDoorRemoved: {Marshal.SizeOf<CppDoorRemoved>()}");
            Console.WriteLine($"CppDoorStateChanged: {Marshal.SizeOf<CppDoorStateChanged>()}");
            Console.WriteLine($"CppEntityTextChanged: {Marshal.SizeOf<CppEntityTextChanged>()}");
            Console.WriteLine($"CppEventLogChanged: {Marshal.SizeOf<CppEventLogChanged>()}");
            Console.WriteLine($"CppEventLogMessage: {Marshal.SizeOf<CppEventLogMessage>()}");
            Console.WriteLine($"CppEventSessionClosed: {Marshal.SizeOf<CppEventSessionClosed>()}");
            Console.WriteLine($"CppEventSessionConnectFailed: {Marshal.SizeOf<CppEventSessionConnectFailed>()}");
            Console.WriteLine($"CppEventSessionConnected: {Marshal.SizeOf<CppEventSessionConnected>()}");
            Console.WriteLine($"CppFeatures: {Marshal.SizeOf<CppFeatures>()}");
            Console.WriteLine($"CppFeaturesEvent: {Marshal.SizeOf<CppFeaturesEvent>()}");
            Console.WriteLine($"CppOperationFailed: {Marshal.SizeOf<CppOperationFailed>()}");
            Console.WriteLine($"CppOutputAdded: {Marshal.SizeOf<CppOutputAdded>()}");
            Console.WriteLine($"CppOutputRemoved: {Marshal.SizeOf<CppOutputRemoved >()}");
            Console.WriteLine($"CppOutputStateChanged: {Marshal.SizeOf<CppOutputStateChanged>()}");
            Console.WriteLine($"CppPointAdded: {Marshal.SizeOf<CppPointAdded>()}");
            Console.WriteLine($"CppPanelUserDeleted: {Marshal.SizeOf<CppPanelUserDeleted>()}");
            Console.WriteLine($"CppPanelFirmwareVersion: {Marshal.SizeOf<CppPanelFirmwareVersion>()}");
            Console.WriteLine($"CppPanelTime: {Marshal.SizeOf<CppPanelTime>()}");
            Console.WriteLine($"CppPanelUserInfo: {Marshal.SizeOf<CppPanelUserInfo>()}");
            Console.WriteLine($"CppPanelUserSummary: {Marshal.SizeOf<CppPanelUserSummary>()}");
            Console.WriteLine($"CppPanelUserSummaryUpdated: {Marshal.SizeOf<CppPanelUserSummaryUpdated>()}");
            Console.WriteLine($"CppPanelUsersAdded: {Marshal.SizeOf<CppPanelUsersAdded>()}");
            // CppPointAreaChanged is printed under the label CppPointAreaChangedEvent.
            Console.WriteLine($"CppPointAreaChangedEvent: {Marshal.SizeOf<CppPointAreaChanged>()}");
            Console.WriteLine($"CppPointRemoved: {Marshal.SizeOf<CppPointRemoved>()}");
            Console.WriteLine($"CppPointStateChanged: {Marshal.SizeOf<CppPointStateChanged>()}");
            Console.WriteLine($"CppPointAreaChangedEvent: {Marshal.SizeOf<CppPointAreaChanged>()}");
            Console.WriteLine($"CppPanelTime: {Marshal.SizeOf<CppPanelTime>()}");
            Console.WriteLine($"CppPowerStateChanged: {Marshal.SizeOf<CppPowerStateChanged>()}");
            Console.WriteLine($"CppSdkError: {Marshal.SizeOf<CppSdkError>()}");
            Console.WriteLine($"CppSdkProfile: {Marshal.SizeOf<CppSdkProfile>()}");
            Console.WriteLine($"CppRefreshOutputTextCommand: {Marshal.SizeOf<CppRefreshOutputTextCommand>()}");
            Console.WriteLine($"CppRefreshUserTextCommand: {Marshal.SizeOf<CppRefreshUserTextCommand>()}");
            Console.WriteLine($"CppRefreshDoorTextCommand: {Marshal.SizeOf<CppRefreshDoorTextCommand>()}");
            Console.WriteLine($"CppRefreshCameraMetadataCommand: {Marshal.SizeOf<CppRefreshCameraMetadataCommand>()}");
            Console.WriteLine($"CppRefreshAuthorityLevelsCommand: {Marshal.SizeOf<CppRefreshAuthorityLevelsCommand>()}");

            // CppEventMonitors is the one struct here read from native memory into managed code,
            // by the pointer overload of ConnectAutomationSession.
            Console.WriteLine($"CppEventMonitors: {Marshal.SizeOf<CppEventMonitors>()}");

            Console.WriteLine("Facade structure sizes ------------------\n");
        }


        /// <summary>
        /// Lets the native side write a line into the facade's log; the fixed prefix marks lines
        /// that came from the caller rather than from the facade.
        /// </summary>
        public void LogMeNow(string logtext)
        {
            Log.Info("LogMeNow: "+logtext);
        }


        /// <summary>
        /// Signature every error path in this class uses to call the pointer stored in
        /// _sdkErrorHandlers; the CppSdkError is passed by ref and exists only for the duration of
        /// that call.
        /// </summary>
        public delegate void RegisterForSdkErrorEventDelegate(ref CppSdkError cppSdkError);

        /// <summary>
        /// Reads the version of the assembly holding the runtime type of this object, not of the
        /// SDK. Major and Minor are copied as they are, Build becomes Micro, and the Revision
        /// component is not passed on.
        /// </summary>
        public Structs.CppIxdalinVersion GetVersion()
        {
            var ver = GetType().Assembly.GetName().Version;
            return new Structs.CppIxdalinVersion { Major = ver.Major, Minor = ver.Minor, Micro = ver.Build };
        }

        /// <summary>
        /// Maps the native profile struct to an SdkProfile with the configured mapper and lets
        /// SessionManager create the session, returning the id every other method takes. There is
        /// no try block here, so mapping or session errors reach the caller with their own
        /// exception type.
        /// </summary>
        public int InitializeSession(ref CppSdkProfile sdkConnectProfile)
        {
            var convertedSdkProfile = _mapper.Map<Ixdalin.Security.Sdk.Dtos.SdkProfile>(sdkConnectProfile);
            // Passes a NullSessionLogger where the string-based overload passes a SessionLog named
            // "Wrapper".
            return _sessionManager.InitializeSession(convertedSdkProfile, new NullSessionLogger(), 5 * 1000);
        }

        /// <summary>
        /// Builds the SdkProfile from separate arguments instead of a struct. productId is cast
        /// straight to ProductIds without checking it is a defined value, and Mode2ConnectionUser
        /// is always Installer whatever the caller passes.
        /// </summary>
        public int InitializeSession(string panelName, int productId, string panelIpAddress, int panelPort, string cloudPanelId, string cloudToken, string cloudOverrideUri, string connectionPasscode)
        {
            int sessionId;
            var profileToUse = new Ixdalin.Security.Sdk.Dtos.SdkProfile
            {
                PanelName = panelName,
                ProductId = (Ixdalin.Core.Enumerations.ProductIds)productId,
                PanelIpAddress = panelIpAddress,
                PanelPort = panelPort,
                CloudPanelId = cloudPanelId,
                ConnectionPasscode = connectionPasscode,
                Mode2ConnectionUser = Mode2ConnectionUsers.Installer
            };
            try
            {
                // The returned id is the handle for all later calls on this facade, including the
                // subscriptions and the error-handler registration.
                sessionId = _sessionManager.InitializeSession(profileToUse, new SimpleWpfClient.SessionLog("Wrapper"), 5 * 1000);
            }
            catch (Exception e)
            {
                // The original exception survives only as text (its ToString) inside the message;
                // it is not set as InnerException, so callers see a plain System.Exception. Every
                // command method below wraps failures the same way.
                throw new Exception("Exception in InitializeSession: " + e);
            }

            return sessionId;
        }

        /// <summary>
        /// Builds one RequestedEvent per int in panelEvents, all with the same fixed
        /// IntervalInSeconds 5 and MetadataRetrievalSeconds 300, and connects the session with that
        /// list. For example, a list of three ints yields three requests that differ only in
        /// PanelEvent. A null list throws in the foreach before the try, so that exception is
        /// stored on the returned Task unwrapped.
        /// </summary>
        public async Task ConnectAutomationSession(int sessionId, bool reconnect, int transportType, List<int> panelEvents)
        {
            // convert from  from the wrapper's panelEvents type, 
            // to the SDK's list of RequestedEvents
            List<RequestedEvent> requestedEvents = new List<RequestedEvent>();

            foreach (var panelEvent in panelEvents)
            {
                // The int is cast to PanelEvents without checking it is a defined value, so an
                // unknown number is passed to the SDK as is.
                var requestedEvent = new RequestedEvent
                {
                    PanelEvent = (PanelEvents)panelEvent,
                    IntervalInSeconds = 5,
                    MetadataRetrievalSeconds = 300
                };
                Log.Info($"Facade list conversion {requestedEvent.PanelEvent}:{requestedEvent.ToString()}");
                requestedEvents.Add(requestedEvent);
            }
            try
            {
               // transportType is cast to TransportTypes unchecked as well. Because the method is
               // async, the wrapped exception thrown below reaches the caller through the returned
               // Task, not at the call itself.
               await _sessionManager.ConnectAutomationSession(sessionId, requestedEvents, reconnect, (TransportTypes)transportType);
            }
            catch (Exception e)
            {
                throw new Exception("Exception in ConnectAutomationSession: " + e);
            }
        }

        /// <summary>
        /// Reads a CppEventMonitors struct from native memory and turns each enabled monitor into a
        /// RequestedEvent, in the fixed order area/points, door, output, camera, panel status,
        /// user, authority level, live history. Each request takes at most one rate from the struct
        /// and sets the other field to -1. For example, with only area/points
        /// (BypassPointStatusRate 10) and doors (DoorTextRetrievalRate 60) enabled, the list is
        /// BypassSensors with interval 10 and metadata -1, then DoorChanges with interval -1 and
        /// metadata 60.
        /// </summary>
        public async Task ConnectAutomationSession(int sessionId, bool reconnect, int transportType, IntPtr cppEventMonitorsPtr)
        {
            Log.Info("FACADE:   ConnectAutomationSession()  ENTER");

            // convert from  from the wrapper's event monitor type, 
            // to the SDK's list of RequestedEvents
            List<RequestedEvent> requestedEvents = new List<RequestedEvent>();
            // Holds the last request built; it stays null only when no monitor flag is enabled,
            // which the logging step below tests.
            RequestedEvent requestedEvent = null;

            // PtrToStructure copies the native struct into a managed value, so later changes to
            // the caller's memory have no effect here; the pointer has to reference a complete
            // CppEventMonitors laid out as the managed struct declares.
            var eventMonitors = Marshal.PtrToStructure<CppEventMonitors>(cppEventMonitorsPtr);
            Log.Info("EventMonitor setup:");
            Log.Info($"EnableAreaAndPointsMonitoring: {eventMonitors.EnableAreaAndPointsMonitoring}");
            Log.Info($"EnableDoorMonitoring: {eventMonitors.EnableDoorMonitoring}");
            Log.Info($"EnableOutputMonitoring: {eventMonitors.EnableOutputMonitoring}");
            Log.Info($"EnableCameraMonitoring: {eventMonitors.EnableCameraMonitoring}");
            Log.Info($"EnablePanelStatusMonitoring: {eventMonitors.EnablePanelStatusMonitoring}");
            Log.Info($"EnableUserMonitoring: {eventMonitors.EnableUserMonitoring}");
            Log.Info($"EnableAuthorityLevelMonitoring: {eventMonitors.EnableAuthorityLevelMonitoring}");
            Log.Info($"EnableLiveHistoryMonitoring: {eventMonitors.EnableLiveHistoryMonitoring}");
            Log.Info($"BypassPointStatusRate: {eventMonitors.BypassPointStatusRate}");
            Log.Info($"DoorTextRetrievalRate: {eventMonitors.DoorTextRetrievalRate}");
            Log.Info($"OutputTextRetrievalRate: {eventMonitors.OutputTextRetrievalRate}");
            Log.Info($"CameraMetadataRetrievalRate: {eventMonitors.CameraMetadataRetrievalRate}");
            Log.Info($"PanelStatusRetrievalRate: {eventMonitors.PanelStatusRetrievalRate}");

            // For a numeric flag, Convert.ToBoolean treats any nonzero value as enabled, not only
            // 1; the same holds for each flag test below.
            if (Convert.ToBoolean(eventMonitors.EnableAreaAndPointsMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.BypassSensors,
                    IntervalInSeconds = eventMonitors.BypassPointStatusRate,
                    MetadataRetrievalSeconds = -1
                 };
                requestedEvents.Add(requestedEvent);
            }
            // Door, output and camera monitors take their metadata rate from the struct and pass
            // -1 as the interval, the reverse of area/points and panel status.
            if (Convert.ToBoolean(eventMonitors.EnableDoorMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.DoorChanges,
                    IntervalInSeconds = -1,
                    MetadataRetrievalSeconds = eventMonitors.DoorTextRetrievalRate
                };
                requestedEvents.Add(requestedEvent);
            }
            if (Convert.ToBoolean(eventMonitors.EnableOutputMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.OutputChanges,
                    IntervalInSeconds = -1,
                    MetadataRetrievalSeconds = eventMonitors.OutputTextRetrievalRate
                };
                requestedEvents.Add(requestedEvent);
            }
            if (Convert.ToBoolean(eventMonitors.EnableCameraMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.CameraChanges,
                    IntervalInSeconds = -1,
                    MetadataRetrievalSeconds = eventMonitors.CameraMetadataRetrievalRate
                };
                requestedEvents.Add(requestedEvent);
            }
            // Panel status is the only monitor besides area/points whose interval comes from the
            // struct.
            if (Convert.ToBoolean(eventMonitors.EnablePanelStatusMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.PanelStatus,
                    IntervalInSeconds = eventMonitors.PanelStatusRetrievalRate,
                    MetadataRetrievalSeconds = -1
                };
                requestedEvents.Add(requestedEvent);
            }
            // User, authority-level and live-history monitors take no rate from the struct; both
            // fields are -1.
            if (Convert.ToBoolean(eventMonitors.EnableUserMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.UserChanges,
                    IntervalInSeconds = -1,
                    MetadataRetrievalSeconds = -1
                };
                requestedEvents.Add(requestedEvent);
            }
            if (Convert.ToBoolean(eventMonitors.EnableAuthorityLevelMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.AuthorityLevelChanges,
                    IntervalInSeconds = -1,
                    MetadataRetrievalSeconds = -1
                };
                requestedEvents.Add(requestedEvent);
            }
            if (Convert.ToBoolean(eventMonitors.EnableLiveHistoryMonitoring))
            {
                requestedEvent = new RequestedEvent
                {
                    PanelEvent = PanelEvents.LiveHistory,
                    IntervalInSeconds = -1,
                    MetadataRetrievalSeconds = -1
                };
                requestedEvents.Add(requestedEvent);
            }

            // Logs the final list only when at least one request was built; with every flag off,
            // an empty list is still passed to ConnectAutomationSession below.
            if (requestedEvent!=null)
                foreach (var convertedEvent in requestedEvents)
                {
                    Log.Info($"Facade list conversion {convertedEvent.PanelEvent}:{convertedEvent.ToString()}");
                }

            try
            {
                // The same unchecked casts and async wrapping apply as in the list-based overload.
                await _sessionManager.ConnectAutomationSession(sessionId, requestedEvents, reconnect, (TransportTypes)transportType);
            }
            catch (Exception e)
            {
                throw new Exception("Exception in ConnectAutomationSession: " + e);
            }
        }

        /// <summary>
        /// Disconnect and destroy are separate steps. A disconnected session keeps its entry in
        /// _sdkErrorHandlers and its subscriptions, so that it can connect again; destroy ends both.
        /// </summary>
        public void DisconnectSession(int sessionId)
        {
            // Only the SessionManager is told; the error-handler entry and the Rx chains remain,
            // so bus events published later for this id still reach the native callbacks.
            try
            {
                _sessionManager.DisconnectSession(sessionId);
            }
            catch (Exception e)
            {
                throw new Exception("Exception DisconnectSession: " + e);
            }
        }

        /// <summary>
        /// The SessionManager destroys the session first; if that throws, neither the signal nor
        /// the handler removal runs and all subscriptions for the id stay live. Signalling
        /// _destroyedSessions before removing the handler completes every TakeUntil for this id, so
        /// no live subscription is left to look up the removed entry. Remove on an id with no entry
        /// just returns false.
        /// </summary>
        public void DestroySession(int sessionId)
        {
            try
            {
                _sessionManager.DestroySession(sessionId);
                _destroyedSessions.OnNext(sessionId);
                _sdkErrorHandlers.Remove(sessionId);
            }
            catch (Exception e)
            {
                throw new Exception("Exception DestroySession: " + e);
            }
        }



        public void ActivateBellsCommand(int sessionId, List<int>areaNumbers)
        {
            try
            {
                // Publish returns without any result from the panel; this method reports only
                // exceptions thrown by Publish itself.
                _sessionManager.MessageBus.Publish(new ActivateBellsCommand(sessionId, areaNumbers));
            }
            catch (Exception e)
            {
                throw new Exception("Exception ActivateBellsCommand: " + e);
            }
        }

        /// <summary>
        /// Calling a Subscribe method below twice for the same session makes every matching event
        /// reach the callback twice. Every subscription ends when its session is destroyed.
        /// </summary>
        public delegate void SubscribeToAreaAddedEventDelegate(ref CppAreaAdded cppAreaAdded);
        /// <summary>
        /// Takes two callbacks: areaAddedCallback receives the mapped area, then alarmAddedCallback
        /// receives, one call per alarm, every alarm the cache returns for that session and area.
        /// Within one event the area is always sent before its alarms.
        /// </summary>
        public void SubscribeToAreaAddedEvent(int sessionId, IntPtr areaAddedCallback, IntPtr alarmAddedCallback)
        {
            // The chain is built per call: Where keeps this session's events, TakeUntil completes
            // it when DestroySession signals this id, and the IDisposable from Subscribe is
            // discarded, so destroying the session is the only way to stop it.
            _sessionManager.MessageBus.GetEvent<AreaAddedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        // Mapping happens before any callback, so a mapping failure means neither
                        // the area nor its alarms reach native code, and the cache is not updated
                        // for this event.
                        var cppArea = _mapper.Map<CppAreaAdded>(y);
                        // The delegate is rebuilt from the raw pointer on every event, so the
                        // native function must stay callable until the session is destroyed.
                        var areaAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToAreaAddedEventDelegate>(areaAddedCallback);
                        areaAdded(ref cppArea);

                        // Keep the _areaAlarmCache updated
                        _areaAlarmCache.AddArea(y);

                        // Alarms may return null, which is treated the same as an area with no
                        // alarms to replay.
                        var areaAlarms = _areaAlarmCache.Alarms(y.SessionId, y.AreaNumber);
                        if (areaAlarms != null)
                        {
                            foreach (var alarm in areaAlarms)
                            {
                                // CppAlarm is filled field by field rather than through the
                                // mapper; the alarm-changed handler copies the same five fields.
                                var cppAlarm = new CppAlarm
                                {
                                    SessionId = alarm.SessionId,
                                    AreaNumber = alarm.AreaNumber,
                                    AlarmType = alarm.AlarmType,
                                    ItemNumber = alarm.ItemNumber,
                                    ItemType = alarm.ItemType
                                };
                                // alarmAddedCallback is called through
                                // SubscribeToAlarmChangedEventDelegate, so it must have the same
                                // signature as the callbacks given to
                                // SubscribeToAlarmChangedEvent.
                                var presentAlarm = Marshal.GetDelegateForFunctionPointer<SubscribeToAlarmChangedEventDelegate>(alarmAddedCallback);
                                presentAlarm(ref cppAlarm);
                            }
                        }
                    }

                    catch (Exception ex)
                    {
                        // Each handler failure becomes a CppSdkError whose Message is the
                        // handler's name followed by the exception's ToString; a failure in the
                        // area callback also skips the alarm replay for that event.
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToAreaAddedEvent: " + ex };
                        // RegisterForSdkErrorEvent has to have run for this session: for an
                        // unknown id the indexer throws KeyNotFoundException, and that exception
                        // leaves the observer from inside the catch block.
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToAlarmChangedEventDelegate(ref CppAlarm cppAlarm);
        /// <summary>
        /// Feeds each AreaAlarmStateEvent to the shared cache and forwards only the difference it
        /// returns: each alarm in AddedAlarms goes to alarmAddedCallback, then each one in
        /// RemovedAlarms to alarmRemovedCallback. When both lists are empty, no callback runs for
        /// that event.
        /// </summary>
        public void SubscribeToAlarmChangedEvent(int sessionId, IntPtr alarmAddedCallback, IntPtr alarmRemovedCallback)
        {
            _sessionManager.MessageBus.GetEvent<AreaAlarmStateEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        // The cache is updated before any callback, so if a callback throws, the
                        // cache already holds the new state while the rest of this event's alarms
                        // are not sent.
                        var updatedAlarms = _areaAlarmCache.UpdateAreaAlarms(y);
                        foreach (var alarm in updatedAlarms.AddedAlarms)
                        {
                            var cppAlarm = new CppAlarm
                            {
                                SessionId = alarm.SessionId,
                                AreaNumber = alarm.AreaNumber,
                                AlarmType = alarm.AlarmType,
                                ItemNumber = alarm.ItemNumber,
                                ItemType = alarm.ItemType
                            };
                            var alarmAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToAlarmChangedEventDelegate>(alarmAddedCallback);
                            alarmAdded(ref cppAlarm);
                        }
                        // Removals for an event are sent only after all of its additions.
                        foreach (var alarm in updatedAlarms.RemovedAlarms)
                        {
                            var cppAlarm = new CppAlarm
                            {
                                SessionId = alarm.SessionId,
                                AreaNumber = alarm.AreaNumber,
                                AlarmType = alarm.AlarmType,
                                ItemNumber = alarm.ItemNumber,
                                ItemType = alarm.ItemType
                            };
                            var alarmRemoved = Marshal.GetDelegateForFunctionPointer<SubscribeToAlarmChangedEventDelegate>(alarmRemovedCallback);
                            alarmRemoved(ref cppAlarm);
                        }
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToAlarmChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToAreaArmStateEventDelegate(ref CppAreaArmState cppAreaArmState);
        /// <summary>
        /// Plain forwarding: the event is mapped to CppAreaArmState and passed by ref; unlike the
        /// area-added, area-removed and alarm handlers, it does not touch the alarm cache.
        /// </summary>
        public void SubscribeToAreaArmStateEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<AreaArmStateEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppAreaArmState = _mapper.Map<CppAreaArmState>(y);
                        var areaArmState = Marshal.GetDelegateForFunctionPointer<SubscribeToAreaArmStateEventDelegate>(callback);
                        areaArmState(ref cppAreaArmState);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToAreaArmStateEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToAreaRemovedEventDelegate(ref CppAreaRemoved cppAreaRemoved);
        /// <summary>
        /// Forwards AreaRemovedEvent for one session after dropping the area from the alarm cache;
        /// no alarm-removed callbacks are sent for that area's alarms here.
        /// </summary>
        public void SubscribeToAreaRemovedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<AreaRemovedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        // The cache is changed before mapping and the callback, so the area leaves
                        // the cache even when either of them then fails.
                        _areaAlarmCache.RemoveArea(y);
                        var cppAreaRemoved = _mapper.Map<CppAreaRemoved>(y);
                        var areaRemoved = Marshal.GetDelegateForFunctionPointer<SubscribeToAreaRemovedEventDelegate>(callback);
                        areaRemoved(ref cppAreaRemoved);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToAreaRemovedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        /// <summary>
        /// areaCommand is cast to AreaCommands unchecked and tryForceIfFails goes into the command
        /// unchanged. The area list is written to the console first, so a null list fails in
        /// String.Join and is reported wrapped, with nothing published.
        /// </summary>
        public void ArmAreasCommand(int sessionId, int areaCommand, bool tryForceIfFails, List<int> areaNumbers)
        {
            try
            {
                Console.WriteLine($"FACADE:   Session {sessionId}; Area Command {areaCommand}; For Areas {String.Join<int>(",", areaNumbers)} ");
                _sessionManager.MessageBus.Publish(new ArmAreasCommand(sessionId, areaNumbers, (AreaCommands)areaCommand, tryForceIfFails));
            }
            catch (Exception e)
            {
                throw new Exception("Exception ArmAreasCommand: " + e);
            }
        }

        public void SilenceBellsCommand(int sessionId, List<int> areaNumbers)
        {
            try
            {
                // Takes area numbers and publishes them with the session id; like the other
                // commands, no result is returned here.
                _sessionManager.MessageBus.Publish(new SilenceBellsCommand(sessionId, areaNumbers));
            }
            catch (Exception e)
            {
                throw new Exception("Exception SilenceBellsCommand: " + e);
            }
        }

        public delegate void SubscribeToAuthorityLevelAddedEventDelegate(ref CppAuthorityLevelAdded cppAuthorityLevelAdded);
        /// <summary>
        /// Maps each AuthorityLevelAddedEvent for the session to CppAuthorityLevelAdded and passes
        /// it to the callback.
        /// </summary>
        public void SubscribeToAuthorityLevelAddedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<AuthorityLevelAddedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppAuthorityLevelAdded = _mapper.Map<CppAuthorityLevelAdded>(y);
                        var authorityLevelAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToAuthorityLevelAddedEventDelegate>(callback);
                        authorityLevelAdded(ref cppAuthorityLevelAdded);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToAuthorityLevelAddedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToAuthorityLevelChangedEventDelegate(ref CppAuthorityLevelChanged cppAuthorityLevelChanged);
        /// <summary>
        /// Besides forwarding, dumps the event's authority level through Dumper after mapping and
        /// before the callback; if the dump throws, the callback is skipped and the error handler
        /// gets the exception instead.
        /// </summary>
        public void SubscribeToAuthorityLevelChangedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<AuthorityLevelChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppAuthorityLevelChanged = _mapper.Map<CppAuthorityLevelChanged>(y);
                        Dumper.DumpAuthorities(y.AuthorityLevel);

                        var authorityLevelChanged = Marshal.GetDelegateForFunctionPointer<SubscribeToAuthorityLevelChangedEventDelegate>(callback);
                        authorityLevelChanged(ref cppAuthorityLevelChanged);

                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToAuthorityLevelChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToCameraAddedEventDelegate(ref CppCameraAdded cppCameraAdded);
        /// <summary>
        /// Forwards CameraAddedEvent; the camera address and removal subscriptions below follow the
        /// same map-then-call steps with their own struct types.
        /// </summary>
        public void SubscribeToCameraAddedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<CameraAddedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppCameraAdded = _mapper.Map<CppCameraAdded>(y);
                        var cameraAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToCameraAddedEventDelegate>(callback);
                        cameraAdded(ref cppCameraAdded);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToCameraAddedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToCameraAddressChangedEventDelegate(ref CppCameraAddressChanged cppCameraAddressChanged);
        /// <summary>
        /// Maps CameraAddressChangedEvent to CppCameraAddressChanged; nothing is cached, so each
        /// event is sent as it arrives.
        /// </summary>
        public void SubscribeToCameraAddressChangedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<CameraAddressChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppCameraChanged = _mapper.Map<CppCameraAddressChanged>(y);
                        var cameraChanged = Marshal.GetDelegateForFunctionPointer<SubscribeToCameraAddressChangedEventDelegate>(callback);
                        cameraChanged(ref cppCameraChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToCameraAddressChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToCameraRemovedEventDelegate(ref CppCameraRemoved cppCameraRemoved);
        /// <summary>
        /// Maps CameraRemovedEvent to CppCameraRemoved and passes it by ref.
        /// </summary>
        public void SubscribeToCameraRemovedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<CameraRemovedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppCameraRemoved = _mapper.Map<CppCameraRemoved>(y);
                        var cameraRemoved = Marshal.GetDelegateForFunctionPointer<SubscribeToCameraRemovedEventDelegate>(callback);
                        cameraRemoved(ref cppCameraRemoved);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToCameraRemovedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToSessionConnectedEventDelegate(ref CppEventSessionConnected connectedEvent);
        /// <summary>
        /// Logs once when the subscription is made, not per event; each SessionConnectedEvent for
        /// the session is then mapped and passed to the callback.
        /// </summary>
        public void SubscribeToSessionConnectedEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToSessionConnectedEvent");
            _sessionManager.MessageBus.GetEvent<SessionConnectedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var connectedEvent = _mapper.Map<CppEventSessionConnected>(y);
                        var sessionConnected = Marshal.GetDelegateForFunctionPointer<SubscribeToSessionConnectedEventDelegate>(callback);
                        sessionConnected(ref connectedEvent);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToSessionConnectedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToSessionConnectFailedEventDelegate(ref CppEventSessionConnectFailed connectFailedEvent);
        /// <summary>
        /// Same steps as the connected subscription for SessionConnectFailedEvent; the subscription
        /// stays live after a failed connect, until the session is destroyed.
        /// </summary>
        public void SubscribeToSessionConnectFailedEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToSessionConnectFailedEvent");
            _sessionManager.MessageBus.GetEvent<SessionConnectFailedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var connectFailedEvent = _mapper.Map<CppEventSessionConnectFailed>(y);
                        var connectionFailed = Marshal.GetDelegateForFunctionPointer<SubscribeToSessionConnectFailedEventDelegate>(callback);
                        connectionFailed(ref connectFailedEvent);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToSessionConnectFailedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToSessionClosedEventDelegate(ref CppEventSessionClosed sessionClosedEvent);
        /// <summary>
        /// Forwards SessionClosedEvent; closing does not end this or any other subscription, only
        /// DestroySession does.
        /// </summary>
        public void SubscribeToSessionClosedEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToSessionClosedEvent");
            _sessionManager.MessageBus.GetEvent<SessionClosedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var sessionClosedEvent = _mapper.Map<CppEventSessionClosed>(y);
                        var sessionClosed = Marshal.GetDelegateForFunctionPointer<SubscribeToSessionClosedEventDelegate>(callback);
                        sessionClosed(ref sessionClosedEvent);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToSessionClosedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToConnectionProgressEventDelegate(ref CppConnectionProgress connectionProgress);
        /// <summary>
        /// Forwards every ConnectionProgressEvent for the session; the callback may run several
        /// times during one connect.
        /// </summary>
        public void SubscribeToConnectionProgressEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToConnectionProgressEvent");
            _sessionManager.MessageBus.GetEvent<ConnectionProgressEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var connectionProgress = _mapper.Map<CppConnectionProgress>(y);
                        var connectProgress = Marshal.GetDelegateForFunctionPointer<SubscribeToConnectionProgressEventDelegate>(callback);
                        connectProgress(ref connectionProgress);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToConnectionProgressEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToFeaturesEventDelegate(ref CppFeaturesEvent features);
        /// <summary>
        /// Maps FeaturesEvent to CppFeaturesEvent; like the other session-level subscriptions it
        /// writes a log line only when subscribing.
        /// </summary>
        public void SubscribeToFeaturesEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToFeaturesEvent");
            _sessionManager.MessageBus.GetEvent<FeaturesEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var featuresSupported = _mapper.Map<CppFeaturesEvent>(y);
                        var featuresEvent = Marshal.GetDelegateForFunctionPointer<SubscribeToFeaturesEventDelegate>(callback);
                        featuresEvent(ref featuresSupported);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToFeaturesEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToDoorAddedEventDelegate(ref CppDoorAdded cppDoorAdded);
        /// <summary>
        /// Forwards DoorAddedEvent; door state and removal events below use their own structs and
        /// callbacks.
        /// </summary>
        public void SubscribeToDoorAddedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<DoorAddedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppDoorAdded = _mapper.Map<CppDoorAdded>(y);
                        var doorAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToDoorAddedEventDelegate>(callback);
                        doorAdded(ref cppDoorAdded);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToDoorAddedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToDoorStateChangedEventDelegate(ref CppDoorStateChanged cppDoorStateChanged);
        /// <summary>
        /// Maps DoorStateChangedEvent to CppDoorStateChanged and calls the callback once per event.
        /// </summary>
        public void SubscribeToDoorStateChangedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<DoorStateChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppDoorStateChanged = _mapper.Map<CppDoorStateChanged>(y);
                        var doorStateChanged = Marshal.GetDelegateForFunctionPointer<SubscribeToDoorStateChangedEventDelegate>(callback);
                        doorStateChanged(ref cppDoorStateChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToDoorStateChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToDoorRemovedEventDelegate(ref CppDoorRemoved cppDoorRemoved);
        /// <summary>
        /// Maps DoorRemovedEvent to CppDoorRemoved and passes it by ref.
        /// </summary>
        public void SubscribeToDoorRemovedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<DoorRemovedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppDoorRemoved = _mapper.Map<CppDoorRemoved >(y);
                        var doorRemoved = Marshal.GetDelegateForFunctionPointer<SubscribeToDoorRemovedEventDelegate>(callback);
                        doorRemoved(ref cppDoorRemoved);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToDoorRemovedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }



        /// <summary>
        /// doorCommand is cast to DoorCommands unchecked, so any int reaches the published command.
        /// </summary>
        public void SetDoorModeCommand(int sessionId, int doorNumber, int doorCommand)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new SetDoorModeCommand(sessionId, doorNumber, (DoorCommands)doorCommand));
            }
            catch (Exception e)
            {
                throw new Exception("Exception SetDoorModeCommand: " + e);
            }
        }

        /// <summary>
        /// Callback signature used by RegisterForOperationFailedEvent; its struct comes from the
        /// mapper.
        /// </summary>
        public delegate void RegisterForOperationFailedEventDelegate(ref CppOperationFailed cppOperationFailed);


        /// <summary>
        /// Stores the callback as this session's error handler, then subscribes it to
        /// SdkErrorEvent. Every other subscription sends its own failures to the same stored
        /// pointer, so this is the registration to make first. Dictionary.Add throws
        /// ArgumentException when the session already has a handler, before any subscription is
        /// made; once DestroySession removes the entry, the id can be registered again.
        /// </summary>
        public void RegisterForSdkErrorEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: RegisterForSdkErrorEvent");
            _sdkErrorHandlers.Add(sessionId, callback);
            _sessionManager.MessageBus.GetEvent<SdkErrorEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        // Message and Exception are joined with string +, so a null Exception adds
                        // nothing and the text is just Message.
                        var cppError = new CppSdkError
                        {
                            Message = y.Message + y.Exception
                        };
                        // Uses the dictionary entry rather than the callback argument; both hold
                        // the same pointer while the entry exists.
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppError);
                    }

                    catch (Exception ex)
                    {
                        // If the handler itself throws, the catch calls the same handler again
                        // with that exception's text; a second throw leaves the observer.
                        var cppError = new CppSdkError { Message = "Exception in RegisterForSdkErrorEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppError);
                    }
                });
        }

        /// <summary>
        /// Failures reported by the SDK go to this method's own callback, while exceptions inside
        /// this handler go to the stored SDK-error handler.
        /// </summary>
        public void RegisterForOperationFailedEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: RegisterForOperationFailedEvent");
            _sessionManager.MessageBus.GetEvent<OperationFailedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppOperationFailed = _mapper.Map<CppOperationFailed>(y);
                        var operationFailedHandler = Marshal.GetDelegateForFunctionPointer<RegisterForOperationFailedEventDelegate>(callback);
                        operationFailedHandler(ref cppOperationFailed);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in RegisterForOperationFailedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToEventLogMessageEventDelegate(ref CppEventLogMessage cppEventLogMessage);
        /// <summary>
        /// Each message is written to the HistoryDump logger as a tab-separated line (time stamp,
        /// log number, event id, contact id, text) and to the console, counted in _count, then
        /// mapped and passed to the callback. When the event id is 295, the console gets the batch
        /// total after the callback. For example, three ordinary messages followed by a 295 print a
        /// total of 4, since the 295 message is counted before the check.
        /// </summary>
        public void SubscribeToEventLogMessageEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<EventLogMessageEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        // Log all entries separately to HistoryDumpLoging to simplify Unit Testing.
                        HistoryDumpLog.Info($"{y.TimeStamp}\t{y.EventLogNumber}\t{y.EventId}\t{y.ContactId}\t{y.LogMessage}");
                        // The counter goes up before mapping, so a message whose mapping or
                        // callback fails is still counted; messages from all sessions add into
                        // this one counter.
                        _count++;
                        Console.WriteLine($"FACADE-HISTORYDUMP: Event Id:{y.EventId}: Message Received {y.LogMessage}; EventLog # {y.EventLogNumber};  TimeStamp {y.TimeStamp.ToString(CultureInfo.InvariantCulture)} ");
                        var cppEventLogMessage = _mapper.Map<CppEventLogMessage>(y);
                        var cppEventLogMessageCallback = Marshal.GetDelegateForFunctionPointer<SubscribeToEventLogMessageEventDelegate>(callback);
                        cppEventLogMessageCallback(ref cppEventLogMessage);

                        // PanelTime (Id 295) is sent at the end of each set of UL/DL events, so if we see a 295, output the total event count
                        if (y.EventId == 295)
                        {
                            Console.WriteLine($"FACADE-HISTORYDUMP: total received for batch: {_count}");
                            // The reset runs only after the 295 message's callback returns; if
                            // that callback throws, the count carries into the next batch.
                            _count = 0;  // Reset accumulator...in this UnitTest context
                        }
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in EventLogMessageEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }

                });

        }

        public delegate void SubscribeToEntityTextChangedEventDelegate(ref CppEntityTextChanged cppEntityTextChangedEvent);
        /// <summary>
        /// Maps EntityTextChangedEvent to CppEntityTextChanged and passes it to the callback.
        /// </summary>
        public void SubscribeToEntityTextChangedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<EntityTextChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppEntityTextChanged = _mapper.Map<CppEntityTextChanged>(y);
                        var cppEntityTextChangedEvent = Marshal.GetDelegateForFunctionPointer<SubscribeToEntityTextChangedEventDelegate>(callback);
                        cppEntityTextChangedEvent(ref cppEntityTextChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToEntityTextChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToPointAreaChangedEventDelegate(ref CppPointAreaChanged cppPointAreaChangedEvent);
        /// <summary>
        /// Maps PointAreaChangedEvent to CppPointAreaChanged and passes it to the callback.
        /// </summary>
        public void SubscribeToPointAreaChangedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PointAreaChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPointAreaChanged = _mapper.Map<CppPointAreaChanged>(y);
                        var cppPointAreaChangedEvent = Marshal.GetDelegateForFunctionPointer<SubscribeToPointAreaChangedEventDelegate>(callback);
                        cppPointAreaChangedEvent(ref cppPointAreaChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToPointAreaChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        /// <summary>
        /// Each Refresh method publishes a command carrying only the session id and returns at
        /// once; the refresh itself is done by whatever takes that command from the bus.
        /// </summary>
        public void RefreshOutputTextCommand(int sessionId)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new RefreshOutputTextCommand(sessionId));
            }
            catch (Exception e)
            {
                throw new Exception("Exception RefreshOutputTextCommand: " + e);
            }
        }

        /// <summary>
        /// Same shape as RefreshOutputTextCommand with a door-text command.
        /// </summary>
        public void RefreshDoorTextCommand(int sessionId)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new RefreshDoorTextCommand(sessionId));
            }
            catch (Exception e)
            {
                throw new Exception("Exception RefreshDoorTextCommand: " + e);
            }
        }

        /// <summary>
        /// Same shape with a camera-metadata command.
        /// </summary>
        public void RefreshCameraMetadataCommand(int sessionId)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new RefreshCameraMetadataCommand(sessionId));
            }
            catch (Exception e)
            {
                throw new Exception("Exception RefreshCameraMetadataCommand: " + e);
            }
        }

        /// <summary>
        /// Same shape with an authority-levels command.
        /// </summary>
        public void RefreshAuthorityLevelsCommand(int sessionId)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new RefreshAuthorityLevelsCommand(sessionId));
            }
            catch (Exception e)
            {
                throw new Exception("Exception RefreshAuthorityLevelsCommand: " + e);
            }
        }

        /// <summary>
        /// Same shape as the other Refresh methods; only the published command type differs from
        /// the method's name.
        /// </summary>
        public void RefreshUserTextCommand(int sessionId)
        {
            try
            {
                // NOTE: official public naming for this is RefreshUserText - but we can't 
                // change our polites .h interface...just the Facade interface

                _sessionManager.MessageBus.Publish(new RefreshUserNamesCommand(sessionId));
            }
            catch (Exception e)
            {
                throw new Exception("Exception RefreshUserTextCommand: " + e);
            }
        }






        /// <summary>
        /// outputCommand is cast to OutputCommands unchecked; outputNumber is passed as is.
        /// </summary>
        public void ControlOutputCommand(int sessionId, int outputNumber, int outputCommand)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new ControlOutputCommand(sessionId, outputNumber, (OutputCommands)outputCommand));
            }
            catch (Exception e)
            {
                throw new Exception("Exception ControlOutputCommand: " + e);
            }
        }

        public delegate void SubscribeToOutputAddedEventDelegate(ref CppOutputAdded cppOutputAdded);
        /// <summary>
        /// Maps OutputAddedEvent to CppOutputAdded; the output removal and state subscriptions
        /// below follow the same steps.
        /// </summary>
        public void SubscribeToOutputAddedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<OutputAddedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppOutputAdded = _mapper.Map<CppOutputAdded>(y);
                        var outputAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToOutputAddedEventDelegate>(callback);
                        outputAdded(ref cppOutputAdded);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToOutputAddedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToOutputRemovedEventDelegate(ref CppOutputRemoved cppOutputRemoved);
        /// <summary>
        /// Maps OutputRemovedEvent to CppOutputRemoved and passes it by ref.
        /// </summary>
        public void SubscribeToOutputRemovedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<OutputRemovedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppOutputRemoved = _mapper.Map<CppOutputRemoved>(y);
                        var outputRemoved = Marshal.GetDelegateForFunctionPointer<SubscribeToOutputRemovedEventDelegate>(callback);
                        outputRemoved(ref cppOutputRemoved);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToOutputRemovedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToOutputStateChangedEventDelegate(ref CppOutputStateChanged cppOutputStateChanged);
        /// <summary>
        /// Maps OutputStateChangedEvent to CppOutputStateChanged and calls the callback once per
        /// event.
        /// </summary>
        public void SubscribeToOutputStateChangedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<OutputStateChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppOutputStateChanged = _mapper.Map<CppOutputStateChanged>(y);
                        var outputStateChanged = Marshal.GetDelegateForFunctionPointer<SubscribeToOutputStateChangedEventDelegate>(callback);
                        outputStateChanged(ref cppOutputStateChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToOutputStateChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToBatteryStateChangedEventDelegate(ref CppBatteryStateChanged cppBatteryStateChanged);
        /// <summary>
        /// Logs once when subscribing, then maps each BatteryStateChangedEvent to
        /// CppBatteryStateChanged.
        /// </summary>
        public void SubscribeToBatteryStateChangedEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToBatteryStateChangedEvent");
            _sessionManager.MessageBus.GetEvent<BatteryStateChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppBatteryStateChanged = _mapper.Map<CppBatteryStateChanged>(y);
                        var batteryStateChanged = Marshal.GetDelegateForFunctionPointer<SubscribeToBatteryStateChangedEventDelegate>(callback);
                        batteryStateChanged(ref cppBatteryStateChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToBatteryStateChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToPowerStateChangedEventDelegate(ref CppPowerStateChanged cppPowerStateChanged);
        /// <summary>
        /// Logs once when subscribing, then maps each PowerStateChangedEvent to
        /// CppPowerStateChanged.
        /// </summary>
        public void SubscribeToPowerStateChangedEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToPowerStateChangedEvent");
            _sessionManager.MessageBus.GetEvent<PowerStateChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPowerStateChanged = _mapper.Map<CppPowerStateChanged>(y);
                        var powerStateChanged = Marshal.GetDelegateForFunctionPointer<SubscribeToPowerStateChangedEventDelegate>(callback);
                        powerStateChanged(ref cppPowerStateChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToPowerStateChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToPanelTimeEventDelegate(ref CppPanelTime panelTime);
        /// <summary>
        /// Builds CppPanelTime by hand from the components of y.PanelTime rather than through the
        /// mapper, so anything finer than seconds is dropped. For example, a panel time of 14:05:09
        /// plus a fraction gives Hour 14, Minute 5 and Second 9.
        /// </summary>
        public void SubscribeToPanelTimeEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToPanelTimeEvent");
            _sessionManager.MessageBus.GetEvent<PanelTimeEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPanelTime = new CppPanelTime
                        {
                            SessionId = y.SessionId,
                            Year = y.PanelTime.Year,
                            Month = y.PanelTime.Month,
                            Day = y.PanelTime.Day,
                            Hour = y.PanelTime.Hour,
                            Minute = y.PanelTime.Minute,
                            Second = y.PanelTime.Second
                        };
                        var panelTimeEvent = Marshal.GetDelegateForFunctionPointer<SubscribeToPanelTimeEventDelegate>(callback);
                        panelTimeEvent(ref cppPanelTime);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToPanelTimeEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });

        }

        public delegate void SubscribeToEventLogChangedEventDelegate(ref CppEventLogChanged cppEventLogChangedEvent);
        /// <summary>
        /// Subscribes to EventLogStateChangedEvent and maps it to CppEventLogChanged, a struct
        /// whose name differs from the event's.
        /// </summary>
        public void SubscribeToEventLogChangedEvent(int sessionId, IntPtr callback)
        {
            Log.Info("FACADE: SubscribeToEventLogChangedEvent");
            _sessionManager.MessageBus.GetEvent<EventLogStateChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppEventLogChanged = _mapper.Map<CppEventLogChanged>(y);
                        var cppEventLogChangedEvent = Marshal.GetDelegateForFunctionPointer<SubscribeToEventLogChangedEventDelegate>(callback);
                        cppEventLogChangedEvent(ref cppEventLogChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception in SubscribeToEventLogChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }



        /// <summary>
        /// Publishes SyncPanelTimeCommand with only the session id and returns without a result.
        /// </summary>
        public void SyncPanelTime(int sessionId)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new SyncPanelTimeCommand(sessionId));
            }
            catch (Exception e)
            {
                throw new Exception("Exception SyncPanelTime: " + e);
            }
        }

        /// <summary>
        /// Returns void; the only path in this class that hands a panel time to native code is
        /// SubscribeToPanelTimeEvent.
        /// </summary>
        public void GetPanelTime(int sessionId)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new GetPanelTimeCommand(sessionId));
            }
            catch (Exception e)
            {
                throw new Exception("Exception GetPanelTime: " + e);
            }
        }


        public delegate void SubscribeToPointAddedEventDelegate(ref CppPointAdded cppPointAdded);
        /// <summary>
        /// Maps PointAddedEvent to CppPointAdded; point state and removal events below follow the
        /// same steps.
        /// </summary>
        public void SubscribeToPointAddedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PointAddedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPointAdded = _mapper.Map<CppPointAdded>(y);
                        var pointAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToPointAddedEventDelegate>(callback);
                        pointAdded(ref cppPointAdded);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToPointAddedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToPointStateChangedEventDelegate(ref CppPointStateChanged cppPointStateChanged);
        /// <summary>
        /// Maps PointStateChangedEvent to CppPointStateChanged and passes it by ref.
        /// </summary>
        public void SubscribeToPointStateChangedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PointStateChangedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPointStateChanged = _mapper.Map<CppPointStateChanged>(y);
                        var pointStateChanged = Marshal.GetDelegateForFunctionPointer<SubscribeToPointStateChangedEventDelegate>(callback);
                        pointStateChanged(ref cppPointStateChanged);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToPointStateChangedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }

        public delegate void SubscribeToPointRemovedEventDelegate(ref CppPointRemoved cppPointRemoved);
        /// <summary>
        /// Maps PointRemovedEvent to CppPointRemoved and passes it by ref.
        /// </summary>
        public void SubscribeToPointRemovedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PointRemovedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPointRemoved = _mapper.Map<CppPointRemoved>(y);
                        var pointRemoved = Marshal.GetDelegateForFunctionPointer<SubscribeToPointRemovedEventDelegate>(callback);
                        pointRemoved(ref cppPointRemoved);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToPointRemovedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }
                });
        }



        /// <summary>
        /// Passes the point numbers to the command as the given list; an empty list is published
        /// like any other.
        /// </summary>
        public void BypassPointsCommand(int sessionId, List<int> pointNumbers)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new BypassPointsCommand(sessionId, pointNumbers));
            }
            catch (Exception e)
            {
                throw new Exception("Exception BypassPointsCommand: " + e);
            }
        }

        /// <summary>
        /// Publishes UnbypassPointsCommand with the same arguments as BypassPointsCommand.
        /// </summary>
        public void UnBypassPointsCommand(int sessionId, List<int> pointNumbers)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new UnbypassPointsCommand(sessionId, pointNumbers));
            }
            catch (Exception e)
            {
                throw new Exception("Exception BypassPointsCommand: " + e);
            }
        }

        /// <summary>
        /// Takes area numbers, not point numbers, and publishes them in ResetSensorsCommand.
        /// </summary>
        public void ResetSensorsCommand(int sessionId, List<int> areaNumbers)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new ResetSensorsCommand(sessionId, areaNumbers));
            }
            catch (Exception e)
            {
                throw new Exception("Exception ResetSensorsCommand: " + e);
            }
        }


        /// <summary>
        /// diagnosticReport is cast to DiagnosticReports unchecked and published with the session
        /// id.
        /// </summary>
        public void SendReportCommand(int sessionId, int diagnosticReport)
        {
            try
            {
                _sessionManager.MessageBus.Publish(new SendReportCommand(sessionId, (DiagnosticReports)diagnosticReport));
            }
            catch (Exception e)
            {
                throw new Exception("Exception SendReportCommand: " + e);
            }
        }

        /// <summary>
        /// Reads a CppPanelUserInfo from native memory, maps it to an AddPanelUserCommand whose
        /// session id comes from the struct, appends one AreaAuthorityLevel per entry of the native
        /// array, and publishes the command. The struct and its array only need to stay valid until
        /// this returns, since the values are copied into the managed command first.
        /// </summary>
        public unsafe void SendAddPanelUserCommand( IntPtr cppPanelUserInfoPtr)
        {
            try
            {
                Log.Info("FACADE:   SendAddPanelUserCommand()  ENTER");
                // PtrToStructure copies the struct, but AreaAuthorityLevelsArray in the copy is
                // still the caller's native pointer, read directly in the loop below.
                var cppPanelUserInfo = Marshal.PtrToStructure<CppPanelUserInfo>(cppPanelUserInfoPtr);
                var convertedPanelUser = _mapper.Map<AddPanelUserCommand>(cppPanelUserInfo);

                // The PIN, RFID, site code and card data are masked in the log; the name is
                // written in plain text.
                Log.Info($"FACADE:   SendAddPanelUserCommand() SessionId: {convertedPanelUser.SessionId}, UserNumber: {convertedPanelUser.UserNumber}; " 
                + $" Name:{convertedPanelUser.Name} , PinCode: ***; UserGroup:{convertedPanelUser.UserGroup}"
                + $" Languages:{convertedPanelUser.Languages}, RFIdSupervised:{convertedPanelUser.RfidSupervised}, RFID: ***  "
                + $" CardType: {convertedPanelUser.IdCardType}, Site: ***"
                + $" Card: ***"
                + $" Remote: {convertedPanelUser.UserBasedRemoteAccess}");

                // The loop reads NumAuthorityLevels entries through the pointer, so the caller
                // must supply at least that many; with a count of zero the pointer is never read.
                // For example, a count of 2 reads entries 0 and 1 and adds two items to the list
                // the mapper produced.
                for (int i = 0; i < cppPanelUserInfo.NumAuthorityLevels; i++)
                {
                    var aal = new AreaAuthorityLevel
                    {
                        AreaNumber = cppPanelUserInfo.AreaAuthorityLevelsArray[i].AreaNumber,
                        AuthorityLevel = cppPanelUserInfo.AreaAuthorityLevelsArray[i].AuthorityLevel,
                    };
                    convertedPanelUser.AreaAuthorityLevels.Add(aal);
                    Log.Info($"FACADE:   SendUpdatePanelUserCommand()  AreaAuth Loop:  AreaNumber: {aal.AreaNumber};  AuthLevel: {aal.AuthorityLevel} ");
                }

            // Only the user number is written in clear here; site and card stay masked.
            Log.Info($"CALL TO SESSIONMANAGER AddUser: {convertedPanelUser.UserNumber}; Site: ***; Card: ***");


            // The mapped command object itself is published, so its type decides which bus handler
            // takes it.
            _sessionManager.MessageBus.Publish(convertedPanelUser);
            }
            catch (Exception e)
            {
                throw new Exception("Exception SendAddPanelUserCommand: " + e);
            }
        }

        public void SendDeletePanelUserCommand(int sessionId, int userNumber)
        {
            try
            {
                // Publishes the delete with the session id and user number and returns.
                _sessionManager.MessageBus.Publish(new DeletePanelUserCommand(sessionId, userNumber));
            }
            catch (Exception e)
            {
                throw new Exception("Exception SendDeletePanelUserCommand: " + e);
            }
        }

        public void SendGetPanelUserCommand(int sessionId, int userNumber)
        {
            try
            {
                // Only publishes a request; in this class, user details reach native code through
                // SubscribeToPanelUserInfoEvent.
                _sessionManager.MessageBus.Publish(new GetPanelUserCommand(sessionId, userNumber));
            }
            catch (Exception e)
            {
                throw new Exception("Exception SendGetPanelUserCommand: " + e);
            }
        }

        /// <summary>
        /// Same steps as SendAddPanelUserCommand but maps to UpdatePanelUserCommand and writes
        /// progress to the console instead of the log, without printing the user's name.
        /// </summary>
        public unsafe void SendUpdatePanelUserCommand(IntPtr cppPanelUserInfoPtr)
        {
            try
            {
                // Mapping runs before the entry message, so a pointer that cannot be read fails
                // before anything is printed.
                var cppPanelUserInfo = Marshal.PtrToStructure<CppPanelUserInfo>(cppPanelUserInfoPtr);
                var convertedPanelUser = _mapper.Map<UpdatePanelUserCommand>(cppPanelUserInfo);

                Console.WriteLine("FACADE:   SendUpdatePanelUserCommand()  ENTER");
                Console.WriteLine($"FACADE:   SendUpdatePanelUserCommand() UserNumber: {convertedPanelUser.UserNumber}; "
                        + $" PinCode: ***; Site: ***"
                       + $" Card: ***");


                // The same precondition holds as for adding a user: the native array must have at
                // least NumAuthorityLevels entries.
                for (int i = 0; i < cppPanelUserInfo.NumAuthorityLevels; i++)
                {
                    var aal = new AreaAuthorityLevel
                    {
                        AreaNumber = cppPanelUserInfo.AreaAuthorityLevelsArray[i].AreaNumber,
                        AuthorityLevel = cppPanelUserInfo.AreaAuthorityLevelsArray[i].AuthorityLevel,
                    };
                    convertedPanelUser.AreaAuthorityLevels.Add(aal);
                    Console.WriteLine($"FACADE:   SendUpdatePanelUserCommand()  AreaAuth Loop:  AreaNumber: {aal.AreaNumber};  AuthLevel: {aal.AuthorityLevel} ");
                }

                Console.WriteLine($"CALL TO SESSIONMANAGER UpdateUser: {convertedPanelUser.UserNumber}; Site: ***; Card: ***");
                _sessionManager.MessageBus.Publish(convertedPanelUser);
            }
            catch (Exception e)
            {
                throw new Exception("Exception SendUpdatePanelUserCommand: " + e);
            }
        }

        public delegate void SubscribeToPanelUsersAddedEventDelegate(ref CppPanelUsersAdded cppPanelUsersAdded);
        /// <summary>
        /// Copies the user numbers from the event's summaries into a native int array, passes it to
        /// the callback in CppPanelUsersAdded, and frees it once the callback returns. The array
        /// lives only for that call, so the native side must copy any numbers it keeps. For
        /// example, summaries for users 1, 4 and 9 give numberOfUserNumbers 3 and
        /// configuredUserNumbers pointing at 1, 4, 9.
        /// </summary>
        public unsafe void SubscribeToPanelUsersAddedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PanelUsersAddedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    // Written for every event before the try block, so it appears even when the
                    // handler later fails.
                    Console.WriteLine("panel user added event");
                    try
                    {
                        var userCount = y.UserSummaries.Count;
                        var cppUsersAdded = new CppPanelUsersAdded { SessionId = sessionId };
                        // The block is sizeof(int) times the user count, in unmanaged memory the
                        // garbage collector neither moves nor frees; AllocHGlobal throws
                        // OutOfMemoryException if it cannot allocate.
                        var outputArrayPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(int)) * userCount);

                        // configuredUserNumbers is a raw int pointer, which is why the method is
                        // marked unsafe.
                        cppUsersAdded.configuredUserNumbers = (int*)outputArrayPtr.ToPointer();
                        for (int i = 0; i < userCount; i++)
                        {
                            cppUsersAdded.configuredUserNumbers[i] = y.UserSummaries[i].UserNumber;
                        }

                        // numberOfUserNumbers tells the native side how many ints it may read from
                        // the pointer.
                        cppUsersAdded.numberOfUserNumbers = (uint)userCount;

                        var usersAdded = Marshal.GetDelegateForFunctionPointer<SubscribeToPanelUsersAddedEventDelegate>(callback);
                        usersAdded(ref cppUsersAdded);

                        // After this call the pointer handed to the callback no longer refers to
                        // valid memory.
                        Marshal.FreeHGlobal(outputArrayPtr);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToPanelUsersAddedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }


                });
        }

        public delegate void SubscribeToPanelUserDeletedEventDelegate(ref CppPanelUserDeleted cppPanelUserDeleted);
        /// <summary>
        /// Maps PanelUserDeletedEvent to CppPanelUserDeleted; no unmanaged memory is involved.
        /// </summary>
        public void SubscribeToPanelUserDeletedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PanelUserDeletedEvent>()
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPanelUserDeleted = _mapper.Map<CppPanelUserDeleted>(y);
                        var userDeleted = Marshal.GetDelegateForFunctionPointer<SubscribeToPanelUserDeletedEventDelegate>(callback);
                        userDeleted(ref cppPanelUserDeleted);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToPanelUserDeletedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }


                });
        }

        public delegate void SubscribeToPanelUserInfoEventDelegate(ref CppPanelUserInfo cppPanelUserInfo);
        /// <summary>
        /// Maps the event to CppPanelUserInfo, then replaces its AreaAuthorityLevelsArray with a
        /// fresh unmanaged copy of y.AreaAuthorityLevels and sets NumAuthorityLevels to match
        /// before calling back; this is the reverse of the array reading in
        /// SendAddPanelUserCommand. Whatever the mapper put in the pointer field is overwritten,
        /// and the block is freed when the callback returns.
        /// </summary>
        public unsafe void SubscribeToPanelUserInfoEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PanelUserInfoEvent>()   // This PanelUserInfoEvent is Fired after User Added/Updated
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPanelUserInfo = _mapper.Map<CppPanelUserInfo>(y);

                        // Prints the non-sensitive fields, including the name, while card data,
                        // PIN, RFID and site code stay masked.
                        Console.WriteLine($"SessionId: {cppPanelUserInfo.SessionId} "
                                          + $"User Group: {cppPanelUserInfo.UserGroup}, CardData: *** "
                                          + $"Card Type: {cppPanelUserInfo.IdCardType}, UserName: {cppPanelUserInfo.Name} "
                                          + $"Pincode: ***, Rfid: *** "
                                          + $"RfidSupervised: {cppPanelUserInfo.RfidSupervised}, SiteCode: *** "
                                          + $"RemoteAccess: {cppPanelUserInfo.UserBasedRemoteAccess}, SessionId: {cppPanelUserInfo.SessionId} "
                                          + $"Language: {cppPanelUserInfo.Languages}, User#: {cppPanelUserInfo.UserNumber}");


                        int areaCount = y.AreaAuthorityLevels.Count;

                        // Allocates areaCount entries at the unmanaged size of
                        // CppAreaAuthorityLevel; for 3 areas that is 3 times Marshal.SizeOf of the
                        // struct.
                        var outputArrayPtr = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(CppAreaAuthorityLevel)) * areaCount);
                        cppPanelUserInfo.AreaAuthorityLevelsArray = (CppAreaAuthorityLevel*)outputArrayPtr.ToPointer();

                        // Each entry is written through the pointer; AuthorityLevel and AreaNumber
                        // are the only fields set.
                        for (int i = 0; i < areaCount; i++)
                        {
                            cppPanelUserInfo.AreaAuthorityLevelsArray[i].AuthorityLevel = y.AreaAuthorityLevels[i].AuthorityLevel;
                            cppPanelUserInfo.AreaAuthorityLevelsArray[i].AreaNumber = y.AreaAuthorityLevels[i].AreaNumber;
                        }

                        // The count comes from the same managed list as the loop, so it always
                        // matches the number of entries written.
                        cppPanelUserInfo.NumAuthorityLevels = (uint)areaCount;

                        var panelUserInfoEvent = Marshal.GetDelegateForFunctionPointer<SubscribeToPanelUserInfoEventDelegate>(callback);
                        panelUserInfoEvent(ref cppPanelUserInfo);

                        // Freed right after the callback; the native side must have copied the
                        // authority levels it needs by then.
                        Marshal.FreeHGlobal(outputArrayPtr);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToPanelUserInfoEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }


                });
        }

        public delegate void SubscribeToPanelUserSummaryUpdatedEventDelegate(ref CppPanelUserSummaryUpdated cppPanelUserUpdated);
        /// <summary>
        /// Subscribes to PanelUserUpdatedEvent and maps it to CppPanelUserSummaryUpdated, a struct
        /// whose name differs from the event's.
        /// </summary>
        public void SubscribeToPanelUserSummaryUpdatedEvent(int sessionId, IntPtr callback)
        {
            _sessionManager.MessageBus.GetEvent<PanelUserUpdatedEvent>()       // This PanelUserUpdatedEvent is Fired after either User Added / Updated
                .Where(x => x.SessionId == sessionId)
                .TakeUntil(_destroyedSessions.Where(id => id == sessionId))
                .Subscribe(y =>
                {
                    try
                    {
                        var cppPanelUserUpdated = _mapper.Map<CppPanelUserSummaryUpdated>(y);
                        var panelUserUpdatedEvent = Marshal.GetDelegateForFunctionPointer<SubscribeToPanelUserSummaryUpdatedEventDelegate>(callback);
                        panelUserUpdatedEvent(ref cppPanelUserUpdated);
                    }

                    catch (Exception ex)
                    {
                        var cppSdkError = new CppSdkError { Message = "Exception SubscribeToPanelUserSummaryUpdatedEvent: " + ex };
                        var errorHandler = Marshal.GetDelegateForFunctionPointer<RegisterForSdkErrorEventDelegate>(_sdkErrorHandlers[sessionId]);
                        errorHandler(ref cppSdkError);
                    }


                });
        }
    }
}
