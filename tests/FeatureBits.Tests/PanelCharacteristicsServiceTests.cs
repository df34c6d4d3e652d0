/*
 * Builds PanelCharacteristicsService from hand-made command, feature, protocol, pie and panel-info
 * bytes, and checks what it reports as supported or enabled. In these masks bit 1 of a byte is its
 * most significant bit, so 0x80 sets bit 1 and 0x01 sets bit 8, and byte N is array index N-1.
 * Null or short masks read as unsupported, and panel info is decoded from the fixed layout of
 * PanelInfo23, which carries an optional four-byte firmware version after its 23 bytes.
 */
using System;
using System.Linq;
using Ixdalin.FeatureBits;

namespace FeatureBits.Tests
{
    public class PanelCharacteristicsServiceTests
    {
        // Byte 0 product, three 4-byte versions, busy flags, clock (month, day, year-2000, hour, minute), ALink version.
        private static readonly byte[] PanelInfo23 =
        {
            0x20, 1, 2, 0x05, 0x01, 2, 0, 0, 0, 3, 0, 0, 0, 0x06, 12, 13, 26, 10, 30, 1, 0, 0, 0
        };

        /// <summary>
        /// Any mask left out stays null in PanelCharacteristicsBytes.
        /// </summary>
        private static PanelCharacteristicsService Service(byte[] commands = null, byte[] features = null,
            byte[] protocols = null, byte[] pies = null, byte[] panelInfo = null)
        {
            return new PanelCharacteristicsService(new PanelCharacteristicsBytes
            {
                CommandBits = commands, FeatureBits = features, ProtocolBits = protocols, PieBits = pies,
                PanelInfoBytes = panelInfo
            });
        }

        [Fact]
        public void CommandSupportFollowsTheCommandBits()
        {
            // Byte 1: bits 1 and 8 (What are you format 1, Mode 2 login format 1); byte 26 bit 6 (Mode 2 login format 2).
            var bits = new byte[26];
            // 0x81 sets bits 1 and 8 of byte 1; index 25 is byte 26, and 0x04 is its bit 6.
            bits[0] = 0x81;
            bits[25] = 0x04;
            var service = Service(commands: bits);

            Assert.True(service.IsCommandFormatSupported(CommandCodes.UnauthenticatedCommands, 1));
            Assert.False(service.IsCommandFormatSupported(CommandCodes.UnauthenticatedCommands, 2));
            // PasscodeAndUserTypeCheck lists format 1 from byte 1 and format 2 from byte 26.
            Assert.Equal(new[] { 1, 2 }, service.GetSupportedFormatsForCommand(CommandCodes.PasscodeAndUserTypeCheck).Select(f => f.FormatNumber));

            var row = service.GetAllCommands().Single(c => c.Name == nameof(CommandCodes.PasscodeAndUserTypeCheck) && c.FormatNumber == 2);
            Assert.True(row.Supported);
            // The command code is written as "0x" followed by two uppercase hex digits.
            Assert.Equal("0x06", row.CommandCode);
            Assert.Equal(CommandGroups.Unauthenticated, row.Category);
        }

        [Fact]
        public void ProtocolSupportFollowsTheProtocolBits()
        {
            // 0x10 sets bit 4 only, which the extended-commands protocol must occupy.
            var service = Service(protocols: new byte[] { 0x10 });

            Assert.True(service.IsProtocolSupported(ProtocolCodes.ExtendedCommands));
            Assert.False(service.IsProtocolSupported(ProtocolCodes.Pies));
            Assert.Equal(4, service.GetProtocol(ProtocolCodes.ExtendedCommands).BitNumber);
        }

        [Fact]
        public void PieSupportFollowsThePieBits()
        {
            // Byte 2 bit 1 is DoorState, code 8.
            var service = Service(pies: new byte[] { 0x00, 0x80 });

            Assert.True(service.IsPieSupported(PieCodes.DoorState));
            Assert.False(service.IsPieSupported(PieCodes.PointState));
            Assert.Equal(new[] { PieCodes.DoorState }, service.GetAllPies().Where(p => p.Supported).Select(p => p.PieCode));
        }

        [Fact]
        public void FeatureFlagsFollowTheFeatureBits()
        {
            // 0x48 sets bits 2 and 5; the UTF-8 mode feature must lie elsewhere.
            var service = Service(features: new byte[] { 0x48 });

            Assert.True(service.IsFeatureOn(FeatureCodes.ExternalCommunicationDeviceInUse));
            Assert.True(service.IsFeatureOn(FeatureCodes.AutoRefreshForSetSubscriptions));
            Assert.False(service.IsFeatureOn(FeatureCodes.UsesUtf8Mode));
        }

        [Fact]
        public void PanelInfoIsReadFromItsBytesAndTheFirmwareVersionOnlyWhenAllFourBytesCome()
        {
            var info = Service(panelInfo: PanelInfo23).GetPanelInfo();

            Assert.Equal(0x20, (int)info.ProductId);
            // Micro 261 shows the two micro bytes read with the low byte first: 0x05 + 0x01 * 256
            // = 261.
            Assert.Equal((1, 2, 261), (info.RpsProtocolVersion.Major, info.RpsProtocolVersion.Minor, info.RpsProtocolVersion.Micro));
            Assert.Equal(3, info.ExecuteProtocolVersion.Major);
            Assert.Equal((false, true, true), (info.BusyWithRps, info.BusyWithAutomation, info.BusyWithApplication));
            Assert.Equal(new DateTime(2026, 12, 13, 10, 30, 0), info.PanelTimeAtLogin);
            // With no bytes after the ALink version, the firmware version stays null.
            Assert.Null(info.FirmwareVersion);

            // Three trailing bytes are not enough, so the firmware version stays null.
            Assert.Null(Service(panelInfo: PanelInfo23.Concat(new byte[] { 4, 1, 0 }).ToArray()).GetPanelInfo().FirmwareVersion);

            var firmware = Service(panelInfo: PanelInfo23.Concat(new byte[] { 4, 1, 0x2C, 0x01 }).ToArray()).GetPanelInfo().FirmwareVersion;
            // The four bytes give 4.1 and micro 0x2C + 0x01 * 256 = 300.
            Assert.Equal((4, 1, 300), (firmware.Major, firmware.Minor, firmware.Micro));
        }

        [Fact]
        public void HourTwentyFourReadsAsMidnightOfTheSameDay()
        {
            var bytes = (byte[])PanelInfo23.Clone();
            // Index 17 is the hour byte: product at 0, versions at 1 to 12, busy flags at 13, then
            // month, day, year and hour.
            bytes[17] = 24;

            // Hour 24 becomes 00:30 on the same date, not the next day.
            Assert.Equal(new DateTime(2026, 12, 13, 0, 30, 0), Service(panelInfo: bytes).GetPanelInfo().PanelTimeAtLogin);
        }

        [Fact]
        public void ShortOrMissingBitmasksReadAsUnsupported()
        {
            // A single 0xFF byte covers only byte 1 of the command mask.
            var service = Service(commands: new byte[] { 0xFF });

            Assert.True(service.IsCommandFormatSupported(CommandCodes.UnauthenticatedCommands, 3));
            // Format 7 must read as unsupported even though every bit of byte 1 is set.
            Assert.False(service.IsCommandFormatSupported(CommandCodes.UnauthenticatedCommands, 7));
            // The other masks are null, and every entry in them reads as unsupported instead of
            // throwing.
            Assert.All(service.GetAllProtocols(), p => Assert.False(p.Supported));
            Assert.All(service.GetAllPies(), p => Assert.False(p.Supported));
            Assert.All(service.GetAllFeatures(), f => Assert.False(f.Enabled));
        }

        [Fact]
        public void EveryCommandCodeResolvesToItsOwnFormats()
        {
            // 64 bytes of 0xFF mark every command format supported, so each row takes part in the
            // comparison.
            var service = Service(commands: Enumerable.Repeat((byte)0xFF, 64).ToArray());
            var rows = service.GetAllCommands();

            foreach (CommandCodes code in Enum.GetValues(typeof(CommandCodes)))
            {
                // Rows are matched to an enum value by their hex code text, the same format
                // checked earlier for "0x06".
                var expected = rows.Where(r => r.CommandCode == $"0x{(int)code:X2}").Select(r => r.FormatNumber).ToList();
                Assert.NotEmpty(expected);
                Assert.Equal(expected, service.GetSupportedFormatsForCommand(code).Select(f => f.FormatNumber));
            }
            // The number of distinct row names must equal the number of enum values, so each enum
            // value has its own name among the rows.
            Assert.Equal(Enum.GetValues(typeof(CommandCodes)).Length, rows.Select(r => r.Name).Distinct().Count());
        }

        [Fact]
        public void BitOneIsTheMostSignificantBit()
        {
            Assert.True(((byte)0x80).IsBitOn(1));
            Assert.True(((byte)0x10).IsBitOn(4));
            Assert.False(((byte)0x80).IsBitOn(8));
            // Bit 8 is the least significant bit, so setting it on zero gives 0x01, and clearing
            // bit 1 of 0xFF gives 0x7F.
            Assert.Equal(0x01, ((byte)0x00).SetBitOn(8));
            Assert.Equal(0x7F, ((byte)0xFF).SetBitOff(1));
            // Bit numbers run from 1 to 8; 0 and 9 throw ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((byte)0).IsBitOn(0));
            Assert.Throws<ArgumentOutOfRangeException>(() => ((byte)0).SetBitOn(9));
        }
    }
}
