/*
 * Converts a plotter file of HP-GL style two-letter commands into a flat float array of (opcode,
 * x, y) triples. ReadFile scans the file one character at a time, collecting signed integer
 * parameters into Fptr and command letters into cmd1 and cmd2, and calls Parse whenever a
 * following letter or ';' closes a two-letter command. Parse turns pen commands into moveto,
 * polya, moveply and sppen triples, tracking pen position and pen state in fields, and marks the
 * last point of each drawn figure as rpolya or rmoveply. ReadFile then adjusts the tail of the
 * buffer and returns it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;
namespace CalriNo.MarkerLib.NET
{
    public sealed class PLTFilter
    {
        /// <summary>
        /// Shared instance built by the static constructor; all parse state lives in instance
        /// fields, so every call on one instance works on the same state.
        /// </summary>
        static readonly PLTFilter instance;

        /// <summary>
        /// Count of floats written to pBuffList, kept equal to pBuffList.Count by AddToVectorList
        /// and by the tail trim in ReadFile.
        /// </summary>
        int buffindex;
        int FIcx;
        /// <summary>
        /// Index of the Fptr slot now being filled; once a number is closed it equals the count of
        /// parameters.
        /// </summary>
        int FInx;
        int FXcur;
        int FYcur;
        WinLaseOpcodes FNPreviousOp;
        /// <summary>
        /// Position in pBuffList of the opcode slot of the last emitted triple, so PU can rewrite
        /// that opcode in place.
        /// </summary>
        int FNPreviousIndex;
        bool FRelflag;
        /// <summary>
        /// True when the next drawn point must open a new figure with polya rather than continue
        /// one with moveply.
        /// </summary>
        bool FPolyaflag;
        bool FPendownflag;
        List<float> pBuffList = new List<float>();
        int[] Fptr = new int[4096];
        string lastError = "";

        static PLTFilter()
        {
            instance = new PLTFilter();
        }

        public PLTFilter()
        {

        }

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
        /// Reports an unknown format and English units for any file name, without opening the file.
        /// </summary>
        public LECResponse GetVersion(string fileName, out GraphicFileFormat fileVersion, out FileMeasurementUnits measurementUnits)
        {
            fileVersion = GraphicFileFormat.fvUnknownFormat;
            measurementUnits = FileMeasurementUnits.fmuMeasurementUnitsEng;
            return LECResponse.lecrOK;
        }
        public LECResponse ReadFile(string fileName, ref float[] vectors)
        {
            LastError = string.Empty;
            vectors = null;
            pBuffList.Clear();

            if (!File.Exists(fileName))
            {
                LastError = LocStr.GetLocStr(3450);
                return LECResponse.DATA_FILE_NOT_FOUND;
            }

            // FXcur, FYcur and FPendownflag are not reset here, so a file starts with the position
            // and pen state left by the previous call until it issues IN, PU, PD or SP.
            buffindex = 0;
            FIcx = 0;
            FInx = 0;
            Fptr[FInx] = 0;
            bool dataflag = false;
            bool negflag = false;
            FNPreviousOp = WinLaseOpcodes.moveto;
            FNPreviousIndex = 0;
            FRelflag = false;
            FPolyaflag = true;
            char ch;
            char cmd1 = '\0';
            char cmd2 = '\0';
            int i;
            int j;
            int ch_val;

            // The reader is opened outside the try block, so a failure to open reaches the caller
            // as an exception instead of DATA_FILE_READ_ERROR.
            StreamReader stream = new StreamReader(fileName);
            char[] cbuf = new char[1];
            try
            {
                // Characters other than digits, '-', letters, ';', ',' and space are skipped, so
                // line breaks between commands have no effect.
                while ((stream.Read(cbuf, 0, 1)) > 0)
                {
                    ch = cbuf[0];
                    ch_val = (int)ch;
                    // A minus sign only flags the number; the sign is applied when a letter, ';',
                    // ',' or space closes the number.
                    if (ch_val == 45) //'-')
                    {
                        dataflag = true;
                        negflag = true;
                    }
                    if (ch_val >= 48 && ch_val <= 57)
                    {
                        dataflag = true;
                        i = ch_val - 48;
                        // Digits accumulate into the current slot, e.g. "120" gives 1, then 12,
                        // then 120.
                        Fptr[FInx] = Fptr[FInx] * 10 + i;
                    }
                    if ((ch_val >= 97 && ch_val <= 122) || (ch_val >= 65 && ch_val <= 90))
                    {
                        // A letter after digits closes that number. Example: in "PD100,200PU" the
                        // 'P' of PU closes 200 so FInx becomes 2, and since two letters are
                        // pending, Parse('P','D') runs with 100 and 200 before 'P' becomes the new
                        // cmd1.
                        if (dataflag)
                        {
                            if (negflag)
                            {
                                Fptr[FInx] = -Fptr[FInx];
                                negflag = false;
                            }
                            FInx++;
                        }
                        if (FIcx >= 2)
                        {
                            Parse(cmd1, cmd2);
                            FIcx = 0;
                        }
                        if (FIcx == 0)
                        { 
                            cmd1 = ch;
                            FIcx = 1;
                        }
                        else
                        {
                            cmd2 = ch;
                            FIcx = 2;
                        }
                        // Parameters are cleared whenever a letter arrives after data, so only
                        // numbers that follow a command's second letter reach Parse.
                        if (dataflag || FInx != 0)
                        {
                            FInx = 0;
                            Fptr[FInx] = 0;
                            dataflag = false;
                        }
                    }

                    // ';' closes any pending number, parses a complete two-letter command and
                    // resets letters and parameters, so a one-letter fragment before it is
                    // dropped.
                    if (ch_val == 59) //';')
                    {
                        if (dataflag)
                        {
                            if (negflag)
                            {
                                Fptr[FInx] = -Fptr[FInx];
                            }
                            FInx++;
                        }
                        if (FIcx >= 2)
                        {
                            Parse(cmd1, cmd2);
                            FIcx = 0;
                        }
                        FIcx = 0;
                        FInx = 0;
                        Fptr[FInx] = 0;
                        dataflag = false;
                        negflag = false;
                    }

                    // Comma and space separate parameters; the next slot is zeroed so its digits
                    // accumulate from 0.
                    if (ch_val == 44 || ch_val == 32) //(',') || (' '))
                    {
                        if (dataflag)
                        {
                            if (negflag)
                            {
                                Fptr[FInx] = -Fptr[FInx];
                                negflag = false;
                            }
                            FInx++;
                            Fptr[FInx] = 0;
                            dataflag = false;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception thrown while reading or inside Parse ends the read with its message
                // in LastError, and vectors stays null.
                stream.Close();
                LastError = e.Message;
                return LECResponse.DATA_FILE_READ_ERROR;
            }
            stream.Close();

            int opcode = 0;
            int sx = 0;
            int sy = 0;
            // Walks the triples backward from the last one to find the last position opcode
            // (moveto, polya, moveply, rpolya or rmoveply), skipping trailing triples such as
            // sppen; i is the offset back from the end, so that opcode sits at buffindex - i - 3.
            // The first triple in the buffer is never examined.
            for (i = 0; i < (buffindex - 3); i = i + 3)
            {
                opcode = (int)pBuffList[(buffindex - i) - 3];
                if (opcode == (int)WinLaseOpcodes.moveto || opcode == (int)WinLaseOpcodes.rpolya)
                    break;
                if (opcode == (int)WinLaseOpcodes.polya || opcode == (int)WinLaseOpcodes.moveply || opcode == (int)WinLaseOpcodes.rmoveply)
                    break;
            }
            if (i != buffindex)
            {
                // A final move to (0,0) is removed and the triples after it shift down. Example:
                // with the buffer ending in moveto,0,0, sppen,2,0, the search stops at i = 3, the
                // sppen triple is copied over the moveto, and the last three floats are removed.
                if (opcode == (int)WinLaseOpcodes.moveto)
                { 
                    sx = (int)pBuffList[(buffindex - i) - 2];
                    sy = (int)pBuffList[(buffindex - i) - 1];
                    if (sx == 0 && sy == 0)
                    {
                        for (j = 0; j < i; j++)
                        {
                            pBuffList[(buffindex - i) + j - 3] = pBuffList[(buffindex - i) + j];
                        }
                        buffindex = buffindex - 3;
                        pBuffList.RemoveRange(buffindex, 3);
                    }
                } 
                // A figure still open at the end of the file is closed the same way PU closes one,
                // by turning its last moveply or polya into rmoveply or rpolya.
                if (opcode == (int)WinLaseOpcodes.moveply)
                {
                    pBuffList[(buffindex - i) - 3] = (int)WinLaseOpcodes.rmoveply;
                }
                if (opcode == (int)WinLaseOpcodes.polya)
                {
                    pBuffList[(buffindex - i) - 3] = (int)WinLaseOpcodes.rpolya;
                }
            }
            vectors = pBuffList.ToArray();
            return LECResponse.lecrOK;
        }

        /// <summary>
        /// Applies one two-letter command using the values in Fptr[0..FInx-1] and the position, pen
        /// state and figure state kept in fields. Coordinates are taken as x, y pairs, and
        /// unrecognised commands emit nothing.
        /// </summary>
        void Parse(char cmd1, char cmd2)
        {
            if (cmd1 == 'I' && cmd2 == 'N')
            {
                // IN moves the current position back to the origin but leaves pen state and figure
                // state as they were.
                FXcur = 0;
                FYcur = 0;
            }
            if (cmd1 == 'I')
            {
                //IN initialize
            }
            int i;

            // Pen Absolute
            if (cmd1 == 'P' && cmd2 == 'A')
            {
                FRelflag = false;
                // With the pen down each pair is a drawn point, emitted as polya for the first
                // point of a figure and as moveply after that; with the pen up each pair becomes a
                // moveto.
                if (FPendownflag)
                {
                    if (FInx != 0)
                    {
                        for (i = 0; i < FInx; i = i + 2)
                        {
                            FXcur = Fptr[i];
                            FYcur = Fptr[i + 1];
                            if (FPolyaflag)
                            {
                                AddToVectorList(WinLaseOpcodes.polya, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.polya;
                                FNPreviousIndex = (buffindex - 3);
                                FPolyaflag = false;
                            }
                            else
                            {
                                AddToVectorList(WinLaseOpcodes.moveply, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.moveply;
                                FNPreviousIndex = (buffindex - 3);
                            }
                        }
                    }
                }
                else
                {
                    for (i = 0; i < FInx; i = i + 2)
                    {
                        FXcur = Fptr[i];
                        FYcur = Fptr[i + 1];
                        AddToVectorList(WinLaseOpcodes.moveto, FXcur, FYcur);
                        FNPreviousOp = WinLaseOpcodes.moveto;
                        FNPreviousIndex = (buffindex - 3);
                    }
                }
            }
            // Pen Relative
            if (cmd1 == 'P' && cmd2 == 'R')
            {
                // PR switches to relative mode, which PU and PD also follow until the next PA, and
                // adds each pair to the current position. Example: from (100, 50), "PR10,-5,10,0"
                // with the pen down yields points (110, 45) and (120, 45).
                FRelflag = true;
                if (FPendownflag)
                {
                    switch (FInx)
                    {
                        case 0:
                        case 1:
                            break;
                        default:
                            for (i = 0; i < FInx; i = i + 2)
                            {
                                FXcur = FXcur + Fptr[i];
                                FYcur = FYcur + Fptr[i + 1];
                                if (FPolyaflag)
                                {
                                    AddToVectorList(WinLaseOpcodes.polya, FXcur, FYcur);
                                    FNPreviousOp = WinLaseOpcodes.polya;
                                    FNPreviousIndex = (buffindex - 3);
                                    FPolyaflag = false;
                                }
                                else
                                {
                                    AddToVectorList(WinLaseOpcodes.moveply, FXcur, FYcur);
                                    FNPreviousOp = WinLaseOpcodes.moveply;
                                    FNPreviousIndex = (buffindex - 3);
                                }
                            }
                            break;
                    }
                }
                else
                {
                    if (FInx != 0)
                    {
                        for (i = 0; i < FInx; i = i + 2)
                        {
                            FXcur = FXcur + Fptr[i];
                            FYcur = FYcur + Fptr[i + 1];
                            AddToVectorList(WinLaseOpcodes.moveto, FXcur, FYcur);
                            FNPreviousOp = WinLaseOpcodes.moveto;
                            FNPreviousIndex = (buffindex - 3);
                        }
                    }
                }
            }
            // Pen Up
            if (cmd1 == 'P' && cmd2 == 'U')
            {
                // PU closes an open figure by rewriting the opcode of its last point in place,
                // polya to rpolya or moveply to rmoveply, and sets FPolyaflag so the next drawn
                // point opens a new figure; a one-point figure thus becomes a single rpolya
                // triple.
                FPendownflag = false;
                if (FNPreviousOp == WinLaseOpcodes.moveply)
                {
                    pBuffList[FNPreviousIndex] = (int)WinLaseOpcodes.rmoveply;
                    FNPreviousOp = WinLaseOpcodes.rmoveply;
                    FPolyaflag = true;
                }
                else if (FNPreviousOp == WinLaseOpcodes.polya)
                {
                    pBuffList[FNPreviousIndex] = (int)WinLaseOpcodes.rpolya;
                    FNPreviousOp = WinLaseOpcodes.rpolya;
                    FPolyaflag = true;
                }
                // Coordinates given with PU are plain moves, absolute or relative according to the
                // last PA or PR.
                if (FInx != 0)
                {
                    for (i = 0; i < FInx; i = i + 2)
                    {
                        if (FRelflag)
                        {
                            FXcur = FXcur + Fptr[i];
                            FYcur = FYcur + Fptr[i + 1];
                        }
                        else
                        {
                            FXcur = Fptr[i];
                            FYcur = Fptr[i + 1];
                        }
                        AddToVectorList(WinLaseOpcodes.moveto, FXcur, FYcur);
                        FNPreviousOp = WinLaseOpcodes.moveto;
                        FNPreviousIndex = (buffindex - 3);
                    }
                }
            }
            // Pen Down
            if (cmd1 == 'P' && cmd2 == 'D')
            {
                // PD draws to each pair just as a pen-down PA or PR would, choosing absolute or
                // relative from FRelflag; with fewer than two values it only sets the pen state.
                FPendownflag = true;
                switch (FInx)
                {
                    case 0:
                    case 1:
                        break;
                    default:
                        for (i = 0; i < FInx; i = i + 2)
                        {
                            if (FRelflag)
                            {
                                FXcur = FXcur + Fptr[i];
                                FYcur = FYcur + Fptr[i + 1];
                            }
                            else
                            {
                                FXcur = Fptr[i];
                                FYcur = Fptr[i + 1];
                            }
                            if (FPolyaflag)
                            {
                                AddToVectorList(WinLaseOpcodes.polya, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.polya;
                                FNPreviousIndex = (buffindex - 3);
                                FPolyaflag = false;
                            }
                            else
                            {
                                AddToVectorList(WinLaseOpcodes.moveply, FXcur, FYcur);
                                FNPreviousOp = WinLaseOpcodes.moveply;
                                FNPreviousIndex = (buffindex - 3);
                            }
                        }
                        break;
                }
            }

            if (cmd1 == 'P')
            {
                //PA absolute pen position 
                //PD pen down
                //PR pen relative
                //PU pen up
            }
            if (cmd1 == 'R')
            {
                //RO rotate coordinates
            }
            // SP with a pen number from 1 to 8 lifts the pen and emits an sppen triple carrying
            // the pen number as x and 0 as y; any other value emits nothing.
            if (cmd1 == 'S' && cmd2 == 'P' && (Fptr[0] > 0 && Fptr[0] < 9))
            {
                FPendownflag = false;
                AddToVectorList(WinLaseOpcodes.sppen, Fptr[0],  0);
            }
        }

        /// <summary>
        /// Appends one (opcode, x, y) triple as floats and advances buffindex so it keeps matching
        /// the list length.
        /// </summary>
        private void AddToVectorList(WinLaseOpcodes opcode, int x, int y)
        {
            pBuffList.Add((int)opcode);
            pBuffList.Add(x);
            pBuffList.Add(y);
            buffindex += 3;
        }



    }
}
