// Stand-in for DevExpress (which can't be had here): holds only what the project uses.
// Internal helper: evaluates the filter strings the project writes (ASPxGridView.FilterExpression,
// XtraReport.FilterString) against a row. Supported: [Field], 'text', #date#, numbers, True/False/Null,
// = == <> != < <= > >=, And/&&, Or/||, Not/!, Is Null, Is Not Null, Between(a, b), parentheses.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace DevExpress.Internal
{
    internal sealed class Criteria
    {
        readonly Func<Func<string, object>, object> eval;

        Criteria(Func<Func<string, object>, object> eval) { this.eval = eval; }

        /// <summary>Parses a filter; an empty filter matches every row.</summary>
        public static Criteria Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return new Criteria(_ => true);
            var parser = new Parser(text);
            var result = parser.ParseOr();
            parser.ExpectEnd();
            return new Criteria(result);
        }

        /// <summary>True when the row, read through getField, passes the filter.</summary>
        public bool Matches(Func<string, object> getField) => eval(getField) is bool b && b;

        sealed class Parser
        {
            readonly string s;
            int pos;

            public Parser(string text) { s = text; }

            public void ExpectEnd()
            {
                SkipSpace();
                if (pos < s.Length) throw Error("unexpected '" + s.Substring(pos) + "'");
            }

            /// <summary>
            /// A filter this stub cannot read throws FormatException. DevExpress's
            /// CriteriaOperator.Parse throws its own CriteriaParserException instead, so code that
            /// catches that type would not catch this one.
            /// </summary>
            Exception Error(string message) => new FormatException("Filter '" + s + "': " + message);

            void SkipSpace() { while (pos < s.Length && char.IsWhiteSpace(s[pos])) pos++; }

            bool TrySymbol(string symbol)
            {
                SkipSpace();
                if (string.CompareOrdinal(s, pos, symbol, 0, symbol.Length) != 0) return false;
                pos += symbol.Length;
                return true;
            }

            bool TryWord(string word)
            {
                SkipSpace();
                if (pos + word.Length > s.Length || string.Compare(s, pos, word, 0, word.Length, StringComparison.OrdinalIgnoreCase) != 0) return false;
                int end = pos + word.Length;
                if (end < s.Length && (char.IsLetterOrDigit(s[end]) || s[end] == '_')) return false;
                pos = end;
                return true;
            }

            void Expect(string symbol) { if (!TrySymbol(symbol)) throw Error("expected '" + symbol + "' at " + pos); }

            public Func<Func<string, object>, object> ParseOr()
            {
                var left = ParseAnd();
                while (TryWord("Or") || TrySymbol("||"))
                {
                    var l = left; var r = ParseAnd();
                    left = row => IsTrue(l(row)) || IsTrue(r(row));
                }
                return left;
            }

            Func<Func<string, object>, object> ParseAnd()
            {
                var left = ParseNot();
                while (TryWord("And") || TrySymbol("&&"))
                {
                    var l = left; var r = ParseNot();
                    left = row => IsTrue(l(row)) && IsTrue(r(row));
                }
                return left;
            }

            Func<Func<string, object>, object> ParseNot()
            {
                if (TryWord("Not") || (Peek('!') && !PeekAt(1, '=') && TrySymbol("!")))
                {
                    var inner = ParseNot();
                    return row => !IsTrue(inner(row));
                }
                return ParseComparison();
            }

            bool Peek(char c) { SkipSpace(); return pos < s.Length && s[pos] == c; }
            bool PeekAt(int offset, char c) => pos + offset < s.Length && s[pos + offset] == c;

            Func<Func<string, object>, object> ParseComparison()
            {
                var left = ParseOperand();
                if (TryWord("Is"))
                {
                    bool not = TryWord("Not");
                    if (!TryWord("Null")) throw Error("expected Null after Is");
                    return row => (left(row) == null) != not;
                }
                if (TryWord("Between"))
                {
                    Expect("(");
                    var low = ParseOperand();
                    Expect(",");
                    var high = ParseOperand();
                    Expect(")");
                    return row =>
                    {
                        object v = left(row), a = low(row), b = high(row);
                        return v != null && a != null && b != null && DataRows.Compare(v, a) >= 0 && DataRows.Compare(v, b) <= 0;
                    };
                }
                // Only comparisons are read here. The DevExpress criteria language also accepts
                // arithmetic operators such as + and *, and the Like and In operators. This stub
                // does not parse them, and they end in a FormatException.
                string[] ops = { "==", "<>", "!=", "<=", ">=", "=", "<", ">" };
                foreach (string op in ops)
                {
                    if (!TrySymbol(op)) continue;
                    var right = ParseOperand();
                    return row =>
                    {
                        object a = left(row), b = right(row);
                        if (a == null || b == null) return (op == "<>" || op == "!=") ? (a == null) != (b == null) : (op == "=" || op == "==") && a == null && b == null;
                        int c = DataRows.Compare(a, b);
                        switch (op)
                        {
                            case "=": case "==": return c == 0;
                            case "<>": case "!=": return c != 0;
                            case "<": return c < 0;
                            case "<=": return c <= 0;
                            case ">": return c > 0;
                            default: return c >= 0;
                        }
                    };
                }
                return left;
            }

            Func<Func<string, object>, object> ParseOperand()
            {
                SkipSpace();
                if (pos >= s.Length) throw Error("unexpected end");
                char c = s[pos];
                if (c == '(')
                {
                    pos++;
                    var inner = ParseOr();
                    Expect(")");
                    return inner;
                }
                if (c == '[')
                {
                    int end = s.IndexOf(']', pos);
                    if (end < 0) throw Error("unclosed [");
                    string field = s.Substring(pos + 1, end - pos - 1);
                    pos = end + 1;
                    return row => row(field);
                }
                if (c == '\'')
                {
                    var sb = new StringBuilder();
                    pos++;
                    while (true)
                    {
                        if (pos >= s.Length) throw Error("unclosed '");
                        if (s[pos] == '\'')
                        {
                            if (PeekAt(1, '\'')) { sb.Append('\''); pos += 2; continue; }
                            pos++;
                            break;
                        }
                        sb.Append(s[pos++]);
                    }
                    string text = sb.ToString();
                    return _ => text;
                }
                if (c == '#')
                {
                    int end = s.IndexOf('#', pos + 1);
                    if (end < 0) throw Error("unclosed #");
                    string text = s.Substring(pos + 1, end - pos - 1);
                    pos = end + 1;
                    if (!DataRows.TryParseDate(text, out DateTime date)) throw Error("bad date #" + text + "#");
                    return _ => date;
                }
                if (char.IsDigit(c) || c == '-' || c == '.')
                {
                    int start = pos++;
                    while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.')) pos++;
                    decimal number = decimal.Parse(s.Substring(start, pos - start), NumberStyles.Number, CultureInfo.InvariantCulture);
                    return _ => number;
                }
                if (TryWord("True")) return _ => true;
                if (TryWord("False")) return _ => false;
                if (TryWord("Null")) return _ => null;
                // Function calls such as StartsWith([Name], 'x') also reach this throw. The
                // DevExpress criteria language accepts them, but this stub does not.
                throw Error("unexpected '" + s.Substring(pos) + "'");
            }

            static bool IsTrue(object value) => value is bool b && b;
        }
    }
}
