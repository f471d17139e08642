/*
 * Adds parser combinators for Sprache. LookAhead succeeds only if a following parser would also
 * match, without consuming that input. DelimitedPermutations matches a set of parsers in any
 * order, optionally separated by a delimiter, and returns the results in declaration order. The
 * ToActor overloads turn a parsed value into an Action<object> that casts its target and passes
 * it, with the value, to an interpreter.
 */
using syraRio.Interfaces.Tracker;

using Sprache;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;

namespace syraRio.Protocol {
    public static class SpracheExtensions {
        /// <summary>
        /// On success, the remainder is taken from the first parser alone, so whatever the followup
        /// matched is still available to the next parser.
        /// </summary>
        public static Parser<T> LookAhead<T, U> (this Parser<T> parser, Parser<U> followup) {
            if (parser == null)
                throw new ArgumentNullException("parser");
            if (followup == null)
                throw new ArgumentNullException("followup");
            return input => {
                var captureResult = parser(input);
                if (!captureResult.WasSuccessful) {
                    return captureResult;
                }
                var followupInput = input;
                var X = followup(captureResult.Remainder);
                if (!X.WasSuccessful) {
                    // The failure is reported at the original input, not after the captured text.
                    return Result.Failure<T>(followupInput, "lookahead proved wrong", X.Expectations);
                }
                return captureResult;
            };
        }

        public static Parser<IEnumerable<T>> Permutations<T> (params Parser<T>[] items) {
            return DelimitedPermutations<Object, T>(null, items);
        }

        /// <summary>
        /// Always succeeds. An item that never matches leaves default(T) at its index. Example with
        /// items A, B, C, delimiter ",", input "C,A": A and B fail and C matches, then the scan
        /// restarts and A matches ",A", and B fails again. The result is [a, default, c] with
        /// nothing remaining.
        /// </summary>
        public static Parser<IEnumerable<T>> DelimitedPermutations<U, T> (Parser<U> delimiter, params Parser<T>[] items) {
            if (items == null)
                throw new ArgumentNullException("items");
            if (items.Length == 0)
                throw new ArgumentException("items must have at least one parser", "items");
            return input => {
                int count = items.Count();

                // mark items which were successfully parsed by index
                bool[] taken = new bool[count];
                T[] results = new T[count];

                bool expectDelimiter = false;
                IInput remainder = input;

                for (int i = 0; i < count; i++) {
                    if (taken[i]) continue;

                    // after the first successful item, each further item must be preceded by a delimiter
                    Parser<T> P;
                    if (!expectDelimiter) {
                        P = items[i];
                    } else {
                        // The lambda captures i, but P runs immediately below, so it uses the
                        // current index. If the delimiter matches but the item fails, remainder is
                        // not advanced.
                        P = delimiter.Then(d => items[i]);
                    }

                    var r = P(remainder);
                    if (r.WasSuccessful) {
                        // With a null delimiter the flag stays false, so items are matched back to
                        // back.
                        expectDelimiter = (delimiter != null);

                        // mark item as taken
                        taken[i] = true;
                        results[i] = r.Value;
                        remainder = r.Remainder;

                        // rewind to first item
                        i = -1;
                    }
                }

                return Result.Success(results.AsEnumerable(), remainder);
            };
        }

        public static Parser<Action<Object>> ToActor<T,U> (this Parser<T> parser, Action<U, T> interpreter) {
            return
                from tsubject in parser
                select new Action<Object>(o => {
                    // The cast throws InvalidCastException when the action is invoked with an
                    // object that is not a U.
                    interpreter((U)o, tsubject);
                });
        }

        /// <summary>
        /// These overloads fix U to one tracker interface, so callers supply only the interpreter.
        /// </summary>
        public static Parser<Action<Object>> ToActor<T> (this Parser<T> parser, Action<IBasicTracker, T> interpreter) {
            return parser.ToActor<T, IBasicTracker>(interpreter);
        }

        public static Parser<Action<Object>> ToActor<T> (this Parser<T> parser, Action<ILoggingTracker, T> interpreter) {
            return parser.ToActor<T, ILoggingTracker>(interpreter);
        }

        public static Parser<Action<Object>> ToActor<T> (this Parser<T> parser, Action<IChannelwiseConfigurableTracker, T> interpreter) {
            return parser.ToActor<T, IChannelwiseConfigurableTracker>(interpreter);
        }
    }
}
