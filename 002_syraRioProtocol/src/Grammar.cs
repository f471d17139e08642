/*
 * Builds Sprache parsers for command lines made of a label, colon-prefixed parameters and a
 * closing newline, plus braced comma-separated groups and channel IDs. The Command overloads wrap
 * a label around parameter parsers, usually built with Param, and return the parsed values as one
 * value or a tuple. Group and the CID parsers can serve as parameter parsers.
 */
using syraRio.Interfaces;
using Sprache;
using System;
using System.Collections.Generic;
using System.Linq;

namespace syraRio.Protocol
{
    public static class Grammar
    {

        /// <summary>
        /// Consumes one ':' delimiter and then p, so each parameter brings its own leading
        /// delimiter.
        /// </summary>
        public static Parser<T> Param<T>(Parser<T> p)
        {
            return (from t in Parse.Char(Lexer.DelimiterChar)
                    from s in p
                    select s).Named("command parameter");
        }

        /// <summary>
        /// A command with no parameters: the label must be followed directly by the newline, and
        /// the result is always null.
        /// </summary>
        public static Parser<object> Command(string label)
        {
            return (from lbl in Parse.String(label).Named("command label")
                    from nwl in Parse.Char(Lexer.NewlineChar)
                    select default(object)).Named(label);
        }

        /// <summary>
        /// p must consume everything between the label and the newline, including its own
        /// delimiters.
        /// </summary>
        public static Parser<T> Command<T>(string label, Parser<T> p)
        {
            return (from lbl in Parse.String(label).Named("command label")
                    from cmd in p
                    from nwl in Parse.Char(Lexer.NewlineChar)
                    select cmd).Named(label);
        }

        public static Parser<Tuple<T1, T2>> Command<T1, T2>(string label, Parser<T1> p1, Parser<T2> p2)
        {
            return Command<Tuple<T1, T2>>(label, from v1 in p1 from v2 in p2 select Tuple.Create(v1, v2));
        }

        public static Parser<Tuple<T1, T2, T3>> Command<T1, T2, T3>(string label, Parser<T1> p1, Parser<T2> p2, Parser<T3> p3)
        {
            return Command<Tuple<T1, T2, T3>>(label, from v1 in p1
                                                     from v2 in p2
                                                     from v3 in p3
                                                     select Tuple.Create(v1, v2, v3));
        }

        public static Parser<IEnumerable<T>> Group<T>(string name, Parser<T> item)
        {
            // Accepts name{a,b}, or name{}, which yields an empty sequence through the Return
            // fallback.
            return item.DelimitedBy(Parse.Char(',')).Or(Parse.Return<IEnumerable<T>>(Enumerable.Empty<T>()))
                       .Contained(Parse.String(name + "{"), Parse.Char('}')).Named(name + " group");
        }

        /// <summary>
        /// Three uppercase letters plus an index with no leading zero, or the single digit 0. For
        /// example, ABC12 or ABC0 is returned as one string.
        /// </summary>
        public readonly static Parser<string> CID_String = (from p in Parse.Upper.Repeat(3).Named("CID prefix")
                                                            from i in Parse.Identifier(Parse.Digit.Except(Parse.Char('0')), Parse.Digit)
                                                                           .XOr(Parse.String("0").Text()).Named("CID index")
                                                            select new string(p.Concat(i).ToArray())).Named("channel ID");
        /// <summary>
        /// Uses the same prefix rule but splits the ID into the prefix and an int. The index must
        /// start with 1-9, so ABC12 gives (ABC, 12) and ABC0 is not accepted.
        /// </summary>
        public readonly static Parser<Tuple<string, int>> CID_Tuple = (from p in Parse.Upper.Repeat(3).Text().Named("CID prefix")
                                                                       from i in Parse.Identifier(Parse.Digit.Except(Parse.Char('0')), Parse.Digit).Named("CID index")
                                                                       select Tuple.Create(p, int.Parse(i))).Named("channel ID");
    }
}
