/*
 * Defines the token-level Sprache parsers and escape rules: fields are separated by ':', lines end
 * with '\n', and a backslash escapes either of these or itself. PpChar and String decode escaped
 * text, and the number, hash, timestamp and identifier parsers read typed values that Grammar
 * combines into commands.
 */
using System;
using System.Globalization;
using Sprache;
using syraRio.Interfaces;

namespace syraRio.Protocol
{
    public static class Lexer
    {
        public const char DelimiterChar = ':';
        public const char EscapeChar    = '\\';
        public const char NewlineChar   = '\n';

        public readonly static string DelimiterStr = DelimiterChar.ToString();
        public readonly static string NewlineStr = NewlineChar.ToString();
        public readonly static string EscapeStr = EscapeChar.ToString();
        /// <summary>
        /// Each escape sequence is two characters: a backslash followed by the character it
        /// protects.
        /// </summary>
        public readonly static string EscDelimiter = EscapeStr + DelimiterChar;
        public readonly static string EscEscape = EscapeStr + EscapeChar;
        public readonly static string EscNewline = EscapeStr + NewlineChar;

        /// <summary>
        /// Always succeeds without consuming input and yields an empty string.
        /// </summary>
        public readonly static Parser<string> Eps = Parse.Text(Parse.String("").Named("nothing"));

        public readonly static Parser<char> Hex = Parse.Char(c => Char.IsDigit(c)
                                                                  || 'a' <= c && c <= 'f'
                                                                  || 'A' <= c && c <= 'F', "hex digit");
        public readonly static Parser<string> Hash = Parse.Text(Hex.Repeat(40)).Named("SHA1 (40 hex digits)");

        /// <summary>
        /// Reads an optional sign and then digits, so -42 gives -42; a value outside the Int32
        /// range makes Int32.Parse throw OverflowException.
        /// </summary>
        public readonly static Parser<int> Int = (from s in Parse.Text(Parse.String("-").Or(Parse.String("+"))).Optional()
                                                  from d in Parse.Number
                                                  select Int32.Parse((s.GetOrDefault() ?? "") + d)).Named("integer");

        /// <summary>
        /// Or retries each later alternative from the original position, so +INF is tried before a
        /// plain signed number. A fraction needs digits after the point, and no exponent is read.
        /// Parsing uses the invariant culture, so -3.25 gives -3.25.
        /// </summary>
        public readonly static Parser<double> Double = Parse.String("+INF").Return(double.PositiveInfinity)
                                                       .Or(Parse.String("-INF").Return(double.NegativeInfinity))
                                                       .Or(from s in Parse.Text(Parse.String("-").Or(Parse.String("+"))).Optional()
                                                           from integral in Parse.Number
                                                           from fraction in Parse.Char('.').Then(point => Parse.Number.Select(n => "." + n)).XOr(Parse.Return(""))
                                                           select double.Parse((s.GetOrDefault() ?? "") + integral + fraction, CultureInfo.InvariantCulture))
                                                       .XOr(Parse.String("NAN").Return(double.NaN)).Named("fraction");

        /// <summary>
        /// Plain characters pass through. A backslash must start one of the three escape pairs, so
        /// backslash-colon decodes to ':' and a lone backslash fails.
        /// </summary>
        public readonly static Parser<char> PpChar = Parse.CharExcept(c => (c == DelimiterChar || c == EscapeChar || c == NewlineChar), "unescaped char")
                                                     .Or(Parse.String(EscEscape).Return(EscapeChar))
                                                     .Or(Parse.String(EscDelimiter).Return(DelimiterChar))
                                                     .Or(Parse.String(EscNewline).Return(NewlineChar)).Named("escaped char");

        /// <summary>
        /// Reads decoded characters up to the next ':' or newline. LookAhead checks that character
        /// without consuming it, so the following Param or Command can match it. An empty field is
        /// allowed.
        /// </summary>
        public readonly static Parser<string> String = Parse.Text(PpChar.Many().LookAhead(Parse.Char(DelimiterChar).Or(Parse.Char(NewlineChar))).Named("string"));

        /// <summary>
        /// Reads six date digits, a space and six time digits, then joins them and parses them as
        /// yyMMddHHmmss; an impossible date or time makes ParseExact throw.
        /// </summary>
        public readonly static Parser<DateTime> Timestamp = (from dd in Parse.Text(Parse.Digit.Repeat(6)).Named("date part")
                                                             from s in Parse.Char(' ').Named("timestamp separator")
                                                             from tt in Parse.Text(Parse.Digit.Repeat(6)).Named("time part")
                                                             select DateTime.ParseExact(dd + tt, "yyMMddHHmmss", null))
                                                            .Named("timestamp");

        /// <summary>
        /// A single 'U' is accepted instead and yields DateTime.MinValue.
        /// </summary>
        public readonly static Parser<DateTime> Timestamp_U = Timestamp.Or(Parse.Char('U').Return(DateTime.MinValue)).Named("timestamp or U");

        public readonly static Parser<string> Identifier = Parse.Identifier(Parse.Letter.Or(Parse.Char('_')), Parse.LetterOrDigit.Or(Parse.Char('_')))
            .Named("identifier");
    }
}
