using System;
using System.Linq;
using System.Text;
using System.Globalization;

namespace syraRio.Protocol
{
    /// <summary>
    /// Abstract request. Implementation provides request-to-string conversion as well as expected response check.
    /// </summary>
    public abstract class AbstractRequest : IRequest
    {
        #region Text-to-(non)text conversion
        /// <summary>
        /// Field separator, line terminator and escape character of the text protocol.
        /// </summary>
        private static readonly string _d = ':'.ToString();
        private static readonly string _n = '\n'.ToString();
        private static readonly string _e = '\\'.ToString();

        /// <summary>
        /// Escaped forms: each special character is prefixed with a backslash.
        /// </summary>
        private static readonly string _ed = _e + _d;
        private static readonly string _en = _e + _n;
        private static readonly string _ee = _e + _e;

        /// <summary>
        /// Backslashes are escaped first; otherwise the backslashes added for ':' and newline would
        /// be doubled again. For example, a:b\c becomes a\:b\\c.
        /// </summary>
        protected static string Esc(string s)
        {
            return s.Replace(_e, _ee).Replace(_d, _ed).Replace(_n, _en);
        }

        /// <summary>
        /// Builds one request line: the escaped name, then ':' and an escaped field for each
        /// parameter, then '\n'.
        /// </summary>
        protected static string Format(string cmdName, params object[] cmdParams)
        {
            var sb = new StringBuilder(Esc(cmdName));

            // Every parameter adds a separator, so a null parameter still takes its slot as an
            // empty field. For example, ("X", null, 5) gives "X::5\n".
            foreach (var p in cmdParams)
            {
                sb.Append(':');
                // Numbers are written with the invariant culture, so 1.5 is always "1.5" and never
                // "1,5".
                if (p != null)
                    sb.Append(Esc(p is IFormattable ? (p as IFormattable).ToString(null, CultureInfo.InvariantCulture) : p.ToString()));
            }

            // The newline ends the line and closes the last field.
            sb.Append('\n');

            return sb.ToString();
        }
        #endregion

        /// <summary>
        /// Returns a <see cref="System.String" /> that represents this instance.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String" /> that represents this instance.
        /// </returns>
        /// <remarks>
        /// Include an ending newline since otherwise the final arguments aren't properly terminated.
        /// </remarks>
        public abstract override string ToString();

        /// <summary>
        /// Determines whether the specified command is the expected response to the request.
        /// </summary>
        /// <param name="cmd">The command.</param>
        /// <returns>
        ///   <c>true</c> if the specified command is response the the request; otherwise, <c>false</c>.
        /// </returns>
        public abstract bool IsExpectedResponse(ICommand cmd);

    }
}
