/*
 * Builds newline-terminated text commands made of a command name and colon-prefixed parameters.
 * Strings are escaped with the Lexer's escape sequences, and values are formatted in invariant
 * culture. Each command helper passes its name and arguments to Format, which returns the finished
 * line. FirmwareLoad first derives a SHA-1 hex digest and a Base64 body from the image.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace syraRio.Protocol {
    public static class Emitter {
        /// <summary>
        /// Writes each byte as two lowercase hex digits, so 0x0A gives "0a" and a 20-byte SHA-1
        /// digest becomes 40 characters.
        /// </summary>
        private static readonly Func<byte, string> toHex = b => b.ToString("x2");
        /// <summary>
        /// The escape string is replaced first, so the escape sequences inserted by the delimiter
        /// and newline replacements are not rewritten by it afterwards.
        /// </summary>
        public static string Esc (String s) {
            return s
                .Replace(Lexer.EscapeStr, Lexer.EscEscape)
                .Replace(Lexer.DelimiterStr, Lexer.EscDelimiter)
                .Replace(Lexer.NewlineStr, Lexer.EscNewline);
        }

        /// <summary>
        /// A null parameter still gets its ':' separator and an empty value. Example, assuming no
        /// escape string occurs in the text: Format("CHANNEL_SET", "7", 2.5, true) yields
        /// "CHANNEL_SET:7:2.5:1\n".
        /// </summary>
        public static string Format (string cmdName, params object[] cmdParams) {
            var sb = new StringBuilder(Esc(cmdName));
            foreach (var p in cmdParams) {
                // start a new param
                sb.Append(':');
                if (p != null) {
                    // Boxed doubles match here, but only NaN and the two infinities get special
                    // tokens. Finite values fall through to the invariant-culture formatting
                    // below.
                    if (p is double?) {
                        var d = (double?)p;
                        if (Double.IsNaN(d.Value)) { sb.Append("NAN"); continue; }
                        if (Double.IsPositiveInfinity(d.Value)) { sb.Append("+INF"); continue; }
                        if (Double.IsNegativeInfinity(d.Value)) { sb.Append("-INF"); continue; }
                    } else if (p is bool?) {
                        var b = (bool?)p;
                        sb.Append(b.Value ? "1" : "0");
                        continue;
                    }
                    // every other parameter type is handled by serializing it with invariant culture, and escaping the resulting string.
                    var ifmt = p as IFormattable;
                    // Invariant culture keeps '.' as the decimal separator on every machine, so
                    // 2.5 is sent as "2.5" and never as "2,5".
                    sb.Append(Esc(ifmt != null ? ifmt.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : p.ToString()));
                }
            }

            // The unescaped newline is what ends a command, since any newline inside the name or
            // parameters was already escaped by Esc.
            sb.Append('\n');
            return sb.ToString();
        }

        public static string IDMapRead () {
            return Format("IDMAP_READ");
        }

        public static string ParamSet (string pid, string value) {
            return Format("PARAM_SET", pid, value);
        }

        public static string ParamRead (string pid) {
            return Format("PARAM_READ", pid);
        }

        public static string ChannelRead (string cid) {
            return Format("CHANNEL_READ", cid);
        }

        public static string ChannelSet (string cid, double checkInDistance, double checkInPeriodRunning, double checkInPeriodStopped, double checkInThreshold, bool checkInNavigationSnap) {
            return Format("CHANNEL_SET", cid, checkInDistance, checkInPeriodRunning, checkInPeriodStopped, checkInThreshold, checkInNavigationSnap);
        }

        public static string ChannelParamRead (string cid, string cpid) {
            return Format("CHANNEL_PARAM_READ", cid, cpid);
        }

        public static string ChannelParamSet (string cid, string cpid, string value) {
            return Format("CHANNEL_PARAM_SET", cid, cpid, value);
        }

        /// <summary>
        /// The parameters are cpu, slot, the lowercase hex SHA-1 of the image and the image as
        /// Base64. The Base64 characters '+', '/' and '=' still go through Esc like any other
        /// parameter.
        /// </summary>
        public static string FirmwareLoad (int cpu, int slot, byte[] firmware) {
            string hash = String.Empty;
            using (var sha1 = new SHA1CryptoServiceProvider()) {
                hash = String.Join(String.Empty, sha1.ComputeHash(firmware).Select(toHex));
            }
            return Format("FIRMWARE_LOAD", cpu, slot, hash, Convert.ToBase64String(firmware));
        }

        public static string FirmwareUpdate (int cpu, int slot) {
            return Format("FIRMWARE_UPDATE", cpu, slot);
        }

        public static string PMReboot () {
            return Format("PM_REBOOT");
        }
    }
}
