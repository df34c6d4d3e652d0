/*
 * Runs one panel session as a native client would. It checks the arguments, makes sure the panel
 * file variable names a file, and prints every callback through Describe. It then initialises and
 * registers a session, connects with every monitor at a 5-second rate, and runs one facade command
 * per line of standard input. FormatException and IndexOutOfRangeException from a bad line are
 * printed and the loop goes on. Other exceptions end the program. At the end of input the session
 * is disconnected and destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using HostExample;
using Ixdalin.TransportProvider;

// The native client's part: initialise a session, register every callback, connect with every monitor
// on, then run one facade command per line of standard input until its end.
if (args.Length != 3 || !int.TryParse(args[1], out var port))
{
    Console.Error.WriteLine("usage: HostExample <panel address> <panel port> <passcode>");
    return 1;
}

// A preset variable is left as it is. Otherwise the bundled panel.json is copied over a fixed file
// in the temp directory on each run, and the variable points at that copy.
if (Environment.GetEnvironmentVariable(TransportProviderFactory.PanelFileVariable) == null)
{
    var copy = Path.Combine(Path.GetTempPath(), "HostExample-panel.json");
    File.Copy(Path.Combine(AppContext.BaseDirectory, "panel.json"), copy, true);
    Environment.SetEnvironmentVariable(TransportProviderFactory.PanelFileVariable, copy);
}
Console.WriteLine($"Panel file: {Environment.GetEnvironmentVariable(TransportProviderFactory.PanelFileVariable)}");

var client = new NativeClient();
// Attached before Initialize, so callbacks raised during registration and connection are printed
// too.
client.Received += (name, value) => Console.WriteLine($"{name}: {Describe(value)}");
var sessionId = client.Initialize(args[0], port, args[2]);
client.Connect(NativeClient.AllMonitors(5));

string line;
while ((line = Console.ReadLine()) != null)
{
    // RemoveEmptyEntries drops the empty words that repeated spaces would give; a blank line gives
    // no words and is skipped.
    var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    if (words.Length == 0)
    {
        continue;
    }
    // int.Parse on a non-number throws FormatException, and a missing word throws
    // IndexOutOfRangeException. Both are reported against the line, and any other exception is not
    // caught here.
    try
    {
        Run(words[0], words.Skip(1).ToArray());
    }
    catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
    {
        Console.WriteLine($"{line}: {e.Message}");
    }
}

// Disconnect first, then destroy, with the id Initialize returned.
client.Facade.DisconnectSession(sessionId);
client.Facade.DestroySession(sessionId);
return 0;

void Run(string command, string[] a)
{
    var facade = client.Facade;
    // Parses the words after the first skip. For example, "arm 1 1 2 3" gives a = [1,1,2,3], and
    // Numbers(2) gives [2,3].
    List<int> Numbers(int skip = 0) => a.Skip(skip).Select(int.Parse).ToList();
    switch (command)
    {
        case "version": Console.WriteLine($"Version: {Describe(facade.GetVersion())}"); break;
        case "sizes": facade.WriteStructureSizes(); break;
        case "log": facade.LogMeNow(string.Join(' ', a)); break;
        case "disconnect": facade.DisconnectSession(sessionId); break;
        // Only the word "1" in the second argument passes true; any other word passes false.
        case "arm": facade.ArmAreasCommand(sessionId, int.Parse(a[0]), a[1] == "1", Numbers(2)); break;
        case "silence": facade.SilenceBellsCommand(sessionId, Numbers()); break;
        case "bells": facade.ActivateBellsCommand(sessionId, Numbers()); break;
        case "reset": facade.ResetSensorsCommand(sessionId, Numbers()); break;
        case "bypass": facade.BypassPointsCommand(sessionId, Numbers()); break;
        case "unbypass": facade.UnBypassPointsCommand(sessionId, Numbers()); break;
        case "door": facade.SetDoorModeCommand(sessionId, int.Parse(a[0]), int.Parse(a[1])); break;
        case "output": facade.ControlOutputCommand(sessionId, int.Parse(a[0]), int.Parse(a[1])); break;
        // A bare "refresh" throws IndexOutOfRangeException in the guard, which the loop's catch
        // reports. An unlisted target falls through to default and prints "unknown command
        // refresh".
        case "refresh" when a[0] == "outputs": facade.RefreshOutputTextCommand(sessionId); break;
        case "refresh" when a[0] == "doors": facade.RefreshDoorTextCommand(sessionId); break;
        case "refresh" when a[0] == "users": facade.RefreshUserTextCommand(sessionId); break;
        case "refresh" when a[0] == "cameras": facade.RefreshCameraMetadataCommand(sessionId); break;
        case "refresh" when a[0] == "authorities": facade.RefreshAuthorityLevelsCommand(sessionId); break;
        case "time": facade.GetPanelTime(sessionId); break;
        case "synctime": facade.SyncPanelTime(sessionId); break;
        case "report": facade.SendReportCommand(sessionId, int.Parse(a[0])); break;
        // adduser|updateuser <number> <name> <PIN> <group> <area:level>...
        case "adduser":
        case "updateuser":
            // Each "area:level" word becomes a pair. For example, "1:3" gives (1, 3), while a word
            // without a colon throws IndexOutOfRangeException at p[1].
            var levels = a.Skip(4).Select(p => p.Split(':')).Select(p => (int.Parse(p[0]), int.Parse(p[1]))).ToArray();
            client.SendUser(command == "updateuser", int.Parse(a[0]), a[1], a[2], int.Parse(a[3]), levels);
            break;
        case "getuser": facade.SendGetPanelUserCommand(sessionId, int.Parse(a[0])); break;
        case "deluser": facade.SendDeletePanelUserCommand(sessionId, int.Parse(a[0])); break;
        default: Console.WriteLine($"unknown command {command}"); break;
    }
}

// The structure's fields, nested structures in braces.
static string Describe(object value, bool nested = false)
{
    // A null value formats as an empty string; strings, primitives and enums are printed as they
    // are.
    if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum)
    {
        return $"{value}";
    }
    // Arrays and lists are printed element by element as nested values; strings are handled above
    // so they are not split into characters.
    if (value is IEnumerable items)
    {
        return "[" + string.Join(", ", items.Cast<object>().Select(item => Describe(item, true))) + "]";
    }
    // Public fields and properties of pointer type are left out, so arrays reached through
    // pointers appear only in the copied records.
    var members = value.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance)
        .Where(m => m is FieldInfo f && !f.FieldType.IsPointer || m is PropertyInfo p && !p.PropertyType.IsPointer)
        .Select(m => $"{m.Name}={Describe(m is FieldInfo f ? f.GetValue(value) : ((PropertyInfo)m).GetValue(value), true)}");
    var text = string.Join(" ", members);
    return nested ? "{" + text + "}" : text;
}
