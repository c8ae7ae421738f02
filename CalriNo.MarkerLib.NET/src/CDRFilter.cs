/*
 * Reads a CorelDraw drawing and turns it into a flat float array of pen, move and draw
 * instructions for WinLase. ReadFile calls loadFile, which resets all per-file state and loads the
 * raw bytes. If the file is a zip archive, loadFile extracts the embedded RIFF stream first.
 * ReadChunk then walks the RIFF chunks recursively, inflating compressed lists and recording
 * outline colours and geometry. Each transform chunk bakes the geometry gathered so far into a
 * DrawingObject with the current pen. getVectors finally flattens and scales every DrawingObject
 * and encodes it as (opcode, x, y) triples.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.IO.Compression;
using ZipFile = Ionic.Zip.ZipFile;

using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{

	/// <summary>
	/// CorelDraw Filter
	/// </summary>
	public sealed class CDRFilter
	{
		/// <summary>
		/// Shared encoder used only to read the four-character chunk and list identifiers.
		/// </summary>
		private static readonly System.Text.ASCIIEncoding ascii = new System.Text.ASCIIEncoding();
		/// <summary>
		/// Last error message
		/// </summary>
		private string lastError = string.Empty;
		/// <summary>
		/// Last error message
		/// </summary>
		public string LastError
		{
			// Holds the text of the most recent failure from ReadFile or loadFile; ReadFile clears
			// it on entry.
			get { return lastError; }
			set { lastError = value; }
		}

		/// <summary>
		/// Отношение векторный - векторный
		/// </summary>
		private class Outline
		{
			/// <summary>
			/// Pen resolved from an outl chunk's colour, stored in the outlines map under the
			/// outline id so that later loda chunks can switch pens by id.
			/// </summary>
			private WinLasePens pen_number;
			public WinLasePens Pen_number
			{
				get { return pen_number; }
			}
			public Outline(WinLasePens pen_number)
			{
				this.pen_number = pen_number;
			}
		}
		/// <summary>
		/// Графический объект, включающий путь и цвет
		/// </summary>
		public class DrawingObject
		{
			/// <summary>
			/// Path coordinates are in file units with the transform chunk's matrix already
			/// applied; getVectors clones the path before flattening it, so the stored path is left
			/// unchanged.
			/// </summary>
			private WinLasePens pen_number;
			private GraphicsPath path;
			public WinLasePens Pen_number
			{
				get { return pen_number; }
			}
			public GraphicsPath Path
			{
				get { return path; }
			}
			public DrawingObject(WinLasePens pen_number, GraphicsPath path)
			{
				this.pen_number = pen_number;
				this.path = path;
			}
		}
		/// <summary>
		/// The numeric value is what getVectors writes into the X slot of an OP_SELECT_PEN triple.
		/// Colour types that getPen does not handle leave the value 0, which names no member.
		/// </summary>
		public enum WinLasePens
		{
			Black = 1,
			Blue = 2,
			Red = 3,
			Green = 4,
			Magenta = 5,
			Yellow = 6,
			Cyan = 7,
			Brown = 8
		}
		/// <summary>
		/// Получение версии DLL, имя, версия, формат и ед. измерения файла CDR
		/// </summary>
		public LECDefinitions.LECResponse GetVersion(string fileName, out string libraryVersion,
			out LECDefinitions.GraphicFileFormat fileVersion, out LECDefinitions.FileMeasurementUnits measurementUnits)
		{
			// Reports fixed values whatever fileName is. The library version comes from the
			// assembly that contains AIFilter, the format is always CDR and the units are always
			// FractionalInch.
			System.Version version = System.Reflection.Assembly.GetAssembly ( typeof ( AIFilter ) ).GetName ().Version;
			libraryVersion = version.ToString ();
			fileVersion = LECDefinitions.GraphicFileFormat . CDR ;
			measurementUnits = LECDefinitions.FileMeasurementUnits . FractionalInch ;
			return LECDefinitions.LECResponse . LEC_RESP_OK ;
		}
		/// <summary>
		/// Прочитать фаил
		/// </summary>
		public LECDefinitions.LECResponse ReadFile(string fileName, double kFactor, int flattening, ref float[] vectors)
		{
			// The output is set to null first, so a caller that gets an error code never sees the
			// vectors from an earlier call.
			vectors = null;
			lastError = string.Empty;
			if ( ! File.Exists ( fileName ) )
				{
				LastError = LocStr . GetLocStr ( ID . File_not_found );
				return LECDefinitions.LECResponse . LEC_RESP_BAD_FILENAME ;
				}
			// loadFile and ReadChunk throw on malformed chunks, for example a corrupt compressed
			// block or a duplicate outline id. This catch turns those exceptions into
			// LEC_RESP_FILE_ERROR and keeps the exception message.
			try
				{
				LECDefinitions.LECResponse loadResult = loadFile ( fileName );
				if ( loadResult != LECDefinitions.LECResponse . LEC_RESP_OK )
					{
					LastError = LocStr . GetLocStr ( ID . Unknown_file_type );
					return loadResult;
					}
				}
			catch ( Exception ex )
				{
				LastError = ex . Message;
				return LECDefinitions.LECResponse . LEC_RESP_FILE_ERROR ;
				}
			// Maps the caller's 0..100 flattening setting to a flatness tolerance, with 100 giving
			// the finest result. For example, 100 gives max(0,1)=1 and a tolerance of 0.02, 75
			// gives 25 and 0.5, and 0 gives 100 and 2.0. The tolerance is never 0.
			int iflattening = Math.Abs ( flattening - 100 );
			iflattening = Math . Max ( iflattening , 1 );
			double dflattening = iflattening / 50.0;
			vectors = getVectors ( kFactor , dflattening );
			return LECDefinitions.LECResponse . LEC_RESP_OK ;
		}

		/// <summary>
		/// Outline id to pen, filled by outl chunks and read by loda colour-switch records.
		/// Dictionary.Add throws on a repeated id.
		/// </summary>
		private Dictionary<int, Outline> outlines = new Dictionary<int, Outline>();

		/// <summary>
		/// Major version from the vrsn chunk, for example 13 for a stored value of 1300. Several
		/// chunk parsers pick field offsets from it, so vrsn must come before them in the stream.
		/// </summary>
		private int cdr_version = 0;
		private int page_width = 0;
		private int page_height = 0;

		/// <summary>
		/// Geometry collected from loda chunks since the last transform chunk. A trfd chunk
		/// transforms it, hands it to a DrawingObject and replaces it with a new empty path.
		/// </summary>
		private GraphicsPath fullpath;

		/// <summary>
		/// Output of parsing, consumed by getVectors; objects appear in the order their transform
		/// chunks were met.
		/// </summary>
		private List<DrawingObject> drawing_objects;

		private LECDefinitions.LECResponse loadFile(string filename)
		{
			// All per-file state is reset here, because one CDRFilter instance can read several
			// files in turn.
			fullpath = null;
			drawing_objects = null;
			outlines.Clear();

			cdr_version = 0;
			page_width = 0;
			page_height = 0;

			fullpath = new GraphicsPath ();
			drawing_objects = new List<DrawingObject>();

			byte[] data = null;
			try
			{
				data = File.ReadAllBytes(filename);
			}
			catch (Exception ex)
			{
				lastError = ex.Message;
				return LECDefinitions.LECResponse.LEC_RESP_FILE_ERROR;
			}

			// When the first two bytes match these values, the file is treated as a zip container.
			// The RIFF stream is then taken from the content/riffData.cdr entry, and the bytes
			// just read are dropped.
			if (data[0] == 80 && data[1] == 75)
			{
				try
				{
					data = null;
					using (ZipFile zip1 = ZipFile.Read(filename))
					{
						using (MemoryStream stream1 = new MemoryStream())
						{
							zip1["content/riffData.cdr"].Extract(stream1);
							byte[] temp = stream1.ToArray();
							data = temp;
							stream1.Close();
						}
					}
				}
				catch (Exception ex)
				{
					lastError = ex.Message;
					return LECDefinitions.LECResponse.LEC_RESP_FILE_ERROR;
				}
			}
			// The whole buffer is parsed as a top-level chunk sequence without a block-size table.
			ReadChunk(data, 0, data.Length, null);
			return LECDefinitions.LECResponse.LEC_RESP_OK;
		}
		/// <summary>
		/// Pen for the geometry of the current loda chunk. It is reset to 0 at each loda and is
		/// also used by later trfd and ppdt chunks.
		/// </summary>
		private WinLasePens current_pen_number;
		/// <summary>
		/// Last transform seen while fullpath was empty. Every later ppdt chunk uses it, and it is
		/// not cleared between chunks.
		/// </summary>
		private Matrix save4bspline = null;

		/// <summary>
		/// Walks the chunks in data[start, start+size). Each chunk is a 4-byte ASCII id, a 4-byte
		/// little-endian size and a payload. When inblocksizes is given, a size smaller than the
		/// table length is read as an index into it, so the real size comes from the table.
		/// </summary>
		private void ReadChunk(byte[] data, int start, int size, int[] inblocksizes)
		{
			int p = start;
			int end = start + size;
			while (p < end)
			{
				string id = ascii.GetString(data, p, 4);
				p += 4;
				int blocksize = BitConverter.ToInt32(data, p);
				if (inblocksizes != null)
				{
					if (blocksize < inblocksizes.Length)
					{
						blocksize = inblocksizes[blocksize];
					}
				}
				p += 4;
				// Container chunks: a 4-byte sub-id follows, and the children start after it.
				if ("LIST".Equals(id) || "RIFF".Equals(id))
				{
					string subid = ascii.GetString(data, p, 4);
					if ("cmpr".Equals(subid))
					{
						// Compressed list layout relative to p: header length at +4, uncompressed
						// length at +8, compressed length at +12 and a 4-character id at +20. The
						// deflate data for the chunk stream starts at p+30.
						int blockheadsize = BitConverter.ToInt32(data, p + 4);
						int blockuncompressedsize = BitConverter.ToInt32(data, p + 8);
						int blockcompressedsize = BitConverter.ToInt32(data, p + 12);
						if (blockheadsize < 2 || blockuncompressedsize < 0 || blockcompressedsize < 0 ||
							blockheadsize > data.Length - (p + 30))
						{
							throw (new Exception("Corrupt file"));
						}
						string cmprid = ascii.GetString(data, p + 20, 4);
						short cmprparam1 = BitConverter.ToInt16(data, p + 24);
						short cmprparam2 = BitConverter.ToInt16(data, p + 26);
						// The chunk must hold exactly 20 header bytes, the head region and the
						// compressed table. For example, a head of 102 and a table of 500 need a
						// blocksize of 622.
						int chsize = 20 + blockheadsize + blockcompressedsize;
						if (chsize != blocksize)
						{
							throw (new Exception("Mismatched blocksizessize value (20 + " + blockheadsize.ToString() + " + " + blockcompressedsize.ToString() + " != " + blocksize.ToString() + ")"));
						}
						if (blockuncompressedsize > 0)
						{
							byte[] headdata;
							// Only blockheadsize-2 bytes starting at p+30 are inflated, and the
							// result must be exactly blockuncompressedsize bytes. A shorter stream
							// raises "Decompression error!".
							using (MemoryStream headstream = new MemoryStream(data, p + 30, blockheadsize - 2, false))
							{
								using (DeflateStream heaminflate = new DeflateStream(headstream, CompressionMode.Decompress))
								{
									headdata = new byte[blockuncompressedsize];
									int headbytes = 0;
									int readnow;
									// Reads repeatedly, because one DeflateStream.Read call may
									// return fewer bytes than asked for.
									while (headbytes < headdata.Length && (readnow = heaminflate.Read(headdata, headbytes, headdata.Length - headbytes)) > 0)
									{
										headbytes += readnow;
									}
									if (headbytes != blockuncompressedsize)
									{
										throw (new Exception("Decompression error!"));
									}
									heaminflate.Close();
									headstream.Close();
								}
							}
							// The size table follows the head region. Its length is cut to what
							// remains of the buffer, and an empty or negative remainder counts as
							// corrupt.
							int tablestart = p + 30 + blockheadsize;
							int tableend = blockcompressedsize - 2;
							if (tablestart + tableend > data.Length)
							{
								tableend = data.Length - tablestart;
								if (tableend <= 0)
								{
									throw (new Exception("Corrupt file"));
								}
							}
							byte[] tabledata;
							using (MemoryStream tablestream =
								new MemoryStream(data, tablestart, tableend, false))
							{
								using (DeflateStream tbaminflate =
									new DeflateStream(tablestream, CompressionMode.Decompress))
								{
									System.IO.MemoryStream wstream = new
										System.IO.MemoryStream();
									int b;
									while ((b = tbaminflate.ReadByte()) != -1)
									{
										wstream.WriteByte((byte)b);
									}
									tabledata = wstream.ToArray();
									tbaminflate.Close();
									tablestream.Close();
									wstream.Close();
								}
							}
							// Each 4 inflated bytes become one int. Trailing bytes that do not
							// make a whole int are ignored.
							int[] blocksizes = new int[tabledata.Length / 4];
							for (int i = 0; i < blocksizes.Length; i++)
							{
								blocksizes[i] = BitConverter.ToInt32(tabledata, i * 4);
							}
							// The inflated chunks are parsed with this table, so their size fields
							// are table indexes.
							ReadChunk(headdata, 0, blockuncompressedsize, blocksizes);
						}
					}
					else if ("stlt".Equals(subid))
					{
					}
					else
					{
						// Plain lists recurse into their payload after the sub-id. The length is
						// cut to the parent's end so that a bad size cannot run past the enclosing
						// chunk. The stlt branch above skips its payload entirely.
						ReadChunk(data, p + 4, Math.Min(blocksize - 4, end - (p + 4)), inblocksizes);
					}
				}
				else if ("vrsn".Equals(id))
				{
					// Integer division keeps only the major version, for example 1550/100 = 15.
					int version = BitConverter.ToInt16(data, p) / 100;
					cdr_version = version;
				}
				else if ("outl".Equals(id))
				{
					// The colour type byte is at a fixed offset that depends on the version. Four
					// bytes starting 8 bytes after it hold the colour components, in the order
					// each case reads them.
					int outlineId = BitConverter.ToInt32(data, p);
					int colormode = 76;
					if (cdr_version >= 13)
					{
						colormode = 76 + 44 + 75;
					}
					int p2 = p + colormode;
					int type = data[p2];
					// Grayscale, mono, registration, multi and pantone colours fall through
					// without setting a pen, so their outline maps to pen value 0.
					WinLasePens pen = 0;
					switch (type)
					{
						case 5:
							// rgb
							int red = data[p2 + 10];
							int green = data[p2 + 9];
							int blue = data[p2 + 8];
							pen = getPenFromRgb(red, green, blue);
							break;
						case 4:
							// cmyk255
							int c255 = data[p2 + 8];
							int m255 = data[p2 + 9];
							int y255 = data[p2 + 10];
							pen = getPenFromCmyk(c255, m255, y255, 0);
							break;
						case 2:
							// cmyk
							int c = data[p2 + 8];
							int m = data[p2 + 9];
							int y = data[p2 + 10];
							int k = data[p2 + 11];
							pen = getPenFromCmykPercents(c, m, y, k);
							break;
						case 3:
						case 17:
							// black
							int b1 = data[p2 + 8];
							int b2 = data[p2 + 9];
							int b3 = data[p2 + 10];
							int b4 = data[p2 + 11];
							pen = getPenFromCmyk(b1, b2, b3, b4);
							break;
						case 6:
							// grayscale
						case 7:
							// mono
						case 8:
							// registration
						case 9:
							// multi
						case 20:
							// pantone
							break;
					}
					outlines.Add(outlineId, new Outline(pen));
				}
				else if ("trfd".Equals(id))
				{
					// Six doubles form a 2x3 affine matrix. Their offset depends on the version
					// and moves 8 bytes further when the value at p+4 is 3.
					int t4 = BitConverter.ToInt32(data, p + 4);
					// Эспериментальным путем вычислил положения трансформации
					int k4 = 32;
					if (cdr_version >= 13)
					{
						k4 = 40;
					}
					else if (cdr_version == 5)
					{
						k4 = 18;
					}
					if (t4 == 3)
					{
						// Align
						k4 = k4 + 8;
					}
					double d00 = BitConverter.ToDouble(data, p + k4);
					double d01 = BitConverter.ToDouble(data, p + k4 + 8);
					double d02 = BitConverter.ToDouble(data, p + k4 + 16);
					double d10 = BitConverter.ToDouble(data, p + k4 + 24);
					double d11 = BitConverter.ToDouble(data, p + k4 + 32);
					double d12 = BitConverter.ToDouble(data, p + k4 + 40);
					// Matrix takes (m11, m12, m21, m22, dx, dy), so d00, d01 and d02 become the
					// first column and the translation comes from d02 and d12.
					Matrix tmp = new Matrix((float)d00, (float)d10,
						(float)d01, (float)d11,
						(float)d02, (float)d12);
					// Если в ML еще налоплен GraphicsParth
					if (fullpath != null && fullpath.PointCount > 0)
					{
						fullpath.Transform(tmp);
						drawing_objects.Add(new DrawingObject(current_pen_number, fullpath));
						fullpath = new GraphicsPath();
					}
					else
					{
						save4bspline = tmp;
					}
				}
				else if ("mcfg".Equals(id))
				{
					// The page size offset inside mcfg depends on the version: 12 for 13 and
					// later, 0 for 7 and 8, and 4 otherwise.
					int d = 4;
					if (cdr_version >= 13)
					{
						d = 12;
					}
					else if (cdr_version == 7 || cdr_version == 8)
					{
						d = 0;
					}
					int page_w = BitConverter.ToInt32(data, p + d);
					int page_h = BitConverter.ToInt32(data, p + 4 + d);

					page_height = page_h;
					page_width = page_w;
				}
				else if ("loda".Equals(id))
				{
					// Object record layout: argument count at p+4, an offset table of argument
					// positions at p+a08, a table of argument types at p+a12 and the object kind
					// byte at p+16. The type table is read from its end, so argument i pairs with
					// type obj_cnt-1-i.
					int obj_cnt = BitConverter.ToInt32(data, p + 4);
					int a08 = BitConverter.ToInt32(data, p + 8);
					int a12 = BitConverter.ToInt32(data, p + 12);
					int obj_type = data[p + 16];
					// Polygon parameters start at zero for each object and are only filled by a
					// type-11000 argument. It must be processed before the type-30 geometry
					// argument for the polygon to be drawn.
					int plik_type = 0;
					double widthheight = 0;
					double curving = 0;
					int corner1 = 0;
					int corner2 = 0;
					int sides = 0;
					int rotangle = 0;
					int a24, a32;
					current_pen_number = 0;
					for (int i = 0; i < obj_cnt; i++)
					{
						a24 = BitConverter.ToInt32(data, p + a08 + i * 4);
						a32 = BitConverter.ToInt32(data, p + a12 + (obj_cnt - 1 - i) * 4);
						// Type 10 switches the pen by outline id. An id that no outl chunk defined
						// keeps the current pen.
						if (a32 == 10)
						{
							// Переключение цвета
							int outlineId = BitConverter.ToInt32(data, p + a24);
							if (outlines.ContainsKey(outlineId))
							{
								Outline outline = outlines[outlineId];
								current_pen_number = outline.Pen_number;
							}
						}
						else if (a32 == 30)
						{
							if (obj_type == 1)
							{
								// Rectangle
								GraphicsPath rect = new GraphicsPath();
								float left = 0;
								float top = 0;
								float width = 0;
								float height = 0;
								// Version 15 and later stores the size as doubles. A negative
								// width or height moves the left or top edge and is made positive.
								if (cdr_version >= 15)
								{
									width = (float)BitConverter.ToDouble(data, p + a24);
									height = (float)BitConverter.ToDouble(data, p + a24 + 8);
									if (width < 0)
									{
										left = width;
										width = -width;
									}
									if (height < 0)
									{
										top = height;
										height = -height;
									}
									// Four corner records of 24 bytes each follow two doubles.
									// Each radius is a fraction of half the height, scaled in x by
									// scaleNum/scaleDen. For example, height 100 and radius 0.2
									// give ry 10, and a ratio of 2 gives rx 20.
									int[] cornerParam1 = new int[4];
									int[] cornerParam2 = new int[4];
									double[] cornerRadius = new double[4];
									int[] cornerType = new int[4];
									int[] cornerParam3 = new int[4];
									int o = p + a24 + 16;
									double scaleDen = BitConverter.ToDouble(data, o);
									o += 8;
									double scaleNum = BitConverter.ToDouble(data, o);
									o += 8;
									bool sharp = true;
									float[] ry = new float[4];
									float[] rx = new float[4];
									for (int c = 0; c < 4; c++)
									{
										cornerParam1[c] = BitConverter.ToInt32(data, o);
										o += 4;
										cornerParam2[c] = BitConverter.ToInt32(data, o);
										o += 4;
										cornerRadius[c] = BitConverter.ToDouble(data, o);
										if (cornerRadius[c] > 0)
										{
											sharp = false;
										}
										ry[c] = (float)(height * cornerRadius[c] / 2);
										rx[c] = (float)(ry[c] * scaleNum / scaleDen);
										o += 8;
										cornerType[c] = BitConverter.ToInt32(data, o);
										o += 4;
										cornerParam3[c] = BitConverter.ToInt32(data, o);
										o += 4;
									}
									try
									{
										// With every radius zero, a plain rectangle is added at
										// (left, top).
										if (sharp)
										{
											rect.AddRectangle(new RectangleF(left, top, width, height));
										}
										else
										{
											// Rounded outline traced from the origin with y
											// running down to -height, in the order top edge,
											// right edge, bottom edge and left edge. Corner type 2
											// cuts the corner with a straight line, type 1 uses an
											// arc curving inward, and any other type uses a
											// quarter arc.
											rect.StartFigure();
											float x1 = rx[3];
											float y1 = 0;
											float x2 = width - rx[0];
											float y2 = 0;
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											if (ry[0] > 0)
											{
												x2 = width;
												y2 = -ry[0];
												if (cornerType[0] == 2)
												{
													rect.AddLine(x1, y1, x2, y2);
												}
												else if (cornerType[0] == 1)
												{
													rect.AddArc(new RectangleF(x1, y2, 2 * rx[0], 2 * ry[0]), 180, 90);
												}
												else
												{
													rect.AddArc(new RectangleF(x1 - rx[0], y2 - ry[0], 2 * rx[0], 2 * ry[0]), 90, -90);
												}
												x1 = x2;
												y1 = y2;
											}
											x2 = width;
											y2 = -height + ry[1];
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											if (ry[1] > 0)
											{
												x2 = width - rx[1];
												y2 = -height;
												if (cornerType[1] == 2)
												{
													rect.AddLine(x1, y1, x2, y2);
												}
												else if (cornerType[1] == 1)
												{
													rect.AddArc(new RectangleF(x2, y2 - ry[1], 2 * rx[1], 2 * ry[1]), 90, 90);
												}
												else
												{
													rect.AddArc(new RectangleF(x2 - rx[1], y2, 2 * rx[1], 2 * ry[1]), 0, -90);
												}
												x1 = x2;
												y1 = y2;
											}
											x2 = rx[2];
											y2 = -height;
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											if (ry[2] > 0)
											{
												x2 = 0;
												y2 = ry[2] - height;
												if (cornerType[2] == 2)
												{
													rect.AddLine(x1, y1, x2, y2);
												}
												else if (cornerType[2] == 1)
												{
													rect.AddArc(new RectangleF(x2 - rx[2], y1 - ry[2], 2 * rx[2], 2 * ry[2]), 0, 90);
												}
												else
												{
													rect.AddArc(new RectangleF(x2, y1, 2 * rx[2], 2 * ry[2]), 270, -90);
												}
												x1 = x2;
												y1 = y2;
											}
											x2 = 0;
											y2 = -ry[3];
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											if (ry[3] > 0)
											{
												x2 = rx[3];
												y2 = 0;
												if (cornerType[3] == 2)
												{
													rect.AddLine(x1, y1, x2, y2);
												}
												else if (cornerType[3] == 1)
												{
													rect.AddArc(new RectangleF(x1 - rx[3], y1, 2 * rx[3], 2 * ry[3]), 270, 90);
												}
												else
												{
													rect.AddArc(new RectangleF(x1, y1 - ry[3], 2 * rx[3], 2 * ry[3]), 180, -90);
												}
											}
											rect.CloseFigure();
										}
									}
									catch (Exception)
									{
									}
								}
								else
								{
									// Older versions store the width, height and a single corner
									// radius as ints. The radius is used as an absolute value for
									// all four corners.
									int rw = BitConverter.ToInt32(data, p + a24);
									int rh = BitConverter.ToInt32(data, p + a24 + 4);
									int rr = BitConverter.ToInt32(data, p + a24 + 8);
									float radius = Math.Abs((float)rr);
									width = rw;
									height = rh;
									if (width < 0)
									{
										left = width;
										width = -width;
									}
									if (height < 0)
									{
										top = height;
										height = -height;
									}
									try
									{
										if (radius != 0)
										{
											rect.StartFigure();
											float x1 = radius;
											float y1 = 0;
											float x2 = width - radius;
											float y2 = 0;
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											x2 = width;
											y2 = -radius;
											rect.AddArc(new RectangleF(x1 - radius, y2 - radius, 2 * radius, 2 * radius), 90, -90);
											x1 = x2;
											y1 = y2;
											x2 = width;
											y2 = -height + radius;
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											x2 = width - radius;
											y2 = -height;
											rect.AddArc(new RectangleF(x2 - radius, y2, 2 * radius, 2 * radius), 0, -90);
											x1 = x2;
											y1 = y2;
											x2 = radius;
											y2 = -height;
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											x2 = 0;
											y2 = radius - height;
											rect.AddArc(new RectangleF(x2, y1, 2 * radius, 2 * radius), 270, -90);
											x1 = x2;
											y1 = y2;
											x2 = 0;
											y2 = -radius;
											rect.AddLine(x1, y1, x2, y2);
											x1 = x2;
											y1 = y2;
											rect.AddArc(new RectangleF(x1, y1 - radius, 2 * radius, 2 * radius), 180, -90);
											rect.CloseFigure();
										}
										else
										{
											rect.AddRectangle(new RectangleF(left, top, width, height));
										}
									}
									catch (Exception)
									{
									}
								}
								try
								{
									fullpath.AddPath(rect, false);
								}
								catch (Exception)
								{
								}
							}
							else if (obj_type == 2)
							{
								// Ellipse
								GraphicsPath ellipse = new GraphicsPath();
								ellipse.StartFigure();
								// Start and end angles are stored in millionths of a degree. Equal
								// angles mean a full ellipse, and otherwise a pie or an arc is
								// added depending on the flag at +16.
								int ew = BitConverter.ToInt32(data, p + a24);
								int eh = BitConverter.ToInt32(data, p + a24 + 4);
								int startRaw = BitConverter.ToInt32(data, p + a24 + 8);
								int endRaw = BitConverter.ToInt32(data, p + a24 + 12);
								bool pie = BitConverter.ToInt32(data, p + a24 + 16) != 0;
								bool full = true;
								if (startRaw != endRaw)
								{
									full = false;
								}
								float startAngle = startRaw / 1e6f;
								float endAngle = endRaw / 1e6f;
								// The sweep is made positive and then negated, and the start is
								// mirrored, because y runs the other way. For example, start 270e6
								// and end 90e6 give a sweep of -180, then 180, then -180, with a
								// start of 90.
								float sweepAngle = endAngle - startAngle;
								if (sweepAngle < 0)
								{
									sweepAngle += 360;
								}
								sweepAngle = -sweepAngle;
								startAngle = 360 - startAngle;
								float left = 0;
								float top = 0;
								float width = ew;
								float height = eh;
								if (width < 0)
								{
									left = width;
									width = -width;
								}
								if (height < 0)
								{
									top = height;
									height = -height;
								}
								if (full)
								{
									ellipse.AddEllipse(left, top, width, height);
								}
								else if (pie)
								{
									ellipse.AddPie(left, top, width, height, startAngle, sweepAngle);
								}
								else
								{
									ellipse.AddArc(left, top, width, height, startAngle, sweepAngle);
								}
								fullpath.AddPath(ellipse, false);
							}
							else if (obj_type == 3 || obj_type == 37)
							{
								// Curve
								GraphicsPath curve = null;
								// Type 3 has an int point count followed by 8-byte points, with
								// one flag byte per point after them. Type 37 has short counts, 16
								// more bytes, and an extra run of 8-byte entries between the
								// points and the flags.
								int cp = p + a24;
								int count = BitConverter.ToInt32(data, cp);
								cp += 4;
								int typesPos = cp + count * 8;
								if (obj_type == 37)
								{
									count = BitConverter.ToInt16(data, cp);
									cp += 2;
									int extra = BitConverter.ToInt16(data, cp);
									cp += 2;
									cp += 16;
									typesPos = cp + count * 8 + extra * 8;
								}
								Point[] pts = new Point[3];
								int ptsCount = 0;
								for (int j = 0; j < count; j++)
								{
									int px = BitConverter.ToInt32(data, cp + j * 8);
									int py = BitConverter.ToInt32(data, cp + 4 + j * 8);
									int flags = data[j + typesPos];
									// Bits 64 and 128 of the flag byte give the node kind: 0
									// starts a new figure and flushes the previous one, 64 is a
									// line from the last point, and 128 ends a cubic Bezier using
									// the two stored control points. Both bits together store a
									// control point.
									int kind = (flags & 64) + (flags & 128);
									if (kind == 0)
									{
										if (curve != null && curve.PointCount > 0)
										{
											fullpath.AddPath(curve, false);
										}
										curve = new GraphicsPath();
										curve.StartFigure();
										ptsCount = 0;
										pts[ptsCount++] = new Point(px, py);
									}
									else if (kind == 64)
									{
										Point pt = new Point(px, py);
										curve.AddLine(pts[0], pt);
										ptsCount = 0;
										pts[ptsCount++] = pt;
									}
									else if (kind == 128)
									{
										Point pt = new Point(px, py);
										curve.AddBezier(pts[0], pts[1], pts[2], pt);
										ptsCount = 0;
										pts[ptsCount++] = pt;
									}
									else
									{
										pts[ptsCount++] = new Point(px, py);
									}
									// Bit 8 ends the subpath, so the figure is added to fullpath
									// at once.
									if ((flags & 8) == 8 && curve != null && curve.PointCount > 0)
									{
										fullpath.AddPath(curve, false);
										curve = null;
									}
								}
								if (curve != null && curve.PointCount > 0)
								{
									fullpath.AddPath(curve, false);
								}
							}
							else if (obj_type == 20)
							{
								// Polygon
								int nodes = BitConverter.ToInt16(data, p + a24);
								double[] x = new double[nodes];
								double[] y = new double[nodes];
								double[] r = new double[nodes];
								double[] a = new double[nodes];
								int[] t = new int[nodes];
								int o2 = p + a24 + 4;
								int p6 = o2 + nodes * 8;
								for (int j = 0; j < nodes; j++)
								{
									// Each node is converted to polar form. For example, (0,-10)
									// gives r=10 and acos(0)=π/2, and because y<0 the angle
									// becomes 2π-π/2=3π/2.
									x[j] = BitConverter.ToInt32(data, o2);
									o2 = o2 + 4;
									y[j] = BitConverter.ToInt32(data, o2);
									o2 = o2 + 4;
									t[j] = data[p6];
									p6++;
									r[j] = System.Math.Sqrt(x[j] * x[j] + y[j] * y[j]);
									if (r[j] != 0)
									{
										a[j] = Math.Acos(x[j] / r[j]);
									}
									if (y[j] < 0)
									{
										a[j] = 2 * Math.PI - a[j];
									}
								}
								// Each node is repeated around the centre. There are rotangle
								// segments, each with ja=plik_type/rotangle copies, and each copy
								// is rotated by fih. For example, plik_type 5, rotangle 1 and
								// sides 2 give ja=5 and fih=-4π/5. Points are scaled by
								// widthheight and curving and offset by corner1 and corner2.
								double fih = -2 * Math.PI / plik_type * sides * rotangle;
								int ja = rotangle != 0 ? plik_type / rotangle : 0;
								// A polygon is drawn only when the point count is between 3 and
								// 500 and at least one copy per segment results.
								if (plik_type >= 3 && plik_type <= 500 && ja > 0)
								{
									GraphicsPath pl = new GraphicsPath();
									PointF[] points = new PointF[3];
									int pointscount = 0;
									for (int seg = 0; seg < rotangle; seg++)
									{
										double[] f = new double[nodes];
										for (int h = 0; h < ja; h++)
										{
											for (int j = 0; j < nodes; j++)
											{
												if (h == 0) // Первое вычисление для сегмента
												{
													f[j] = a[j] + seg * 2 * System.Math.PI / plik_type;
												}
												double dx = Math.Cos(f[j]) * widthheight * r[j];
												double dy = Math.Sin(f[j]) * curving * r[j];
												dx = dx + corner1;
												dy = dy + corner2;
												PointF pt = new PointF((float)dx, (float)dy);
												int type = (t[j] & 64) + (t[j] & 128);
												if (type == 0)
												{
													pointscount = 0;
													points[pointscount++] = pt;
												}
												else if (type == 64)
												{
													pl.AddLine(points[0], pt);
													pointscount = 0;
													points[pointscount++] = pt;
												}
												else if (type == 128)
												{
													pl.AddBezier(points[0], points[1], points[2], pt);
													pointscount = 0;
													points[pointscount++] = pt;
												}
												else
												{
													points[pointscount++] = pt;
												}
												f[j] = f[j] + fih;
											}
										}
										pl.CloseFigure();
									}
									fullpath.AddPath(pl, false);
								}
							}
						}
						else if (a32 == 11000 && obj_type == 20)
						{
							// plik
							plik_type = BitConverter.ToInt32(data, p + a24);
							rotangle = BitConverter.ToInt32(data, p + a24 + 4);
							sides = BitConverter.ToInt32(data, p + a24 + 8);
							widthheight = BitConverter.ToDouble(data, p + a24 + 16);
							curving = BitConverter.ToDouble(data, p + a24 + 24);
							corner1 = BitConverter.ToInt32(data, p + a24 + 32);
							corner2 = BitConverter.ToInt32(data, p + a24 + 36);
						}
					}
				}
				else if ("ppdt".Equals(id))
				{
					int p2, p3, n, px, pp, p4;
					int i, k;
					p2 = p;
					// Layout: a short node count, 6 header bytes, 8-byte int points and then one
					// int type per point.
					n = BitConverter.ToInt16(data, p2);
					p2 = p2 + 6;
					p3 = p2 + 8 * n;
					Point[] points = new Point[n];
					int[] types = new int[n];
					for (i = 0; i < n; i++)
					{
						px = BitConverter.ToInt32(data, p2);
						p2 = p2 + 4;
						pp = BitConverter.ToInt32(data, p2);
						p2 = p2 + 4;
						points[i] = new Point(px, pp);
						types[i] = BitConverter.ToInt32(data, p3);
						p3 = p3 + 4;
					}
					// Backup graphicspath
					GraphicsPath pl = new GraphicsPath();
					// Cycle against points
					i = 0;
					List<Point> pmass = new List<Point>();

					// Runs of type-0 points between typed points become a smooth curve. Adjacent
					// typed points become a straight line.
					while (i < n - 1)
					{
						k = i + 1;
						while (types[k] == 0)
						{
							k = k + 1;
						}
						if (k == i + 1)
						{
							pl.AddLine(points[i], points[k]);
							i++;
							continue;
						}

						// Backup first point
						pmass.Add(points[i]);
						i++;
						do
						{
							// Calculate spline additional point
							pmass.Add((bspline(points[i - 1], points[i], points[i + 1])));
							i++;
						} while (i < k);
						// Backup last point
						pmass.Add(points[k]);
						// Подобрано эспериментально
						// Эпсилон - сильно привлекает внимание: 0.7 то что нужно
						pl.AddCurve(pmass.ToArray(), .7f);
						pmass.Clear();
					}
					// Output data
					if (save4bspline != null && pl.PointCount > 0)
					{
						pl.Transform(save4bspline);
						drawing_objects.Add(new DrawingObject(current_pen_number, pl));
					}
				}
				// Chunk payloads are padded to an even length. A size of zero or less still
				// advances 4 bytes, so the loop always makes progress.
				if (blocksize % 2 == 1)
				{
					blocksize++;
				}
				if (blocksize > 0)
				{
					p = p + blocksize;
				}
				else
				{
					p = p + 4;
				}
			}
		}


		/// <summary>
		/// Linear interpolation from a toward b by dist, truncated to whole units.
		/// </summary>
		private Point midpoint(Point a, Point b, float dist)
		{
			return new Point((int)(a.X + (b.X - a.X) * dist),
				(int)(a.Y + (b.Y - a.Y) * dist));
		}

		private Point bspline(Point p1, Point p2, Point p3)
		{
			// Example: for (0,0), (100,0) and (100,100), m1=(66,0) and m2=(100,33), and the result
			// is (81,14).
			Point m1 = midpoint(p1, p2, 0.667f);
			Point m2 = midpoint(p2, p3, 0.333f);
			return midpoint(m1, m2, 0.45f);
		}

		private WinLasePens getPenFromRgb(int red, int green, int blue)
		{
			// RGB is inverted to CMY with no black component. For example, (255,0,0) becomes C0
			// M255 Y255, which maps to Red.
			return getPenFromCmyk(255 - red, 255 - green, 255 - blue, 0);
		}
		private WinLasePens getPenFromCmyk(int cyan, int magenta, int yellow, int black)
		{
			// The grey part shared by C, M and Y moves into black first. For example, C127 M191
			// Y255 K0 becomes C0 M64 Y128 K127, which gives Yellow.
			int mingray = cyan;
			if (magenta < mingray)
			{
				mingray = magenta;
			}
			if (yellow < mingray)
			{
				mingray = yellow;
			}
			if (mingray > 0)
			{
				cyan = cyan - mingray;
				magenta = magenta - mingray;
				yellow = yellow - mingray;
				black = black + mingray;
			}
			// Each channel counts as on at 128 or more. Black wins first, then pairs: C+M is Blue,
			// C+Y is Green and M+Y is Red.
			if (black >= 128)
			{
				return WinLasePens.Black;
			}
			else if (cyan >= 128)
			{
				if (magenta >= 128)
				{
					return WinLasePens.Blue;
				}
				else if (yellow >= 128)
				{
					return WinLasePens.Green;
				}
				else
				{
					return WinLasePens.Cyan;
				}
			}
			else if (magenta >= 128)
			{
				if (yellow >= 128)
				{
					return WinLasePens.Red;
				}
				else
				{
					return WinLasePens.Magenta;
				}
			}
			else if (yellow >= 128)
			{
				return WinLasePens.Yellow;
			}
			// Это не описано в dxf-е!
			else if (cyan < 50 && magenta > 50 && yellow > 50 && black > 50)
			{
				return WinLasePens.Brown;
			}
			else
			{
				return WinLasePens.Black;
			}
		}
		private WinLasePens getPenFromCmykPercents(int cyan, int magenta, int yellow, int black)
		{
			// Percentages are scaled to 0..255 with integer division, for example 50 becomes 127.
			return getPenFromCmyk(cyan * 255 / 100, magenta * 255 / 100, yellow * 255 / 100, black * 255 / 100);
		}
		private List<DrawingObject> getDrawingObjects()
		{
			return drawing_objects;
		}
		private float[] getVectors(double kFactor, double flatness)
		{
			List<DrawingObject> dos = getDrawingObjects();
			if (dos.Count == 0)
			{
				return new float[0];
			}
			// Scales file units into output units by kFactor/10000. The same matrix is applied
			// while flattening, so the flatness tolerance is measured after scaling.
			float dotsPerMm = (float)(kFactor / 10000);
			Matrix main_matrix = new Matrix();
			main_matrix.Scale(dotsPerMm, dotsPerMm);
			List<CalriNo.LECCommonLib.WinLaseOpcodes> instructions_list = new List<WinLaseOpcodes>();
			List<PointF> points_list = new List<PointF>();
			if (flatness == 0)
			{
				flatness = 0.25;
			}
			List<float> rc = new List<float>();
			foreach (DrawingObject dobj in dos)
			{
				// Each object starts with a pen-select instruction whose X holds the pen number.
				// The two lists grow in step, so instruction i always goes with point i.
				instructions_list.Add(CalriNo.LECCommonLib.WinLaseOpcodes.OP_SELECT_PEN);
				points_list.Add(new PointF((float)(int)dobj.Pen_number, 0));
				GraphicsPath gp = (GraphicsPath)dobj.Path.Clone();
				gp.Flatten(main_matrix, (float)flatness);
				PointF[] ps = gp.PathPoints;
				byte[] ts = gp.PathTypes;
				int n = gp.PointCount;
				PointF fpoint = new PointF();
				for (int i = 0; i < n; i++)
				{
					// GDI+ path types: a low 3-bit value of 0 starts a figure, and bit 128 closes
					// it.
					int type = ts[i] & 7;
					bool flag = (ts[i] & 128) == 128;
					if (type == 0)
					{
						// MoveTo
						points_list.Add(ps[i]);
						fpoint = ps[i];

						// Starting a new figure ends the previous one, so a trailing DRAW_CONT
						// becomes CHG_END_OBJ.
						if (i > 0)
						{
							// Последняя точка полигона
							WinLaseOpcodes last = instructions_list[instructions_list.Count - 1];
							if (last == WinLaseOpcodes.OP_DRAW_CONT)
							{
								// Замыкающаяя линия
								instructions_list[instructions_list.Count - 1] = WinLaseOpcodes.OP_CHG_END_OBJ;
							}
						}
						instructions_list.Add(WinLaseOpcodes.OP_JUMP_TO);
						continue;
					}
					// LineTo
					points_list.Add(ps[i]);

					instructions_list.Add(WinLaseOpcodes.OP_DRAW_TO);

					// Закрытие фигуры, и установка в конец фигуры записи
					// закрывающая линия
					bool needmove = true;
					// Rewrites the draw opcodes as segments arrive. A DRAW_TO followed by another
					// segment becomes DRAW_START, and later segments become DRAW_CONT. For
					// example, the open polyline A, B, C encodes as JUMP_TO A, DRAW_START B,
					// CHG_END_OBJ C.
					WinLaseOpcodes previous = instructions_list[instructions_list.Count - 2];
					if (previous == WinLaseOpcodes.OP_DRAW_TO)
					{
						instructions_list[instructions_list.Count - 2] = WinLaseOpcodes.OP_DRAW_START;
						instructions_list[instructions_list.Count - 1] = WinLaseOpcodes.OP_DRAW_CONT;
						needmove = false;
					}
					else if (previous != WinLaseOpcodes.OP_JUMP_TO)
					{
						instructions_list[instructions_list.Count - 1] = WinLaseOpcodes.OP_DRAW_CONT;
						needmove = false;
					}
					// A closed figure adds a closing point back to the figure's first point as
					// CHG_END_OBJ. If the figure has only one segment, that segment becomes
					// DRAW_START.
					if (flag)
					{
						if (needmove)
						{
							// Изменить последний элемент от начала, 
							// с OP_DRAW_TO на OP_DRAW_START
							instructions_list[instructions_list.Count - 1] = WinLaseOpcodes.OP_DRAW_START;
						}
						// Копируется первая точка полигона и завершается объект
						points_list.Add(fpoint);
						instructions_list.Add(WinLaseOpcodes.OP_CHG_END_OBJ);
					}
				}
				if (instructions_list.Count > 0 && instructions_list[instructions_list.Count - 1] == WinLaseOpcodes.OP_DRAW_CONT)
				{
					instructions_list[instructions_list.Count - 1] = WinLaseOpcodes.OP_CHG_END_OBJ;
				}
				// Each instruction adds three floats to the output: the opcode, x and y. The lists
				// are then cleared for the next object, so the pen-select at index 0 always lines
				// up.
				for (int i = 0; i < instructions_list.Count; i++)
				{
					rc.Add((int)instructions_list[i]);
					rc.Add(points_list[i].X);
					rc.Add(points_list[i].Y);
				}
				instructions_list.Clear();
				points_list.Clear();
			}
			return rc.ToArray();
		}
	}
}
