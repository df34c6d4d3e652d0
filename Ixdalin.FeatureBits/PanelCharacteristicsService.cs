/*
 * Decodes a panel's raw characteristic bytes into support rows for commands, features, protocols
 * and pies, and parses the panel-info block. The constructor pads each bitmask with zero bytes to
 * a required length, which is worked out from the command definitions or from the size of a code
 * enum. Each list method walks a definition enumeration and tests that definition's 1-based byte
 * and bit with IsBitOn. Each single-item method filters the full list and falls back to a default
 * row when no definition matches. All state is set once in the constructor and is only read
 * afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixdalin.Core;
using Ixdalin.Core.Enumerations;
using Enumerations;

namespace Ixdalin.FeatureBits
{
    public class PanelCharacteristicsService : IPanelCharacteristicsService
    {
        /// <summary>
        /// These are padded copies, so any trailing bytes the panel did not send read as zero,
        /// which means unsupported.
        /// </summary>
        private readonly byte[] _commandBits;
        private readonly byte[] _featureBits;
        private readonly byte[] _pieBits;
        private readonly byte[] _protocolBits;
        private readonly byte[] _panelInfoBits;

        public PanelCharacteristicsService(PanelCharacteristicsBytes panelCharacteristicsBytes)
        {
            // The command mask length is the highest ByteNumber over every format of every known
            // command. For example, if that highest number is 10, a 6-byte input gets 4 zero bytes
            // added.
            var maxByteNumber = 0;
            foreach (var command in Enumeration.Enumerate<PanelCommands>())
            {
                maxByteNumber = Math.Max(maxByteNumber, command.CommandFormats.Max(x => x.ByteNumber));
            }

            _commandBits = NormalizeInputData(panelCharacteristicsBytes.CommandBits, maxByteNumber);
            // The other three masks are sized from the count of values in their code enums, not
            // from the definitions.
            _featureBits = NormalizeInputData<FeatureCodes>(panelCharacteristicsBytes.FeatureBits);
            _protocolBits = NormalizeInputData<ProtocolCodes>(panelCharacteristicsBytes.ProtocolBits);
            _pieBits = NormalizeInputData<PieCodes>(panelCharacteristicsBytes.PieBits);
            // The panel-info bytes are kept as given, without padding, so GetPanelInfo depends on
            // their real length.
            _panelInfoBits = panelCharacteristicsBytes.PanelInfoBytes;
        }

        public List<CommandSupport> GetAllCommands()
        {
            // Builds one row per command format, flattened across all commands. Supported reuses
            // GetSupportedFormatsForCommand, so the lookup for a command runs again for each of
            // its formats.
            return Enumeration.Enumerate<PanelCommands>().SelectMany(c => c.CommandFormats.Select(f =>
            {
                var dto = new CommandSupport();
                dto.Supported = GetSupportedFormatsForCommand(c.CommandCode).Any(x => x.FormatNumber == f.FormatNumber);
                dto.Category = c.CommandGroup;
                dto.Name = c.Name;
                // Formats the id as two uppercase hex digits, so an id of 10 becomes 0x0A.
                dto.CommandCode = $"0x{c.Id:X2}";
                dto.FormatNumber = f.FormatNumber;
                dto.ByteNumber = f.ByteNumber;
                dto.BitNumber = f.BitNumber;
                dto.Description = f.Description;
                dto.Deprecated = f.Deprecated;
                return dto;
            })).ToList();
        }

        public List<CommandFormat> GetSupportedFormatsForCommand(CommandCodes commandCode)
        {
            var formats = new List<CommandFormat>();
            // The definition is matched by the enum member's name. If the lookup returns null, the
            // loop runs over an empty list and the result is empty.
            var panelCommand = Enumeration.FindByName<PanelCommands>(commandCode.ToString());

            foreach (var format in panelCommand?.CommandFormats ?? new List<CommandFormat>())
            {
                // The length check runs before indexing, so a format whose byte lies past the mask
                // counts as unsupported. ByteNumber is 1-based, hence the minus one.
                if (_commandBits.Length >= format.ByteNumber &&
                    _commandBits[format.ByteNumber - 1].IsBitOn(format.BitNumber))
                {
                    formats.Add(format);
                }
            }

            return formats;
        }

        public bool IsCommandFormatSupported(CommandCodes commandCode, int formatNumber)
        {
            // Rebuilds the supported list on every call; nothing is cached.
            return GetSupportedFormatsForCommand(commandCode).Any(x => x.FormatNumber == formatNumber);
        }

        public List<ProtocolSupport> GetAllProtocols()
        {
            var protocols = new List<ProtocolSupport>();
            // Each definition's 1-based ByteNumber indexes the padded protocol mask directly.
            foreach (var item in Enumeration.Enumerate<PanelProtocols>())
            {
                protocols.Add(
                    new ProtocolSupport
                    {
                        Supported = _protocolBits[item.ByteNumber - 1].IsBitOn(item.BitNumber),
                        ByteNumber = item.ByteNumber,
                        BitNumber = item.BitNumber,
                        Description = item.Description,
                        ProtocolCode = item.ProtocolCode
                    });
            }
            return protocols;
        }

        public ProtocolSupport GetProtocol(ProtocolCodes protocolCode)
        {
            // SingleOrDefault throws if two definitions share a code. When no definition matches,
            // a new row comes back with Supported left false.
            var item = GetAllProtocols().SingleOrDefault(x => x.ProtocolCode == protocolCode);
            return item ?? new ProtocolSupport { ProtocolCode = protocolCode };
        }

        public bool IsProtocolSupported(ProtocolCodes protocolCode)
        {
            // A code with no definition gives false, because the fallback row keeps the default
            // value.
            return GetProtocol(protocolCode).Supported;
        }

        public List<PieSupport> GetAllPies()
        {
            var pies = new List<PieSupport>();
            // Decoded the same way as protocols, but against the pie mask.
            foreach (var item in Enumeration.Enumerate<PanelPies>())
            {
                pies.Add(
                    new PieSupport
                    {
                        Supported = _pieBits[item.ByteNumber - 1].IsBitOn(item.BitNumber),
                        ByteNumber = item.ByteNumber,
                        BitNumber = item.BitNumber,
                        Description = item.Description,
                        PieCode = item.PieCode
                    });
            }

            return pies;
        }

        public PieSupport GetPie(PieCodes pieCode)
        {
            // Follows the same rule as GetProtocol: duplicates throw, and a missing code gives an
            // unsupported row.
            var item = GetAllPies().SingleOrDefault(x => x.PieCode == pieCode);
            return item ?? new PieSupport {PieCode = pieCode};
        }

        public bool IsPieSupported(PieCodes pieCode)
        {
            return GetPie(pieCode).Supported;
        }

        public List<FeatureSupport> GetAllFeatures()
        {
            var features = new List<FeatureSupport>();
            // Decoded the same way as protocols, but against the feature mask. The result goes
            // into Enabled rather than Supported.
            foreach (var item in Enumeration.Enumerate<PanelFeatures>())
            {
                features.Add(
                    new FeatureSupport
                    {
                        Enabled = _featureBits[item.ByteNumber - 1].IsBitOn(item.BitNumber),
                        ByteNumber = item.ByteNumber,
                        BitNumber = item.BitNumber,
                        Description = item.Description,
                        FeatureCode = item.FeatureCode
                    });
            }

            return features;
        }

        public FeatureSupport GetFeature(FeatureCodes featureCode)
        {
            // Duplicates throw. A missing code gives a row with Enabled false, so IsFeatureOn
            // returns false.
            var item = GetAllFeatures().SingleOrDefault(x => x.FeatureCode == featureCode);
            return item ?? new FeatureSupport { FeatureCode = featureCode };
        }

        public bool IsFeatureOn(FeatureCodes featureCode)
        {
            return GetFeature(featureCode).Enabled;
        }

        /// <summary>
        /// Layout: byte 0 is the product id. Bytes 1-4, 5-8 and 9-12 are the three versions. Byte
        /// 13 holds the busy flags in its low three bits. Bytes 14-18 are the clock, bytes 19-22
        /// are the ALink version, and bytes 23 onward are the firmware version. Fewer than 23 bytes
        /// makes this throw.
        /// </summary>
        public PanelInfo GetPanelInfo()
        {
            // Each busy flag is tested with its own mask, so several can be set at once. For
            // example, 0x05 means busy with RPS and with the application.
            var dto = new PanelInfo
            {
                ProductId = (ProductIds)_panelInfoBits[0],
                RpsProtocolVersion = GetVersionFromBytes(_panelInfoBits.Skip(1).Take(4)),
                IntrusionProtocolVersion = GetVersionFromBytes(_panelInfoBits.Skip(5).Take(4)),
                ExecuteProtocolVersion = GetVersionFromBytes(_panelInfoBits.Skip(9).Take(4)),
                BusyWithRps = (_panelInfoBits[13] & 0x01) == 0x01,
                BusyWithAutomation = (_panelInfoBits[13] & 0x02) == 0x02,
                BusyWithApplication = (_panelInfoBits[13] & 0x04) == 0x04,
                PanelTimeAtLogin = BuildDateTime(_panelInfoBits.Skip(14).Take(5).ToArray()),
                ALinkProtocolVersion = GetVersionFromBytes(_panelInfoBits.Skip(19).Take(4))
            };
            
            // The firmware version is optional and is only read when the panel sends all four of
            // its bytes, offsets 23 to 26.
            if (_panelInfoBits.Length >= 27)
            {
                dto.FirmwareVersion = GetVersionFromBytes(_panelInfoBits.Skip(23).Take(4));
            }

            return dto;
        }

        private DateTime BuildDateTime(byte[] dateTimeBytes)
        {   
            // The five bytes are read as month, day, year after 2000, hour and minute, and seconds
            // are always zero. DateTime rejects hour 24, so it is mapped to 0 without moving the
            // date on. An hour byte of 24 with minute 30 therefore gives 00:30 on the same day.
            byte hour = dateTimeBytes[3];
            if (hour == 24) hour = 0;
            return new DateTime(2000 + dateTimeBytes[2], dateTimeBytes[0], dateTimeBytes[1], hour, dateTimeBytes[4], 0);
        }

        internal static IxdalinVersion GetVersionFromBytes(IEnumerable<byte> versionBytes)
        {
            var bytes = versionBytes.ToArray();

            // Short Skip/Take slices from GetPanelInfo end up here. For example, a 21-byte block
            // yields only 2 bytes at offset 19, and this throws.
            if (bytes.Length != 4)
            {
                throw new ArgumentException(
                    "<{_sessionId}> Version should be 4 bytes", nameof(versionBytes));
            }

            // The first two bytes pass through unchanged. The third argument is little-endian over
            // bytes 2 and 3, so {1, 2, 0x34, 0x12} gives 1, 2 and 0x1234 (4660).
            return new IxdalinVersion(bytes[0], bytes[1], (bytes[3]*0x100 + bytes[2]));
        }

        internal static byte[] NormalizeInputData<T>(byte[] inputBytes)
        {
            if (inputBytes == null)
            {
                // Null is treated as empty, so the result is all zero bytes and nothing reads as
                // supported.
                inputBytes = new byte[]{};
            }

            // Input longer than the required length is kept whole and never truncated. Only
            // shortfalls are padded.
            var bytesRequired = CalculateBitmaskLength(typeof(T)) - inputBytes.Length;
            if (bytesRequired < 0)
            {
                bytesRequired = 0;
            }

            // Concat and ToArray return a new array, so the caller's array is not changed.
            return inputBytes.Concat(new byte[bytesRequired]).ToArray();
        }

        /// <summary>
        /// Pads the same way as the generic overload, but takes the length directly. The
        /// constructor uses it for the command mask.
        /// </summary>
        internal static byte[] NormalizeInputData(byte[] inputBytes, int maxByteNumber)
        {
            if (inputBytes == null)
            {
                inputBytes = new byte[] { };
            }

            var bytesRequired = maxByteNumber - inputBytes.Length;
            if (bytesRequired < 0)
            {
                bytesRequired = 0;
            }

            return inputBytes.Concat(new byte[bytesRequired]).ToArray();
        }

        internal static int CalculateBitmaskLength(Type type)
        {
            // This is the count of values rounded up to whole bytes, not their numeric range. With
            // 8 values, (8-1)/8+1 = 1, and with 9 values it is 2. Integer division truncates
            // toward zero, so an empty enum still gives 1.
            return (Enum.GetValues(type).Length - 1) / 8 + 1;
        }
    }
}
