/*
 * Runs a connected client against a throwaway copy of the sample panel file and checks the
 * callbacks the facade raises for doors, outputs, cameras, entity texts, authority levels, panel
 * time, status and event history. Each test reads the connect-time callbacks first, then edits the
 * panel file or sends commands, and then issues one further command, usually GetPanelTime, before
 * it asserts the callbacks collected by name through client.All. Because Item uses Single, any
 * number a test edits or removes must appear exactly once in the sample list.
 */
using System;
using System.Linq;
using System.Text.Json.Nodes;
using Facade.Structs;
using Ixdalin.Security.Sdk.Enumerations;

namespace Facade.Tests
{
    public class PanelEntityTests
    {
        /// <summary>
        /// Removes the entry with the given number from the named list; it throws if that number is
        /// absent or repeated, because Item uses Single.
        /// </summary>
        private static void Remove(JsonNode panel, string list, int number) => panel[list].AsArray().Remove(Panel.Item(panel, list, number));

        [Fact]
        public void DoorsAreReportedSetAndRemoved()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;
            // The sample panel holds doors 1 and 2, both reported at connect with mode 0.
            Assert.Equal(new[] { (1, 0), (2, 0) }, client.All<CppDoorAdded>("DoorAdded").Select(d => (d.DoorNumber, d.DoorMode)));

            client.Facade.SetDoorModeCommand(id, 1, (int)DoorCommands.Unlock);
            // Door 7 is not in the sample panel, so this call must produce an OperationFailed and
            // no state change.
            client.Facade.SetDoorModeCommand(id, 7, (int)DoorCommands.Unlock);
            // Door 2 is removed only in the file; the removal is asserted after the GetPanelTime
            // call that follows.
            panel.Edit(p => Remove(p, "doors", 2));
            client.Facade.GetPanelTime(id);

            // Single proves that only door 1 changed: the rejected door 7 and the removed door 2
            // add no DoorStateChanged.
            var changed = Assert.Single(client.All<CppDoorStateChanged>("DoorStateChanged"));
            Assert.Equal((1, 0, 1), (changed.DoorNumber, changed.PreviousDoorMode, changed.NewDoorMode));
            Assert.Equal("The panel has no door 7", Assert.Single(client.All<CppOperationFailed>("OperationFailed")).Message);
            Assert.Equal(2, Assert.Single(client.All<CppDoorRemoved>("DoorRemoved")).DoorNumber);
        }

        [Fact]
        public void OutputsAreReportedSwitchedAndRemoved()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;
            Assert.Equal(new[] { 1, 2, 3 }, client.All<CppOutputAdded>("OutputAdded").Select(o => o.OutputNumber));

            // On and then Off on the same output must give two changes in order, with IsOn read as
            // a byte, 1 and then 0.
            client.Facade.ControlOutputCommand(id, 2, (int)OutputCommands.On);
            client.Facade.ControlOutputCommand(id, 2, (int)OutputCommands.Off);
            // Output 9 does not exist, which is reported with ActionResults.UnknownItem rather
            // than as a text message.
            client.Facade.ControlOutputCommand(id, 9, (int)OutputCommands.On);
            panel.Edit(p => Remove(p, "outputs", 3));
            client.Facade.GetPanelTime(id);

            Assert.Equal(new[] { (2, (byte)1), (2, (byte)0) }, client.All<CppOutputStateChanged>("OutputStateChanged").Select(o => (o.OutputNumber, o.IsOn)));
            Assert.Equal((int)ActionResults.UnknownItem, Assert.Single(client.All<CppOperationFailed>("OperationFailed")).ActionResult);
            Assert.Equal(3, Assert.Single(client.All<CppOutputRemoved>("OutputRemoved")).OutputNumber);
        }

        [Fact]
        public void CamerasAreReportedMovedRefreshedAndRemoved()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;
            // The sample panel starts with a single camera, number 1, at port 554.
            Assert.Equal(1, Assert.Single(client.All<CppCameraAdded>("CameraAdded")).CameraNumber);

            // One edit both moves camera 1 to port 8554 and adds camera 2, before any refresh is
            // requested.
            panel.Edit(p =>
            {
                Panel.Item(p, "cameras", 1)["address"] = "camera1.local:8554";
                p["cameras"].AsArray().Add(new JsonObject { ["number"] = 2, ["address"] = "camera2.local:554" });
            });
            client.Facade.RefreshCameraMetadataCommand(id);
            panel.Edit(p => Remove(p, "cameras", 2));
            client.Facade.GetPanelTime(id);

            // After the connect report of camera 1 at port 554, both cameras are reported twice
            // with their new addresses; the later removal of camera 2 adds no address change.
            Assert.Equal(new[]
            {
                (1, "camera1.local:554"), (1, "camera1.local:8554"), (2, "camera2.local:554"), (1, "camera1.local:8554"), (2, "camera2.local:554")
            }, client.All<CppCameraAddressChanged>("CameraAddressChanged").Select(c => (c.CameraNumber, c.CameraAddress)));
            Assert.Equal(2, client.All<CppCameraAdded>("CameraAdded").Last().CameraNumber);
            // The removed event carries its number in a field named Number, unlike the
            // CameraNumber of the other camera events.
            Assert.Equal(2, Assert.Single(client.All<CppCameraRemoved>("CameraRemoved")).Number);
        }

        [Fact]
        public void EntityTextsComeWithTheEntitiesOnEditAndOnRefresh()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var id = client.SessionId;
            // Texts sent at connect are counted so that the later assertion can skip them; five
            // are expected.
            var atConnect = client.All<CppEntityTextChanged>("EntityTextChanged").Count;

            panel.Edit(p => Panel.Item(p, "outputs", 2)["text"] = "Garden light");
            client.Facade.RefreshOutputTextCommand(id);
            client.Facade.RefreshDoorTextCommand(id);
            client.Facade.RefreshUserTextCommand(id);

            Assert.Equal(5, atConnect);
            // Outputs come with text type 2, doors with 1 and users with 3; the four output
            // entries list outputs 1 to 3 plus one more report of the edited output 2, followed by
            // doors 1 and 2 and then users 0 and 1.
            Assert.Equal(new[]
            {
                (2, 1, "Bell"), (2, 2, "Garden light"), (2, 3, "Gate"), (2, 2, "Garden light"), (1, 1, "Front door"), (1, 2, "Warehouse door"),
                (3, 0, "Installer"), (3, 1, "Alice")
            }, client.All<CppEntityTextChanged>("EntityTextChanged").Skip(atConnect).Select(t => (t.EntityTextTypes, t.EntityNumber, t.EntityText)));
        }

        [Fact]
        public void AuthorityLevelsAreReportedAndRefreshedAndDumpedToTheLog()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            var added = client.All<CppAuthorityLevelAdded>("AuthorityLevelAdded").Select(a => a.AuthorityLevel).ToList();
            // The sample panel defines two levels; the tuple checks the name and two of the byte
            // flags of each level.
            Assert.Equal(new[] { (1, "Master", (byte)1, (byte)0), (2, "Arm only", (byte)0, (byte)1) },
                added.Select(l => (l.LevelNumber, l.Name, l.PasscodeArmAllAreas, l.AllOnDelay)));

            // The refresh runs inside FacadeLog so that the lines logged during it can be searched
            // afterwards.
            var log = Panel.FacadeLog(() => client.Facade.RefreshAuthorityLevelsCommand(client.SessionId));

            Assert.Equal(new[] { 1, 2 }, client.All<CppAuthorityLevelChanged>("AuthorityLevelChanged").Select(c => c.AuthorityLevel.LevelNumber));
            // Level 2's grants are logged by flag name, separated by commas.
            Assert.Contains(log, e => e.RenderedMessage == "Authority level 2 (Arm only) grants: AllOnDelay, PartOnDelay");
        }

        [Fact]
        public void PanelTimeIsReadAndSyncedToThisMachine()
        {
            using var panel = new Panel();
            // A clock offset of -7200 seconds makes the panel report a time two hours behind this
            // machine.
            panel.Edit(p => p["clockOffsetSeconds"] = -7200);
            var client = panel.Connect();

            client.Facade.GetPanelTime(client.SessionId);
            client.Facade.SyncPanelTime(client.SessionId);
            client.Facade.GetPanelTime(client.SessionId);

            var times = client.All<CppPanelTime>("PanelTime")
                .Select(t => new DateTime(t.Year, t.Month, t.Day, t.Hour, t.Minute, t.Second) - DateTime.Now).ToList();
            Assert.Equal(3, times.Count);
            // The first read must be about -120 minutes; after SyncPanelTime both later reads fall
            // within one minute of this machine.
            Assert.InRange(times[0].TotalMinutes, -121, -119);
            Assert.InRange(times[1].TotalMinutes, -1, 1);
            Assert.InRange(times[2].TotalMinutes, -1, 1);
        }

        [Fact]
        public void PanelStatusChangesReachOnlyTheSessionsThatMonitorThem()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            // The second session monitors doors only, with door text retrieval set to -1.
            var doorsOnly = panel.Connect(new CppEventMonitors { EnableDoorMonitoring = 1, DoorTextRetrievalRate = -1 });

            panel.Edit(p =>
            {
                p["power"] = "AcOff";
                p["battery"] = "Low";
                p["eventLogState"] = "NearlyFull";
            });
            client.Facade.GetPanelTime(client.SessionId);
            // Each session sends its own command, so each gets its own chance to receive the
            // status change.
            doorsOnly.Facade.GetPanelTime(doorsOnly.SessionId);

            var power = Assert.Single(client.All<CppPowerStateChanged>("PowerStateChanged"));
            Assert.Equal(((int)PowerStates.AcOn, (int)PowerStates.AcOff), (power.PreviousPowerState, power.NewPowerState));
            var battery = Assert.Single(client.All<CppBatteryStateChanged>("BatteryStateChanged"));
            Assert.Equal(((int)BatteryStates.Normal, (int)BatteryStates.Low), (battery.PreviousBatteryState, battery.NewBatteryState));
            Assert.Equal((int)EventLogStates.NearlyFull, Assert.Single(client.All<CppEventLogChanged>("EventLogChanged")).NewEventLogState);
            // The door-only session must receive neither the power change nor any areas, not even
            // at connect.
            Assert.Empty(doorsOnly.All<CppPowerStateChanged>("PowerStateChanged"));
            Assert.Empty(doorsOnly.All<CppAreaAdded>("AreaAdded"));
        }

        [Fact]
        public void LiveHistoryBatchesEndWithThePanelTimeMessage()
        {
            using var panel = new Panel();
            var client = panel.Connect();

            // Adds log entry 3 after the connect; the sample log already holds entries 1 and 2.
            panel.Edit(p => p["eventLog"].AsArray().Add(new JsonObject
            {
                ["number"] = 3, ["eventId"] = 40, ["timeStamp"] = "2026-12-13T09:15:30", ["contactId"] = "1130", ["message"] = "Burglary point 2", ["area"] = 1,
                ["param1"] = 2
            }));
            client.Facade.GetPanelTime(client.SessionId);

            var messages = client.All<CppEventLogMessage>("EventLogMessage");
            // Each batch of history ends with an event 295 entry numbered like the batch's last
            // entry: the connect batch ends after entry 2 and the new batch ends after entry 3.
            Assert.Equal(new[] { (1, 31), (2, 32), (2, 295), (3, 40), (3, 295) }, messages.Select(m => (m.EventLogNumber, m.EventId)));
            // Index 3 is the added burglary entry, the first message of the second batch.
            var burglary = messages[3];
            Assert.Equal(("Burglary point 2", "1130", 1, 2), (burglary.LogMessage, burglary.ContactId, burglary.AreaNumber, burglary.Param1));
            Assert.Equal((2026, 12, 13, 9, 15, 30), (burglary.TimeStamp.Year, burglary.TimeStamp.Month, burglary.TimeStamp.Day, burglary.TimeStamp.Hour,
                burglary.TimeStamp.Minute, burglary.TimeStamp.Second));
        }

        [Fact]
        public void ASentReportIsLoggedAndReportedAsLiveHistory()
        {
            using var panel = new Panel();
            var client = panel.Connect();

            client.Facade.SendReportCommand(client.SessionId, (int)DiagnosticReports.StatusReport);

            // Skipping 3 drops the connect batch: entries 1 and 2 and its closing entry.
            var messages = client.All<CppEventLogMessage>("EventLogMessage").Skip(3).ToList();
            // The report becomes log entry 3 and its batch closes with the panel-time entry, which
            // also carries number 3.
            Assert.Equal(new[] { (3, "StatusReport sent"), (3, "Panel time") }, messages.Select(m => (m.EventLogNumber, m.LogMessage)));
            // Param1 of the logged report holds the code of the report that was requested.
            Assert.Equal((int)DiagnosticReports.StatusReport, messages[0].Param1);
        }
    }
}
