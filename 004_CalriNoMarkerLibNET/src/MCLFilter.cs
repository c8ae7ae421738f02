/*
 * Converts between MCL vector files and flat float arrays of (opcode, x, y) triples. An MCL file
 * is a run of five-byte records, each holding a command byte and 16-bit relative X/Y offsets.
 * ReadFile turns the records into absolute positions and slides a three-point window (last,
 * current, next) over them. It passes each current point to ProcessCurrentPoint, which picks a
 * WinLase opcode from the previously emitted opcode and the next record's command. WriteFile goes
 * the other way, turning absolute triples back into relative records. The buffer and the window
 * fields live on the instance, so reads on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.IO;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// class used to filter a WinLase format file
    /// </summary>
    public sealed class MCLFilter
    {
        /// <summary>
        /// The public constructor still allows further instances, each with its own buffer and
        /// window.
        /// </summary>
        private static readonly MCLFilter		instance = new MCLFilter();
		/// <summary>
		/// Receives the triples during ReadFile; it is cleared at the start of each read and copied
		/// out at the end.
		/// </summary>
		private List<float> pBuffList = new List<float>();
		private string lastError = "";

		// command bytes of an MCL record
		private const byte mclStart = 1;
		private const byte mclLaserOff = 2;
		private const byte mclLaserOn = 4;
		private const byte mclCycleCount = 16;
		private const byte mclSkip = 32;

		// used to filter through the various points according to the opcode
		internal enum LineType { cSingleLine, cListMiddle, cLastCommand };
		/// <summary>
		/// The window holds the point before the one being classified, the point being classified,
		/// and the one after it. The command field keeps the raw record byte.
		/// </summary>
		private VectorPoint lastpoint;
		private VectorPoint currentpoint;
		private VectorPoint nextpoint;
		/// <summary>
		/// Previous opcode decides how the current point is classed; it is set each time a vector
		/// is added.
		/// </summary>
		private WinLaseOpcodes lastopcode;

        public MCLFilter()
        {
        }

        /// <summary>
        /// An explicit static constructor, even an empty one, makes the runtime create the instance
        /// only when the type is first used.
        /// </summary>
        static MCLFilter()
        {
        }

		public static MCLFilter Instance 
		{
			get 
			{
				return instance; 
			}
		}

		public string LastError
		{
			get
			{
				return this.lastError;
			}
			set
			{
				this.lastError = value;
			}
		}

		/// <summary>
		/// Reports MCL format with zero units without opening or reading fileName.
		/// </summary>
		public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
		{
			fileVersion = GraphicFileFormat.eMCL;
			measurementUnits = 0;

			return LECResponse._SUCCESS;
		}

		public LECResponse ReadFile(string fileName, ref Single[] vectors)
		{
			this.LastError = string.Empty;
			vectors = null;
			this.pBuffList.Clear();
			if (!File.Exists(fileName)) 
			{
				LastError = LocStr.GetLocStr(3450);
				return LECResponse.cFILE_NOT_FOUND;
			}

			FileStream fileStream = null;
			BinaryReader fileBReader = null;
			try 
			{
				fileStream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
				fileBReader = new BinaryReader(fileStream);

				bool firstpoint = true;
				bool firstcommand = true;
				MCLRecord record = new MCLRecord();
				int recordSize = MCLRecord.Size();
				// Grows from 1 to 2 to 3 as the window fills, then stays at 3; its final value
				// tells how many points followed the start record.
				int count = 1;
				byte[] array = fileBReader.ReadBytes(recordSize);

				int x, y;
				// Running absolute position; each record's offset is added to it.
				short xpos = 0;
				short ypos = 0;

				// A trailing chunk shorter than five bytes ends the loop and is ignored.
				while (array != null && array.Length == recordSize) 
				{
					record.FromBytes(array);			
					// Records before the first start record are skipped; once the start is stored,
					// every later record is considered.
					if (!firstcommand || record.cmd == mclStart)
					{
						// got the start command so process the data
						if (record.cmd == mclStart 
							|| record.cmd == mclLaserOff 
							|| record.cmd == mclLaserOn 
							|| record.cmd == mclSkip)
						{
							if (record.cmd == mclCycleCount)
							{
								xpos = record.xlo;
								ypos = 0;
							}
							else
							{
								// Offsets wrap to 16 bits. For example, xhi 0xFF and xlo 0xF6 give
								// 65526; added to xpos 100 that makes 65626, which the short cast
								// turns into 90, a step of -10.
								x = (int)record.xlo + ((int)record.xhi * 256);
								y = (int)record.ylo + ((int)record.yhi * 256);
								xpos = (short)(x + xpos);
								ypos = (short)(y + ypos);
							}
							if (record.cmd == mclStart 
								|| record.cmd == mclLaserOff
								|| record.cmd == mclLaserOn
								|| record.cmd == mclSkip)
							{
								if (count == 1)
								{
									this.lastpoint.command = record.cmd;
									this.lastpoint.x = xpos;
									this.lastpoint.y = ypos;
									firstcommand = false;
									count++;
								}
								else if (count == 2)
								{
									this.currentpoint.command = record.cmd;
									this.currentpoint.x = xpos;
									this.currentpoint.y = ypos;
									count++;
								}
								else
								{
									this.nextpoint.command = record.cmd;
									this.nextpoint.x = xpos;
									this.nextpoint.y = ypos;
									// The start point is emitted as a laser-off move before the
									// first classification, so lastopcode is eLaserOff when
									// ProcessCurrentPoint first runs.
									if (firstpoint == true)
									{
										this.AddToVectorList(WinLaseOpcodes.eLaserOff,
											this.lastpoint.x, this.lastpoint.y);
										firstpoint = false;
									}
									this.ProcessCurrentPoint(LineType.cListMiddle);
									// Shifts the window. Resetting nextpoint.command to 0 means a
									// point with no successor is seen as followed by command 0.
									this.lastpoint = this.currentpoint;
									this.currentpoint = this.nextpoint;
									this.nextpoint.command = 0;
								} //else nextpoint
							} // end if
						} // end if
					}
					array = fileBReader.ReadBytes(MCLRecord.Size());
				}
				// A single point after the start becomes a move plus one laser-on. When count is
				// still 1 (no start record, or a start record alone), nothing is emitted and an
				// empty array is returned.
				if (count == 2)
				{
					this.AddToVectorList(WinLaseOpcodes.eLaserOff, lastpoint.x, lastpoint.y);
					this.ProcessCurrentPoint(LineType.cSingleLine);
				}
				else if (count > 2)
				{
					// Classifies the final point, whose nextpoint.command is 0 after the last
					// shift.
					this.ProcessCurrentPoint(LineType.cLastCommand);
				}
				fileBReader.Close();
				fileStream.Close();

				vectors = pBuffList.ToArray();
				return LECResponse._SUCCESS;
			}
			catch (Exception except) 
			{
				if (fileBReader!=null)
					fileBReader.Close();
				if (fileStream!=null)
					fileStream.Close();
				LastError = except.Message;
				return LECResponse.cFAILED_READING_FILE;
			}
		}

		// used to write to an MCL file from a gmx struct

		public LECResponse WriteFile(string fileName, ref Single[] vectors)
		{
			this.LastError = string.Empty;
			FileStream GMXfileStream = null;
			BinaryWriter GMXfileBWriter = null;
			try 
			{
				// FileMode.Create replaces any existing file.
				GMXfileStream = new FileStream(fileName, FileMode.Create);
				GMXfileBWriter = new BinaryWriter(GMXfileStream);
				MCLRecord commandRecord;
				ushort x = 0;
				ushort y = 0;
				short oldx = 0;
				short oldy = 0;
				bool firstpoint = true;

				// Reads vectors as triples. A null array, or a length that is not a multiple of
				// three, throws and ends in the catch below.
				for (int i=0; i < vectors.Length; i += 3)
				{
					switch ((WinLaseOpcodes)vectors[i])
					{
						case WinLaseOpcodes.eLaserOff:
							
							// The first laser-off is written as the start record with absolute
							// coordinates. Later moves and all laser-on points are stored as
							// offsets from the previous position.
							if (firstpoint)
							{
								x = (ushort)vectors[i+1];
								y = (ushort) vectors[i+2];
								commandRecord.cmd = mclStart;
								firstpoint = false;
							}
							else
							{
								x = (ushort)(vectors[i+1] - oldx);
								y = (ushort)(vectors[i+2] - oldy);
								commandRecord.cmd = mclLaserOff;
							}
							// An offset of 300 gives xhi 1 and xlo 44, the low-byte-first split
							// that ReadFile reassembles.
							commandRecord.xhi = (byte)(x >> 8);
							commandRecord.xlo = (byte)(x & 0x00FF);
							commandRecord.yhi = (byte)(y >> 8);
							commandRecord.ylo = (byte)(y & 0x00FF);
							GMXfileBWriter.Write(commandRecord.ToBytes());
							oldx = (short)vectors[i+1];
							oldy = (short)vectors[i+2];
							break;
						case WinLaseOpcodes.eLaserOn:
                        // All four laser-on variants are written as the same MCL laser-on command.
                        case WinLaseOpcodes.eLaserOnShort:
                        case WinLaseOpcodes.eLaserOnTriggerPointA:
                        case WinLaseOpcodes.eLaserOnTriggerPointB:
							x = (ushort)(vectors[i+1] - oldx);
							y = (ushort)(vectors[i+2] - oldy);
							commandRecord.cmd = mclLaserOn;
							commandRecord.xhi = (byte)(x >> 8);
							commandRecord.xlo = (byte)(x & 0x00FF);
							commandRecord.yhi = (byte)(y >> 8);
							commandRecord.ylo = (byte)(y & 0x00FF);
							GMXfileBWriter.Write(commandRecord.ToBytes());
							oldx = (short)vectors[i+1];
							oldy = (short)vectors[i+2];
							break;
						// Only the count byte is stored. oldx and oldy are left unchanged, so the
						// next offset is still measured from the last point.
						case WinLaseOpcodes.eCycleCount1:
							commandRecord.cmd = mclCycleCount;
							commandRecord.xhi = 0;
							commandRecord.xlo = (byte)vectors[i+1];
							commandRecord.yhi = 0;
							commandRecord.ylo = 0;
							GMXfileBWriter.Write(commandRecord.ToBytes());
							break;                            
						// Other opcodes produce no record.
						default :
							break;
					}
				}

				GMXfileBWriter.Close();
				GMXfileStream.Close();
				return LECResponse._SUCCESS;
			}
			catch (Exception except) 
			{
				if (GMXfileBWriter!=null)
					GMXfileBWriter.Close();
				if (GMXfileStream!=null)
					GMXfileStream.Close();
				// Write failures return the same response code as read failures.
				LastError = except.Message;
				return LECResponse.cFAILED_READING_FILE;
			}
		}

		// for the MCL import, we need to do some massaging of the data in order 
		//  to maintain the appearance of the mark as it was on the vendor's software
		private void ProcessCurrentPoint(LineType type)
		{
			// A lone segment is always laser-on. A laser-off point becomes a move unless it is the
			// final point or the next record is a skip; a final skip point is dropped.
			if (type == LineType.cSingleLine)
				this.AddToVectorList(WinLaseOpcodes.eLaserOn, this.currentpoint.x, this.currentpoint.y);
			else if (this.currentpoint.command == mclLaserOff)
			{
				if (type == LineType.cLastCommand)
					return;
				// added in second version to check whether or not to break the line down
				// used so that we can end a vector with a trailing blank and export that
				// correctly
				if (nextpoint.command == mclSkip)
					return ;
				
				// we need to split the line into two vectors
				this.AddToVectorList(WinLaseOpcodes.eLaserOff, 
					this.currentpoint.x, this.currentpoint.y);
			
			}
			else if ((this.currentpoint.command == mclSkip) 
				&& (type == LineType.cLastCommand))
			{	
				return;
			}
			else 
			{
				// For other points, the previous opcode and the next command pick the variant.
				// After a move or cycle count, a segment that ends next is laser-on; otherwise
				// eLaserOnShort starts a chain. After eLaserOnShort comes trigger point A if
				// another laser-on follows, else B. After A comes B when the chain ends, else A
				// again.
				switch(this.lastopcode)
				{
					case WinLaseOpcodes.eLaserOff:
					case WinLaseOpcodes.eCycleCount1:
						if ((this.nextpoint.command == mclLaserOff)
							|| (this.nextpoint.command == mclSkip))
							this.AddToVectorList(WinLaseOpcodes.eLaserOn, 
								this.currentpoint.x, this.currentpoint.y);
						else
							this.AddToVectorList(WinLaseOpcodes.eLaserOnShort, this.currentpoint.x, this.currentpoint.y);
						break;
					case WinLaseOpcodes.eLaserOnShort:
						if (this.nextpoint.command == mclLaserOn)
							this.AddToVectorList(WinLaseOpcodes.eLaserOnTriggerPointA, 
								this.currentpoint.x, this.currentpoint.y);
						else
							this.AddToVectorList(WinLaseOpcodes.eLaserOnTriggerPointB, 
								this.currentpoint.x, this.currentpoint.y);
						break;
                    case WinLaseOpcodes.eLaserOnTriggerPointA:
						if ((this.nextpoint.command == mclLaserOff)
							|| (this.nextpoint.command == 0) 
							|| (this.nextpoint.command == mclSkip))
							this.AddToVectorList(WinLaseOpcodes.eLaserOnTriggerPointB, 
								this.currentpoint.x, this.currentpoint.y);
						else
							this.AddToVectorList(WinLaseOpcodes.eLaserOnTriggerPointA, 
								this.currentpoint.x, this.currentpoint.y);
						break;
					// After eLaserOn or trigger point B, a cycle-count entry carrying
					// currentpoint.x and 0 is emitted in place of a point.
					case WinLaseOpcodes.eLaserOn:
					case WinLaseOpcodes.eLaserOnTriggerPointB:
						this.AddToVectorList(WinLaseOpcodes.eCycleCount1, this.currentpoint.x, 0);
						break;
				}
			} 
		}

		private void ProcessLastPoint() 
		{
			this.AddToVectorList(WinLaseOpcodes.eLaserOff, this.lastpoint.x, this.lastpoint.y);
		}

		/// <summary>
		/// Every emitted triple passes through here, which keeps lastopcode equal to the opcode of
		/// the buffer's last triple.
		/// </summary>
		private void AddToVectorList(WinLaseOpcodes opcode, int x, int y) 
		{
			pBuffList.Add((float)opcode);
			pBuffList.Add((float)x);
			pBuffList.Add((float)y);
			this.lastopcode = opcode;
		}
	}
	/// <summary>
	/// One MCL record: the command byte, then X and Y, each stored low byte first. ToBytes,
	/// FromBytes and Size must agree on this five-byte layout, and FromBytes needs at least five
	/// bytes.
	/// </summary>
	internal struct MCLRecord 
	{
		internal byte cmd;
		internal byte xlo;
		internal byte xhi;
		internal byte ylo;
		internal byte yhi;

		internal byte[] ToBytes() 
		{
			byte[] result = new byte[5];
			System.Buffer.SetByte(result, 0, this.cmd);
			System.Buffer.SetByte(result, 1, this.xlo);
			System.Buffer.SetByte(result, 2, this.xhi);
			System.Buffer.SetByte(result, 3, this.ylo);
			System.Buffer.SetByte(result, 4, this.yhi);
			return result;
		}

		internal void FromBytes(byte[] bytes) 
		{
			this.cmd = System.Buffer.GetByte(bytes, 0);
			this.xlo = System.Buffer.GetByte(bytes, 1);
			this.xhi = System.Buffer.GetByte(bytes, 2);
			this.ylo = System.Buffer.GetByte(bytes, 3);
			this.yhi = System.Buffer.GetByte(bytes, 4);
		}

		internal static int Size() 
		{
			return 5;
		}
	}
}
