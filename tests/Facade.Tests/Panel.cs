using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Facade.Structs;
using HostExample;
using Ixdalin.TransportProvider;

// The panel file setting is process-wide, so the facade tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Facade.Tests
{
    /// <summary>
    /// A copy of the sample panel for one test, named by the panel file setting; Edit changes it as a
    /// person would.
    /// </summary>
    public sealed class Panel : IDisposable
    {
        public const string Address = "127.0.0.1";
        public const int Port = 7700;
        public const string Passcode = "2468135790";

        public Panel()
        {
            File.Copy(Path.Combine(AppContext.BaseDirectory, "panel.json"), FilePath, true);
            Environment.SetEnvironmentVariable(TransportProviderFactory.PanelFileVariable, FilePath);
        }

        public string FilePath { get; } = Path.Combine(Path.GetTempPath(), $"panel-{Guid.NewGuid():N}.json");

        public void Edit(Action<JsonNode> edit)
        {
            var panel = JsonNode.Parse(File.ReadAllText(FilePath));
            edit(panel);
            File.WriteAllText(FilePath, panel.ToJsonString());
        }

        public static JsonNode Item(JsonNode panel, string list, int number, string key = "number")
        {
            return panel[list].AsArray().Single(item => (int)item[key] == number);
        }

        /// <summary>
        /// A client whose session is connected with the given monitors, none polling by default.
        /// </summary>
        public NativeClient Connect(CppEventMonitors? monitors = null, string passcode = Passcode)
        {
            var client = new NativeClient();
            client.Initialize(Address, Port, passcode);
            client.Connect(monitors ?? NativeClient.AllMonitors(-1));
            return client;
        }

        /// <summary>
        /// What the facade logs while the action runs.
        /// </summary>
        public static log4net.Core.LoggingEvent[] FacadeLog(Action action)
        {
            var memory = new log4net.Appender.MemoryAppender();
            var repository = (log4net.Repository.Hierarchy.Hierarchy)log4net.LogManager.GetRepository(typeof(SessionManagerFacade).Assembly);
            repository.Root.AddAppender(memory);
            try
            {
                action();
            }
            finally
            {
                repository.Root.RemoveAppender(memory);
            }
            return memory.GetEvents();
        }

        public void Dispose()
        {
            File.Delete(FilePath);
        }
    }
}
