/*
 * Checks the session lifecycle of the facade against a panel file: version and diagnostics,
 * session initialisation from separate fields or a profile, connect progress and panel details,
 * refused connects, and errors raised while reading the panel file. Every test creates a Panel
 * first, so the facade reads a fresh copy of the sample file. Callbacks are collected per client
 * and asserted by name after each call returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Facade.Structs;
using HostExample;
using Ixdalin.Security.Sdk.Enumerations;

namespace Facade.Tests
{
    public class SessionTests
    {
        [Fact]
        public void VersionStructureSizesAndLogLineReachTheNativeSide()
        {
            using var panel = new Panel();
            // The facade is used directly here, without a NativeClient, because no session is
            // needed.
            var facade = new SessionManagerFacade();

            var version = facade.GetVersion();
            Assert.Equal((1, 0, 0), (version.Major, version.Minor, version.Micro));

            var output = new StringWriter();
            var console = Console.Out;
            // Console output is redirected to capture the size lines, and it is restored in
            // finally so that a throw cannot leave later tests writing into this writer.
            Console.SetOut(output);
            try
            {
                facade.WriteStructureSizes();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Each structure prints on its own line as "Name: size"; the newline keeps, for
            // example, a size of 160 from matching 16.
            Assert.Contains("CppAreaAdded: 16" + Environment.NewLine, output.ToString());
            Assert.Contains("CppEventMonitors: 28" + Environment.NewLine, output.ToString());

            Assert.Contains(Panel.FacadeLog(() => facade.LogMeNow("native line")), e => e.RenderedMessage == "LogMeNow: native line");
        }

        [Fact]
        public void SessionsAreInitialisedFromFieldsOrFromTheNativeProfile()
        {
            using var panel = new Panel();
            var client = new NativeClient();
            // The empty strings fill the three text parameters between the port and the passcode.
            var fromFields = client.Facade.InitializeSession("Panel", 0x20, Panel.Address, Panel.Port, "", "", "", Panel.Passcode);
            var profile = new CppSdkProfile
            {
                PanelName = "Panel", ProductId = 0x20, PanelIpAddress = Panel.Address, PanelPort = Panel.Port, ConnectionPasscode = Panel.Passcode
            };

            var fromProfile = client.Facade.InitializeSession(ref profile);
            // The client registers the session created from the profile, so this is the session it
            // connects.
            client.Register(fromProfile);
            client.Connect(NativeClient.AllMonitors(-1));

            Assert.NotEqual(fromFields, fromProfile);
            Assert.Equal(fromProfile, Assert.Single(client.All<CppEventSessionConnected>("SessionConnected")).SessionId);
            var unusable = new CppSdkProfile { PanelPort = Panel.Port };
            // A profile that has only a port set is rejected with ArgumentException.
            Assert.Throws<ArgumentException>(() => client.Facade.InitializeSession(ref unusable));
        }

        [Fact]
        public void ConnectReportsProgressPanelInfoAndFeaturesAndDisconnectClosesTheSession()
        {
            using var panel = new Panel();
            panel.Edit(p =>
            {
                // The protocol bits are given as a hex string; the clock offset puts the panel one
                // hour behind.
                p["protocolBits"] = "40";
                p["clockOffsetSeconds"] = -3600;
            });
            // The expected panel clock is taken before connecting; the login time is then checked
            // to the minute within a window of one minute either way.
            var panelClock = DateTime.Now.AddHours(-1);

            var client = panel.Connect();

            // Connect reports progress steps 1, 3 and 7 only.
            Assert.Equal(new[] { 1, 3, 7 }, client.All<CppConnectionProgress>("ConnectionProgress").Select(p => p.Progress));
            var connected = Assert.Single(client.All<CppEventSessionConnected>("SessionConnected"));
            Assert.Equal(("3.7", "300"), (connected.PanelFirmwareVersion.VersionNumber, connected.PanelFirmwareVersion.Revision));
            Assert.Equal((2, 3, 0), (connected.AutomationProtocolVersion.Major, connected.AutomationProtocolVersion.Minor, connected.AutomationProtocolVersion.Micro));
            var login = connected.PanelTimeAtLogin;
            Assert.InRange(new DateTime(login.Year, login.Month, login.Day, login.Hour, login.Minute, 0), panelClock.AddMinutes(-1), panelClock.AddMinutes(1));
            var features = Assert.Single(client.All<CppFeaturesEvent>("Features")).Features;
            // The feature counts are those of the sample panel file.
            Assert.Equal((2, 4, 2, 3, 2, 1), (features.NumberOfAreas, features.NumberOfPoints, features.NumberOfDoors, features.NumberOfOutputs,
                features.NumberOfOnboardOutputs, features.NumberOfCameras));
            Assert.Equal((1, 0, 1, 1, 0), (features.SupportsPies, features.SupportsBatchCommands, features.SupportsDoors, features.SupportsOutputTextCrcs,
                features.SupportsAreaTextCrcs));

            client.Facade.DisconnectSession(client.SessionId);
            Assert.Equal(client.SessionId, Assert.Single(client.All<CppEventSessionClosed>("SessionClosed")).SessionId);
            client.Facade.DestroySession(client.SessionId);
            // Once the session is destroyed, DisconnectSession throws exactly System.Exception,
            // since Assert.Throws does not accept derived types.
            Assert.Throws<Exception>(() => client.Facade.DisconnectSession(client.SessionId));
        }

        [Fact]
        public void TheListOverloadConnectsWithTheRequestedMonitorsOnly()
        {
            using var panel = new Panel();
            var client = new NativeClient();
            client.Initialize(Panel.Address, Panel.Port, Panel.Passcode);

            // Passing monitor list { 1 } turns on door monitoring only, so doors are reported and
            // areas and outputs are not; Wait blocks until the returned task completes.
            client.Facade.ConnectAutomationSession(client.SessionId, false, NativeClient.TransportTls, new List<int> { 1 }).Wait();

            Assert.Equal(new[] { 1, 2 }, client.All<CppDoorAdded>("DoorAdded").Select(d => d.DoorNumber));
            Assert.Empty(client.All<CppAreaAdded>("AreaAdded"));
            Assert.Empty(client.All<CppOutputAdded>("OutputAdded"));
        }

        [Theory]
        [InlineData(Panel.Passcode + "1", Panel.Port, NativeClient.TransportTls, 3, "AuthenticationFailed")]
        [InlineData(Panel.Passcode, Panel.Port + 1, NativeClient.TransportTls, 1, "NoPanelAtAddress")]
        [InlineData(Panel.Passcode, Panel.Port, (int)TransportTypes.Tcp, 2, "TransportNotSupported")]
        public void AConnectThePanelRefusesReachesTheConnectFailedCallback(string passcode, int port, int transport, int result, string resultText)
        {
            using var panel = new Panel();
            var client = new NativeClient();
            client.Initialize(Panel.Address, port, passcode);

            client.Connect(NativeClient.AllMonitors(-1), transport);

            var failed = Assert.Single(client.All<CppEventSessionConnectFailed>("SessionConnectFailed"));
            Assert.Equal((result, resultText), (failed.ActionResult, failed.ActionResultMessage));
            Assert.Empty(client.All<CppEventSessionConnected>("SessionConnected"));
            Assert.Empty(client.All<CppAreaAdded>("AreaAdded"));
        }

        [Fact]
        public void AnUnreadablePanelFileReachesTheSdkErrorCallbackOrFailsTheConnect()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            // The file is corrupted after connecting, so the connect succeeds and only the next
            // command meets the bad JSON.
            File.WriteAllText(panel.FilePath, "{ not json");

            client.Facade.GetPanelTime(client.SessionId);

            var error = Assert.Single(client.All<CppSdkError>("SdkError"));
            // The error text begins with the failed command's name followed by the exception type.
            Assert.StartsWith("GetPanelTimeCommand failed: System.Text.Json.JsonException", error.Message);
            Assert.Empty(client.All<CppPanelTime>("PanelTime"));

            // With the file gone, a new connect fails with ActionResults.Exception, and the
            // exception message names the missing file.
            File.Delete(panel.FilePath);
            var second = new NativeClient();
            second.Initialize(Panel.Address, Panel.Port, Panel.Passcode);
            second.Connect(NativeClient.AllMonitors(-1));
            var failed = Assert.Single(second.All<CppEventSessionConnectFailed>("SessionConnectFailed"));
            Assert.Equal((int)ActionResults.Exception, failed.ActionResult);
            Assert.Contains(Path.GetFileName(panel.FilePath), failed.ExceptionMessage);
        }

        [Fact]
        public void TheSessionLogFileGetsEachExchangeWithThePanel()
        {
            using var panel = new Panel();
            var client = panel.Connect();
            client.Facade.GetPanelTime(client.SessionId);

            // Path.Combine returns the second path as it stands because it is rooted, so
            // BaseDirectory plays no part here.
            var logFile = Path.Combine(AppContext.BaseDirectory, @"C:\Logs\Ixdalin\CppWrapper\Wrapper_Session.log");
            // FileShare.ReadWrite allows reading while the logger still holds the file open for
            // writing.
            using var reader = new StreamReader(new FileStream(logFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            var lines = reader.ReadToEnd();
            // The passcode appears masked as six asterisks in the transmitted line.
            Assert.Contains("[SessionLogWrapper] XMIT Clear PasscodeAndUserTypeCheck ****** Installer", lines);
            Assert.Contains("[SessionLogWrapper] XMIT Clear RequestPanelDateTime", lines);
            Assert.Contains("[SessionLogWrapper] RECV Clear ACK", lines);
        }
    }
}
