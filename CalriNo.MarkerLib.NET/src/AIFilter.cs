/*
 * Reads a vector drawing file that starts as PDF or as PostScript (plain, or behind a binary
 * header) and turns its path operators into a flat float array of opcode and coordinate triples.
 * ReadFile calls loadFile, which resets the shared state, picks an operator table
 * (loadPdfFunctions or loadFunctions) and runs a stack machine. Operand tokens are pushed, and
 * each known operator pops its argument count and calls a handler. Handlers build a GraphicsPath
 * in self and track the pen, the colour space and the transform; each paint operator moves the
 * finished path into drawing_objects. getVectors then flattens every stored path at a
 * points-to-millimetres scale and encodes it, after a set-pen triple, as move and line opcodes.
 * All of this state lives in fields, so one instance reads one file at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing;
using System.Drawing.Drawing2D;
using
CalriNo.LocalizedStrings;using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// .Ai Files are transcision that can be parses as Pdf File or PostScript (.ai : Cs4-5-6-7) File
	/// </summary>
	public class AIFilter
	{
		 /// <summary>
		 /// Fixed switches read by the paint handlers. Stroked and filled paths are kept, and paths
		 /// painted with neither (N, n) are discarded because invisible is false.
		 /// </summary>
		 private readonly bool stroked = true;
		private readonly bool filled = true;
		private readonly bool invisible = false;

		/// <summary>
		/// Pen given to each path when it is painted. The colour operators change it, q and Q save
		/// and restore it, and it starts as Black.
		/// </summary>
		private CalriNo.LECDefinitions.WinLasePens currentPen = CalriNo.LECDefinitions.WinLasePens.Black;
		private double fileformat = 0.0;

		// PostScript
		private PSTokenizer pst = null;
		// PDF
		private PdfTokenizer pdft = null;

		/// <summary>
		/// Text for the caller after a failure; ReadFile empties it at the start of each read.
		/// </summary>
		private System.String lastError = System.String.Empty;
		/// <summary>
		/// Saved states pushed by q and popped by Q; an unmatched Q is ignored because pop checks
		/// Count first.
		/// </summary>
		private Stack<GraphicsState> graphicsstate = null;
		/// <summary>
		/// Painted paths in paint order, each with the pen in effect at paint time and already
		/// mapped through the CTM; loadFile rebuilds it and getVectors reads it.
		/// </summary>
		private List<DrawingObject> drawing_objects = null;
		/// <summary>
		/// Current point, figure start, open path and CTM shared by all path handlers.
		/// </summary>
		private Self self = null;

		/// <summary>
		/// Operator table for the format being read, keyed by operator text; loadFile fills it just
		/// before the token loop, and the PDF branch drops it afterwards.
		/// </summary>
		private Dictionary<string, AiOperator> functions = null;

		/// <summary>
		/// Used only to read the four-byte colour space signature out of an embedded ICC profile.
		/// </summary>
		private static readonly System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();

		/// <summary>
		/// Drawing cursor for the path under construction; loadFile replaces it with a new instance
		/// on every load, so the CTM starts as identity.
		/// </summary>
		private class Self
		{
		    public float cur_x, cur_y;
		    public float start_x, start_y;
		    /// <summary>
		    /// Null until moveto or re creates it, and set back to null after every paint operator,
		    /// so each paint starts a fresh path.
		    /// </summary>
		    public GraphicsPath path;
		    public Matrix CTM = new Matrix();
		}

		/// <summary>
		/// Member names must match PDF colour space family names exactly, because Enum.Parse maps
		/// operand strings straight onto them.
		/// </summary>
		private enum PdfColorSpaces : int
		{
			DeviceGray,
			DeviceRGB,
			DeviceCMYK,
			CalGray,
			CalRGB,
			Lab,
			ICCBased,
			Indexed,
			Pattern,
			Separation,
			DeviceN
		}
		/// <summary>
		/// Chooses how select_color reads its operands; set by CS, G, RG and K and restored by Q.
		/// </summary>
		PdfColorSpaces currentColorSpace = PdfColorSpaces.DeviceGray;
		/// <summary>
		/// Cache from resource name to resolved family, so each named colour space is looked up in
		/// the file only once per load.
		/// </summary>
		Dictionary<string, PdfColorSpaces> userColorSpaces = null;
		/// <summary>
		/// The page's ColorSpace resource dictionary, fetched lazily on the first named lookup.
		/// </summary>
		Dictionary<string, Token> colorSpacesResource = null;

		/// <summary>
		/// Snapshot saved by q; the transform is a clone, so later cm operators cannot change the
		/// saved copy.
		/// </summary>
		private class GraphicsState
		{
		    public readonly Matrix transform;
		    public readonly PdfColorSpaces colorspace;
		    public readonly CalriNo.LECDefinitions.WinLasePens pen;

		    public GraphicsState(Matrix transform, PdfColorSpaces colorspace, CalriNo.LECDefinitions.WinLasePens pen)
			{
				this.transform = transform;
				this.colorspace = colorspace;
				this.pen = pen;
			}
		}

		/// <summary>
		/// Handler plus the operand count to pop for it; an argc of -1 hands the handler every
		/// operand on the stack.
		/// </summary>
		private class AiOperator
		{
		    public readonly ActionDelegate method;
		    public readonly int argc;

		    public AiOperator(ActionDelegate method, int argc)
			{
				this.method = method;
				this.argc = argc;
			}
		}

		/// <summary>
		/// One painted path with its pen; the path is already in page coordinates because
		/// append_sub_path applied the CTM.
		/// </summary>
		public class DrawingObject
		{
		    public readonly CalriNo.LECDefinitions.WinLasePens Pen_number;
		    public readonly GraphicsPath Path;

		    public DrawingObject(CalriNo.LECDefinitions.WinLasePens pen_number, GraphicsPath path)
			{
				Pen_number = pen_number;
				Path = path;
			}
		}

		public String LastError
		{

			get { return lastError; }

			set { lastError = value; }

		}

		/// <summary>
		/// Ignores fileName and always succeeds, reporting this assembly's version, the fixed
		/// graphic format and millimetre units.
		/// </summary>
		public CalriNo.LECDefinitions.LECResponse GetVersion(string fileName,out string libraryVersion,
			out CalriNo.LECDefinitions.GraphicFileFormat fileVersion,
			out CalriNo.LECDefinitions.FileMeasurementUnits measurementUnits)
		{
            System.Version assyver = System.Reflection.Assembly.GetAssembly(typeof(AIFilter)).GetName().Version;
			libraryVersion=assyver.ToString();
            fileVersion = CalriNo.LECDefinitions.GraphicFileFormat.ILLUSTRATOR_FILE;
			measurementUnits = FileMeasurementUnits.MM;

            return CalriNo.LECDefinitions.LECResponse.SUCCESS;
		}

		private delegate void ActionDelegate(Token[] args);

		/*
			kFactor could be from zero to (inf)
			flattening is 0 to 100 -- 100 is not at all flat, 0 is as flat as possible
		*/

		public CalriNo.LECDefinitions.LECResponse ReadFile(string fileName, double kFactor, int flattening, ref float[] vectors)
		{
		    // Callers get null vectors on every failure path and an array only after a successful
		    // load.
		    vectors = null;

			lastError = System.String.Empty;

            // A missing file is caught before any reading, so loadFile never sees it.
            if (!System.IO.File.Exists(fileName))
			{
				lastError = LocStr.GetLocStr(3450);
				return CalriNo.LECDefinitions.LECResponse.FILE_NOT_FOUND_403;
			}

			CalriNo.LECDefinitions.LECResponse ret;
			try
			{
				// Any exception that escapes loadFile or its handlers ends in the catch below as
				// INVALID_FILE_CONTENT_415.
				ret = loadFile(fileName);
				if (ret != CalriNo.LECDefinitions.LECResponse.SUCCESS)
				{
					// Keeps a message set deeper in loadFile; the generic text is used only when
					// none was set.
					if (LastError.Equals(string.Empty))
						LastError = LocStr.GetLocStr(812);

					return ret;
				}
			}
		    catch (Exception ex)
			{
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.ReadFile - EXCEPTION -" + ex.Message);
				lastError = LocStr.GetLocStr(812) + " - " + ex.Message;
				return CalriNo.LECDefinitions.LECResponse.INVALID_FILE_CONTENT_415;
			}

			// Maps the 0–100 setting to a GDI+ flatness value. For example, flattening 100 gives
			// |0| = 0, raised to 1, so 0.05; flattening 0 gives 100, so 5.0; flattening 60 gives
			// 40, so 2.0.
			int tmp_tol = Math.Abs(flattening - 100);
			tmp_tol = Math.Max(tmp_tol, 1);
			double flatness = tmp_tol / 20.0;

			// Vectors are built only after a successful load, from the drawing_objects it
			// produced.
			vectors = getVectors(kFactor, flatness);

            return CalriNo.LECDefinitions.LECResponse.SUCCESS;
		}

		/// <summary>
		/// Returns the live list, not a copy; it is null before the first load.
		/// </summary>
		public List<DrawingObject> getDrawingObjects()
		{
			return drawing_objects;
		}

		private CalriNo.LECDefinitions.LECResponse loadFile(string filename)
		{

			try
			{
				// State is rebuilt on every call so one instance can read several files in turn.
				drawing_objects = null;
				graphicsstate = null;
				self = null;

				drawing_objects = new List<DrawingObject>();
		        graphicsstate = new Stack<GraphicsState>();
		        self = new Self();

			    byte[] file = null;
			    try
			    {
			        file = System.IO.File.ReadAllBytes(filename);
			    }
			    catch (System.Exception ex)
			    {
			        LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.loadFile - EXCEPTION -" + ex.Message);
			        lastError = LocStr.GetLocStr(808) + " - " + ex.Message;
			        return CalriNo.LECDefinitions.LECResponse.INVALID_FILE_CONTENT_415;
			    }

                // BitConverter reads the first four bytes little-endian, so the text '%PDF'
                // arrives as 0x46445025. A file shorter than four bytes throws here, and the outer
                // catch returns UNSUPPORTED_FILE_FORMAT.
                UInt32 fileheader = (UInt32)System.BitConverter.ToInt32(file, 0);

				if (fileheader == 0x46445025)  // PDF : '%PDF'
				{
					// The PDF tokenizer works on the raw bytes; getNextStreamToken yields page
					// content tokens until it returns null.
					pdft = new PdfTokenizer(file);
					Stack<Token> myStack = new Stack<Token>();

					loadPdfFunctions();
					Token t;
					while ((t = pdft.getNextStreamToken()) != null)
					{
						// Only these token types count as operands; any other non-operator token
						// is dropped without touching the stack.
						if ((t.getTokenType() == TokenType.PdfReference) || (t.getTokenType() == TokenType.Int) || (t.getTokenType() == TokenType.Float) || (t.getTokenType() == TokenType.String))
						{
							myStack.Push(t);
						}
						else if (t.getTokenType() == TokenType.Operator)
						{
							bool ok;
							AiOperator op;

							// Unknown operators are not errors: the branch below clears the stack
							// so their operands cannot leak into the next known operator.
							ok = functions.TryGetValue(t.getString(), out op);
                            if (ok)
							{
								int argc = op.argc;
								Token[] args;

								// Fixed-count operators fill args from the end, so the earliest
								// operand lands at index 0: "10 20 m" gives args[0]=10,
								// args[1]=20. Too few operands makes Pop throw, which fails the
								// load.
								if (argc >= 0)
								{
									args = new Token[argc];

									for (int i = argc - 1; i >= 0; i--)
									{
										args[i] = myStack.Pop();
									}
								}
								else
								{
									// PDF : all the remaining operand on the  program stack
									// for example : scn/SCN
									args = myStack.ToArray();
									// ToArray returns the top of the stack first, so these
									// handlers get their operands in reverse order; select_color
									// reads them with that in mind.
									myStack.Clear();
								}
								op.method(args);
							}
							else
							{
								myStack.Clear();
							}
						}
					}

					// free memeory
					pdft = null;
					// Tables and caches belong to this one file, so they are dropped here;
					// getColorSpace rebuilds the caches lazily next time.
					functions = null;
					userColorSpaces = null;
					colorSpacesResource = null;
				}
				else if (fileheader == 0xc6d3d0c5 || fileheader == 0x53502125) // PostScript : '%!PS'
				{
					// Byte range holding the PostScript text; it covers the whole file unless a
					// binary header says otherwise.
					int start = 0;
					int len = file.Length;

					if (fileheader == 0xc6d3d0c5) // PostScript with Binary Header : {0xC5, 0xD0, 0xD3, 0xC6}
					{
						// Offset and length of the PostScript section are read as little-endian
						// 32-bit values at bytes 4 and 8 of the binary header.
						start = System.BitConverter.ToInt32(file, 4);
						len = System.BitConverter.ToInt32(file, 8);
						System.BitConverter.ToInt32(file, 12); // metafile
						System.BitConverter.ToInt32(file, 16); // metafile
						System.BitConverter.ToInt32(file, 20); // metafile
						System.BitConverter.ToInt32(file, 24); // metafile
						System.BitConverter.ToInt32(file, 28); // checksum
					}
					else // PostScript with standard Header : "%!PS"
					{
						start = 0;
						len = file.Length;
					}

					// ISO-8859-1 maps each byte to exactly one char, so the decoded string has one
					// character per byte of the section.
					System.Text.Encoding enc = System.Text.Encoding.GetEncoding("iso-8859-1");
					// get decoded data
					string decodedIso = enc.GetString(file, start, len);
					// Only the decoded string is needed from here on.
					file = null; // clean memory

				    pst = new PSTokenizer(decodedIso);

					// Read the Header
					bool inheaderproc = false;
					// First pass reads DSC comments from the prolog and stops at EndProlog or
					// BeginSetup, leaving the tokenizer there for the second pass.
					Token token;
					while ((token = pst.getNextToken()) != null)
					{
						if (token.getTokenType() == TokenType.DSC_Comment)
						{
							string dsc2 = token.getString();
							string key = dsc2;
							// "Key:value" comments keep the part before the first colon as key;
							// comments without a colon use the whole text.
							if (dsc2.Contains(":"))
							{
								String[] dsc2tab = dsc2.Split(new char[] { ':' });
								key = dsc2tab[0];
								dsc2 = dsc2tab[1];
							}

							// Comments inside a proc set or resource block are skipped until its
							// end marker.
							if ("BeginProcSet".Equals(key) || "BeginResource".Equals(key))
							{
								inheaderproc = true;
								continue;
							}
							// EndProlog both closes a skipped block and then, by falling through,
							// ends the pass below.
							if (inheaderproc)
							{
								if ("EndProcSet".Equals(key)
									|| "EndResource".Equals(key)
									|| "EndProlog".Equals(key))
								{
									inheaderproc = false;
								}
								else
								{
									continue;
								}
							}
							if ("EndProlog".Equals(key)
								|| "BeginSetup".Equals(key))
							{
								break;
							}
							if (key.StartsWith("AI5_FileFormat"))
							{
								// The version number follows the 14-character "AI5_FileFormat"
								// prefix. Parsing uses the invariant culture, and a non-number
								// throws, which fails the load.
								fileformat = double.Parse(key.Substring(14), System.Globalization.CultureInfo.InvariantCulture);
							}
						}
					}

					// Second pass continues from where the prolog pass stopped, with a fresh
					// operand stack and the PostScript operator table.
					inheaderproc = false;
					Stack<Token> operandStack = new Stack<Token>();

					loadFunctions();
					// DSC comments here only switch skipping on or off or end the loop; they never
					// reach the operand stack.
					while ((token = pst.getNextToken()) != null)
					{
						if (token.getTokenType() == TokenType.DSC_Comment)
						{
							string dsc2 = token.getString();
							string key = dsc2;
							if (dsc2.Contains(":"))
							{
								String[] dsc2tab = dsc2.Split(new char[] { ':' });
								key = dsc2tab[0];
								dsc2 = dsc2tab[1];
							}

							// inheader
							if ("AI5_BeginPalette".Equals(key) || "AI8_BeginBrushPattern".Equals(key))
							{
								// Tokens inside palette and brush pattern sections are skipped
								// whatever their type, until the matching end marker or EndSetup.
								inheaderproc = true;
								continue;
							}
							if (inheaderproc)
							{
								if ("AI5_EndPalette".Equals(key) ||
									"AI8_EndBrushPattern".Equals(key) ||
									"EndSetup".Equals(key))
								{
									inheaderproc = false;
								}
								else
								{
									continue;
								}
							}

							// not inheader
							if ("PageTrailer".Equals(key))
							{
								// Reading stops at the first page trailer or document trailer, so
								// later content is never drawn.
								break;
							}
							if ("Trailer".Equals(key))
							{
								break;
							}

							continue;
						}

						if (inheaderproc)
						{
							continue;
						}

						// not inheader
						if ((token.getTokenType() == TokenType.PSReference) || (token.getTokenType() == TokenType.Int) || (token.getTokenType() == TokenType.Float) || (token.getTokenType() == TokenType.String))
						{
							// Operands wait on the stack until an operator consumes them.
							operandStack.Push(token);
							continue;
						}
						if (token.getTokenType() == TokenType.Operator)
						{
							AiOperator aioff;
							bool found = functions.TryGetValue(token.getString(), out aioff);
						    if (found)
							{
								int argc = aioff.argc;
								// Every PostScript operator has a fixed count, so there is no
								// take-all case here; too few stacked operands makes Pop throw and
								// the load fails.
								Token[] args = new Token[argc];

								for (int i = argc - 1; i >= 0; i--)
								{
									args[i] = operandStack.Pop();
								}
								aioff.method(args);
							}
							else
							{
								// Unknown operator: its operands are discarded so they are not
								// taken by the next known operator.
								operandStack.Clear();
							}
							continue;
						}
					}
				}
				else
				{
					// Any header other than the three accepted forms is rejected before any
					// parsing.
					lastError = LocStr.GetLocStr(812);
					return CalriNo.LECDefinitions.LECResponse.UNSUPPORTED_FILE_FORMAT;
				}

				return CalriNo.LECDefinitions.LECResponse.SUCCESS;
			}

		    catch (Exception ex)
			{
				// Exceptions rethrown by handlers, tokenizer errors and short headers all end here
				// with the same response.
				lastError = LocStr.GetLocStr(812) + " - " + ex.Message;
				return CalriNo.LECDefinitions.LECResponse.UNSUPPORTED_FILE_FORMAT;
			}
		}

		/// <summary>
		/// PostScript operator table; several spellings (m/mo, l/li/L, c/cv/C, v/V, y/Y) share one
		/// handler with the same count, and "@" paints like S.
		/// </summary>
		private void loadFunctions()
		{
			functions = new Dictionary<string, AiOperator>();

			functions.Add("m", new AiOperator(moveto, 2));
			functions.Add("mo", new AiOperator(moveto, 2));
			functions.Add("l", new AiOperator(lineto, 2));
			functions.Add("li", new AiOperator(lineto, 2));
			functions.Add("L", new AiOperator(lineto, 2));
			functions.Add("c", new AiOperator(curveto, 6));
			functions.Add("cv", new AiOperator(curveto, 6));
			functions.Add("C", new AiOperator(curveto, 6));
			functions.Add("v", new AiOperator(curveto_v, 4));
			functions.Add("V", new AiOperator(curveto_v, 4));
			functions.Add("y", new AiOperator(curveto_y, 4));
			functions.Add("Y", new AiOperator(curveto_y, 4));
			functions.Add("F", new AiOperator(fill_path, 0));
			functions.Add("B", new AiOperator(fill_and_stroke_path, 0));
			functions.Add("S", new AiOperator(stroke_path, 0));
			functions.Add("N", new AiOperator(invisible_path, 0));
			functions.Add("f", new AiOperator(close_and_fill_path, 0));
			functions.Add("b", new AiOperator(close_and_fill_and_stroke_path, 0));
			functions.Add("s", new AiOperator(close_and_stroke_path, 0));
			functions.Add("n", new AiOperator(close_and_invisible_path, 0));
			functions.Add("cp", new AiOperator(close_path, 0));
			functions.Add("@", new AiOperator(stroke_path, 0));
			functions.Add("filter", new AiOperator(filter, 3));
		}

		/// <summary>
		/// PDF operator table; the even-odd variants B*, f* and b* share the nonzero handlers,
		/// since the fill rule does not affect the stored path.
		/// </summary>
		private void loadPdfFunctions()
		{
			functions = new Dictionary<string, AiOperator>();

			functions.Add("m", new AiOperator(moveto, 2));
			functions.Add("h", new AiOperator(close_path, 0)); // close_path
			functions.Add("l", new AiOperator(lineto, 2));
			functions.Add("c", new AiOperator(curveto, 6));
			functions.Add("v", new AiOperator(curveto_v, 4));
			functions.Add("y", new AiOperator(curveto_y, 4));
			functions.Add("re", new AiOperator(rect, 4)); // rectangle

			functions.Add("F", new AiOperator(fill_path, 0));
			functions.Add("B", new AiOperator(fill_and_stroke_path, 0));
			functions.Add("B*", new AiOperator(fill_and_stroke_path, 0));
			functions.Add("S", new AiOperator(stroke_path, 0));
			functions.Add("f", new AiOperator(close_and_fill_path, 0));
			functions.Add("f*", new AiOperator(close_and_fill_path, 0));
			functions.Add("b", new AiOperator(close_and_fill_and_stroke_path, 0));
			functions.Add("b*", new AiOperator(close_and_fill_and_stroke_path, 0));
			functions.Add("s", new AiOperator(close_and_stroke_path, 0));
			functions.Add("n", new AiOperator(close_and_invisible_path, 0));

			functions.Add("q", new AiOperator(push_graphics_state, 0));
			functions.Add("Q", new AiOperator(pop_graphics_state, 0));
			functions.Add("cm", new AiOperator(update_transform, 6));
			functions.Add("CS", new AiOperator(color_space, 1));
			// SC and SCN take all stacked operands because their count depends on the current
			// colour space.
			functions.Add("SC", new AiOperator(select_color, -1));
			functions.Add("SCN", new AiOperator(select_color, -1));
			functions.Add("G", new AiOperator(gray_color_space, 1));
			functions.Add("RG", new AiOperator(rgb_color_space, 3));
			functions.Add("K", new AiOperator(cmyk_color_space, 4));
		}

		private void actionstub(Token[] args)
		{

		}

		/// <summary>
		/// Resolves a named colour space resource to a family. Unknown names give DeviceGray
		/// without being cached, and parse failures give DeviceGray and are cached.
		/// </summary>
		private PdfColorSpaces getColorSpace(string resname)
		{
			PdfColorSpaces foundColorSpace = PdfColorSpaces.DeviceGray;

			if (userColorSpaces == null)
			{
				userColorSpaces = new Dictionary<string, PdfColorSpaces>();
			}
			if (!userColorSpaces.ContainsKey(resname))
			{
				if (colorSpacesResource == null)
				{
					// Loaded once per file and reused for every later name.
					colorSpacesResource = pdft.getResource("ColorSpace").getDictionary();
				}

				if (!colorSpacesResource.ContainsKey(resname))
				{
					return PdfColorSpaces.DeviceGray;
				}

				Token colorref = colorSpacesResource[resname];
				Token colorspace = pdft.getObject(colorref);
				Token prefix = colorspace;

				// Array spaces such as [/ICCBased ref] are identified by their first element.
				if (colorspace.getTokenType() == TokenType.Array)
				{
					prefix = colorspace.getArray()[0];
				}

				try
				{
					foundColorSpace = (PdfColorSpaces)Enum.Parse(typeof(PdfColorSpaces), prefix.getString()); // DeviceRGB, ICCBased...
				}
				catch (Exception ex)
				{
					LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.getColorSpace - EXCEPTION -" + ex.Message);
					foundColorSpace = PdfColorSpaces.DeviceGray;
				}

				// An ICC space is narrowed by its profile: bytes 16–19 of an ICC profile header
				// hold the data colour space signature.
				if (foundColorSpace == PdfColorSpaces.ICCBased)
				{
					Token iccStreamRef = colorspace.getArray()[1];
					byte[] iccStream = pdft.getStream(iccStreamRef);
					string colorspaceName = ascii.GetString(iccStream, 16, 4); //LCS_sRGB or ...

					switch (colorspaceName)
					{
						case "CMYK":
							foundColorSpace = PdfColorSpaces.DeviceCMYK;
							break;
						case "RGB ":
							foundColorSpace = PdfColorSpaces.DeviceRGB;
							break;
						case "XYZ ":
						case "Lab ":
						case "Luv ":
						case "YCbr":
						case "Yxy ":
						case "GRAY":
						case "HSV ":
						case "HLS ":
						case "CMY ":
							// These spaces end as DeviceGray, which select_color paints Black;
							// unlisted signatures stay ICCBased, which also paints Black.
							foundColorSpace = PdfColorSpaces.DeviceGray;
							break;
						default:
							break;
					}
				}

				// The result is cached even when it fell back to DeviceGray.
				userColorSpaces.Add(resname, foundColorSpace);
			}
			else
			{
				foundColorSpace = userColorSpaces[resname];
			}

			return foundColorSpace;
		}

        //PDF
        private void color_space(Token[] args)
        {
            // Changing the colour space resets the pen to Black until a colour is selected. A
            // family name such as DeviceRGB parses directly, and anything else is treated as a
            // resource name.
            currentPen = CalriNo.LECDefinitions.WinLasePens.Black;
            string cs = args[0].getString();

            try
            {
                currentColorSpace = (PdfColorSpaces)
                    Enum.Parse(typeof(PdfColorSpaces), cs);
            }
            catch (Exception ex)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.color_space - EXCEPTION -" + ex.Message);
                // Enum.Parse throws on names that are not family names, and that is how resource
                // names reach getColorSpace.
                currentColorSpace = getColorSpace(cs);
            }
        }

        //PDF
        private void select_color(Token[] args)
        {
            // Reads operands in reverse because SC/SCN args come from Stack.ToArray. For example,
            // "1 0 0 SC" in DeviceRGB gives args [0,0,1], so r=1, g=0, b=0, which maps to Red.
            switch (currentColorSpace)
            {
                case PdfColorSpaces.DeviceCMYK:
                    {
                        // For "c m y k SCN" the array is [k, y, m, c], so black sits at index 0.
                        float k = args[0].getFloat();
                        float y = args[1].getFloat();
                        float m = args[2].getFloat();
                        float c = args[3].getFloat();
                        currentPen = getPenFromCmyk(c, m, y, k);
                        break;
                    }
                case PdfColorSpaces.DeviceRGB:
                case PdfColorSpaces.CalRGB:
                    {
                        float b = args[0].getFloat();
                        float g = args[1].getFloat();
                        float r = args[2].getFloat();
                        currentPen = getPenFromRgb(r, g, b);
                        break;
                    }
                case PdfColorSpaces.DeviceGray:
                case PdfColorSpaces.CalGray:
                case PdfColorSpaces.Lab:
                case PdfColorSpaces.ICCBased:
                case PdfColorSpaces.Indexed:
                case PdfColorSpaces.Pattern:
                case PdfColorSpaces.Separation:
                case PdfColorSpaces.DeviceN:
                default:
                    // Every space without a direct mapping paints with the Black pen, whatever the
                    // operands.
                    currentPen = CalriNo.LECDefinitions.WinLasePens.Black;
                    break;
            }
        }

        //PDF
        private void gray_color_space(Token[] args)
        {
            // The gray level operand is ignored; gray always paints Black.
            currentColorSpace = PdfColorSpaces.DeviceGray;
            currentPen = CalriNo.LECDefinitions.WinLasePens.Black;
        }

        //PDF
        private void rgb_color_space(Token[] args)
        {
            currentColorSpace = PdfColorSpaces.DeviceRGB;
            // RG pops its three operands in order, so args[0] is red here, unlike select_color.
            currentPen = getPenFromRgb(args[0].getFloat(), args[1].getFloat(), args[2].getFloat());
        }

        //PDF
        private void cmyk_color_space(Token[] args)
        {
            currentColorSpace = PdfColorSpaces.DeviceCMYK;
            currentPen = getPenFromCmyk(args[0].getFloat(), args[1].getFloat(), args[2].getFloat(), args[3].getFloat());
        }

        private CalriNo.LECDefinitions.WinLasePens getPenFromRgb(float red, float green, float blue)
        {
            // RGB is turned into CMY by complement with no black. White (1,1,1) becomes all zeros,
            // which falls through to Black.
            return getPenFromCmyk(1 - red, 1 - green, 1 - blue, 0f);
        }

        private CalriNo.LECDefinitions.WinLasePens getPenFromCmyk(float cyan, float magenta, float yellow, float black)
        {
            // Undercolour removal: the smallest of C, M and Y moves into K. For example, (0.6,
            // 0.6, 0.6, 0) becomes (0, 0, 0, 0.6), which is Black.
            float common = cyan;
            if (magenta < common)
            {
                common = magenta;
            }
            if (yellow < common)
            {
                common = yellow;
            }
            if (common > 0f)
            {
                cyan -= common;
                magenta -= common;
                yellow -= common;
                black += common;
            }
            // Each component is treated as on at 0.5 or more, with black checked first, then
            // pairs, then single inks.
            if (black >= 0.5f)
            {
                return CalriNo.LECDefinitions.WinLasePens.Black;
            }
            if (cyan >= 0.5f)
            {
                if (magenta >= 0.5f)
                {
                    return CalriNo.LECDefinitions.WinLasePens.Blue;
                }
                if (yellow >= 0.5f)
                {
                    return CalriNo.LECDefinitions.WinLasePens.Green;
                }
                return CalriNo.LECDefinitions.WinLasePens.Cyan;
            }
            if (magenta >= 0.5f)
            {
                if (yellow >= 0.5f)
                {
                    return CalriNo.LECDefinitions.WinLasePens.Red;
                }
                return CalriNo.LECDefinitions.WinLasePens.Magenta;
            }
            if (yellow >= 0.5f)
            {
                return CalriNo.LECDefinitions.WinLasePens.Yellow;
            }
            // A muted mix gives GRAY_1. For example, (0, 0.4, 0.4, 0.4) has no common part to
            // remove, no ink reaches 0.5, and c<0.2 while m, y and k are above 0.3.
            if (cyan < 0.2f && magenta > 0.3f && yellow > 0.3f && black > 0.3f)
            {
                return CalriNo.LECDefinitions.WinLasePens.GRAY_1;
            }
            // Anything else, including no ink at all, paints with the Black pen.
            return CalriNo.LECDefinitions.WinLasePens.Black;
        }

        // Path Building

        private void close_and_stroke_path(Token[] args)
		{
			// Closing comes first so the figure is closed before the path is handed off or
			// dropped.
			close_path(args);
			stroke_path(args);
		}
		private void stroke_path(Token[] args)
		{
			// With the fixed flags, S, F and B always keep the path; only N and n discard it.
			if (stroked)
			{
				append_sub_path(args);
			}
			else
			{
				toss_sub_path(args);
			}
		}

		private void close_and_fill_path(Token[] args)
		{
			close_path(args);
			fill_path(args);
		}
		private void fill_path(Token[] args)
		{
			if (filled)
			{
				append_sub_path(args);
			}
			else
			{
				toss_sub_path(args);
			}
		}

		private void close_and_fill_and_stroke_path(Token[] args)
		{
			close_path(args);
			fill_and_stroke_path(args);
		}
		private void fill_and_stroke_path(Token[] args)
		{
			if (stroked || filled)
			{
				append_sub_path(args);
			}
			else
			{
				toss_sub_path(args);
			}
		}

		private void close_and_invisible_path(Token[] args)
		{
			close_path(args);
			invisible_path(args);
		}
		private void invisible_path(Token[] args)
		{
			if (invisible)
			{
				append_sub_path(args);
			}
			else
			{
				toss_sub_path(args);
			}
		}

		private void close_path(Token[] args)
		{
			// Closing with no open path does nothing, but the current point still returns to the
			// figure start either way.
			if (self.path != null)
			{
				self.path.CloseFigure();
			}
			//else just ignore
			self.cur_x = self.start_x;
			self.cur_y = self.start_y;
		}

		private void toss_sub_path(Token[] args)
		{
			// Discarding drops every figure built since the last paint.
			self.path = null;
		}

		private void append_sub_path(Token[] args)
		{
			if (self.path != null)
			{
				try
				{
					// A path with no points, such as one made only by moveto, is dropped without
					// adding an object.
					if (self.path.PointCount > 0)
					{
						// Transform changes the path in place, so the stored object holds page
						// coordinates under the CTM in effect at paint time.
						self.path.Transform(self.CTM);
						drawing_objects.Add(new DrawingObject(currentPen, self.path));
					}
					// Nulled so the next moveto or re starts a new GraphicsPath that is not shared
					// with the stored object.
					self.path = null;
				}
                catch (Exception ex)
				{
					LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.append_sub_path - EXCEPTION -" + ex.Message);
					lastError = LocStr.GetLocStr(812) + " - append_sub_path: " + ex.Message;
					// Rethrown so the load stops; ReadFile's callers see a failure response.
					throw;
				}
			}
		}

		private void moveto(Token[] args)
		{
			// All figures moved to between two paint operators share one GraphicsPath and become
			// one DrawingObject.
			if (self.path == null)
			{
				self.path = new GraphicsPath();
			}
			// StartFigure keeps the new figure from joining the previous one.
			self.path.StartFigure();
			try
			{
				// graph coordinates
				float X = args[0].getFloat();
				float Y = args[1].getFloat();
				self.start_x = self.cur_x = X;
				self.start_y = self.cur_y = Y;
			}
			catch (Exception ex)
			{
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.moveto - EXCEPTION -" + ex.Message);
				lastError = LocStr.GetLocStr(812) + " - moveto: " + ex.Message;
				throw;
			}
		}

		private void lineto(Token[] args)
		{
			try
			{
				float X = args[0].getFloat();
				float Y = args[1].getFloat();
				// Needs an open path; a line with no preceding moveto throws on the null path and
				// fails the load.
				self.path.AddLine(self.cur_x, self.cur_y, X, Y);
				self.cur_x = X;
				self.cur_y = Y;
			}
			catch (Exception ex)
			{
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.lineto - EXCEPTION -" + ex.Message);
				lastError = LocStr.GetLocStr(812) + " - lineto: " + ex.Message;
				throw;
			}
		}

		private void curveto(Token[] args)
		{
			try
			{
				float X0 = args[0].getFloat();
				float Y0 = args[1].getFloat();
				float X1 = args[2].getFloat();
				float Y1 = args[3].getFloat();
				float X2 = args[4].getFloat();
				float Y2 = args[5].getFloat();
				// Cubic Bézier from the current point, which then becomes the end point.
				self.path.AddBezier(self.cur_x, self.cur_y, X0, Y0, X1, Y1, X2, Y2);
				self.cur_x = X2;
				self.cur_y = Y2;
			}
			catch (Exception ex)
			{
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.curveto - EXCEPTION -" + ex.Message);
				lastError = LocStr.GetLocStr(812) + " - curveto: " + ex.Message;
				throw;
			}
		}

		private void curveto_v(Token[] args)
		{
			try
			{
				float X0 = args[0].getFloat();
				float Y0 = args[1].getFloat();
				float X1 = args[2].getFloat();
				float Y1 = args[3].getFloat();
				// The first control point is the current point itself.
				self.path.AddBezier(self.cur_x, self.cur_y, self.cur_x, self.cur_y, X0, Y0, X1, Y1);
				self.cur_x = X1;
				self.cur_y = Y1;
			}
			catch (Exception ex)
			{
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.curveto_v - EXCEPTION -" + ex.Message);
				lastError = LocStr.GetLocStr(812) + " - curveto_v: " + ex.Message;
				throw;
			}
		}

		private void curveto_y(Token[] args)
		{
			try
			{
				float X0 = args[0].getFloat();
				float Y0 = args[1].getFloat();
				float X1 = args[2].getFloat();
				float Y1 = args[3].getFloat();
				// The second control point equals the end point.
				self.path.AddBezier(self.cur_x, self.cur_y, X0, Y0, X1, Y1, X1, Y1);
				self.cur_x = X1;
				self.cur_y = Y1;
			}
		    catch (Exception ex)
			{
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.curveto_y - EXCEPTION -" + ex.Message);
				lastError = LocStr.GetLocStr(812) + " - curveto_y: " + ex.Message;
				throw;
			}
		}

		//PDF
		private void rect(Token[] args)
		{
			if (self.path == null)
			{
				self.path = new GraphicsPath();
			}
			self.path.StartFigure();
			try
			{
				float X = args[0].getFloat(); // x
				float Y = args[1].getFloat(); // y
				float W = args[2].getFloat(); // width
				float H = args[3].getFloat(); // height

				// Negative sizes are normalised so RectangleF gets positive width and height. For
				// example, x=10, y=20, w=-5, h=-8 becomes x=5, y=12, w=5, h=8.
				if (H < 0)
				{
				    Y = Y + H;
				    H = -H;
				}
                if (W < 0)
                {
                    X = X + W;
                    W = -W;
                }
                // The current point becomes the normalised corner; start_x and start_y are not
                // updated.
                self.path.AddRectangle(new RectangleF(X, Y, W, H));
				self.cur_x = X;
				self.cur_y = Y;
			}
            catch (Exception ex)
			{
				LECLibrary.Instance.Log(LoggingFlag.lf_Always, "AIFilter.rect - EXCEPTION -" + ex.Message);
				lastError = LocStr.GetLocStr(812) + " - rect: " + ex.Message;
				throw;
			}
		}

		//PDF
		private void push_graphics_state(Token[] args)
		{
			// The CTM is cloned because cm changes self.CTM in place.
			graphicsstate.Push(new GraphicsState(self.CTM.Clone(), currentColorSpace, currentPen));
		}

		//PDF
		private void pop_graphics_state(Token[] args)
		{
			// Restoring replaces the CTM object with the saved clone.
			if (graphicsstate.Count > 0)
			{
				GraphicsState gs = graphicsstate.Pop();
				self.CTM = gs.transform;
				currentColorSpace = gs.colorspace;
				currentPen = gs.pen;
			}
		}

		//PDF
		private void update_transform(Token[] args)
		{
			// The six operands map in order onto Matrix(m11, m12, m21, m22, dx, dy).
			float a = args[0].getFloat();
			float b = args[1].getFloat();
			float c = args[2].getFloat();
			float d = args[3].getFloat();
			float e = args[4].getFloat();
			float f = args[5].getFloat();
			// Prepending puts the new matrix before the existing CTM, and points are transformed by
			// the CTM only when a path is painted. So the cm operators in effect at paint time
			// apply to the whole path.
			self.CTM.Multiply(new Matrix(a, b, c, d, e, f), MatrixOrder.Prepend);
		}

		//PostScript
		private void filter(Token[] args)
		{
			// args[2] is the filter name, the last operand pushed; filters with other names are
			// consumed with no effect.
			if ("SubFileDecode".Equals(args[2].getString()))
			{
				// Passes the byte count and the end string to the tokenizer so it can treat the
				// following embedded data as its own sub-file.
				pst.SubFileDecode(args[0].getInt(), args[1].getString());
			}
		}


		private float[] getVectors(double kFactor, double flatness)
		{
			getDrawingObjects();
			if (drawing_objects.Count == 0)
			{
				return new float[0];
			}

			// PostScript points are 1/72 inch, so this converts to millimetres times kFactor. With
			// kFactor 1, 72 points become 25.4 mm.
			float scale = (float)(kFactor * 25.4 / 72.0);

			Matrix matrix = new Matrix();
			// The scale is applied inside Flatten, so the flatness tolerance is measured after
			// scaling.
			matrix.Scale(scale, scale);
			if (flatness == 0.0)
			{
				flatness = 0.25d;
			}

			// opCodeList and pointFList grow in step; index i of each forms one output triple.
			List<float> vectorsFloatList = new List<float>();
			List<CalriNo.LECCommonLib.WinLaseOpcodes> opCodeList = new List<CalriNo.LECCommonLib.WinLaseOpcodes>();
			List<PointF> pointFList = new List<PointF>();

			foreach (DrawingObject tsect in drawing_objects)
			{
				// Each object starts with a set-pen triple carrying the pen number as x and 0 as
				// y.
				opCodeList.Add(CalriNo.LECCommonLib.WinLaseOpcodes.WLO_SETPEN);
				pointFList.Add(new PointF((int)tsect.Pen_number, 0));

				// Flatten changes the path it is called on, so a clone keeps the stored object
				// unflattened.
				GraphicsPath path = (GraphicsPath)(tsect.Path.Clone());
				path.Flatten(matrix, (float)flatness);
				// After flattening, every point is either a figure start or a line point.
				PointF[] subpoints = path.PathPoints;
				byte[] subptype = path.PathTypes;
				int max = path.PointCount;
				PointF figureStart = new PointF();
				for (int sii = 0; sii < max; sii++)
				{
					// The low three bits give the point type (0 starts a figure), and bit 0x80
					// marks the last point of a closed figure.
					int temp = subptype[sii] & 7;
					bool tempclose = ((subptype[sii] & 128) == 128);
					if (temp == 0)
					{
						pointFList.Add(subpoints[sii]);
						figureStart = subpoints[sii];
						// A new figure ends the previous run, so a trailing special line-to
						// becomes the last line-to.
						if (sii > 0)
						{
							CalriNo.LECCommonLib.WinLaseOpcodes lastOpcode = opCodeList[opCodeList.Count - 1];
							if (lastOpcode == CalriNo.LECCommonLib.WinLaseOpcodes.WLO_SPECIALLINETO)
							{
								opCodeList[opCodeList.Count - 1] = CalriNo.LECCommonLib.WinLaseOpcodes.WLO_LASTLINETO;
							}
						}
						opCodeList.Add(CalriNo.LECCommonLib.WinLaseOpcodes.WLO_MOVETO);
					}
					else
					{

						// Line points start as plain line-to and may be relabelled just below.
						pointFList.Add(subpoints[sii]);
						opCodeList.Add(CalriNo.LECCommonLib.WinLaseOpcodes.WLO_LINETO);

						bool doSetPoint = true;
						// Once a run has two line points, the first becomes a special point and
						// the rest special line-tos. Move A, line B, C, D gives MOVETO,
						// SPECIALPOINT, SPECIALLINETO, SPECIALLINETO, and the final one later
						// turns into LASTLINETO.
						if (opCodeList[opCodeList.Count - 2] == CalriNo.LECCommonLib.WinLaseOpcodes.WLO_LINETO)
						{
							opCodeList[opCodeList.Count - 2] = CalriNo.LECCommonLib.WinLaseOpcodes.WLO_SPECIALPOINT;
							opCodeList[opCodeList.Count - 1] = CalriNo.LECCommonLib.WinLaseOpcodes.WLO_SPECIALLINETO;
							doSetPoint = false;
						}
						else if (opCodeList[opCodeList.Count - 2] != CalriNo.LECCommonLib.WinLaseOpcodes.WLO_MOVETO)
						{
							// A third or later line point follows a special line-to and stays a
							// special line-to.
							opCodeList[opCodeList.Count - 1] = CalriNo.LECCommonLib.WinLaseOpcodes.WLO_SPECIALLINETO;
							doSetPoint = false;
						}
						// A closed figure whose only line is its first one still becomes a special
						// point before the closing segment.
						if (tempclose)
						{
							if (doSetPoint)
							{
								opCodeList[opCodeList.Count - 1] = CalriNo.LECCommonLib.WinLaseOpcodes.WLO_SPECIALPOINT;
							}
							// A closed figure gets one more segment back to its start point,
							// remembered in figureStart when the figure's move was seen. That segment is
							// always emitted as a last line-to.
							pointFList.Add(figureStart);
							opCodeList.Add(CalriNo.LECCommonLib.WinLaseOpcodes.WLO_LASTLINETO);
						}
					}
				}
				// Ends the last figure of the object the same way a new figure ends the one before
				// it.
				if (opCodeList.Count > 0)
				{
					if (opCodeList[opCodeList.Count - 1] == CalriNo.LECCommonLib.WinLaseOpcodes.WLO_SPECIALLINETO)
					{
						opCodeList[opCodeList.Count - 1] = CalriNo.LECCommonLib.WinLaseOpcodes.WLO_LASTLINETO;
					}
				}

				// Each triple is opcode, x, y as floats; the opcode is its integer enum value.
				for (int xyz = 0; xyz < opCodeList.Count; xyz++)
				{
					vectorsFloatList.Add(((int)opCodeList[xyz]));
					vectorsFloatList.Add(pointFList[xyz].X);
					vectorsFloatList.Add(pointFList[xyz].Y);
				}
				// Cleared so each object's indices start at its own set-pen entry.
				opCodeList.Clear();
				pointFList.Clear();
			}
			return vectorsFloatList.ToArray();
		}
	}



}
