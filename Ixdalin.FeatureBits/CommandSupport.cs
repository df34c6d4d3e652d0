/*
 * One command format and whether the panel's command bitmask marks it supported. It carries the
 * command's category, name and hex code.
 */
namespace Ixdalin.FeatureBits
{
    public class CommandSupport
    {
        public bool Supported { get; set; }

        public CommandGroups Category { get; set; }

        public string Name { get; set; }

        public string CommandCode { get; set; }

        public int FormatNumber { get; set; }

        public int ByteNumber { get; set; }

        public int BitNumber { get; set; }

        public string Description { get; set; }

        public bool Deprecated { get; set; }

        /// <summary>
        /// Shows the deprecated flag as YES, or as an empty string when the flag is false.
        /// </summary>
        public string DeprecatedDisplay => Deprecated ? "YES" : "";
    }
}
