/*
 * Converts between MarkCEL (MCL) files and a flat float array of (opcode, x, y) triples with
 * absolute coordinates. An MCL file is a run of 5-byte records holding relative 16-bit moves.
 * ReadFile turns records into running absolute positions and slides them through a three-point
 * window (lastpoint, currentpoint, nextpoint). ProcessCurrentPoint picks each point's opcode from
 * its own command, the next point's command and the previous opcode, and AddToVectorList appends
 * the triple and records that opcode. WriteFile goes the other way: an absolute first jump, then
 * deltas. The window fields, lastopcode and the output list are instance state kept between calls
 * on the shared Instance.
 */
using System;
using System.IO;
using System.Collections.Generic;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    #region MCLFilter class ********************************************************

    /// <summary> 
    /// MCLFilter is a class containing methods for reading and writing MarkCEL 
    /// (MCL) files.
    /// </summary>
    public sealed class MCLFilter
    {
        /// <summary>
        /// Tells ProcessCurrentPoint where the point sits. cSingleLine is for the end-of-file
        /// branch taken when objectVertex is 2. cListMiddle is used while a next point is known.
        /// cLastCommand is for the final point, with nextpoint.command cleared to 0.
        /// </summary>
        internal enum LineType
        {
            cSingleLine,
            cListMiddle,
            cLastCommand
        };
        
        /// <summary>
        /// Shared instance behind Instance; the public constructor still allows separate instances,
        /// each with its own window and buffer state.
        /// </summary>
        static readonly MCLFilter instance=new MCLFilter();
        /// <summary>
        /// Holds a localized message or the exception message from the last ReadFile or WriteFile;
        /// both reset it to empty on entry.
        /// </summary>
        string lastError = "";

        /// <summary>
        /// Three-point window that ReadFile slides over decoded positions; each holds the record
        /// command and the absolute x and y after accumulation.
        /// </summary>
        VectorPoint lastpoint;
        VectorPoint currentpoint;
        VectorPoint nextpoint;
        /// <summary>
        /// Last opcode appended to the output; AddToVectorList assigns it.
        /// </summary>
        WinLaseOpcodes lastopcode;
        /// <summary>
        /// ReadFile's output as consecutive (opcode, x, y) floats; cleared at the start of each
        /// read and copied out with ToArray at the end.
        /// </summary>
        List<float> pBuffList = new List<float>();

        public MCLFilter()
        {
        }

        /// <summary>
        /// An explicit static constructor, even an empty one, stops the runtime from marking the
        /// type beforefieldinit, so the instance initializer runs just before the type is first
        /// used.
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
                return lastError;
            }
            set
            {
                lastError = value;
            }
        }

        /// <summary>
        /// Reports MarkCEL in BITS for any fileName without opening it, and returns SUCCESS in
        /// every case.
        /// </summary>
        public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
        {
            fileVersion = GraphicFileFormat.MarkCEL;
            measurementUnits = FileMeasurementUnits.BITS;

            return LECResponse.SUCCESS;
        }

        /// <summary>
        /// On success vectors receives the triples in pBuffList order; on failure it stays null and
        /// LastError holds the reason. A missing file gives ERROR_FILE_OPEN, and any exception
        /// while reading gives ERROR_INVALID_FILE.
        /// </summary>
        public LECResponse ReadFile(string fileName, ref float[] vectors)
        {
            LastError = string.Empty;
            vectors = null;
            pBuffList.Clear();

            if (!File.Exists(fileName))
            {
                // Message id 3450 is resolved through LocStr; the file is never opened in this
                // case.
                LastError = LocStr.GetLocStr(3450);
                return LECResponse.ERROR_FILE_OPEN;
            }

            FileStream stream = null;
            BinaryReader bReader = null;
	
            try
            {
                stream = new FileStream(fileName, FileMode.Open, FileAccess.Read);
                bReader = new BinaryReader(stream);

                bool firstPoint = true;
                bool isoFirst = true;
                MCLRecord rec = new MCLRecord();
                int rSize = MCLRecord.Size();
                // Starts at 1 before any point, is 2 after the first point, then 3 from the second
                // point on; it never goes past 3.
                int objectVertex = 1;
                int x, y;

                //Init Structures
                Int16 nX = 0;
                // Running absolute position; every movement record adds its delta here with 16-bit
                // wraparound.
                Int16 nY = 0;


                byte[] b = new byte[rSize];

                b = bReader.ReadBytes(rSize);
                // ReadBytes returns a shorter array at end of stream, so a trailing fragment under
                // 5 bytes ends the loop and is dropped.
                while (b != null && b.Length == rSize)
                {
                    rec.FromBytes(b);
                    // Records before the first MCL_VJUMP are skipped; isoFirst clears once that
                    // jump is stored as the first point.
                    if (isoFirst && rec.cmd != (byte)MCLCmdEnum.MCL_VJUMP)
                    {
                        b = bReader.ReadBytes(MCLRecord.Size());
                        continue;
                    }
                    // Only the four movement commands are decoded; any other command, such as
                    // MCL_ISO, is read and ignored.
                    if (rec.cmd == (byte)MCLCmdEnum.MCL_VJUMP ||
                        rec.cmd == (byte)MCLCmdEnum.MCL_MJUMP ||
                        rec.cmd == (byte)MCLCmdEnum.MCL_VECTOR ||
                        rec.cmd == (byte)MCLCmdEnum.MCL_NW_VECTOR)
                    {
                        // Rebuilds an unsigned 16-bit value from the little-endian byte pair,
                        // giving 0 to 65535.
                        x = rec.xlo + (rec.xhi * 256);
                        y = rec.ylo + (rec.yhi * 256);

                        // Adding, then truncating to Int16, turns large unsigned values into
                        // negative steps. With nX = 10 and x = 65535 (0xFFFF), 65545 truncates to
                        // 9, a step of -1. The first MCL_VJUMP adds to 0, so its value is
                        // absolute.
                        nX = (Int16)(x + nX);
                        nY = (Int16)(y + nY); 
                       
                        if (rec.cmd == (byte)MCLCmdEnum.MCL_VJUMP ||
                            rec.cmd == (byte)MCLCmdEnum.MCL_MJUMP ||
                            rec.cmd == (byte)MCLCmdEnum.MCL_VECTOR ||
                            rec.cmd == (byte)MCLCmdEnum.MCL_NW_VECTOR)
                        {
                            if (objectVertex == 1)
                            {
                                lastpoint.command = rec.cmd;
                                lastpoint.x = nX;
                                lastpoint.y = nY;
                                isoFirst = false;
                                objectVertex++;
                            }
                            else if (objectVertex == 2)
                            {
                                currentpoint.command = rec.cmd;
                                currentpoint.x = nX;
                                currentpoint.y = nY;
                                objectVertex++;
                            }
                            else
                            {
                                nextpoint.command = rec.cmd;
                                nextpoint.x = nX;
                                nextpoint.y = nY;

                                // The first point gets its JUMP only once the window is full, just
                                // before the second point is processed.
                                if (firstPoint)
                                {
                                    AddToVectorList(WinLaseOpcodes.JUMP, lastpoint.x, lastpoint.y);
                                    firstPoint = false;
                                }

                                // currentpoint is classified now that nextpoint is known, then the
                                // window shifts by one.
                                ProcessCurrentPoint(LineType.cListMiddle);
                                lastpoint = currentpoint;
                                currentpoint = nextpoint;
                                // Clearing the command lets a later cLastCommand call read 0 as
                                // having no next point, which the LEFT_MARK_MID case tests for.
                                nextpoint.command = 0;
                            }
                        }
                    }

                    b = bReader.ReadBytes(MCLRecord.Size());
                }

                // Flushes what the loop left unprocessed. With objectVertex 2 it adds a JUMP to
                // lastpoint plus the single-line MARK to currentpoint. Above 2 it processes the
                // final currentpoint. With objectVertex still 1 nothing is added and vectors
                // becomes an empty array.
                if (objectVertex == 2)
                {
                    AddToVectorList(WinLaseOpcodes.JUMP, lastpoint.x, lastpoint.y);
                    ProcessCurrentPoint(LineType.cSingleLine);
                }
                else if (objectVertex > 2)
                {
                    ProcessCurrentPoint(LineType.cLastCommand);
                }

                // Reader and stream are closed before the result is copied out; the catch block
                // closes whichever of them was opened.
                bReader.Close();
                stream.Close();
                vectors = pBuffList.ToArray();
                return LECResponse.SUCCESS;
            }
            catch (Exception exc)
            {
                if (bReader != null)
                    bReader.Close();
                if (stream != null)
                    stream.Close();

                LastError = exc.Message;
                return LECResponse.ERROR_INVALID_FILE;
            }
        }

        /// <summary>
        /// Writes each (opcode, x, y) triple as one 5-byte record; opcodes other than JUMP, the
        /// four mark kinds and ISOLATE produce nothing. FileMode.Create truncates an existing file
        /// first, so a failure part-way leaves a partial file and returns ERROR_INVALID_FILE. A
        /// null array fails the same way, as does a length that is not a multiple of 3 once i + 2
        /// runs past the end.
        /// </summary>
        public LECResponse WriteFile(string fileName, ref float[] vectors)
        {
            LastError = string.Empty;
            FileStream stream = null;
            BinaryWriter bWriter = null;

            try
            {
                stream = new FileStream(fileName, FileMode.Create);
                bWriter = new BinaryWriter(stream);

                MCLRecord rec;
                ushort nX = 0;
                ushort nY = 0;
                // Last absolute position written, which is the base of the next delta; ISOLATE
                // records leave it unchanged.
                Int16 nLastX = 0;
                Int16 nLastY = 0;

                bool firstRecord = true;

                for (int i = 0; i < vectors.Length; i=i+3)
                {
                    switch ((WinLaseOpcodes)vectors[i])
                    {
                        case WinLaseOpcodes.JUMP:
                            // Only the first JUMP is written as an absolute MCL_VJUMP; later ones
                            // become relative MCL_MJUMP records.
                            if (firstRecord)
                            {
                                nX = (ushort)(Int16)vectors[i + 1];
                                nY = (ushort)(Int16)vectors[i + 2];
                                rec.cmd = (byte)MCLCmdEnum.MCL_VJUMP;
                                firstRecord = false;
                            }
                            else
                            {
                                // The delta is cast through Int16 to ushort, so negatives become
                                // two's complement. Going from x 10 to x 9 gives -1, stored as
                                // 0xFFFF with xhi 0xFF and xlo 0xFF. ReadFile's Int16 accumulation
                                // turns that back into -1. Float casts truncate toward zero.
                                nX = (ushort)(Int16)(vectors[i + 1] - nLastX);
                                nY = (ushort)(Int16)(vectors[i + 2] - nLastY);
                                rec.cmd = (byte)MCLCmdEnum.MCL_MJUMP;
                            }
                                rec.xhi = (byte)(nX >> 8);
                                rec.xlo = (byte)(nX & 0x00FF);
                                rec.yhi = (byte)(nY >> 8);
                                rec.ylo = (byte)(nY & 0x00FF);
                                bWriter.Write(rec.ToBytes());

                            nLastX = (Int16)vectors[i + 1];
                            nLastY = (Int16)vectors[i + 2];
                            break;

                        // All mark kinds collapse into MCL_VECTOR, relative to the last written
                        // position; before any JUMP that position is 0, 0.
                        case WinLaseOpcodes.MARK:
                        case WinLaseOpcodes.LEFT_MARK_START:
                        case WinLaseOpcodes.LEFT_MARK_MID:
                        case WinLaseOpcodes.LEFT_MARK_END:
 
                           nX = (ushort)(Int16)(vectors[i + 1] - nLastX);
                           nY = (ushort)(Int16)(vectors[i + 2] - nLastY);
                                rec.cmd = (byte)MCLCmdEnum.MCL_VECTOR;
                                rec.xhi = (byte)(nX >> 8);
                                rec.xlo = (byte)(nX & 0x00FF);
                                rec.yhi = (byte)(nY >> 8);
                                rec.ylo = (byte)(nY & 0x00FF);
                                bWriter.Write(rec.ToBytes());

                                nLastX = (Int16)vectors[i + 1];
                                nLastY = (Int16)vectors[i + 2];
                                break;
                        // Stores only the low byte of x in xlo; y and both high bytes are written
                        // as 0.
                        case WinLaseOpcodes.ISOLATE:
                            rec.cmd = (byte)MCLCmdEnum.MCL_ISO;
                            rec.xhi = 0;
                            rec.xlo = (byte)vectors[i + 1];
                            rec.yhi = 0;
                            rec.ylo = 0;
                            bWriter.Write(rec.ToBytes());
                            break;

                    }
                }
                bWriter.Close();
                stream.Close();
            }
            catch (Exception exc)
            {
                if (bWriter != null)
                    bWriter.Close();
                if (stream != null)
                    stream.Close();

                LastError = exc.Message;
                return LECResponse.ERROR_INVALID_FILE;
            }

            return LECResponse.SUCCESS;
        }

        /// <summary>
        /// Appends the opcode for currentpoint, or nothing. cSingleLine always marks. An MCL_MJUMP
        /// point is dropped when it is last or followed by MCL_NW_VECTOR, and otherwise becomes a
        /// JUMP. An MCL_NW_VECTOR point is dropped when it is last. Otherwise the previous opcode
        /// decides. For example, VJUMP A then VECTOR B, C, D yields JUMP A, LEFT_MARK_START B,
        /// LEFT_MARK_MID C and, at cLastCommand with next command 0, LEFT_MARK_END D.
        /// </summary>
        void ProcessCurrentPoint(LineType type)
        {
            if (type == LineType.cSingleLine)
            {
                AddToVectorList(WinLaseOpcodes.MARK, currentpoint.x, currentpoint.y);
                return;
            }

            if (currentpoint.command == (byte)MCLCmdEnum.MCL_MJUMP)
            {
                if (type == LineType.cLastCommand)
                {
                    return;
                }

                if (nextpoint.command == (byte)MCLCmdEnum.MCL_NW_VECTOR)
                {
                    return;
                }
                
                AddToVectorList(WinLaseOpcodes.JUMP, currentpoint.x, currentpoint.y);
                return;
            }

            if (currentpoint.command == (byte)MCLCmdEnum.MCL_NW_VECTOR)
            {
                if (type == LineType.cLastCommand)
                {
                    return;
                }
            }

            switch (lastopcode)
            {
                case WinLaseOpcodes.JUMP:
                case WinLaseOpcodes.ISOLATE:
                    // After a JUMP or ISOLATE, a point followed by MCL_MJUMP or MCL_NW_VECTOR is a
                    // lone MARK; any other next command opens a chain.
                    if (nextpoint.command == (byte)MCLCmdEnum.MCL_MJUMP || nextpoint.command == (byte)MCLCmdEnum.MCL_NW_VECTOR)
                    {
                        AddToVectorList(WinLaseOpcodes.MARK, currentpoint.x, currentpoint.y);
                    }
                    else
                    {
                        AddToVectorList(WinLaseOpcodes.LEFT_MARK_START, currentpoint.x, currentpoint.y);
                    }
                    break;
                case WinLaseOpcodes.LEFT_MARK_START:
                    // A start continues as LEFT_MARK_MID only when another MCL_VECTOR follows; any
                    // other next command, including 0, closes it at once.
                    if (nextpoint.command == (byte)MCLCmdEnum.MCL_VECTOR)
                    {
                        AddToVectorList(WinLaseOpcodes.LEFT_MARK_MID, currentpoint.x, currentpoint.y);
                    }
                    else
                    {
                        AddToVectorList(WinLaseOpcodes.LEFT_MARK_END, currentpoint.x, currentpoint.y);
                    }
                    break;
                case WinLaseOpcodes.LEFT_MARK_MID:
                    // Command 0 means there is no next point, so the final point of a chain is
                    // closed with LEFT_MARK_END.
                    if (nextpoint.command == (byte)MCLCmdEnum.MCL_MJUMP || nextpoint.command == 0 || nextpoint.command == (byte)MCLCmdEnum.MCL_NW_VECTOR)
                    {
                        AddToVectorList(WinLaseOpcodes.LEFT_MARK_END, currentpoint.x, currentpoint.y);
                    }
                    else
                    {
                        AddToVectorList(WinLaseOpcodes.LEFT_MARK_MID, currentpoint.x, currentpoint.y);
                    }
                    break;
                case WinLaseOpcodes.MARK:
                case WinLaseOpcodes.LEFT_MARK_END:
                    // After a closed segment the point is emitted as ISOLATE carrying only x, with
                    // y 0, instead of a mark; the next call then sees ISOLATE as the previous
                    // opcode.
                    AddToVectorList(WinLaseOpcodes.ISOLATE, currentpoint.x, 0);
                    break;
            }
        }

        void ProcessLastPoint()
        {
            AddToVectorList(WinLaseOpcodes.JUMP, lastpoint.x, lastpoint.y);
        }

        /// <summary>
        /// Widens the Int32 values to float, and 16-bit coordinates fit exactly. The lastopcode set
        /// here drives the switch in ProcessCurrentPoint.
        /// </summary>
        void AddToVectorList(WinLaseOpcodes opcode, Int32 x, Int32 y)
        {
            pBuffList.Add((Int32)opcode);
            pBuffList.Add(x);
            pBuffList.Add(y);
            lastopcode = opcode;
        }
    }
    #endregion MCLFilter class

    /// <summary>
    /// One 5-byte MCL record in file order: command, then x and y, each as low byte followed by
    /// high byte.
    /// </summary>
    internal struct MCLRecord
    {
        internal Byte cmd;
        internal Byte xlo;
        internal Byte xhi;
        internal Byte ylo;
        internal Byte yhi;

        internal Byte[] ToBytes()
        {
            byte[] bytes = new Byte[5];
            Buffer.SetByte(bytes, 0, cmd);
            Buffer.SetByte(bytes, 1, xlo);
            Buffer.SetByte(bytes, 2, xhi);
            Buffer.SetByte(bytes, 3, ylo);
            Buffer.SetByte(bytes, 4, yhi);
            return bytes;
        }

        /// <summary>
        /// Reads the first 5 bytes of the array; ReadFile only passes arrays of exactly Size()
        /// bytes.
        /// </summary>
        internal void FromBytes(Byte[] bytes)
        {
            cmd = Buffer.GetByte(bytes, 0);
            xlo = Buffer.GetByte(bytes, 1);
            xhi = Buffer.GetByte(bytes, 2);
            ylo = Buffer.GetByte(bytes, 3);
            yhi = Buffer.GetByte(bytes, 4);
        }

        internal static int Size()
        {
            return 5;
        }
    }
}
