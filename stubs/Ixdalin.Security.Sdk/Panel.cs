// Stand-in of the panel device: the panel's state, kept in a JSON file that a person or a test edits to
// make the panel change. TransportProviderFactory reaches it; the file is named by IXDALIN_PANEL_FILE.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using Ixdalin.Security.Sdk.Dtos;
using Ixdalin.Security.Sdk.Enumerations;

namespace Ixdalin.TransportProvider
{
    public class TransportProviderFactory
    {
        public const string PanelFileVariable = "IXDALIN_PANEL_FILE";

        private static readonly JsonSerializerOptions Options = new JsonSerializerOptions
        {
            PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
            WriteIndented = true,
            Converters = { new JsonStringEnumConverter() }
        };

        private static string PanelFile =>
            Environment.GetEnvironmentVariable(PanelFileVariable)
            ?? throw new InvalidOperationException($"{PanelFileVariable} does not name a panel file");

        internal Panel Read()
        {
            return JsonSerializer.Deserialize<Panel>(File.ReadAllText(PanelFile), Options)
                   ?? throw new InvalidDataException($"{PanelFile} holds no panel");
        }

        internal void Write(Panel panel)
        {
            File.WriteAllText(PanelFile, JsonSerializer.Serialize(panel, Options));
        }
    }

    internal class Panel
    {
        public string Address { get; set; }
        public int Port { get; set; }
        public TransportTypes Transport { get; set; }
        public string Passcode { get; set; }
        public string CommandBits { get; set; }
        public string FeatureBits { get; set; }
        public string ProtocolBits { get; set; }
        public string PieBits { get; set; }
        public string PanelInfo { get; set; }
        public double ClockOffsetSeconds { get; set; }
        public int ControlCenters { get; set; }
        /// <summary>
        /// How many of the outputs, lowest numbers first, are on the panel board.
        /// </summary>
        public int OnboardOutputs { get; set; }
        public PowerStates Power { get; set; }
        public BatteryStates Battery { get; set; }
        public EventLogStates EventLogState { get; set; }
        public List<PanelArea> Areas { get; set; } = new List<PanelArea>();
        public List<PanelPoint> Points { get; set; } = new List<PanelPoint>();
        public List<PanelDoor> Doors { get; set; } = new List<PanelDoor>();
        public List<PanelOutput> Outputs { get; set; } = new List<PanelOutput>();
        public List<PanelCamera> Cameras { get; set; } = new List<PanelCamera>();
        public List<AuthorityLevel> AuthorityLevels { get; set; } = new List<AuthorityLevel>();
        public List<PanelUser> Users { get; set; } = new List<PanelUser>();
        public List<PanelLogEntry> EventLog { get; set; } = new List<PanelLogEntry>();

        [JsonIgnore]
        public DateTime Clock => DateTime.Now.AddSeconds(ClockOffsetSeconds);
    }

    internal class PanelArea
    {
        public int Number { get; set; }
        public AreaArmStates ArmState { get; set; }
        public List<Alarm> Alarms { get; set; } = new List<Alarm>();
        /// <summary>
        /// The output that drives this area's bell, 0 for none.
        /// </summary>
        public int BellOutput { get; set; }
    }

    internal class PanelPoint
    {
        public int Number { get; set; }
        public int Area { get; set; }
        public bool Faulted { get; set; }
        public bool Bypassed { get; set; }
    }

    internal class PanelDoor
    {
        public int Number { get; set; }
        public DoorModes Mode { get; set; }
        public string Text { get; set; }
    }

    internal class PanelOutput
    {
        public int Number { get; set; }
        public bool On { get; set; }
        public string Text { get; set; }
    }

    internal class PanelCamera
    {
        public int Number { get; set; }
        public string Address { get; set; }
    }

    internal class PanelLogEntry
    {
        public int Number { get; set; }
        public int EventId { get; set; }
        public DateTime TimeStamp { get; set; }
        public string ContactId { get; set; }
        public string Message { get; set; }
        public int Area { get; set; }
        public int Param1 { get; set; }
        public int Param2 { get; set; }
        public int Param3 { get; set; }
    }
}
