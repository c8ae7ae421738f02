/*
 * Converts a text plot file of two-letter plotter commands (IN, PA, PR, PU, PD, SP) into a flat
 * float array of (opcode, x, y) triples. ReadFile scans the file one character at a time and
 * builds integer arguments in Fptr. It hands each finished letter pair to Parse, which turns
 * coordinates into JUMP, BEGPOLY, DRAW and SETLAYER records through AddToVectorList. Pen state,
 * current position and the last emitted record are kept in fields shared by these methods, so
 * Parse can later rewrite that record to ENDPOLY or LASE when the pen lifts. After the scan,
 * ReadFile adjusts the final records before copying the buffer out.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public sealed class PLTFilter
    {
        /// <summary>
        /// Shared instance returned by Instance; the public constructor still allows separate
        /// instances, each with its own parse state.
        /// </summary>
        static readonly PLTFilter instance = new PLTFilter();
        /// <summary>
        /// Number of floats written to pBuffList. AddToVectorList and the tail adjustment keep it
        /// equal to pBuffList.Count, so buffindex - 3 is the start of the newest record.
        /// </summary>
        int buffindex;
        /// <summary>
        /// Command letters collected so far for the current command: 0, 1 (C1 held) or 2 (C1 and C2
        /// held, ready for Parse).
        /// </summary>
        int FIcx;
        /// <summary>
        /// Count of finished numeric arguments in Fptr, and also the slot of the number being
        /// built. Parse reads the pairs Fptr[i], Fptr[i + 1] for i below it.
        /// </summary>
        int FInx;
        /// <summary>
        /// Current pen position in file units. Absolute commands overwrite it, relative ones add to
        /// it, and IN sets it to (0,0).
        /// </summary>
        int FXcur;
        int FYcur;
        /// <summary>
        /// Opcode and buffer index of the record most recently emitted by a coordinate command, so
        /// PU can rewrite that record's opcode in place.
        /// </summary>
        WinLaseOpcodes FNPreviousOp;
        int FNPreviousIndex;
        /// <summary>
        /// Set to false by PA and to true by PR; PU and PD use it to decide whether their own
        /// coordinates are absolute or relative.
        /// </summary>
        bool FRelflag;
        /// <summary>
        /// True when the next pen-down point must open a new polygon with BEGPOLY; PU sets it back
        /// to true after closing one.
        /// </summary>
        bool FPolyaflag;
        /// <summary>
        /// Set by PD and cleared by PU and SP. ReadFile does not reset it or the current position.
        /// </summary>
        bool FPendownflag;

        List<float> pBuffList = new List<float>();
        int[] Fptr = new int[4096];
        string lastError = "";

        /// <summary>
        /// The explicit static constructor stops the type from being marked beforefieldinit, so
        /// instance is created when the type is first used.
        /// </summary>
        static PLTFilter() { }
        public PLTFilter() { }

        public static PLTFilter Instance
        {
            get
            {
                return instance;
            }
        }

        public string LastError
        {
            get { return lastError; }
            set { lastError = value; }
        }

        /// <summary>
        /// Does not open fileName: it always reports invalidVersion and inches and returns success.
        /// </summary>
        public LECResponse GetVersion(string fileName, 
            out GraphicFileFormat fileVersion, 
            out FileMeasurementUnits measurementUnits)
        {
            fileVersion = GraphicFileFormat.invalidVersion;
            measurementUnits = FileMeasurementUnits.fileMeasurementUnits_Inches;
            return LECResponse.LEC_SUCCESS;
        }

        /// <summary>
        /// Returns LEC_FILE_INVALID if the file does not exist, and LEC_CORRUPT_FILE if reading or
        /// parsing throws; in both cases LastError holds the message. vectors stays null on failure
        /// and receives the triples only on success.
        /// </summary>
        public LECResponse ReadFile(string fileName, ref float[] vectors)
        {
            LastError = string.Empty;
            vectors = null;

            pBuffList.Clear();

            if (!File.Exists(fileName))
            {
                LastError = LocalizedStrings.LocStr.GetLocStr((int)LocalizedStrings.LocalizedString.STR_INVALID_FILE_NAME);
                return LECResponse.LEC_FILE_INVALID;
            }

            int I, j;
            char C;
            // C1 and C2 hold the two letters of the pending command until its arguments are
            // complete.
            char C1 = (char)0;
            char C2 = (char)0;
            int V;
            int AV;
            // ValReady marks that a number has started in Fptr[FInx], and Addspace marks that the
            // number must be negated when it ends.
            bool ValReady, Addspace;

            StreamReader InStream = new StreamReader(fileName);
            //Initialize variables
            buffindex = 0;
            FIcx = 0;
            FInx = 0;
            Fptr[FInx] = 0;
            ValReady = false;
            Addspace = false;

            // Starting as JUMP means a PU before any drawing rewrites nothing.
            FNPreviousOp = WinLaseOpcodes.JUMP;
            FNPreviousIndex = 0;
            FRelflag = false;
            FPolyaflag = true;
            char[] chr = new char[1];
            try
            {
                // Characters other than the minus sign, digits, letters, semicolon, comma and
                // space, such as line breaks, are skipped.
                while (InStream.Read(chr, 0, 1) > 0)
                {
                    C = chr[0];
                    V = (int)C;
                    //Checking for present value of number is negative --Y Axis
                    if (V == 45)
                    {
                        // The minus only flags negation. The following digits are accumulated as a
                        // positive value, and the sign is applied when a separator, letter or
                        // semicolon ends the number.
                        ValReady = true;
                        Addspace = true;
                    }
                    //Checking for present value of number is non negative
                    if (V >= 48 && V <= 57)
                    {
                        ValReady = true;
                        AV = V - 48;
                        // Decimal accumulation: the digits 1, 2 and 5 give 1, then 12, then 125.
                        Fptr[FInx] = Fptr[FInx] * 10 + AV;
                    }
                    //Checking for present character is a command letter
                    if (V >= 97 && V <= 122 || V >= 65 && V <= 90)
                    {
                        // A letter also ends any number in progress, so a command needs no
                        // semicolon before the next one.
                        if (ValReady)
                        {
                            if (Addspace)
                            {
                                Fptr[FInx] = -Fptr[FInx];
                                Addspace = false;
                            }
                            FInx++;
                        }
                        // A letter arriving after two have been collected means the previous
                        // command is complete. For "PD10,20PU", the P of PU arrives with FInx 2,
                        // so Parse('P','D') runs before P becomes the new C1.
                        if (FIcx >= 2)
                        {
                            Parse(C1, C2);
                            FIcx = 0;
                        }
                        if (FIcx == 0)
                        {
                            C1 = C;
                            FIcx = 1;
                        }
                        else
                        {
                            C2 = C;
                            FIcx = 2;
                        }
                        // Arguments are cleared only after Parse has used them, so numbers read
                        // after the second letter belong to the new command.
                        if (ValReady || FInx != 0)
                        {
                            FInx = 0;
                            Fptr[FInx] = 0;
                            ValReady = false;
                        }
                    }
                    //Checking for present value of number is Semicolon -- Command End
                    if (V == 59)
                    {
                        // The semicolon finalizes the last number, parses the command if both
                        // letters are present and resets all per-command state. A command with
                        // fewer than two letters is dropped here.
                        if (ValReady)
                        {
                            if (Addspace)
                            {
                                Fptr[FInx] = -Fptr[FInx];
                            }
                            FInx++;
                        }
                        if (FIcx >= 2)
                        {
                            Parse(C1, C2);
                            FIcx = 0;
                        }
                        FIcx = 0;
                        FInx = 0;
                        Fptr[FInx] = 0;
                        ValReady = false;
                        Addspace = false;
                    }
                    //Checking for present value of number is comma or space
                    if (V == 44 || V == 32)
                    {
                        // Repeated separators add nothing, because ValReady is false after the
                        // first one.
                        if (ValReady)
                        {
                            if (Addspace)
                            {
                                Fptr[FInx] = -Fptr[FInx];
                                Addspace = false;
                            }
                            FInx++;
                            // The next slot is zeroed before digits accumulate into it.
                            Fptr[FInx] = 0;
                            ValReady = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The stream is closed here because the Close after the loop is skipped when Parse
                // or the read throws.
                InStream.Close();
                LastError = e.Message;
                return LECResponse.LEC_CORRUPT_FILE;
            }
            InStream.Close();

            #region Remove Last ..
            //Removing the last jump record if it goes to (0,0), closing an open polygon at the end
            WinLaseOpcodes tmpOpCode = 0;
            // Number of floats that follow the last motion record: three for each trailing record
            // of another kind, such as SETLAYER.
            int LastRecordToProcess = 0;
            int tmpX = 0;
            int tmpY = 0;
            // Walks records backward from the last one, at offset buffindex - I - 3, until it
            // finds a JUMP, LASE, BEGPOLY, DRAW or ENDPOLY record.
            for (I = 0; I < (buffindex - 3); I = I + 3)
            {
                tmpOpCode = (WinLaseOpcodes)pBuffList[buffindex - I - 3];

                if (tmpOpCode == WinLaseOpcodes.JUMP || tmpOpCode == WinLaseOpcodes.LASE || tmpOpCode == WinLaseOpcodes.BEGPOLY || tmpOpCode == WinLaseOpcodes.DRAW || tmpOpCode == WinLaseOpcodes.ENDPOLY)
                    break;
            }
            if (I != buffindex)
            {
                LastRecordToProcess = I;

                if (tmpOpCode == WinLaseOpcodes.JUMP)
                {
                    tmpX = (int)pBuffList[buffindex - I - 2];
                    tmpY = (int)pBuffList[buffindex - I - 1];

                    if ((tmpX == 0) && (tmpY == 0))
                    {
                        for (j = 0; j < LastRecordToProcess; j++)
                        {
                            pBuffList[buffindex - LastRecordToProcess + j - 3] = pBuffList[buffindex - LastRecordToProcess + j];
                        }
                        buffindex -= 3;
                        pBuffList.RemoveRange(buffindex, 3);
                    }
                }

                // A file ending with the pen still down leaves an open polygon, so its last DRAW
                // becomes ENDPOLY.
                if (tmpOpCode == WinLaseOpcodes.DRAW)
                {
                    pBuffList[buffindex - I - 3] = (float)WinLaseOpcodes.ENDPOLY;
                }

                // A lone BEGPOLY at the end is a single pen-down point and becomes LASE, as PU
                // would have made it.
                if (tmpOpCode == WinLaseOpcodes.BEGPOLY)
                {
                    pBuffList[buffindex - I - 3] = (float)WinLaseOpcodes.LASE;
                }
            }
            #endregion

            vectors = pBuffList.ToArray();
            return LECResponse.LEC_SUCCESS;
        }

        /// <summary>
        /// Applies one complete command, using the arguments Fptr[0] to Fptr[FInx - 1] left by
        /// ReadFile. Letter pairs it does not match leave the buffer unchanged.
        /// </summary>
        void Parse(char cmd1, char cmd2)
        {
            //Initial Command to reset Origin of the VCT
            if (cmd1 == 'I' && cmd2 == 'N')
            {
                FXcur = 0;
                FYcur = 0;
            }
            if (cmd1 == 'I')
            {
            }
            //Parsing the coordinate from file is Plot Absolute 
            if (cmd1 == 'P' && cmd2 == 'A')
            {
                //Set the PltRelFlag = false
                FRelflag = false;
                // With the pen down, each (x, y) pair draws. The first point after a pen-up opens
                // a polygon with BEGPOLY, and the rest extend it with DRAW.
                if (FPendownflag)
                {
                    if (FInx != 0)
                    {
                        for (int i = 0; i < FInx; i += 2)
                        {
                            //Process the coordinate read from file
                            FXcur = Fptr[i];
                            FYcur = Fptr[i + 1];

                            if (FPolyaflag)
                            {
                                //Glue the polygon records
                                AddToVectorList(WinLaseOpcodes.BEGPOLY, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.BEGPOLY;
                                // Records where this record starts, so a later PU can change its
                                // opcode.
                                FNPreviousIndex = (this.buffindex - 3);
                                FPolyaflag = false;
                            }
                            else
                            {
                                AddToVectorList(WinLaseOpcodes.DRAW, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.DRAW;
                                FNPreviousIndex = (this.buffindex - 3);
                            }
                        }
                    }
                }
                else
                {
                    //Process the coordinate read from file
                    for (int i = 0; i < FInx; i += 2)
                    {
                        // With the pen up, each absolute pair becomes a JUMP.
                        FXcur = Fptr[i];
                        FYcur = Fptr[i + 1];
                        AddToVectorList(WinLaseOpcodes.JUMP, FXcur, FYcur);
                        FNPreviousOp = WinLaseOpcodes.JUMP;
                        FNPreviousIndex = (this.buffindex - 3);
                    }
                }
            }
            //Parsing the coordinate from file is Plot Relative 
            if (cmd1 == 'P' && cmd2 == 'R')
            {
                //Set the PltRelFlag = true
                FRelflag = true;
                if (FPendownflag)
                {
                    //Parse out X , Pen and Y Functionalities
                    //Process the coordinate read from file
                    if (FInx != 1 && FInx != 0)
                    {
                        for (int i = 0; i < FInx; i += 2)
                        {
                            FXcur += Fptr[i];
                            FYcur += Fptr[i + 1];
                            if (FPolyaflag)
                            {
                                AddToVectorList(WinLaseOpcodes.BEGPOLY, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.BEGPOLY;
                                FNPreviousIndex = (this.buffindex - 3);
                                FPolyaflag = false;
                            }
                            else
                            {
                                AddToVectorList(WinLaseOpcodes.DRAW, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.DRAW;
                                FNPreviousIndex = (this.buffindex - 3);
                            }
                        }
                    }
                }
                else if (FInx != 0)
                {
                    //Parse out X , Pen and Y Functionalities
                    //Process the coordinate read from file
                    for (int i = 0; i < FInx; i += 2)
                    {
                        FXcur += Fptr[i];
                        FYcur += Fptr[i + 1];
                        AddToVectorList(WinLaseOpcodes.JUMP, FXcur, FYcur);
                        FNPreviousOp = WinLaseOpcodes.JUMP;
                        FNPreviousIndex = (this.buffindex - 3);
                    }
                }
            }
            if (cmd1 == 'P' && cmd2 == 'U')
            {
                //Put the ScanHeadCtrlOnFlag = false
                FPendownflag = false;
                // Lifting the pen closes the open figure by rewriting the last emitted record: a
                // DRAW becomes ENDPOLY, and a BEGPOLY with no DRAW after it becomes a single LASE
                // point.
                if (FNPreviousOp == WinLaseOpcodes.DRAW)
                {
                    pBuffList[FNPreviousIndex] = (float)WinLaseOpcodes.ENDPOLY;
                    FNPreviousOp = WinLaseOpcodes.ENDPOLY;
                    FPolyaflag = true;
                }
                else if (FNPreviousOp == WinLaseOpcodes.BEGPOLY)
                {
                    pBuffList[FNPreviousIndex] = (float)WinLaseOpcodes.LASE;
                    FNPreviousOp = WinLaseOpcodes.LASE;
                    FPolyaflag = true;
                }
                //Process Y , X Functionalities
                //Process the coordinate read from file
                if (FInx != 0)
                {
                    // Coordinates given with PU become jumps, absolute or relative according to
                    // the last PA or PR.
                    for (int i = 0; i < FInx; i += 2)
                    {
                        if (FRelflag)
                        {
                            FXcur += Fptr[i];
                            FYcur += Fptr[i + 1];
                        }
                        else
                        {
                            FXcur = Fptr[i];
                            FYcur = Fptr[i + 1];
                        }
                        AddToVectorList(WinLaseOpcodes.JUMP, FXcur, FYcur);
                        FNPreviousOp = WinLaseOpcodes.JUMP;
                        FNPreviousIndex = (this.buffindex - 3);
                    }
                }
            }
            if (cmd1 == 'P' && cmd2 == 'D')
            {
                //Set the ScanHeadCtrlOnFlag = true
                FPendownflag = true;
                // PD coordinates follow the same polygon rules as pen-down PA and PR, absolute or
                // relative according to FRelflag.
                if (FInx != 1 && FInx != 0)
                {
                    for (int i = 0; i < FInx; i += 2)
                    {
                        if (FRelflag)
                        {
                            FXcur += Fptr[i];
                            FYcur += Fptr[i + 1];
                        }
                        else
                        {
                            FXcur = Fptr[i];
                            FYcur = Fptr[i + 1];
                        }
                        if (FPolyaflag)
                        {
                            AddToVectorList(WinLaseOpcodes.BEGPOLY, FXcur, FYcur);
                            FNPreviousOp = WinLaseOpcodes.BEGPOLY;
                            FNPreviousIndex = (this.buffindex - 3);
                            FPolyaflag = false;
                        }
                        else
                        {
                            AddToVectorList(WinLaseOpcodes.DRAW, FXcur, FYcur);
                            FNPreviousOp = WinLaseOpcodes.DRAW;
                            FNPreviousIndex = (this.buffindex - 3);
                        }
                    }
                }
            }
            if (cmd1 == 'P')
            {
            }
            if (cmd1 == 'R')
            {
            }
            //Parsing Color Settting command data
            if (cmd1 == 'S' && cmd2 == 'P')
            {
                //Reset the Scanhead Control On Flag 
                if ((Fptr[0] < 9) && (Fptr[0] > 0))
                {
                    // Selecting a pen lifts it, then emits a SETLAYER record with the pen number
                    // as x and 0 as y.
                    FPendownflag = false;
                    //Adding to Color to the Vector List
                    AddToVectorList(WinLaseOpcodes.SETLAYER, Fptr[0], 0);
                }
            }
        }

        /// <summary>
        /// Appends one record as three floats, opcode first, and advances buffindex by the same
        /// amount.
        /// </summary>
        private void AddToVectorList(WinLaseOpcodes opcode, int x, int y)
        {
            pBuffList.Add((float)opcode);
            pBuffList.Add((float)x);
            pBuffList.Add((float)y);
            buffindex += 3;
        }
    }
}
