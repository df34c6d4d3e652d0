/*
 * Reads five hex strings into byte arrays, wraps them in a PanelCharacteristicsService and prints
 * what it reports: the supported commands, protocols and PIEs, the enabled features, and the panel
 * info.
 */
using System;
using System.Linq;
using Ixdalin.FeatureBits;

// Prints what a panel supports, from the five capability byte strings it sends at login.
if (args.Length != 5)
{
    // Any other argument count prints usage and exits with code 1 before anything is parsed.
    Console.Error.WriteLine("usage: FeatureBitsExample <commandBits> <featureBits> <protocolBits> <pieBits> <panelInfo>   (each in hex)");
    return 1;
}

// Convert.FromHexString throws a FormatException on an odd-length string or a non-hex character,
// so a bad argument ends the program here.
var service = new PanelCharacteristicsService(new PanelCharacteristicsBytes
{
    CommandBits = Convert.FromHexString(args[0]),
    FeatureBits = Convert.FromHexString(args[1]),
    ProtocolBits = Convert.FromHexString(args[2]),
    PieBits = Convert.FromHexString(args[3]),
    PanelInfoBytes = Convert.FromHexString(args[4])
});

Console.WriteLine("Supported commands:");
foreach (var c in service.GetAllCommands().Where(c => c.Supported))
{
    // The negative widths left-align the category and name in 16- and 40-character columns.
    Console.WriteLine($"  {c.Category,-16} {c.Name,-40} {c.CommandCode} format {c.FormatNumber}: {c.Description}");
}

Console.WriteLine("Protocols: " + string.Join(", ", service.GetAllProtocols().Where(p => p.Supported).Select(p => p.ProtocolCode)));
Console.WriteLine("PIEs: " + string.Join(", ", service.GetAllPies().Where(p => p.Supported).Select(p => p.PieCode)));
Console.WriteLine("Features: " + string.Join(", ", service.GetAllFeatures().Where(f => f.Enabled).Select(f => f.FeatureCode)));

var info = service.GetPanelInfo();
Console.WriteLine($"Panel: product {(int)info.ProductId}, time at login {info.PanelTimeAtLogin:yyyy-MM-dd HH:mm}, " +
                  $"busy RPS/automation/application {info.BusyWithRps}/{info.BusyWithAutomation}/{info.BusyWithApplication}");
// A null FirmwareVersion is printed as "not sent".
Console.WriteLine($"  RPS {info.RpsProtocolVersion}, intrusion {info.IntrusionProtocolVersion}, execute {info.ExecuteProtocolVersion}, " +
                  $"ALink {info.ALinkProtocolVersion}, firmware {info.FirmwareVersion?.ToString() ?? "not sent"}");
return 0;
