/*
 * Keeps the last known alarms for each area of each session and reports how they change. AddArea
 * stores an entry for a session and area pair from an added-area event, and RemoveArea drops it.
 * UpdateAreaAlarms compares a state event's alarms with the stored ones, returns those that
 * appeared and those that disappeared, then replaces the stored set. Each incoming SDK alarm is
 * mapped to a CppAlarm through AutoMapper and given the event's session and area before it is
 * stored or compared. An area must be added before its state events produce any differences.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Security.Sdk.Dtos;
using Ixdalin.Security.Sdk.Messages;
using Facade.Structs;

using AutoMapper;
using Facade.AutoMapper;

namespace Facade
{
    /// <summary>
    /// Entries are looked up by SessionId and AreaNumber together, so the same area number can be
    /// held once for each session.
    /// </summary>
    public class AreaAlarmCache
    {
        public AreaAlarmCache()
        {
            _mapper = AutoMapperConfiguration.GetMapper();
            _areaAlarms = new List<AreaAlarm>();
        }

        public void AddArea(AreaAddedEvent areaAddedEvent)
        {
            Console.WriteLine($"ALARM_CACHE:   AddArea() Enter - areaAlarm.areaNumber: {areaAddedEvent.AreaNumber}");

            // A second added event for a pair already held is ignored: the first alarm list is
            // kept, and the new one is neither merged nor stored.
            var existingAreaAlarm = _areaAlarms.FirstOrDefault(x => x.AreaNumber == areaAddedEvent.AreaNumber && x.SessionId == areaAddedEvent.SessionId);
            if (existingAreaAlarm == null)
            {
                Console.WriteLine($"ALARM_CACHE:   AddArea() existingAreaAlarm");
                var tempAreaAlarm = new AreaAlarm(areaAddedEvent.SessionId, areaAddedEvent.AreaNumber);
                foreach (var areaAlarmSymapleNewAlarm in areaAddedEvent.NewAlarmList)
                {
                    // TempAlarm is just a container for mapping values from AreaAlarm to CppAlarm
                    var tempAlarm = _mapper.Map<CppAlarm>(areaAlarmSymapleNewAlarm);
                    // Session and area are taken from the event and override whatever the mapping
                    // produced, so every stored alarm matches the entry that owns it.
                    tempAlarm.SessionId = areaAddedEvent.SessionId;
                    tempAlarm.AreaNumber = areaAddedEvent.AreaNumber;

                    tempAreaAlarm.AddAlarm(areaAddedEvent.AreaNumber, tempAlarm);
                }

                _areaAlarms.Add(tempAreaAlarm);
            }

            DumpCacheToConsole("ALARM CACHE DUMP BEGIN:    AddArea - After Processing AreaAddedEvent");
        }

        public void RemoveArea(AreaRemovedEvent areaRemovedEvent)
        {
            // Only the first matching entry is removed, and a pair that is not in the cache is
            // ignored without error.
            var existingAreaAlarm = _areaAlarms.FirstOrDefault(x => x.AreaNumber == areaRemovedEvent.AreaNumber && x.SessionId == areaRemovedEvent.SessionId);
            if (existingAreaAlarm != null)
            {
                _areaAlarms.Remove(existingAreaAlarm);
            }
        }

        public UpdatedAlarms UpdateAreaAlarms(AreaAlarmStateEvent areaAlarmStateEvent)
        {
            DumpCacheToConsole("ALARM CACHE DUMP BEGIN:    UpdateAreaAlarms - Before Processing AreaAlarmStateEvent");

            Console.WriteLine($"ALARM_CACHE:   AreaAlarmStateEvent: Area# = {areaAlarmStateEvent.AreaNumber};  itemNumbers = {String.Join(",", (areaAlarmStateEvent.NewAlarmList.Select(s => s.ItemNumber)))}");

            // The mapped list is built before the cache lookup because it is both the input to the
            // comparison and the new content of the cache.
            var areaAlarmStateEventNewAlarmsCache = new List<CppAlarm>();
            foreach (Ixdalin.Security.Sdk.Dtos.Alarm alarm in areaAlarmStateEvent.NewAlarmList)
            {
                var tempAlarm = _mapper.Map<CppAlarm>(alarm);
                tempAlarm.SessionId = areaAlarmStateEvent.SessionId;
                tempAlarm.AreaNumber = areaAlarmStateEvent.AreaNumber;
                areaAlarmStateEventNewAlarmsCache.Add(tempAlarm);

                Console.WriteLine($"ALARM_CACHE:   AreaAlarmStateEvent: alarmType = {tempAlarm.AlarmType};  areaNumber = {tempAlarm.AreaNumber};  itemNumber = {tempAlarm.ItemNumber}");
            }

            var updatedAlarms = new UpdatedAlarms()
            {
                AddedAlarms = new List<CppAlarm>(),
                RemovedAlarms = new List<CppAlarm>()
            };

            // Get AreaAlarm with the specific AreaNumber from cache
            var cachedAreaAlarm = _areaAlarms.FirstOrDefault(x => x.AreaNumber == areaAlarmStateEvent.AreaNumber && x.SessionId == areaAlarmStateEvent.SessionId);
            // For a pair that is not cached, the result keeps its two empty lists and the event's
            // alarms are not stored, so nothing is cached until AddArea has run for that pair.
            if (cachedAreaAlarm != null)
            {
                // calculate list of removed alarms
                var alarmsRemoved = new List<CppAlarm>();
                var areaAlarmStateEventAlarmRemovedCache = new HashSet<CppAlarm>(areaAlarmStateEventNewAlarmsCache);
                // Alarms match on AlarmType and ItemNumber only, and no other field is compared. A
                // cached alarm with no match in the event counts as removed. For example, with
                // cached (A,1),(B,2) and event (B,2),(C,3), only (A,1) is removed.
                foreach (var cacheAlarm in cachedAreaAlarm.CppAlarms())
                {
                    var found = false;
                    foreach (var newAlarm in areaAlarmStateEventAlarmRemovedCache)
                    {
                        if (cacheAlarm.AlarmType == newAlarm.AlarmType && cacheAlarm.ItemNumber == newAlarm.ItemNumber)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found) { alarmsRemoved.Add(cacheAlarm); }
                }
                updatedAlarms.RemovedAlarms = alarmsRemoved;

                // calculate list of added alarms
                var alarmsAdded = new List<CppAlarm>();
                var areaAlarmCacheAddedCacheAlarms = new HashSet<CppAlarm>(cachedAreaAlarm.CppAlarms());
                // The same check runs in reverse. In the example above, (C,3) is reported as
                // added, and (B,2) appears in neither list.
                foreach (var newAlarm in areaAlarmStateEventNewAlarmsCache)
                {
                    var found = false;
                    foreach (var cacheAlarm in areaAlarmCacheAddedCacheAlarms)
                    {
                        if (newAlarm.AlarmType == cacheAlarm.AlarmType && newAlarm.ItemNumber == cacheAlarm.ItemNumber)
                        {
                            found = true;
                            break;
                        }
                    }
                    if (!found) { alarmsAdded.Add(newAlarm); }
                }
                // Once both lists are set, the stored alarms are replaced with the event's mapped
                // list, so the next event is compared against this one.
                updatedAlarms.AddedAlarms = alarmsAdded;

                // Update the cache (i.e. replace the existing AreaAlarm with the data from areaAlarmStateEvent)
                cachedAreaAlarm.ResetAlarmCache(areaAlarmStateEventNewAlarmsCache);
            }

            DumpCacheToConsole("ALARM CACHE DUMP END:    UpdateAreaAlarms - After Processing AreaAlarmStateEvent");
            return updatedAlarms;
        }

        /// <summary>
        /// Returns null rather than an empty list when the pair is not cached. Otherwise it returns
        /// the entry's own list, not a copy, so a caller's changes alter the cache.
        /// </summary>
        public List<CppAlarm> Alarms(int sessionId, int areaNumber)
        {
            List<CppAlarm> storedAlarms = null;
            // Get AreaAlarm with the specific AreaNumber from cache
            var areaAlarm = _areaAlarms.FirstOrDefault(x => x.AreaNumber == areaNumber && x.SessionId == sessionId);
            if (areaAlarm != null)
            {
                storedAlarms = areaAlarm.CppAlarms();
            }

            return storedAlarms;
        }

        /// <summary>
        /// Returns the internal list itself, so adding or removing through it changes the cache
        /// directly.
        /// </summary>
        public List<AreaAlarm> AreaAlarms()
        {
            return _areaAlarms;
        }

        /// <summary>
        /// Writes a console trace of every entry and alarm, reading through AreaAlarms and
        /// CppAlarms without changing anything.
        /// </summary>
        private void DumpCacheToConsole(String header)
        {
            Console.WriteLine("ALARM_CACHE:   ");
            Console.WriteLine("ALARM_CACHE:   ************************************************************");
            Console.WriteLine("ALARM_CACHE:   " + header);
            Console.WriteLine("ALARM_CACHE:   ************************************************************");
            Console.WriteLine($"ALARM_CACHE:   AreaAlarms Count = {AreaAlarms().Count}; ");
            foreach (var areaAlarm in AreaAlarms())
            {
                Console.WriteLine($"ALARM_CACHE:        session# = {areaAlarm.SessionId};  area # = {areaAlarm.AreaNumber}; alarms Count = {areaAlarm.CppAlarms().Count}; ");

                foreach (var alarm in areaAlarm.CppAlarms())
                {
                    Console.WriteLine($"ALARM_CACHE:             alarm alarmType = {alarm.AlarmType}; alarm area = {alarm.AreaNumber}; alarm itemNumber = {alarm.ItemNumber}");
                }
            }

            Console.WriteLine("ALARM_CACHE:   ************************************************************");
            Console.WriteLine("ALARM_CACHE:   ");
        }

        private List<AreaAlarm> _areaAlarms;
        private readonly IMapper _mapper;
    }

    public class AreaAlarm
    {
        public AreaAlarm(int sessionId, int areaNumber)
        {
            SessionId = sessionId;
            AreaNumber = areaNumber;
            _alarms = new List<CppAlarm>();
        }

        public int SessionId { get; set; }

        public int AreaNumber { get; set; }

        /// <summary>
        /// Also overwrites AreaNumber with the given value, so the entry takes the area passed with
        /// the last alarm added.
        /// </summary>
        public void AddAlarm(int areaNumber, CppAlarm cppAlarm)
        {
            AreaNumber = areaNumber;
            _alarms.Add(cppAlarm);
        }

        /// <summary>
        /// Assigns a new list rather than clearing the old one, so a list returned earlier by
        /// CppAlarms keeps the previous alarms. The alarm objects are the same references as those
        /// in the input.
        /// </summary>
        public void ResetAlarmCache(List<CppAlarm> cppAlarms)
        {
            _alarms = new List<CppAlarm>();
            foreach (var cppAlarm in cppAlarms)
            {
                _alarms.Add(cppAlarm);
            }
        }

        /// <summary>
        /// List.Remove uses CppAlarm's default equality, not CppAlarmComparer, and removes only the
        /// first match.
        /// </summary>
        public void RemoveAlarm(CppAlarm cppAlarm)
        {
            _alarms.Remove(cppAlarm);
        }

        public List<CppAlarm> CppAlarms()
        {
            return _alarms;
        }

        private List<CppAlarm> _alarms;
    }

    /// <summary>
    /// As returned by UpdateAreaAlarms, both lists are non-null, and they are empty when nothing
    /// changed or the area is unknown.
    /// </summary>
    public class UpdatedAlarms
    {
        public UpdatedAlarms() { }

        public List<CppAlarm> AddedAlarms { get; set; }

        public List<CppAlarm> RemovedAlarms { get; set; }
    }

    /// <summary>
    /// Treats two alarms as equal when AlarmType, ItemNumber and ItemType all match. Unlike the
    /// comparison in UpdateAreaAlarms, ItemType counts here.
    /// </summary>
    public class CppAlarmComparer : IEqualityComparer<CppAlarm>
    {
        public bool Equals(CppAlarm x, CppAlarm y)
        {
            return x.AlarmType == y.AlarmType && x.ItemNumber == y.ItemNumber && x.ItemType == y.ItemType;
        }

        public int GetHashCode(CppAlarm obj)
        {
            // The sum of the three field hashes means alarms that are equal under Equals always
            // get equal hash codes. Different alarms can still collide.
            return obj.AlarmType.GetHashCode() + obj.ItemNumber.GetHashCode() + obj.ItemType.GetHashCode();
        }
    }
}
