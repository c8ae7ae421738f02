/*
 * Reads a PDF held as bytes and serves the tokens of its first page's content streams. The
 * constructor finds the last startxref and reads that xref table, then each older one linked by
 * Prev, into objectpositions. It then resolves the trailer's Root, the page tree and its first kid
 * to get Resources and Contents. Objects are read on demand by seeking the shared cursor
 * curposition and calling getNextToken, which folds arrays, dictionaries and 'num gen R'
 * references into single tokens. getNextStreamToken inflates each queued content stream with
 * getStream and tokenizes it through a nested tokenizer over the decoded text.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Text;

namespace CalriNo.MarkerLib.NET
{

    class PdfTokenizer
    {
        private static readonly string re_comment = "%[^\\n\\r\\f]*";
        private static readonly string re_name = "[^\\x00\\f\\n\\r\\t \\(\\)\\<\\>\\[\\]\\{\\}/%]+";
        /// <summary>
        /// Literal names; unlike PSTokenizer, only a single slash is accepted.
        /// </summary>
        private static readonly string re_litname = "/[^\\x00\\f\\n\\r\\t \\(\\)\\<\\>\\[\\]\\{\\}/%]*";
        private static readonly string re_string = "\\(";
        /// <summary>
        /// Hex strings stay String tokens holding their raw '&lt;...&gt;' text. A '&lt;&lt;' falls
        /// through to re_dictionarystart because '&lt;' is not in the class.
        /// </summary>
        private static readonly string re_hexstring = "\\<[0-9a-fA-F\\x00\\f\\n\\r\\t ]*\\>";
        private static readonly string re_arraystart = "\\[";
        private static readonly string re_arrayend = "\\]";
        private static readonly string re_dictionarystart = "\\<\\<";
        private static readonly string re_dictionaryend = "\\>\\>";

        private static readonly string re_connect = ")|(";

        /// <summary>
        /// There are no brace or base85 alternatives; as in PSTokenizer, the bare word is capture
        /// group 2.
        /// </summary>
        private static readonly string re_toplevel = "("
            + re_comment + re_connect
            + re_name + re_connect
            + re_litname + re_connect
            + re_string + re_connect
            + re_hexstring + re_connect
            + re_arraystart + re_connect
            + re_arrayend + re_connect
            + re_dictionarystart + re_connect
            + re_dictionaryend
            + ")";

        private Regex toplevel = new Regex(re_toplevel, RegexOptions.Multiline | RegexOptions.Compiled);

        private static readonly string re_integer = "^[\\+\\-]?\\d+$";
        /// <summary>
        /// No exponent part: 0.5, -3. and .25 match, but 1E3 does not and becomes an Operator.
        /// </summary>
        private static readonly string re_float = "^[\\+\\-]?((\\d+\\.?\\d*)|(\\.\\d+))$";
        private static readonly string re_eol = "^\\r|\\n|(\\r\\n)";

        private static readonly int group_name = 2;

        private Regex int_regex = new Regex(re_integer, RegexOptions.Compiled);
        private Regex float_regex = new Regex(re_float, RegexOptions.Compiled);
        private Regex eol_regex = new Regex(re_eol, RegexOptions.Compiled);

        /// <summary>
        /// Latin-1 maps every byte to the char of the same value, so an index into data equals the
        /// byte offset in rawdata. The xref offsets and the stream copy in getStream rely on this.
        /// </summary>
        private static Encoding ansi = Encoding.GetEncoding("iso-8859-1");  // use ANSI encoding so that binary data is preserved in .net string


        /// <summary>
        /// The whole file as text for the top-level tokenizer, or the decoded stream text for a
        /// nested one.
        /// </summary>
        private readonly string data;
        /// <summary>
        /// Original bytes that stream bodies are copied from; null in tokenizers built by the
        /// private constructor.
        /// </summary>
        private readonly byte[] rawdata;
        /// <summary>
        /// Trailer dictionary of the newest xref section; Root is resolved from it.
        /// </summary>
        private Dictionary<string, Token> trailerdict;
        private Dictionary<string, Token> catalogdict;
        /// <summary>
        /// Root node of the page tree, taken from the catalog's Pages entry.
        /// </summary>
        private Dictionary<string, Token> pagetree;
        /// <summary>
        /// Resources for the first page: the page's own entry when present, else the page tree
        /// root's, else null.
        /// </summary>
        private Dictionary<string, Token> currentresources;
        /// <summary>
        /// Tokenizer over the content stream being read; null between streams.
        /// </summary>
        private PdfTokenizer currentstream;

        /// <summary>
        /// Shared read position in data. Seeking methods set it, and every getNextToken call
        /// advances it.
        /// </summary>
        private int curposition;

        /// <summary>
        /// Maps an object number to the byte offset of its 'num gen obj' header, for in-use ('n')
        /// entries only.
        /// </summary>
        private Dictionary<int, int> objectpositions = new Dictionary<int, int>();
        /// <summary>
        /// Parsed object values already read by getObject, keyed by object number.
        /// </summary>
        private Dictionary<int, Token> objects = new Dictionary<int, Token>();

        /// <summary>
        /// References to the content streams still to be tokenized, in page order.
        /// </summary>
        private Queue<Token> contentstreams = new Queue<Token>();


        /// <summary>
        /// Builds a tokenizer over already-decoded stream text; rawdata stays null and none of the
        /// file parsing runs.
        /// </summary>
        private PdfTokenizer(string streamdata)
        {
            data = streamdata;
        }

        /// <summary>
        /// Throws with a localized message when %%EOF, startxref, the xref keyword at the given
        /// offset or the trailer keyword is missing. The steps run in this order because every
        /// object lookup needs the offsets that the xref tables supply.
        /// </summary>
        public PdfTokenizer(byte[] pdffile)
        {
            rawdata = pdffile;

            data = ansi.GetString(rawdata, 0, rawdata.Length);

            // Only checks that %%EOF exists; its position is not used.
            int i = data.LastIndexOf("%%EOF");
            if (i < 0)
            {
                throw new System.Exception(CalriNo.LocalizedStrings.LocStr.GetLocStr(812) + " - Missing %%EOF");
            }

            const string STARTXREF = "startxref";
            // The last startxref is used, so an incrementally updated file starts from its newest
            // xref section.
            int i2 = data.LastIndexOf(STARTXREF);
            if (i2 < 0)
            {
                throw new System.Exception(CalriNo.LocalizedStrings.LocStr.GetLocStr(812) + " - Missing startxref");
            }

            i2 += STARTXREF.Length;

            Match m = eol_regex.Match(data, i2);
            if (m.Success)
            {
                i2 += m.Length;
            }

            // The token after startxref is the byte offset of the newest xref table; e.g.
            // 'startxref 1234' seeks to offset 1234.
            Token tok = getNextToken(i2); // xref pos
            int xrefpos = tok.getInt();
            // readXrefTable returns the 'trailer' keyword token and leaves the cursor just after
            // it, so the next token is the trailer dictionary.
            tok = readXrefTable(tok, xrefpos);

            if (!"trailer".Equals(tok.getString()))
            {
                throw new System.Exception(CalriNo.LocalizedStrings.LocStr.GetLocStr(812) + " - Missing trailer!");
            }

            tok = getNextToken();

            trailerdict = tok.getDictionary();

            // Offsets already read; a Prev that points back to one of them ends the chain instead
            // of looping.
            HashSet<int> xrefpositions = new HashSet<int>();
            xrefpositions.Add(xrefpos);
            // Walks older xref sections through each trailer's Prev, reading each one with
            // readXrefTable and continuing from the trailer dictionary that follows it.
            for (Dictionary<string, Token> dict = trailerdict; dict.TryGetValue("Prev", out tok); )
            {
                if (!xrefpositions.Add(tok.getInt()))
                {
                    break;
                }
                tok = readXrefTable(tok, tok.getInt());
                // Stops when an older section is not followed by a trailer keyword, keeping what
                // has been read so far.
                if (tok.getTokenType() != TokenType.Operator || !"trailer".Equals(tok.getString()))
                {
                    break;
                }
                tok = getNextToken();
                dict = tok.getDictionary();
            }

            // Each lookup finds the object's offset through objectpositions, so all xref sections
            // must already be loaded.
            catalogdict = getObject(trailerdict["Root"]).getDictionary();
            pagetree = getObject(catalogdict["Pages"]).getDictionary();
            if (pagetree.ContainsKey("Resources"))
            {
                currentresources = getNonReferenceObject(pagetree["Resources"]).getDictionary();
            }
      
            Dictionary<string, Token> firstpage = getObject(pagetree["Kids"].getArray()[0]).getDictionary(); // Only 1 page supported!!
            if (firstpage.ContainsKey("Resources"))
            {
                currentresources = getNonReferenceObject(firstpage["Resources"]).getDictionary(); // overrides parent resources as allowed by spec
            }
                  
            // Contents may be one reference or an array of them; addToQueue flattens both into the
            // queue in order.
            addToQueue(contentstreams, firstpage["Contents"]);
      

        }

        /// <summary>
        /// Reads the xref table at xrefpos into objectpositions and returns the first token after
        /// it, which is the 'trailer' keyword in a well-formed file. Throws when the token at
        /// xrefpos is not 'xref'.
        /// </summary>
        private Token readXrefTable(Token t, int xrefpos)
        {

            t = getNextToken(xrefpos);

            string xref = t.getString();
            if ("xref".Equals(xref))
            {
                bool quit = false;
                do
                {
                    // Each subsection starts with two integers; the first non-integer token ends
                    // the table.
                    t = getNextToken();
                    if (t.getTokenType() != TokenType.Int)
                    {
                        quit = true;
                    }
                    else
                    {

                        int firstid = t.getInt();

                        t = getNextToken();
                        if (t.getTokenType() != TokenType.Int)
                        {
                            throw new System.Exception(CalriNo.LocalizedStrings.LocStr.GetLocStr(812) + " - Object count expected in xref table!");
                        }
                        int count = t.getInt();

                        // Covers count ids starting at firstid: the header '5 2' reads entries for
                        // objects 5 and 6, and a count of 0 reads none.
                        for (int i = firstid; i <= firstid + count - 1; i++)
                        {
                            // Each entry is offset, generation and type; e.g. '0000000017 00000 n'
                            // gives offset 17, because the integer parse accepts leading zeros.
                            t = getNextToken();
                            int position = t.getInt();

                            t = getNextToken();
                            int genno = t.getInt();

                            t = getNextToken();
                            string s = t.getString();
                            // Free ('f') entries are read and dropped.
                            if ("n".Equals(s))
                            {
                                if (!objectpositions.ContainsKey(i))
                                {
                                    objectpositions.Add(i, position); // newer xref tables are read first and take precedence
                                }
                            }
                        }
                    }
                } while (!quit);

            }
            else
            {
                throw new System.Exception(CalriNo.LocalizedStrings.LocStr.GetLocStr(812) + " - xref table not found!");
            }

            return t; // returns the token following the table (the trailer keyword) for our convenience.

        }



        /// <summary>
        /// Looks up name in the first page's resources. It returns the token as stored, which may
        /// still be a Reference for the caller to resolve with getObject, or null when there are no
        /// resources or no such entry.
        /// </summary>
        public Token getResource(string name)
        {
            if (currentresources == null)
            {
                return null;
            }
            if (currentresources.ContainsKey(name))
            {
                return currentresources[name];
            }

            return null;
        }

        /// <summary>
        /// Returns the next token across all queued content streams as one sequence. It moves on to
        /// the next stream when the current one runs dry and returns null once every stream is used
        /// up.
        /// </summary>
        public Token getNextStreamToken()
        {
            while (true)
            {
                Token tok;
                if (currentstream != null)
                {
                    tok = currentstream.getNextToken();
                    if (tok != null)
                    {
                        return tok;
                    }
                    // Dropping the finished tokenizer makes the loop load the next queued stream.
                    currentstream = null;
                }

                if (contentstreams.Count > 0)
                {
                    Token t = contentstreams.Dequeue();
                    // The stream bytes are decoded with Latin-1, so content operators and operands
                    // are tokenized byte for byte.
                    byte[] stmdata = getStream(t);
                    string s = ansi.GetString(stmdata);
                    currentstream = new PdfTokenizer(s);
                }
                else
                {
                    break;
                }

            }

            return null;
        }

        /// <summary>
        /// Reads a stream object's body by object number and applies its filters. It seeks to the
        /// object's offset, skips 'num gen obj', reads the stream dictionary and the 'stream'
        /// keyword, then copies Length bytes from rawdata. Returns null for a number with no xref
        /// offset.
        /// </summary>
        public byte[] getStream(Token reference)
        {
            int objno = reference.getInt();
            Token t;
            bool cached = objects.TryGetValue(objno, out t);
            if (!cached)
            {
                int position;
                cached = objectpositions.TryGetValue(objno, out position);
                if (!cached)
                {
                    return null;
                }
                // read object header
                t = getNextToken(position); // objectnumber
                // The generation number and the 'obj' keyword are read only to advance the cursor.
                t = getNextToken();
                t = getNextToken();

                t = getNextToken(); // dictionary

                Dictionary<string, Token> dict = t.getDictionary();

                t = getNextToken(); // stream token

                // The body starts after the line end that follows 'stream', which is either CR LF
                // or LF; with neither, it starts right after the keyword.
                if (data[curposition] == '\r' && data[curposition + 1] == '\n')
                {
                    curposition += 2; // skip stream start token
                }
                else if (data[curposition] == '\n')
                {
                    curposition += 1; // skip stream start token
                }

                // The start offset is saved before Length is resolved, because resolving an
                // indirect Length through getObject can move curposition.
                int length = curposition;

                // Length may be a direct integer or a reference to an integer object.
                Token dv = dict["Length"];
                if (dv.getTokenType() == TokenType.Reference)
                {
                    dv = getObject(dv);
                }

                int chunklen = dv.getInt();

                // Rejects negative lengths and bodies that would run past the end of the file.
                // Comparing against rawdata.Length minus the start avoids overflowing start plus
                // length.
                if (chunklen < 0 || length < 0 || length > rawdata.Length || chunklen > rawdata.Length - length)
                {
                    throw new System.Exception(CalriNo.LocalizedStrings.LocStr.GetLocStr(812) + " - Invalid stream length!");
                }

                byte[] raw = new byte[chunklen];
                Array.Copy(rawdata, length, raw, 0, chunklen);

                // Filter may be a single name or an array; filters apply in the listed order, each
                // to the previous one's output.
                Queue<Token> filters = new Queue<Token>();
                if (dict.ContainsKey("Filter"))
                {
                    Token f2 = dict["Filter"];
                    addToQueue(filters, f2);
                }

                while (filters.Count > 0)
                {
                    Token f3 = filters.Dequeue();
                    string filter = f3.getString();

                    if ("FlateDecode".Equals(filter))
                    {
                        // Skips the two-byte zlib header, since DeflateStream reads raw deflate
                        // data without it.
                        System.IO.MemoryStream comp = new System.IO.MemoryStream(raw, 2, raw.Length - 2, false);
                        System.IO.Compression.DeflateStream df = new System.IO.Compression.DeflateStream(comp, System.IO.Compression.CompressionMode.Decompress);
                        System.IO.MemoryStream decomps = new System.IO.MemoryStream();
                        try
                        {
                            // Reads the inflated data in 1 KB chunks until Read returns 0.
                            byte[] buf = new byte[1024];
                            int bytesRead = -1;
                            while (bytesRead != 0)
                            {
                                bytesRead = df.Read(buf, 0, buf.Length);
                                if (bytesRead > 0)
                                {
                                    decomps.Write(buf, 0, bytesRead);
                                }
                            }

                        }
                        catch (System.Exception )
                        {
                            // Corrupted stream; ignore
                        }
                        df.Close();
                        comp.Close();

                        // If decompression fails, the bytes inflated up to that point become the
                        // result.
                        raw = decomps.ToArray();
                        decomps.Close();
                    }
                    else
                    {
                        // Any filter other than FlateDecode throws, e.g. a DCTDecode stream.
                        throw new System.Exception(CalriNo.LocalizedStrings.LocStr.GetLocStr(4084) + " (" + filter + ")");
                    }


                }



                return raw;
            }

            return null;
        }

        /// <summary>
        /// Appends tok to tqueue, expanding arrays recursively so that nested arrays flatten in
        /// order. For example, [4 0 R 7 0 R] enqueues Reference 4, then Reference 7.
        /// </summary>
        private void addToQueue(Queue<Token> tqueue, Token tok)
        {
            if (tok.getTokenType() == TokenType.Array)
            {
                Token[] arr = tok.getArray();
                for (int i = 0; i < arr.Length; i++)
                {
                    addToQueue(tqueue, arr[i]);
                }
            }
            else
            {
                tqueue.Enqueue(tok);
            }
        }

        /// <summary>
        /// Follows references until a direct object is reached, e.g. a Resources entry that points
        /// to a dictionary object.
        /// </summary>
        private Token getNonReferenceObject(Token token)
        {
            while (token.getTokenType() == TokenType.Reference)
            {
                token = getObject(token);
            }
            return token;
        }

        /// <summary>
        /// Returns the value of an indirect object by number. The first call seeks to the object's
        /// offset, skips 'num gen obj' and parses the next token, which is the whole value because
        /// arrays and dictionaries are folded; the result is then cached. Later calls return the
        /// cached token without moving the cursor. Returns null when the number has no in-use xref
        /// entry.
        /// </summary>
        public Token getObject(Token reference)
        {

            int objno = reference.getInt();
            Token t;
            bool cached = objects.TryGetValue(objno, out t);
            if (!cached)
            {
                int position;
                cached = objectpositions.TryGetValue(objno, out position);
                if (!cached)
                {
                    return null;
                }

                // read object header
                t = getNextToken(position); // objectnumber
                t = getNextToken();
                t = getNextToken();
                t = getNextToken();

                objects.Add(objno, t);

            }

            return t;
        }

        protected Token getNextToken(int newposition)
        {
            curposition = newposition;
            return getNextToken();
        }

        private static readonly bool debug = false;

        /// <summary>
        /// Reads one token from the cursor. '[' and '&lt;&lt;' read recursively up to the next
        /// Close token and return a whole Array or Dictionary, in which 'num gen R' becomes one
        /// Reference token. Returns null at end of data.
        /// </summary>
        private Token getNextToken()
        {
            Match m = toplevel.Match(data, curposition);

            if (!m.Success)
            {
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

            // The cursor moves past the match before classification, so the recursive calls for
            // '[' and '<<' continue after the opener, and the '%' early return needs no cursor
            // update of its own.
            curposition = m.Index + m.Length;


            TokenType type = TokenType.String;
            object value = m.Value;
            if ("(".Equals(m.Value))
            {
                // getStringFromData sets the cursor past the closing bracket itself.
                return new Token(TokenType.String, getStringFromData(m.Index + 1));
            }

            if ("[".Equals(m.Value))
            {
                type = TokenType.Array;
                Stack<Token> stack = new Stack<Token>();
                bool quit = false;
                // Collects items until a Close token or end of data. A nested '[' or '<<' is
                // returned whole by the recursive call, so its closer never reaches this loop.
                do
                {
                    Token t = getNextToken();
                    if (t != null && t.getTokenType() != TokenType.Close)
                    {
                        // An R operator turns the two preceding integers into one Reference
                        // holding the object number; '3 0 R' becomes Reference 3 and the
                        // generation is dropped.
                        if (t.getTokenType() == TokenType.Operator && "R".Equals(t.getString()))
                        {
                            stack.Pop();
                            Token objno = stack.Pop();
                            stack.Push(new Token(TokenType.Reference, objno.getInt()));
                        }
                        else
                        {
                            stack.Push(t);
                        }
                    }
                    else
                    {
                        quit = true;
                    }
                } while (!quit);


                // Stack.ToArray lists items from the top down, so reversing restores source order.
                var arr = stack.ToArray();
                Array.Reverse(arr); // Don't assume Stack implemented as Array (.NET CF does it different)
                value = arr;
            }
            else if ("<<".Equals(m.Value))
            {
                type = TokenType.Dictionary;

                Stack<Token> stack = new Stack<Token>();

                var dict = new Dictionary<string, Token>();

                bool quit = false;
                do
                {
                    Token t = getNextToken();
                    if (t != null && t.getTokenType() != TokenType.Close)
                    {
                        // The same reference folding as for arrays, so a value '3 0 R' takes a
                        // single stack slot.
                        if (t.getTokenType() == TokenType.Operator && "R".Equals(t.getString()))
                        {
                            stack.Pop();
                            Token objno = stack.Pop();
                            stack.Push(new Token(TokenType.Reference, objno.getInt()));
                        }
                        else
                        {
                            stack.Push(t);
                        }
                    }
                    else
                    {
                        quit = true;
                    }
                } while (!quit);

                // Pairs are popped from the top, value first, then key. '<< /Type /Page /Parent 2
                // 0 R >>' maps Parent to Reference 2 and Type to 'Page'. With an odd item count
                // the bottom item is left unused, and a repeated key makes Dictionary.Add throw.
                while (stack.Count > 1)
                {
                    Token valuet = stack.Pop();
                    Token keyt = stack.Pop();

                    // Keys are Name tokens, whose values already lack the slash.
                    dict.Add(keyt.getString(), valuet);
                }


                value = dict;
            }
            else if ("]".Equals(m.Value) || ">>".Equals(m.Value))
            {
                // Closers come back as Close tokens so that the enclosing collection loop ends.
                type = TokenType.Close;
            }
            else if (m.Value[0] == '/')
            {
                type = TokenType.Name;
                // Drops the slash: '/Type' gives the Name 'Type'.
                value = m.Value.Substring(1);
            }
            else if (m.Value[0] == '%')
            {
                if (m.Value.Length > 1)
                {
                    // '%%' and '%!' comments become a DSC_Comment without those two characters,
                    // e.g. '%%EOF' gives 'EOF'.
                    if (m.Value[1] == '%' || m.Value[1] == '!')
                    {
                        value = m.Value.Substring(2);
                        return new Token(TokenType.DSC_Comment, value);
                    }
                }
                // '%A' comments keep the 'A'; other comments keep their full text, including '%'.
                if (m.Value.Length > 1 && m.Value[1] == 'A')
                {
                    value = m.Value.Substring(1); // keep %A
                    type = TokenType.DSC_Comment;
                }
                else
                {
                    type = TokenType.Comment;
                }
            }
            else if (!string.Empty.Equals(m.Groups[group_name].Value))
            {
                Match intmatch = int_regex.Match(m.Value);
                if (intmatch.Success)
                {
                    // Convert.ToInt32 uses the current culture and throws OverflowException for
                    // values beyond int range.
                    int i = System.Convert.ToInt32(m.Value);

                    type = TokenType.Int;
                    value = i;
                }
                else
                {
                    Match floatmatch = float_regex.Match(m.Value);
                    if (floatmatch.Success)
                    {
                        // Parsed with the invariant culture, so '.' is the decimal point
                        // regardless of locale.
                        float f = System.Convert.ToSingle(m.Value, System.Globalization.CultureInfo.InvariantCulture);

                        type = TokenType.Float;
                        value = f;
                    }
                    else
                    {
                        // Other words, such as obj, R, stream, trailer or content operators,
                        // become Operator tokens holding their text.
                        type = TokenType.Operator;
                    }
                }
            }


            return new Token(type, value);
        }

        /// <summary>
        /// Decodes a string body starting after its opening bracket, exactly as PSTokenizer does.
        /// Balanced inner brackets are kept, escapes and octal codes are decoded, and line ends
        /// become LF. The cursor ends after the closing bracket or at end of data.
        /// </summary>
        private string getStringFromData(int pos)
        {
            StringBuilder result = new StringBuilder();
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
                                            // Octal escape of up to three digits, e.g. backslash
                                            // 053 gives 0*64 + 5*8 + 3 = 43.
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
                    // An unescaped CR or CR LF is stored as a single LF.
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
            curposition = pos;
            return result.ToString();
        }


        /// <summary>
        /// Moves the cursor past the EODCount-th occurrence of EODString, treating a count of 0 as
        /// 1. When a search fails the cursor stays put and the count still drops, so the loop
        /// always ends.
        /// </summary>
        public void SubFileDecode(int EODCount, string EODString)
        {
            if (EODCount == 0)
            {
                EODCount = 1;
            }
            while (EODCount > 0)
            {
                int pos = data.IndexOf(EODString, curposition);

                if (pos >= 0)
                {
                    curposition = pos + EODString.Length;
                }

                EODCount--;
            }
        }
    }
}
