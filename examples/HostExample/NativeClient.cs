/*
 * Stands in for the native caller of SessionManagerFacade. Register builds, by reflection, one
 * delegate of each facade callback type, bound to a Recorder, and passes its function pointer to
 * the facade. When a callback fires, the Recorder runs its copy function on the structure while
 * the call lasts, and Record stores the result under the event's name and raises Received. Connect
 * and SendUser write structures into unmanaged memory, make the facade call, and free the memory
 * afterwards. Initialize or Register must run before Connect or SendUser, because both read
 * SessionId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Facade;
using Facade.Structs;
using Ixdalin.Security.Sdk.Enumerations;
using F = Facade.SessionManagerFacade;

namespace HostExample
{
    /// <summary>
    /// Does the native client's part: it hands the facade a function pointer for every event, of the
    /// facade's delegate type, and builds the structures the facade reads in unmanaged memory. Every
    /// callback is recorded in Events and raised through Received.
    /// </summary>
    public sealed unsafe class NativeClient
    {
        /// <summary>
        /// A const, so that it can serve as Connect's default argument; the facade takes the
        /// transport as an int.
        /// </summary>
        public const int TransportTls = (int)TransportTypes.Tls;

        /// <summary>
        /// The user numbers a users-added callback pointed at, copied while the call lasted.
        /// </summary>
        public record UsersAdded(int SessionId, int[] UserNumbers);

        /// <summary>
        /// A user info callback with the area authority levels its array held.
        /// </summary>
        public record UserInfo(CppPanelUserInfo Info, CppAreaAuthorityLevel[] AreaAuthorityLevels);

        // The delegates behind the function pointers must live as long as the facade may call them.
        private readonly List<Delegate> _callbacks = new List<Delegate>();
        /// <summary>
        /// Each recorded callback in arrival order, paired with its event name; Record and the
        /// Events getter both lock it.
        /// </summary>
        private readonly List<(string Name, object Value)> _events = new List<(string Name, object Value)>();

        /// <summary>
        /// One facade per client, and the Program reaches it directly for commands that need no
        /// unmanaged structure.
        /// </summary>
        public SessionManagerFacade Facade { get; } = new SessionManagerFacade();

        /// <summary>
        /// Stays 0 until Register stores the id that InitializeSession returned.
        /// </summary>
        public int SessionId { get; private set; }

        /// <summary>
        /// Raised once for each entry that Record adds, after the entry is stored.
        /// </summary>
        public event Action<string, object> Received;

        public List<(string Name, object Value)> Events
        {
            get
            {
                lock (_events)
                {
                    // Returns a snapshot, so callers can enumerate it while callbacks keep adding
                    // entries.
                    return _events.ToList();
                }
            }
        }

        /// <summary>
        /// Filters by event name and casts each value to T. Plain callbacks hold the boxed
        /// structure, PanelUsersAdded holds a UsersAdded and PanelUserInfo holds a UserInfo. A
        /// wrong T throws InvalidCastException.
        /// </summary>
        public List<T> All<T>(string name) => Events.Where(e => e.Name == name).Select(e => (T)e.Value).ToList();

        /// <summary>
        /// Initialises a session and registers a callback for every event.
        /// </summary>
        public int Initialize(string address, int port, string passcode)
        {
            // The returned session id goes to Register, which stores it and subscribes to every
            // event.
            Register(Facade.InitializeSession("Example panel", 0, address, port, "", "", "", passcode));
            return SessionId;
        }

        /// <summary>
        /// Registers a callback for every event of the session, the SDK error first.
        /// </summary>
        public void Register(int id)
        {
            // Stored before any subscription, so every later call on this client uses this
            // session.
            SessionId = id;
            Facade.RegisterForSdkErrorEvent(id, Callback<F.RegisterForSdkErrorEventDelegate>("SdkError"));
            Facade.RegisterForOperationFailedEvent(id, Callback<F.RegisterForOperationFailedEventDelegate>("OperationFailed"));
            Facade.SubscribeToConnectionProgressEvent(id, Callback<F.SubscribeToConnectionProgressEventDelegate>("ConnectionProgress"));
            Facade.SubscribeToSessionConnectedEvent(id, Callback<F.SubscribeToSessionConnectedEventDelegate>("SessionConnected"));
            Facade.SubscribeToSessionConnectFailedEvent(id, Callback<F.SubscribeToSessionConnectFailedEventDelegate>("SessionConnectFailed"));
            Facade.SubscribeToSessionClosedEvent(id, Callback<F.SubscribeToSessionClosedEventDelegate>("SessionClosed"));
            Facade.SubscribeToFeaturesEvent(id, Callback<F.SubscribeToFeaturesEventDelegate>("Features"));
            // One delegate is made for "AlarmAdded" and its pointer is passed twice, so alarms
            // passed to the area-added subscription and to the alarm-changed subscription are both
            // recorded under that name.
            var alarmAdded = Callback<F.SubscribeToAlarmChangedEventDelegate>("AlarmAdded");
            Facade.SubscribeToAreaAddedEvent(id, Callback<F.SubscribeToAreaAddedEventDelegate>("AreaAdded"), alarmAdded);
            Facade.SubscribeToAlarmChangedEvent(id, alarmAdded, Callback<F.SubscribeToAlarmChangedEventDelegate>("AlarmRemoved"));
            Facade.SubscribeToAreaArmStateEvent(id, Callback<F.SubscribeToAreaArmStateEventDelegate>("AreaArmState"));
            Facade.SubscribeToAreaRemovedEvent(id, Callback<F.SubscribeToAreaRemovedEventDelegate>("AreaRemoved"));
            Facade.SubscribeToPointAddedEvent(id, Callback<F.SubscribeToPointAddedEventDelegate>("PointAdded"));
            Facade.SubscribeToPointStateChangedEvent(id, Callback<F.SubscribeToPointStateChangedEventDelegate>("PointStateChanged"));
            Facade.SubscribeToPointRemovedEvent(id, Callback<F.SubscribeToPointRemovedEventDelegate>("PointRemoved"));
            Facade.SubscribeToPointAreaChangedEvent(id, Callback<F.SubscribeToPointAreaChangedEventDelegate>("PointAreaChanged"));
            Facade.SubscribeToDoorAddedEvent(id, Callback<F.SubscribeToDoorAddedEventDelegate>("DoorAdded"));
            Facade.SubscribeToDoorStateChangedEvent(id, Callback<F.SubscribeToDoorStateChangedEventDelegate>("DoorStateChanged"));
            Facade.SubscribeToDoorRemovedEvent(id, Callback<F.SubscribeToDoorRemovedEventDelegate>("DoorRemoved"));
            Facade.SubscribeToOutputAddedEvent(id, Callback<F.SubscribeToOutputAddedEventDelegate>("OutputAdded"));
            Facade.SubscribeToOutputStateChangedEvent(id, Callback<F.SubscribeToOutputStateChangedEventDelegate>("OutputStateChanged"));
            Facade.SubscribeToOutputRemovedEvent(id, Callback<F.SubscribeToOutputRemovedEventDelegate>("OutputRemoved"));
            Facade.SubscribeToCameraAddedEvent(id, Callback<F.SubscribeToCameraAddedEventDelegate>("CameraAdded"));
            Facade.SubscribeToCameraAddressChangedEvent(id, Callback<F.SubscribeToCameraAddressChangedEventDelegate>("CameraAddressChanged"));
            Facade.SubscribeToCameraRemovedEvent(id, Callback<F.SubscribeToCameraRemovedEventDelegate>("CameraRemoved"));
            Facade.SubscribeToEntityTextChangedEvent(id, Callback<F.SubscribeToEntityTextChangedEventDelegate>("EntityTextChanged"));
            Facade.SubscribeToAuthorityLevelAddedEvent(id, Callback<F.SubscribeToAuthorityLevelAddedEventDelegate>("AuthorityLevelAdded"));
            Facade.SubscribeToAuthorityLevelChangedEvent(id, Callback<F.SubscribeToAuthorityLevelChangedEventDelegate>("AuthorityLevelChanged"));
            Facade.SubscribeToPanelTimeEvent(id, Callback<F.SubscribeToPanelTimeEventDelegate>("PanelTime"));
            Facade.SubscribeToBatteryStateChangedEvent(id, Callback<F.SubscribeToBatteryStateChangedEventDelegate>("BatteryStateChanged"));
            Facade.SubscribeToPowerStateChangedEvent(id, Callback<F.SubscribeToPowerStateChangedEventDelegate>("PowerStateChanged"));
            Facade.SubscribeToEventLogChangedEvent(id, Callback<F.SubscribeToEventLogChangedEventDelegate>("EventLogChanged"));
            Facade.SubscribeToEventLogMessageEvent(id, Callback<F.SubscribeToEventLogMessageEventDelegate>("EventLogMessage"));
            // The array that configuredUserNumbers points at is read during the callback. For
            // example, numberOfUserNumbers 3 copies indexes 0 to 2 into a managed int[].
            Facade.SubscribeToPanelUsersAddedEvent(id, Callback<F.SubscribeToPanelUsersAddedEventDelegate, CppPanelUsersAdded>("PanelUsersAdded",
                u => new UsersAdded(u.SessionId, Enumerable.Range(0, (int)u.numberOfUserNumbers).Select(i => u.configuredUserNumbers[i]).ToArray())));
            // Copies the authority level array in the same way. Info still holds the raw
            // AreaAuthorityLevelsArray pointer, so readers use the copied array instead.
            Facade.SubscribeToPanelUserInfoEvent(id, Callback<F.SubscribeToPanelUserInfoEventDelegate, CppPanelUserInfo>("PanelUserInfo",
                u => new UserInfo(u, Enumerable.Range(0, (int)u.NumAuthorityLevels).Select(i => u.AreaAuthorityLevelsArray[i]).ToArray())));
            // Recorded under "PanelUserUpdated", which is the name that All and Received see for
            // this event.
            Facade.SubscribeToPanelUserSummaryUpdatedEvent(id, Callback<F.SubscribeToPanelUserSummaryUpdatedEventDelegate>("PanelUserUpdated"));
            Facade.SubscribeToPanelUserDeletedEvent(id, Callback<F.SubscribeToPanelUserDeletedEventDelegate>("PanelUserDeleted"));
        }

        /// <summary>
        /// Every monitor on, each rate the given number of seconds.
        /// </summary>
        public static CppEventMonitors AllMonitors(int rateSeconds) => new CppEventMonitors
        {
            BypassPointStatusRate = rateSeconds, DoorTextRetrievalRate = rateSeconds, OutputTextRetrievalRate = rateSeconds,
            CameraMetadataRetrievalRate = rateSeconds, PanelStatusRetrievalRate = rateSeconds,
            EnableAreaAndPointsMonitoring = 1, EnableDoorMonitoring = 1, EnableOutputMonitoring = 1, EnableCameraMonitoring = 1,
            EnablePanelStatusMonitoring = 1, EnableUserMonitoring = 1, EnableAuthorityLevelMonitoring = 1, EnableLiveHistoryMonitoring = 1
        };

        /// <summary>
        /// Blocks until the facade's connect task finishes, so the monitor structure stays valid
        /// for the whole connect. A failure surfaces from Wait as an AggregateException.
        /// </summary>
        public void Connect(CppEventMonitors monitors, int transportType = TransportTls)
        {
            // The block is exactly the marshalled size of CppEventMonitors.
            var monitorsPtr = Marshal.AllocHGlobal(Marshal.SizeOf<CppEventMonitors>());
            try
            {
                // The block is freshly allocated, so there is no old content to release, hence
                // false.
                Marshal.StructureToPtr(monitors, monitorsPtr, false);
                Facade.ConnectAutomationSession(SessionId, false, transportType, monitorsPtr).Wait();
            }
            finally
            {
                // Runs whether the connect succeeds or throws.
                Marshal.FreeHGlobal(monitorsPtr);
            }
        }

        /// <summary>
        /// Adds or updates a panel user from a CppPanelUserInfo and its area authority level array,
        /// both in unmanaged memory.
        /// </summary>
        public void SendUser(bool update, int userNumber, string name, string pinCode, int userGroup, params (int Area, int Level)[] levels)
        {
            // Fields not set here keep their default values; the other overload fills in the
            // session id and the levels.
            SendUser(update, new CppPanelUserInfo { UserNumber = userNumber, Name = name, PinCode = pinCode, UserGroup = userGroup }, levels);
        }

        /// <summary>
        /// The same for a user whose fields are given whole; the session id, the array and its count
        /// are filled in here.
        /// </summary>
        public void SendUser(bool update, CppPanelUserInfo info, params (int Area, int Level)[] levels)
        {
            // Allocates at least one element, so the pointer refers to a real block even when no
            // levels are given; the count written below still says 0. For example, two levels take
            // 2 * sizeof(CppAreaAuthorityLevel) bytes.
            var levelsPtr = (CppAreaAuthorityLevel*)Marshal.AllocHGlobal(Math.Max(1, levels.Length) * sizeof(CppAreaAuthorityLevel));
            var infoPtr = Marshal.AllocHGlobal(Marshal.SizeOf<CppPanelUserInfo>());
            try
            {
                // Writes each (Area, Level) pair straight into unmanaged memory through the typed
                // pointer.
                for (var i = 0; i < levels.Length; i++)
                {
                    levelsPtr[i] = new CppAreaAuthorityLevel { AreaNumber = levels[i].Area, AuthorityLevel = levels[i].Level };
                }
                // These three fields overwrite whatever the caller put in info, so the structure
                // always names this session and this array.
                info.SessionId = SessionId;
                info.AreaAuthorityLevelsArray = levelsPtr;
                info.NumAuthorityLevels = (uint)levels.Length;
                // Marshals the structure into the fresh block; false because there is nothing old
                // to release.
                Marshal.StructureToPtr(info, infoPtr, false);
                if (update)
                {
                    Facade.SendUpdatePanelUserCommand(infoPtr);
                }
                else
                {
                    Facade.SendAddPanelUserCommand(infoPtr);
                }
                // Releases what StructureToPtr allocated for the structure's own fields, before
                // the block itself is freed below.
                Marshal.DestroyStructure<CppPanelUserInfo>(infoPtr);
            }
            finally
            {
                // Both blocks are freed in finally, after the facade call has returned.
                Marshal.FreeHGlobal(infoPtr);
                Marshal.FreeHGlobal((IntPtr)levelsPtr);
            }
        }

        /// <summary>
        /// Identity copy: the value is recorded as the boxed structure itself.
        /// </summary>
        private IntPtr Callback<TDelegate>(string name) where TDelegate : Delegate => Callback<TDelegate, object>(name, value => value);

        /// <summary>
        /// A function pointer for a callback of the facade's delegate type; copy takes what the
        /// structure points at while the call lasts.
        /// </summary>
        private IntPtr Callback<TDelegate, T>(string name, Func<T, object> copy) where TDelegate : Delegate
        {
            // Each facade delegate's first parameter must be a by-ref structure, and
            // GetElementType turns ref T into T. For example, ref CppPanelUserInfo gives
            // CppPanelUserInfo. A by-value parameter would yield null and make MakeGenericMethod
            // throw.
            var structType = typeof(TDelegate).GetMethod("Invoke").GetParameters()[0].ParameterType.GetElementType();
            // Adapts the typed copy function to the object-based one that Recorder stores.
            var recorder = new Recorder(this, name, value => copy((T)value));
            // Binds Recorder.On<structType> to this recorder as the delegate's target, so its ref
            // parameter matches the facade's delegate signature.
            var callback = Delegate.CreateDelegate(typeof(TDelegate), recorder,
                typeof(Recorder).GetMethod(nameof(Recorder.On)).MakeGenericMethod(structType));
            // Keeping the delegate in _callbacks stops the garbage collector from collecting it
            // while the facade holds the pointer. The list grows with every Register call.
            _callbacks.Add(callback);
            return Marshal.GetFunctionPointerForDelegate(callback);
        }

        /// <summary>
        /// Adds the entry under the lock, then raises Received after the lock is released, so
        /// handlers run without holding it.
        /// </summary>
        private void Record(string name, object value)
        {
            lock (_events)
            {
                _events.Add((name, value));
            }
            Received?.Invoke(name, value);
        }

        /// <summary>
        /// One Recorder per subscribed event; it carries the name and copy function for that event.
        /// </summary>
        private sealed class Recorder
        {
            private readonly NativeClient _client;
            private readonly string _name;
            private readonly Func<object, object> _copy;

            public Recorder(NativeClient client, string name, Func<object, object> copy)
            {
                _client = client;
                _name = name;
                _copy = copy;
            }

            /// <summary>
            /// Passing value to the copy function boxes a copy of the structure, and the copy
            /// function runs while the native pointer inside it is still valid.
            /// </summary>
            public void On<T>(ref T value) => _client.Record(_name, _copy(value));
        }
    }
}
