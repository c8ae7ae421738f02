/*
 * Collects a job's commands in a list and rewrites that list once, in place, before it is measured
 * or exported. Delay-setting commands are taken out and their values kept in this object's fields.
 * Short commands are padded with blank words. Each absolute jump or mark gets its vector length
 * and a trailing delay. Size, ToCommands and ToBytes each start that pass if it has not run yet; a
 * flag then blocks it until Clear resets the flag. The delay fields start at zero or at what
 * SetGlobalMarkJumpDelays stored, and setter commands, read in list order, overwrite them for the
 * jumps and marks that follow.
 */
using System;
using System.Collections;
using System.Runtime.Serialization.Formatters;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Summary description for Object.
    /// </summary>
    /// 
    [System.Runtime.InteropServices.ComVisible(false)]
    public class AtObject
    {
        /// <summary>
        /// Commands in job order, kept in an untyped list; every reader casts the entries to
        /// AtCommand, so any other entry stored through the indexer makes the first foreach over
        /// the list throw.
        /// </summary>
        private ArrayList m_lstInstructions = new ArrayList();
        /// <summary>
        /// Set once ProcessCommands has rewritten the list, and only Clear sets it back, so
        /// commands added after the first Size, ToCommands or ToBytes call stay exactly as added.
        /// </summary>
        private bool m_bProcessCommands = false;
        /// <summary>
        /// Stays -1 until a caller sets it; Clear restores -1.
        /// </summary>
        private int objIndex = -1;
        public AtObject()
        {
        }

        public int ObjectIndex
        {
            get { return objIndex; }
            set { objIndex = value; }
        }

        /// <summary>
        /// Reads any existing position. A write may replace an existing entry or, at exactly Count,
        /// append one, so positions stay contiguous. Example: with 3 entries, writing index 3
        /// appends and writing index 4 throws InvalidOperationException.
        /// </summary>
        public object this[int idx]
        {
            get
            {
                if (idx > -1 && idx < m_lstInstructions.Count)
                    return m_lstInstructions[idx];
                else
                    throw new InvalidOperationException("[AtObject.get_Item] Index out of range");
            }
            set
            {
                if (idx > -1 && idx < m_lstInstructions.Count)
                    m_lstInstructions[idx] = value;
                else if (idx == m_lstInstructions.Count)
                    m_lstInstructions.Add(value);
                else
                    throw new InvalidOperationException("[AtObject.set_Item] Index out of range");
            }
        }

		/// <summary>
		/// Returns the position the command took in the list.
		/// </summary>
		public int Add(AtCommand poCommand)
		{
			return m_lstInstructions.Add(poCommand);
		}

		/// <summary>
		/// Resets the list, the index and the processed flag but leaves the global delay fields
		/// alone, so they carry into the next job unless SetGlobalMarkJumpDelays resets them.
		/// </summary>
		public void Clear()
		{
			m_lstInstructions.Clear();
            objIndex = -1;
            m_bProcessCommands = false;
		}

		/// <summary>
		/// Processing runs first because it removes setter commands and appends words, which
		/// changes the command sizes. The total adds room for two JobMarker packages on top of the
		/// commands.
		/// </summary>
		public int Size
		{
            get
            {
                if (!m_bProcessCommands)
                    ProcessCommands();

                int iSize = 0;
                foreach (AtCommand oCommand in m_lstInstructions)
                    iSize += oCommand.CommandSize;

                return iSize + fpgacontrol.PackageSize(LECOpcodes.JobMarker) +
                                fpgacontrol.PackageSize(LECOpcodes.JobMarker);
            }
		}

		/// <summary>
		/// Joins each processed command's bytes in list order. The first loop gathers the arrays
		/// and their total length, and the second copies them into one array of exactly that
		/// length. An empty list gives an empty array.
		/// </summary>
		public byte[] ToBytes()
		{
            ArrayList lstBytes = new ArrayList();
            ArrayList lstCommands = ToCommands();

            int len = 0;
            foreach (AtCommand oCommand in lstCommands)
            {
                byte[] rgBuffer = oCommand.ToBytes();
                len += rgBuffer.Length;
                lstBytes.Add(rgBuffer);
            }

            byte[] rgCommands = new byte[len];
            int index = 0;
            foreach (byte[] rgBuffer in lstBytes)
            {
                Array.Copy(rgBuffer, 0, rgCommands, index, rgBuffer.Length);
                index += rgBuffer.Length;
            }
            return rgCommands;
		}

        /// <summary>
        /// Returns a new list holding the processed commands in order; adding entries to it or
        /// removing them leaves this object's list unchanged.
        /// </summary>
        public ArrayList ToCommands()
        {
            ArrayList lstCommands = new ArrayList();

            if (!m_bProcessCommands)
                ProcessCommands();

            foreach (AtCommand oCommand in m_lstInstructions)
                lstCommands.Add(oCommand);

            return lstCommands;
        }

        /// <summary>
        /// Walks the list once, in order, so a setter command only affects the jumps and marks
        /// after it. A jump or mark that arrived with two or three words leaves with six: the
        /// point's two words, z, the length low word, the length high word and the delay. That is
        /// why a corner delay is written to Parameters[5].
        /// </summary>
        private void ProcessCommands()
        {
            // Positions of setter commands, stored in ascending order and removed after the loop,
            // because removing entries inside the foreach would make the enumerator throw.
            ArrayList lstRemove = new ArrayList();

            // Last jump or mark of the current polyline; null at the start and right after each
            // jump.
            AtCommand oPrevCommand = null;
            // Direction of the previous segment, used to measure the turn at the next point.
            double dAngle = 0.0;
            // Counts jumps and marks since the last jump, starting at 1. A value above 2 means the
            // previous command lies between two segments, which makes it a corner.
            int iJumpMarkCount = 1;

            int i = 0;
            foreach (AtCommand oCommand in m_lstInstructions)
            {
                switch (oCommand.Opcode)
                {
                        // The following commands are removed from buffer and later used to update values in Jump/Mark commands
                    case LECOpcodes.SetPolyDelay:
                        // Parameters entries are unboxed as short, so each must hold a boxed short
                        // or the cast throws.
                        sPolyDelay = (short)oCommand.Parameters[0];
                        lstRemove.Add(i);
                        break;

                    case LECOpcodes.SetVariPolyDelayFlag:
                        bVariPolyDelayFlag = ((short)oCommand.Parameters[0] != 0);
                        lstRemove.Add(i);
                        break;

                    case LECOpcodes.SetJumpDelay:
                        sJumpDelay = (short)oCommand.Parameters[0];
                        lstRemove.Add(i);
                        break;

                    case LECOpcodes.SetVariJumpDelay:
                        sVariJumpDelay = (short)oCommand.Parameters[0];
                        sVariJumpDelayLimit = (short)oCommand.Parameters[1];
                        // A limit of 0 or 1 leaves the variable jump delay off even when its delay
                        // word is set.
                        bVariJumpDelayFlag = (sVariJumpDelayLimit > 1);
                        lstRemove.Add(i);
                        break;

                    case LECOpcodes.SetMarkDelay:
                        sMarkDelay = (short)oCommand.Parameters[0];
                        lstRemove.Add(i);
                        break;

                        //The following commands in certain circumstances are missing a 1st word (0x0400, etc)
                        // Add a blank word as necessary
                    case LECOpcodes.LaserOn:
                    case LECOpcodes.LongDelay:
                    case LECOpcodes.SetMotfCalFactor:
                    case LECOpcodes.WaitForMotfCount:
                        // The blank word is inserted whenever the pass meets one of these
                        // commands, whatever its current word count.
                        oCommand.Parameters.Insert(0, (short)0);
                        break;

                        // The following commands in certain circumstances are missing a word (dx and dy). Add blanks if necessary
                    case LECOpcodes.SetOffset:
                    case LECOpcodes.SetPMFieldOffset:
                        // Only exactly two words get a blank third; three or more are left as they
                        // are.
                        if (oCommand.Parameters.Count == 2)
                        {
                            // Missing dz value
                            short sBlank = 0;
                            oCommand.Parameters.Add(sBlank);
                        }
                        break;

                        // The following commands require special processing:
                    case LECOpcodes.JumpAbs:
                    case LECOpcodes.MarkAbs:
                        // Stays 0 for the first jump or mark in the list, which then gets zero
                        // length words.
                        uint dwLength = 0;

                        // Calculate Jump/Mark vector length
                        if (oPrevCommand != null)
                            dwLength = (uint)lecmath.Length((short)oPrevCommand.Parameters[0],
                                                            (short)oPrevCommand.Parameters[1],
                                                            (short)oCommand.Parameters[0],
                                                            (short)oCommand.Parameters[1]);

                        // Start new polyline at jump command
                        if (oCommand.Opcode == LECOpcodes.JumpAbs)
                        {
                            // Cleared only after the length is computed, so the jump still gets
                            // its distance from the last point, while the segments after it start
                            // a new polyline.
                            oPrevCommand = null;
                            dAngle = 0.0;
                            iJumpMarkCount = 1;
                        }

                        // Add blank Z value 
                        if (oCommand.Parameters.Count == 2)
                        {
                            // Z is padded before the length words are appended so that they land
                            // at indices 3 and 4.
                            short sBlank = 0;
                            oCommand.Parameters.Add(sBlank);
                        }

                        // Add vector length high/low words
                        short sHigh = (short)((dwLength & 0xFFFF0000) >> 16);
                        // Example: a length of 70000 (0x11170) gives high word 1 and low word
                        // 0x1170 (4464); the low word is appended before the high word.
                        short sLow = 0;
                        if (dwLength > 0)
                        {
                            sHigh = (short)((dwLength & 0xFFFF0000) >> 16);
                            sLow = (short)(dwLength & 0x0000FFFF);
                        }
                        oCommand.Parameters.Add(sLow);
                        oCommand.Parameters.Add(sHigh);

                        // Update corner delays
                        if (oPrevCommand != null)
                        {
                            // With the variable flag on, each corner gets the poly delay scaled by
                            // a factor taken from the turn angle; with it off, each corner gets
                            // the plain poly delay.
                            if (bVariPolyDelayFlag)
                            {
                                double dCurAngle = lecmath.CalcAngle((short)oPrevCommand.Parameters[0],
                                                                           (short)oPrevCommand.Parameters[1],
                                                                           (short)oCommand.Parameters[0],
                                                                           (short)oCommand.Parameters[1]);
                                if (iJumpMarkCount > 2) 
                                {
                                    // The turn is folded to at most 180. For example, 30.0 and
                                    // 250.0 give 220.0, which becomes 140.0.
                                    double dAngleDiff = dAngle > dCurAngle
                                                        ? dAngle - dCurAngle
                                                        : dCurAngle - dAngle;
                                    if (dAngleDiff > 180.0)
                                        dAngleDiff = 360.0 - dAngleDiff;

                                    // Overwrites the mark delay that was appended to the previous
                                    // command when that command was processed.
                                    oPrevCommand.Parameters[5] = (short)(lecmath.CalcScaleDelay(dAngleDiff) * sPolyDelay);
                                }

                                // Updated even on the first segment after a jump (count 2), so the
                                // next corner has a direction to compare with.
                                dAngle = dCurAngle;
                            }
                            else
                            {
                                if (iJumpMarkCount > 2)
                                    oPrevCommand.Parameters[5] = sPolyDelay;
                            }
                        }

                        // Add Jump/Mark final delay
                        if (oCommand.Opcode == LECOpcodes.JumpAbs)
                        {
                            // The variable jump delay needs a nonzero length, the flag (set only
                            // when the limit is above 1), and the full length to exceed the
                            // limit.
                            if (dwLength != 0 && bVariJumpDelayFlag && (long)dwLength > sVariJumpDelayLimit)
                                oCommand.Parameters.Add(sVariJumpDelay);
                            else
                                oCommand.Parameters.Add(sJumpDelay);
                        }
                        else
                        {
                            oCommand.Parameters.Add(sMarkDelay);
                        }

                        // Becomes the start point for the next segment's length and angle.
                        oPrevCommand = oCommand;
                        iJumpMarkCount++;
                        break;
                }
                i++;
            }

            // Removes from the highest position down so the positions still to be removed stay
            // valid. Example: removing positions 1 and then 4 in ascending order would hit the
            // entry that used to be at 5.
            for (int j = lstRemove.Count; j != 0; j--)
                m_lstInstructions.RemoveAt((int)lstRemove[j - 1]);

            m_bProcessCommands = true;
        }
        //
        // Jump/Mark global delay internal variables
        //
        private short sJumpDelay = 0;
        private short sMarkDelay = 0;
        private bool bVariJumpDelayFlag = false;
        private short sVariJumpDelayLimit = 0;
        private short sVariJumpDelay = 0;
        private short sPolyDelay = 0;
        private bool bVariPolyDelayFlag = false;

        /// <summary>
        /// Reports the delay values held now. After processing these are the last values set by
        /// commands in the list, or, for a value no command set, the one last passed to
        /// SetGlobalMarkJumpDelays.
        /// </summary>
        public void GetGlobalMarkJumpDelays(out short psJumpDelay,
                                            out short psMarkDelay, 
                                            out bool pbVariJumpDelayFlag, 
                                            out short psVariJumpDelayLimit,  
                                            out short psVariJumpDelay,
                                            out short psPolyDelay, 
                                            out bool pbVariPolyDelayFlag )
        {
            psJumpDelay = sJumpDelay;
            psMarkDelay = sMarkDelay;
            pbVariJumpDelayFlag = bVariJumpDelayFlag;
            psVariJumpDelayLimit = sVariJumpDelayLimit;
            psVariJumpDelay = sVariJumpDelay;
            psPolyDelay = sPolyDelay;
            pbVariPolyDelayFlag = bVariPolyDelayFlag;
        }

        /// <summary>
        /// Seeds the delay fields that ProcessCommands starts from. It only affects commands not
        /// yet processed, and setter commands later in the list still override each value.
        /// </summary>
        public void SetGlobalMarkJumpDelays(short psJumpDelay,
                                            short psMarkDelay,
                                            bool pbVariJumpDelayFlag,
                                            short psVariJumpDelayLimit,
                                            short psVariJumpDelay,
                                            short psPolyDelay, 
                                            bool pbVariPolyDelayFlag)
        {
            sJumpDelay = psJumpDelay;
            sMarkDelay = psMarkDelay;
            bVariJumpDelayFlag = pbVariJumpDelayFlag;
            sVariJumpDelayLimit = psVariJumpDelayLimit;
            sVariJumpDelay = psVariJumpDelay;
            sPolyDelay = psPolyDelay;
            bVariPolyDelayFlag = pbVariPolyDelayFlag;
        }

		/// <summary>
		/// Appends each entry after the existing commands. An entry that is not an AtCommand throws
		/// InvalidCastException at the foreach, and the entries before it stay added.
		/// </summary>
		public void JobCommandsToObject(ArrayList jobCommands)
		{
			foreach(AtCommand oneAtCommand in jobCommands)
			{
				m_lstInstructions.Add(oneAtCommand);
			}
		}
    }
}
