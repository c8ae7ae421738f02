/*
 * Splits PostScript text into Token objects one at a time. Each getNextToken call runs a single
 * alternation regex from the shared cursor curposition, classifies the matched text, moves the
 * cursor past it, and returns null once nothing more matches. A parenthesised string is not
 * matched by the regex; after its opening bracket, getStringFromData scans by hand to the
 * balancing bracket, decodes escapes and sets the cursor. Bare words are sorted into integers,
 * radix integers, floats or operators by three anchored regexes and tryParseRadix. SubFileDecode
 * moves the same cursor forward over a delimited block, so later getNextToken calls resume after
 * it.
 */
using System.Text.RegularExpressions;
using System.Text;

namespace CalriNo.MarkerLib.NET
{

    class PSTokenizer
    {
        /// <summary>
        /// The whole source text; every match and index below is taken against it.
        /// </summary>
        private readonly string data;
        /// <summary>
        /// Offset in data where the next search starts; it begins at 0 and only moves forward in
        /// this class.
        /// </summary>
        private int curposition;

        private static readonly string re_comment = "%[^\\n\\r\\f]*";
        /// <summary>
        /// Bare words: any run without whitespace, NUL or delimiters. Numbers such as 12, -3.5 and
        /// 16#FF also match here and are classified later.
        /// </summary>
        private static readonly string re_name = "[^\\x00\\f\\n\\r\\t \\(\\)\\<\\>\\[\\]\\{\\}/%]+";
        /// <summary>
        /// Literal names; the optional second slash lets //name match as one token, whose value
        /// then keeps one slash.
        /// </summary>
        private static readonly string re_litname = "//?[^\\x00\\f\\n\\r\\t \\(\\)\\<\\>\\[\\]\\{\\}/%]*";
        /// <summary>
        /// Only the opening bracket is matched, because the body may hold nested brackets and
        /// escapes that a regex can't balance; getStringFromData reads the rest.
        /// </summary>
        private static readonly string re_string = "\\(";
        /// <summary>
        /// Hex strings allow whitespace between digits. A '&lt;&lt;' fails here because the second
        /// '&lt;' is not in the class, so it falls through to re_dictionarystart.
        /// </summary>
        private static readonly string re_hexstring = "\\<[0-9a-fA-F\\x00\\f\\n\\r\\t ]*\\>";
        private static readonly string re_base85string = "\\<\\~[^\\~]*\\~\\>";
        private static readonly string re_arraystart = "\\[";
        private static readonly string re_arrayend = "\\]";
        private static readonly string re_procedurestart = "\\{";
        private static readonly string re_procedureend = "\\}";
        private static readonly string re_dictionarystart = "\\<\\<";
        private static readonly string re_dictionaryend = "\\>\\>";

        /// <summary>
        /// Joins the alternatives so each becomes its own capture group: group 1 is the comment,
        /// group 2 the bare word, and so on in the order below.
        /// </summary>
        private static readonly string re_connect = ")|(";

        /// <summary>
        /// At each position the alternatives are tried left to right, so order matters: at '&lt;~'
        /// the hex string alternative fails on '~' and the base85 one takes it. Characters that no
        /// alternative accepts, such as a lone ')' or '&gt;', are passed over by the search.
        /// </summary>
        private static readonly string re_toplevel = "("
            + re_comment + re_connect
            + re_name + re_connect
            + re_litname + re_connect
            + re_string + re_connect
            + re_hexstring + re_connect
            + re_base85string + re_connect
            + re_arraystart + re_connect
            + re_arrayend + re_connect
            + re_procedurestart + re_connect
            + re_procedureend + re_connect
            + re_dictionarystart + re_connect
            + re_dictionaryend
            + ")";

        private Regex toplevel = new Regex(re_toplevel, RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string re_integer = "^[\\+\\-]?\\d+$";
        /// <summary>
        /// Accepts forms such as 1., .5, -2.5 and 3E-2; it is used only after the integer and radix
        /// tests have failed.
        /// </summary>
        private static readonly string re_float = "^[\\+\\-]?((\\d+\\.?\\d*)|(\\.\\d+))([Ee][\\+\\-]?\\d+)?$";
        /// <summary>
        /// Base#digits form, e.g. 16#FF or 2#1010; the base itself is range-checked in
        /// tryParseRadix.
        /// </summary>
        private static readonly string re_radix = "^\\d+\\#[0-9a-zA-Z]+$";

        /// <summary>
        /// Index of the bare-word capture group in re_toplevel. A non-empty value there means the
        /// match was a word rather than a delimiter or comment.
        /// </summary>
        private static readonly int group_name = 2;


        private Regex int_regex = new Regex(re_integer, RegexOptions.Compiled);
        private Regex float_regex = new Regex(re_float, RegexOptions.Compiled);
        private Regex radix_regex = new Regex(re_radix, RegexOptions.Compiled);

        public PSTokenizer(string psdata)
        {
            data = psdata;
        }

        /// <summary>
        /// Compile-time switch for the diagnostic below, which prints the text skipped between
        /// tokens.
        /// </summary>
        private static readonly bool debug = false;

        /// <summary>
        /// Classification defaults to String holding the raw match text. This is what '&lt;&lt;',
        /// '&gt;&gt;', hex and base85 strings get, since no branch below handles them; e.g.
        /// '&lt;0A1B&gt;' comes back as the String '&lt;0A1B&gt;', undecoded.
        /// </summary>
        public Token getNextToken()
        {
            // The search starts at the cursor, so whitespace and unmatched characters before the
            // next token are skipped silently.
            Match m = toplevel.Match(data, curposition);

            if (!m.Success)
            {
                // End of input, or only unmatchable characters remain; the cursor is left where it
                // was.
                return null;
            }


            if (debug && m.Index > curposition)
            {
                string w = data.Substring(curposition, m.Index - curposition).Trim();
                if (!string.Empty.Equals(w))
                {
                    System.Console.Out.WriteLine("Unmatched data: {0}", w);
                }
            }


            if ("(".Equals(m.Value))
            {
                // getStringFromData sets the cursor to just past the closing bracket, so the
                // shared cursor update at the end is bypassed.
                return new Token(TokenType.String, getStringFromData(m.Index + 1));
            }


            TokenType type = TokenType.String;
            object value = m.Value;
            // A single bracket or brace becomes an Operator token holding that character. '<<' and
            // '>>' are two characters long and fail this test.
            if (m.Value.Length == 1 && "[]{}".Contains(m.Value))
            {
                type = TokenType.Operator;
            }
            else if (m.Value[0] == '/')
            {
                type = TokenType.Name;
                // Drops the leading slash: '/Helvetica' gives the Name 'Helvetica', and a lone '/'
                // gives an empty Name.
                value = m.Value.Substring(1);
            }
            else if (m.Value[0] == '%')
            {
                if (m.Value.Length > 1)
                {
                    // '%%' and '%!' lines become a DSC_Comment with both marker characters
                    // removed, e.g. '%%Pages: 1' gives 'Pages: 1'.
                    if (m.Value[1] == '%' || m.Value[1] == '!')
                    {
                        value = m.Value.Substring(2);
                        // This early return skips the cursor update at the end, so the cursor is
                        // moved here.
                        curposition = m.Index + m.Length;
                        return new Token(TokenType.DSC_Comment, value);
                    }
                }
                // A comment starting '%A' is also a DSC_Comment but keeps the 'A'; a lone '%'
                // falls through to Comment.
                if (m.Value.Length > 1 && m.Value[1] == 'A')
                {
                    value = m.Value.Substring(1); // keep %A
                    type = TokenType.DSC_Comment;
                }
                else
                {                    
                    // Ordinary comments keep their full text, including the percent sign.
                    type = TokenType.Comment;
                }
            }
            else if (!string.Empty.Equals(m.Groups[group_name].Value))
            {
                Match intmatch = int_regex.Match(m.Value);
                // The regex admits digit strings of any length, but TryParse rejects values beyond
                // int range. For example, 99999999999 then fails the radix test and becomes a
                // Float through the float regex.
                if (intmatch.Success && int.TryParse(m.Value, System.Globalization.NumberStyles.AllowLeadingSign, System.Globalization.CultureInfo.InvariantCulture, out int ival))
                {
                    type = TokenType.Int;
                    value = ival;
                }
                else
                {
                    Match radixmatch = radix_regex.Match(m.Value);
                    if (radixmatch.Success)
                    {
                        // The regex allows exactly one '#', so s has two parts: '16#FF' gives '16'
                        // and 'FF'.
                        string[] s = m.Value.Split(new char[] { '#' });

                        int i;
                        // Both the base and the digits must be valid. '16#FF' gives 255, while
                        // '8#9' or '40#1' become an Operator token holding the raw text.
                        if (int.TryParse(s[0], out int radix) && tryParseRadix(s[1], radix, out i))
                        {
                            type = TokenType.Int;
                            value = i;
                        }
                        else
                        {
                            type = TokenType.Operator;
                        }

                    }
                    else
                    {
                        Match floatmatch = float_regex.Match(m.Value);
                        if (floatmatch.Success)
                        {
                            // Parsed with the invariant culture, so '.' is the decimal point
                            // whatever the machine's locale.
                            float f = System.Convert.ToSingle(m.Value, System.Globalization.CultureInfo.InvariantCulture);

                            type = TokenType.Float;
                            value = f;
                        }
                        else
                        {
                            // Words that are not numbers, such as moveto or true, become Operator
                            // tokens holding their text.
                            type = TokenType.Operator;
                        }
                    }
                }
            }


            // Moves the cursor to just past the match on every path that did not return earlier.
            curposition = m.Index + m.Length;

            return new Token(type, value);
        }



        /// <summary>
        /// Parses digits in the given base into an int. It returns false with result 0 when the
        /// base is outside 2 to 36 or when any digit is not below the base.
        /// </summary>
        private static bool tryParseRadix(string digits, int radix, out int result)
        {
            result = 0;
            if (radix < 2 || radix > 36)
            {
                return false;
            }
            uint acc = 0;
            foreach (char ch in digits.ToLowerInvariant())
            {
                // Maps '0'-'9' to 0-9 and 'a'-'z' to 10-35; any other character yields a value
                // that the range check rejects.
                int d = ch <= '9' ? ch - '0' : ch - 'a' + 10;
                if (d < 0 || d >= radix)
                {
                    return false;
                }
                // Accumulates in an unsigned 32-bit value that wraps rather than throwing; e.g.
                // 16#FFFFFFFF gives 4294967295, which the cast below turns into -1.
                acc = unchecked(acc * (uint)radix + (uint)d);
            }
            result = unchecked((int)acc);
            return true;
        }

        /// <summary>
        /// Reads a string body starting just after its opening bracket and returns it decoded. It
        /// stops at the first closing bracket not balanced by an earlier opener, or at end of data
        /// if there is none.
        /// </summary>
        private string getStringFromData(int pos)
        {
            StringBuilder result = new StringBuilder();
            // Depth of unescaped nested brackets. Balanced pairs are kept literally, so the body
            // a(b)c) yields 'a(b)c'.
            int bracketcount = 0;

            bool quit = false;

            while (!quit && pos < data.Length)
            {
                char c = data[pos++];

                switch (c)
                {
                    case '(':
                        {
                            bracketcount++;
                            result.Append(c);
                            break;
                        }
                    case ')':
                        {
                            // Only the unbalanced bracket ends the string; it is consumed but not
                            // appended.
                            if (bracketcount == 0)
                            {
                                quit = true;
                            }
                            else
                            {
                                bracketcount--;
                                result.Append(c);
                            }
                            break;
                        }
                    case '\\':
                        {
                            // A backslash that is the last character of data adds nothing.
                            if (pos < data.Length)
                            {
                                c = data[pos++];
                                switch (c)
                                {
                                    case 'n':
                                        {
                                            result.Append('\n');
                                            break;
                                        }
                                    case 'r':
                                        {
                                            result.Append('\r');
                                            break;
                                        }
                                    case 't':
                                        {
                                            result.Append('\t');
                                            break;
                                        }
                                    case 'b':
                                        {
                                            result.Append('\b');// Backspace
                                            break;
                                        }
                                    case 'f':
                                        {
                                            result.Append('\f');// Formfeed
                                            break;
                                        }
                                    case '\\':
                                        {
                                            result.Append('\\');
                                            break;
                                        }
                                    case '(':
                                        {
                                            result.Append('(');
                                            break;
                                        }
                                    case ')':
                                        {
                                            result.Append(')');
                                            break;
                                        }
                                    // A backslash followed by a line end is a line continuation:
                                    // nothing is appended, and a CR LF pair is consumed as one
                                    // break.
                                    case '\r':
                                        {
                                            if (pos < data.Length && data[pos] == '\n')
                                            {
                                                pos++; // \<EOL> sequence; ignore
                                            }
                                            break;
                                        }
                                    case '\n':
                                        {
                                            break; // \<EOL> sequence; ignore
                                        }
                                    default:
                                        {
                                            // Octal escape of one to three digits. Backslash 101
                                            // gives 1*64 + 0*8 + 1 = 65, while backslash 53x gives
                                            // 5*8 + 3 = 43 and leaves x to be read next.
                                            if (c >= '0' && c <= '7')
                                            {
                                                int value = c - '0';
                                                if (pos < data.Length)
                                                {
                                                    c = data[pos++];
                                                    if (c >= '0' && c <= '7')
                                                    {
                                                        value *= 8;
                                                        value += c - '0';
                                                        if (pos < data.Length)
                                                        {
                                                            c = data[pos++];
                                                            if (c >= '0' && c <= '7')
                                                            {
                                                                value *= 8;
                                                                value += c - '0';
                                                            }
                                                            else
                                                            {
                                                                // Stepping back lets the non-octal character be read
                                                                // again as ordinary text.
                                                                pos--; // go back to previous
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        pos--; // go back to previous
                                                    }
                                                }
                                                result.Append((char)value);
                                            }
                                            else
                                            {
                                                // Illegal: Quote last '\', add current char that is not legal
                                                result.Append(c);
                                            }
                                            break;
                                        }
                                }
                            }
                            break;
                        }
                    // An unescaped CR or CR LF inside the string is stored as a single LF.
                    case '\r':
                        {
                            if (pos < data.Length && data[pos] == '\n')
                            {
                                pos++; // \<EOL> sequence; ignore
                            }
                            result.Append('\n');
                            break;
                        }
                    default:
                        {
                            result.Append(c);
                            break;
                        }
                }
            }
            // Leaves the cursor after the closing bracket, or at end of data for an unterminated
            // string.
            curposition = pos;
            return result.ToString();
        }

        /// <summary>
        /// Skips forward past the EODCount-th occurrence of EODString, counted from the cursor, so
        /// the next token is read after that delimiter. E.g. count 2 with marker X over 'aXbXc'
        /// moves the cursor to the 'c'.
        /// </summary>
        public void SubFileDecode(int EODCount, string EODString)
        {
            if (EODCount == 0)
            {
                // A count of 0 is treated as 1.
                EODCount = 1;
            }
            while (EODCount > 0)
            {
                // Each pass searches from where the previous pass left the cursor.
                int pos = data.IndexOf(EODString, curposition);

                if (pos >= 0)
                {
                    // When the marker is not found the cursor stays put but the count still drops,
                    // so a missing marker cannot make the loop run forever.
                    curposition = pos + EODString.Length;
                }

                EODCount--;
            }
        }
    }
}
