/*
 * Tests that drive the facade through a `Panel` fixture, whose JSON state is changed with `Edit`,
 * and clients from `Connect`, whose `All<T>(name)` results are compared against expected callback
 * records. Each test builds its own panel in a `using` block and takes the session id from its
 * client. Most tests follow an edit with a facade call such as `GetPanelTime` before asserting, so
 * the change is expected to be reported by then. The last test checks that a client connected with
 * `NativeClient.AllMonitors(1)` sees an edit without any facade call, and that a default client
 * does not.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text.Json.Nodes;
using System.Threading;
using Facade.Structs;
using HostExample;
using Ixdalin.Security.Sdk.Enumerations;

namespace Facade.Tests
{
    public class AreaAndPointTests
    {
        /// <summary>
        /// Builds one alarm entry in the shape held by an area's "alarms" array; the item type is
        /// always "Point", so `itemNumber` names a point.
        /// </summary>
        private static JsonNode Alarm(string type, int itemNumber) =>
            new JsonObject { ["alarmType"] = type, ["itemType"] = "Point", ["itemNumber"] = itemNumber };

        [Fact]
        public void AreasAreReportedAndArmedAndANotReadyAreaIsRefusedUnlessForced()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;

            // At connect, area 1 is disarmed (0) and not ready to arm (0), while area 2 is
            // disarmed and ready (1); the tuple order is (number, arm state, ready).
            Assert.Equal(new[] { (1, 0, (byte)0), (2, 0, (byte)1) },
                client.All<CppAreaAdded>("AreaAdded").Select(a => (a.AreaNumber, a.NewAreaArmState, a.NewReadyToArm)));

            client.Facade.ArmAreasCommand(id, (int)AreaCommands.AllOnDelay, false, new List<int> { 2 });
            // Arming the ready area 2 is expected to produce exactly one arm-state record, going
            // from 0 to 1.
            var armed = Assert.Single(client.All<CppAreaArmState>("AreaArmState"));
            Assert.Equal((2, 0, 1), (armed.AreaNumber, armed.PreviousAreaArmState, armed.NewAreaArmState));

            // Area 1 is not ready and force is false, so the arm is refused with AreaNotReadyToArm
            // and the arm-state count stays at one.
            client.Facade.ArmAreasCommand(id, (int)AreaCommands.AllOnDelay, false, new List<int> { 1 });
            var refused = Assert.Single(client.All<CppOperationFailed>("OperationFailed"));
            Assert.Equal(("ArmAreasCommand", (int)ActionResults.AreaNotReadyToArm), (refused.Operation, refused.ActionResult));
            Assert.Single(client.All<CppAreaArmState>("AreaArmState"));

            // With force set, area 1 goes from 0 to 2 and its ready flag from 0 to 1, and point 2
            // is reported Bypassed.
            client.Facade.ArmAreasCommand(id, (int)AreaCommands.AllOnInstant, true, new List<int> { 1 });
            var forced = client.All<CppAreaArmState>("AreaArmState").Last();
            Assert.Equal((1, 0, 2, (byte)0, (byte)1),
                (forced.AreaNumber, forced.PreviousAreaArmState, forced.NewAreaArmState, forced.PreviousReadyToArm, forced.NewReadyToArm));
            var bypassed = Assert.Single(client.All<CppPointStateChanged>("PointStateChanged"));
            Assert.Equal((2, (int)PointStatuses.Bypassed), (bypassed.PointNumber, bypassed.NewPointStatus));

            client.Facade.ArmAreasCommand(id, (int)AreaCommands.Disarm, false, new List<int> { 1, 2 });
            // Skip(2) drops the two earlier arm records, so only the disarm results, areas 1 and 2
            // back to 0, are compared.
            Assert.Equal(new[] { (1, 0), (2, 0) }, client.All<CppAreaArmState>("AreaArmState").Skip(2).Select(a => (a.AreaNumber, a.NewAreaArmState)));
        }

        [Fact]
        public void AlarmsInThePanelReachTheAlarmCallbacksAndBellsFollowTheCommands()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;

            // Puts a burglary alarm on point 2 into area 1; a single AlarmAdded carrying this
            // session id is expected after the following `GetPanelTime` call.
            panel.Edit(p => Panel.Item(p, "areas", 1)["alarms"] = new JsonArray(Alarm("Burglary", 2)));
            client.Facade.GetPanelTime(id);
            var added = Assert.Single(client.All<CppAlarm>("AlarmAdded"));
            Assert.Equal((id, 1, AlarmTypes.Burglary, AlarmEventDetailTypes.Point, 2),
                (added.SessionId, added.AreaNumber, added.AlarmType, added.ItemType, added.ItemNumber));

            client.Facade.ActivateBellsCommand(id, new List<int> { 1 });
            client.Facade.SilenceBellsCommand(id, new List<int> { 1 });
            // Activate then silence on output 1 are expected in call order, as IsOn 1 then 0.
            Assert.Equal(new[] { (1, (byte)1), (1, (byte)0) }, client.All<CppOutputStateChanged>("OutputStateChanged").Select(o => (o.OutputNumber, o.IsOn)));

            // Resetting area 1 is expected to remove the burglary alarm and return point 2's fault
            // state to Normal.
            client.Facade.ResetSensorsCommand(id, new List<int> { 1 });
            var removed = Assert.Single(client.All<CppAlarm>("AlarmRemoved"));
            Assert.Equal((1, AlarmTypes.Burglary, 2), (removed.AreaNumber, removed.AlarmType, removed.ItemNumber));
            var restored = Assert.Single(client.All<CppPointStateChanged>("PointStateChanged"));
            Assert.Equal((2, (int)PointFaultStates.Normal), (restored.PointNumber, restored.NewPointFaultState));
        }

        [Fact]
        public void AnAreaRemovedAndAddedAgainReplaysItsAlarms()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;

            // Area 2 is removed and then added back with a Fire alarm on point 3; the re-added
            // area is expected to report that alarm as exactly one AlarmAdded.
            panel.Edit(p => p["areas"].AsArray().Remove(Panel.Item(p, "areas", 2)));
            client.Facade.GetPanelTime(id);
            Assert.Equal(2, Assert.Single(client.All<CppAreaRemoved>("AreaRemoved")).AreaNumber);

            panel.Edit(p => p["areas"].AsArray().Add(new JsonObject { ["number"] = 2, ["alarms"] = new JsonArray(Alarm("Fire", 3)) }));
            client.Facade.GetPanelTime(id);
            Assert.Equal(2, client.All<CppAreaAdded>("AreaAdded").Last().AreaNumber);
            var replayed = Assert.Single(client.All<CppAlarm>("AlarmAdded"));
            Assert.Equal((2, AlarmTypes.Fire, 3), (replayed.AreaNumber, replayed.AlarmType, replayed.ItemNumber));

            // Emptying area 2's alarm array is expected to yield a single AlarmRemoved for area 2,
            // point 3.
            panel.Edit(p => Panel.Item(p, "areas", 2)["alarms"] = new JsonArray());
            client.Facade.GetPanelTime(id);
            Assert.Equal((2, 3), client.All<CppAlarm>("AlarmRemoved").Select(a => (a.AreaNumber, a.ItemNumber)).Single());
        }

        [Fact]
        public void PointsAreReportedBypassedMovedAndRemoved()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;
            // Four points are reported at connect, and only point 2 has fault state 1.
            Assert.Equal(new[] { (1, 0), (2, 1), (3, 0), (4, 0) },
                client.All<CppPointAdded>("PointAdded").Select(p => (p.PointNumber, p.PointFaultState)));

            panel.Edit(p => Panel.Item(p, "points", 3)["faulted"] = true);
            client.Facade.BypassPointsCommand(id, new List<int> { 3 });
            client.Facade.UnBypassPointsCommand(id, new List<int> { 3 });
            // The tuple is (number, previous fault, previous status, new fault, new status); the
            // first record carries both the new fault and the bypass, and the second keeps fault 1
            // while status returns to 0.
            Assert.Equal(new[] { (3, 0, 0, 1, 1), (3, 1, 1, 1, 0) }, client.All<CppPointStateChanged>("PointStateChanged")
                .Select(p => (p.PointNumber, p.PreviousPointFaultState, p.PreviousPointStatus, p.NewPointFaultState, p.NewPointStatus)));
            // A single area arm-state record is expected, with its new ready flag at 0.
            Assert.Equal(new[] { (byte)0 }, client.All<CppAreaArmState>("AreaArmState").Select(a => a.NewReadyToArm));

            // Both changes go into one edit, so one poll reports point 4 moving from area 2 to 1
            // and point 1 being removed.
            panel.Edit(p =>
            {
                Panel.Item(p, "points", 4)["area"] = 1;
                p["points"].AsArray().Remove(Panel.Item(p, "points", 1));
            });
            client.Facade.GetPanelTime(id);
            var moved = Assert.Single(client.All<CppPointAreaChanged>("PointAreaChanged"));
            Assert.Equal((4, 2, 1), (moved.PointNumber, moved.PreviousAreaNumber, moved.NewAreaNumber));
            Assert.Equal(1, Assert.Single(client.All<CppPointRemoved>("PointRemoved")).PointNumber);
        }

        [Fact]
        public void CommandsThePanelRefusesReachTheOperationFailedCallback()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;
            // Byte 7 bit 1 announces ArmPanelAreas.
            panel.Edit(p => p["commandBits"] = ((string)p["commandBits"]).Remove(12, 2).Insert(12, "20"));

            // The four commands fail for three different reasons: the arm is not announced, point
            // 9 does not exist, and reset follows the disconnect, which itself adds no failure
            // record.
            client.Facade.ArmAreasCommand(id, (int)AreaCommands.AllOnDelay, false, new List<int> { 2 });
            client.Facade.BypassPointsCommand(id, new List<int> { 9 });
            client.Facade.DisconnectSession(id);
            client.Facade.ResetSensorsCommand(id, new List<int> { 1 });

            Assert.Equal(new[]
            {
                ("ArmAreasCommand", (int)ActionResults.CommandNotSupported, "The panel does not announce ArmPanelAreas"),
                ("BypassPointsCommand", (int)ActionResults.UnknownItem, "The panel has no point 9"),
                ("ResetSensorsCommand", (int)ActionResults.SessionNotConnected, "The session is not connected")
            }, client.All<CppOperationFailed>("OperationFailed").Select(f => (f.Operation, f.ActionResult, f.Message)));
            // Refused commands are expected to leave no arm-state or point-state records.
            Assert.Empty(client.All<CppAreaArmState>("AreaArmState"));
            Assert.Empty(client.All<CppPointStateChanged>("PointStateChanged"));
        }

        [Fact]
        public void APanelEditShowsUpAtTheNextIntervalAndNeverWithoutOne()
        {
            using var panel = new Panel();
            // Only this client is connected with monitors at interval 1; the second one uses the
            // default.
            var polled = panel.Connect(NativeClient.AllMonitors(1));
            var unpolled = panel.Connect();

            panel.Edit(p => Panel.Item(p, "points", 1)["faulted"] = true);
            var watch = Stopwatch.StartNew();
            // Waits up to five seconds, checking every 50 ms, for the polled client to record the
            // fault.
            while (polled.All<CppPointStateChanged>("PointStateChanged").Count == 0 && watch.Elapsed < TimeSpan.FromSeconds(5))
            {
                Thread.Sleep(50);
            }
            // Disconnects the polled session before the asserts, so the expected single record is
            // checked on a stopped session.
            polled.Facade.DisconnectSession(polled.SessionId);

            Assert.Equal(1, Assert.Single(polled.All<CppPointStateChanged>("PointStateChanged")).PointNumber);
            // The default client made no facade call and has no interval, so it is expected to
            // record nothing.
            Assert.Empty(unpolled.All<CppPointStateChanged>("PointStateChanged"));
        }
    }
}
