/*
 * Builds one AutoMapper configuration that converts between the SDK's profile, event and command
 * classes and the sequential-layout Cpp structs used for marshaling, and hands out one shared
 * IMapper created from it. GetMapper always goes through GetConfiguration first, so the
 * configuration exists before the mapper. Both are cached in static fields and reused by later
 * calls. Most maps copy members by matching name. The others cast enums to int or text, fix a
 * constant, skip members, or convert DateTime to and from the panel time struct through
 * ToPanelTime.
 */
using System;
using Ixdalin.Core;
using Ixdalin.Core.Enumerations;
using Ixdalin.Security.Sdk.Dtos;
using Ixdalin.Security.Sdk.Messages;
using Facade.Structs;
using AutoMapper;

namespace Facade.AutoMapper
{
    public static class AutoMapperConfiguration
    {
        /// <summary>
        /// Built by the first GetConfiguration call and returned by every later call while it stays
        /// non-null.
        /// </summary>
        public static MapperConfiguration _mapperConfiguration;
        /// <summary>
        /// Created on the first GetMapper call; later calls return the same instance.
        /// </summary>
        public static IMapper _mapper;

        /// <summary>
        /// Get the mapper object. It is created when called first time.
        /// </summary>
        /// <returns>Mapper</returns>
        public static IMapper GetMapper()
        {
            // Runs on every GetMapper call; after the first call it only returns the cached
            // configuration.
            var mapperConfiguration = GetConfiguration();
            return _mapper ?? (_mapper = mapperConfiguration.CreateMapper());
        }

        /// <summary>
        /// Copies the date and clock fields one by one. Milliseconds and Kind are dropped and
        /// SessionId stays 0, so a time with 500 ms maps to the whole second.
        /// </summary>
        public static CppPanelTime ToPanelTime(this DateTime from)
        {
            return new CppPanelTime
            {
                Year = from.Year,
                Month = from.Month,
                Day = from.Day,
                Hour = from.Hour,
                Minute = from.Minute,
                Second = from.Second
            };
        }

        public static MapperConfiguration GetConfiguration()
        {
            // The lambda runs only while the cached field is null, so the maps below are
            // registered once.
            return _mapperConfiguration ?? (_mapperConfiguration = new MapperConfiguration(cfg =>
            {
                // ProductId is cast to ProductIds. Mode2ConnectionUser is always Installer,
                // whatever the source holds.
                cfg.CreateMap<CppSdkProfile, SdkProfile>()
                    .ForMember(target => target.ProductId, opt => opt.MapFrom(src => (ProductIds)src.ProductId))
                    .ForMember(target => target.Mode2ConnectionUser, opt => opt.MapFrom(src => Mode2ConnectionUsers.Installer));
                cfg.CreateMap<SessionConnectedEvent, CppEventSessionConnected>();
                cfg.CreateMap<SessionClosedEvent, CppEventSessionClosed>();
                // These maps let nested members such as Features, PanelFirmwareVersion and
                // AutomationProtocolVersion in CppEventSessionConnected be filled when the outer
                // event is mapped.
                cfg.CreateMap<IxdalinVersion, CppIxdalinVersion>();
                cfg.CreateMap<Features, CppFeatures>();
                cfg.CreateMap<FeaturesEvent, CppFeaturesEvent>();
                // ActionResult is cast to int and stored in ActionResults, whose name differs from
                // the source member.
                cfg.CreateMap<ConnectionProgressEvent, CppConnectionProgress>()
                    .ForMember(target => target.ActionResults, opt => opt.MapFrom(src => (int)src.ActionResult));
                cfg.CreateMap<PanelFirmwareVersion, CppPanelFirmwareVersion>();
                cfg.CreateMap<DateTime, CppPanelTime>().ConvertUsing(s => s.ToPanelTime());
                // Builds a DateTime of unspecified Kind and ignores SessionId. A zero-filled
                // struct throws ArgumentOutOfRangeException, because month 0 and day 0 are out of
                // range.
                cfg.CreateMap<CppPanelTime, DateTime>().ConvertUsing(s => new DateTime(s.Year, s.Month, s.Day, s.Hour, s.Minute, s.Second));
                // ActionResultMessage takes the text form of ActionResult, while the numeric
                // ActionResult field is still filled by name.
                cfg.CreateMap<SessionConnectFailedEvent, CppEventSessionConnectFailed>()
                    .ForMember(target => target.ActionResultMessage, opt => opt.MapFrom(src => src.ActionResult.ToString()));
                cfg.CreateMap<OutputAddedEvent, CppOutputAdded>();
                cfg.CreateMap<OutputRemovedEvent, CppOutputRemoved>();
                cfg.CreateMap<OutputStateChangedEvent, CppOutputStateChanged>();
                // This map leaves SessionId and AreaNumber at their defaults, so code that needs
                // them sets them after mapping.
                cfg.CreateMap<Alarm, CppAlarm>()
                    .ForMember(target => target.SessionId, opt => opt.Ignore())
                    .ForMember(target => target.AreaNumber, opt => opt.Ignore());
                cfg.CreateMap<AreaArmStateEvent, CppAreaArmState>();
                // Reserved is skipped, so its three-byte array stays null unless it is set later.
                cfg.CreateMap<AreaAddedEvent, CppAreaAdded>().ForMember(target => target.Reserved, opt => opt.Ignore());
                cfg.CreateMap<AreaRemovedEvent, CppAreaRemoved>();
                cfg.CreateMap<BatteryStateChangedEvent, CppBatteryStateChanged>();
                cfg.CreateMap<PowerStateChangedEvent, CppPowerStateChanged>();
                cfg.CreateMap<EntityTextChangedEvent, CppEntityTextChanged>();
                cfg.CreateMap<PointAreaChangedEvent, CppPointAreaChanged>();
                cfg.CreateMap<EventLogStateChangedEvent, CppEventLogChanged>();
                cfg.CreateMap<CameraAddedEvent, CppCameraAdded>();
                cfg.CreateMap<CameraAddressChangedEvent, CppCameraAddressChanged>()
                    .ForMember(target => target.CameraAddress, opt => opt.MapFrom(src => src.CameraAddress.ToString()));
                cfg.CreateMap<CameraRemovedEvent, CppCameraRemoved>();
                cfg.CreateMap<DoorAddedEvent, CppDoorAdded>();
                cfg.CreateMap<DoorStateChangedEvent, CppDoorStateChanged>();
                cfg.CreateMap<DoorRemovedEvent, CppDoorRemoved>();
                cfg.CreateMap<PointAddedEvent, CppPointAdded>();
                cfg.CreateMap<PointStateChangedEvent, CppPointStateChanged>();
                cfg.CreateMap<PointRemovedEvent, CppPointRemoved>();
                cfg.CreateMap<EventLogMessageEvent, CppEventLogMessage>();
                cfg.CreateMap<OperationFailedEvent, CppOperationFailed>();
                cfg.CreateMap<AuthorityLevel, CppAuthorityLevel>();
                cfg.CreateMap<AuthorityLevelChangedEvent, CppAuthorityLevelChanged>();
                cfg.CreateMap<AuthorityLevelAddedEvent, CppAuthorityLevelAdded>();
                cfg.CreateMap<AreaAuthorityLevel, CppAreaAuthorityLevel>();
                cfg.CreateMap<PanelUserSummary, CppPanelUserSummary>();
                cfg.CreateMap<DeletePanelUserCommand, CppDeletePanelUserCommand>();
                cfg.CreateMap<PanelUserDeletedEvent, CppPanelUserDeleted>();
                // Neither command gets AreaAuthorityLevels from this map; it stays unset after
                // mapping.
                cfg.CreateMap<CppPanelUserInfo, AddPanelUserCommand>()
                    .ForMember(target => target.AreaAuthorityLevels, opt => opt.Ignore());
                cfg.CreateMap<CppPanelUserInfo, UpdatePanelUserCommand>()
                    .ForMember(target => target.AreaAuthorityLevels, opt => opt.Ignore());
                // The pointer member is ignored by name: AutoMapper cannot map pointer types.
                cfg.CreateMap<CppPanelUserInfo, CppPanelUserInfo>()
                    .ForMember(nameof(CppPanelUserInfo.AreaAuthorityLevelsArray), opt => opt.Ignore());
                // NumAuthorityLevels is not set by this map and keeps its default of 0 in a new
                // struct.
                cfg.CreateMap<PanelUserInfoEvent, CppPanelUserInfo>()
                    .ForMember(target => target.NumAuthorityLevels, opt => opt.Ignore());
                cfg.CreateMap<PanelUserUpdatedEvent, CppPanelUserSummaryUpdated>();
            }));
        }
    }
}
