/*
 * Holds one laser's configuration and moves it between four forms: a fixed-layout binary packet, a
 * Windows-style INI file, XML written through an XmlTextWriter, and the members inherited from
 * LaserConfigReader. The packet constructor and ToBytes share one byte layout and must change
 * together. FromFile and ToFile share section and key names, the scaling of laserdelay and the
 * inverted display flags. Equals and GetHashCode walk the same fields in the same order.
 * CalcLogicalPower and CalcDevicePower convert between physical power, in watts or percent, and
 * the MinBits..MaxBits control range, and FindLaserFile and NextLaserFile choose file names in a
 * folder of laser files.
 */
using System;
using System.Collections.Specialized;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;
using CalriNo.SolbeLia;


namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// None of the configuration values is declared here: every value read, written, compared or
	/// hashed is an inherited member, and the only field this class adds is the culture below.
	/// </summary>
	public class LaserConfigData : LaserConfigReader, IBaseXmlWriter, IByteData
	{
        /// <summary>
        /// A fixed en-US culture without user overrides. ToXML and ToFile format floats with it and
        /// FromFile parses them with it, so the decimal separator is a point whatever the machine's
        /// regional settings; integers still go through plain ToString.
        /// </summary>
        private CultureInfo usCulture = new CultureInfo("en-US", false);

		/// <summary>
		/// Sets nothing of its own, so every value stays as the base class initialises it and
		/// nothing is read from a packet or file.
		/// </summary>
		public LaserConfigData()
		{}

        /// <summary>
        /// Decodes a packet built by ToBytes, reading each value at the running offset iPos in
        /// exactly the order ToBytes writes it. BitConverter reads in this machine's byte order, so
        /// sender and receiver must share it. There is no padding between values: the seventeen
        /// flags take one byte each, so MinPulseWidth starts at offset 21. In total the reader
        /// consumes 10121 bytes, so pbPacketStream must be at least that long.
        /// </summary>
        public LaserConfigData(byte[] pbPacketStream)
        {
            // Byte cursor into pbPacketStream; each block reads at iPos and then advances it by
            // the size of the slot it used.
            int iPos = 0;

            //bool FixedPower
            FixedPower = BitConverter.ToBoolean(pbPacketStream, iPos);
            // sizeof(bool) is 1, so each flag is a single byte: FixedPower is byte 0, FixedFreq
            // byte 1, and the eleventh flag, LaserOn2High, byte 10.
            iPos += sizeof(bool);

            //bool FixedFreq
            FixedFreq = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool FixedPW
            FixedPW = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool FixedWatts
            FixedWatts = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool m_WattsFlag
            WattsFlag = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool ExtPwrCtrl
            ExtPwrCtrl = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool UseExtPwrCtrl
            UseExtPwrCtrl = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool VisiblePointer
            VisiblePointer = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool yLaserEnableHigh
            LaserEnableHigh = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool yLaserOnHigh
            LaserOnHigh = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool yLaserOn2High
            LaserOn2High = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //byte yLaserOn2Cfg;
            LaserOn2Cfg = pbPacketStream[iPos];
            // Only the first byte of this slot becomes LaserOn2Cfg, but the cursor moves four
            // bytes, so the slot spans offsets 11 to 14 and LaserPowerMode is read at offset 15.
            iPos += 4;

            //bool yLaserPowerMode
            LaserPowerMode = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool yLaserMOD1High
            LaserMOD1High = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool yLaserMOD2High
            LaserMOD2High = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool SyncPowerAndGate
            SyncPowerAndGate = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool yLaserFPKHigh
            LaserFPKHigh = BitConverter.ToBoolean(pbPacketStream, iPos);
            iPos += sizeof(bool);

            //bool yInitLaser
            InitLaser = BitConverter.ToBoolean(pbPacketStream, iPos);
            // After InitLaser the cursor stands at 21; from here every scalar is four bytes wide
            // and none is aligned to a multiple of four.
            iPos += sizeof(bool);

            //float fMinPulseWidth
            MinPulseWidth = BitConverter.ToSingle(pbPacketStream, iPos);
            // Floats are IEEE single-precision values in machine byte order, the same form
            // BitConverter.GetBytes produces for a float in ToBytes.
            iPos += 4;

            //float fMaxPulseWidth
            MaxPulseWidth = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //int iMinBits
            MinBits = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iMaxBits
            MaxBits = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iInitBits
            InitBits = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iFpsPosition
            FpsPosition = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iFps
            FpsWidth = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iLaserDelay
            LaserPowerDelay = BitConverter.ToInt32(pbPacketStream, iPos);
            // LaserPowerDelay travels here in its in-memory unit; only the INI file stores it
            // divided by 1000.
            iPos += 4;

            //int iKeepAlivePulseWidth
            TickleWidth = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //float fKeepAliveFrequency
            TickleFrequency = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //int iKeepAlivePulseWidth2
            TickleWidth2 = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iKeepAliveFrequency2
            TickleFrequency2 = BitConverter.ToSingle(pbPacketStream, iPos);
            // Read with ToSingle, like TickleFrequency, and ToBytes writes it from the same
            // property, so both sides treat it as a float.
            iPos += 4;

            //int iMinDutyCycle
            MinDutyCycle = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iMaxDutyCycle
            MaxDutyCycle = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iLaserType
            LaserType = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iLaserPowerMap
            LaserPowerMap = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            //int iAnalog2
            Analog2 = BitConverter.ToInt32(pbPacketStream, iPos);
            iPos += 4;

            // One loop index shared by the correction table and the two string blocks below.
            int i;
            // The correction table is a fixed 256 int entries, 1024 bytes starting at offset 89.
            // Entries are stored by index rather than added, so this relies on CorrTable already
            // having 256 entries.
            for (i = 0; i < 256; ++i)
            {
                // Each entry is stored boxed as an int; Equals, GetHashCode, ToBytes and ToXML all
                // unbox entries as int.
                CorrTable[i] = BitConverter.ToInt32(pbPacketStream, iPos);
                iPos += 4;
            }

            //int InitType
            InitType = BitConverter.ToInt32(pbPacketStream, iPos);
            // After the table the cursor is 1113; InitType and the eleven four-byte values after
            // it end at offset 1161.
            iPos += 4;

            //UInt32 BaudRate
            BaudRate = BitConverter.ToUInt32(pbPacketStream, iPos);
            // Unsigned in the packet; FromFile reads it through an int and casts back.
            iPos += 4;

            //float fMinFrequency
            MinFrequency = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //float fMaxFrequency
            MaxFrequency = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //float fMinWatts
            MinWatts = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //float fMaxWatts
            MaxWatts = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //float fMinVolts
            MinVolts = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //float fMaxVolts
            MaxVolts = BitConverter.ToSingle(pbPacketStream, iPos);
            iPos += 4;

            //UInt32 iEnableDelay;
            EnableDelay = BitConverter.ToUInt32(pbPacketStream, iPos);
            iPos += 4;

            //UInt32 iEnableTimeout;
            EnableTimeout = BitConverter.ToUInt32(pbPacketStream, iPos);
            iPos += 4;

            //UInt32 iTiming;
            LaserTiming = BitConverter.ToUInt32(pbPacketStream, iPos);
            iPos += 4;

            //UInt32 iLaserModDelay;
            LaserModDelay = BitConverter.ToUInt32(pbPacketStream, iPos);
            // LaserModDelay is the last scalar; the text slots begin at offset 1161.
            iPos += 4;

            // Each text field owns a fixed 256-byte slot. ArrayEx.ValueLength decides how many
            // bytes of the slot make up the value, and only those are copied into a new array, so
            // the stored arrays can be shorter than 256. The cursor always advances a full 256, so
            // the next slot is found whatever the content.
            int iByteLen = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            m_byteLaserName = new byte[iByteLen];
            // Only the counted bytes are copied; the rest of the slot is not kept.
            Array.Copy(pbPacketStream, iPos, m_byteLaserName, 0, iByteLen);
            iPos += 256;

            iByteLen = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            m_byteEightBitName = new byte[iByteLen];
            Array.Copy(pbPacketStream, iPos, m_byteEightBitName, 0, iByteLen);
            iPos += 256;

            iByteLen = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            m_byteLineEnd = new byte[iByteLen];
            Array.Copy(pbPacketStream, iPos, m_byteLineEnd, 0, iByteLen);
            iPos += 256;

            iByteLen = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            m_byteDelimiter = new byte[iByteLen];
            Array.Copy(pbPacketStream, iPos, m_byteDelimiter, 0, iByteLen);
            iPos += 256;

            // The five single text slots, in order laser name, eight-bit name, line end, delimiter
            // and interlock file, take 1280 bytes and end at offset 2441.
            iByteLen = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
            m_byteInterlockTxtFile = new byte[iByteLen];
            Array.Copy(pbPacketStream, iPos, m_byteInterlockTxtFile, 0, iByteLen);
            iPos += 256;

            // Twenty init-string slots of 256 bytes cover offsets 2441 to 7560. They are stored by
            // index as byte arrays, so InitStrings must already have twenty entries.
            for (i = 0; i < 20; ++i)
            {
                iByteLen = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
                byte[] bSection = new byte[iByteLen];
                Array.Copy(pbPacketStream, iPos, bSection, 0, iByteLen);
                (InitStrings[i]) = bSection;
                iPos += 256;
            }

            // Ten deinit-string slots follow and end the packet at offset 10121; any bytes after
            // that are ignored. As above, DeinitStrings must already have ten entries.
            for (i = 0; i < 10; ++i)
            {
                iByteLen = ArrayEx.ValueLength(pbPacketStream, iPos, 256);
                byte[] bSection = new byte[iByteLen];
                Array.Copy(pbPacketStream, iPos, bSection, 0, iByteLen);
                (DeinitStrings[i]) = bSection;
                iPos += 256;
            }
        }

        /// <summary>
        /// Loads from an INI file only when the path is non-empty and the file exists; otherwise
        /// the object keeps the base defaults and no error is raised. A null path throws on Length.
        /// The unique id that FromFile returns is discarded here.
        /// </summary>
        public LaserConfigData( string pstrPathFile )
        {
            if ( pstrPathFile.Length > 0 && File.Exists( pstrPathFile ) )
            {
                FromFile(pstrPathFile);
            }
        }

        /// <summary>
        /// Equals
        /// </summary>
        public override bool Equals( object obj )
        {
            // The runtime types must match exactly, so an instance of a subclass never equals a
            // LaserConfigData even with the same values, and the test stays symmetric.
            if ( obj == null || this.GetType( ) != obj.GetType( ) )
            {
                return false;
            }

            // Fields are compared one at a time and the first difference returns false. Strings
            // use String.CompareTo, a culture-aware, case-sensitive comparison rather than an
            // ordinal one; numbers and flags use ==. EnableDelay, EnableTimeout and EightBitHigh
            // are not among the compared fields, while ServerName, which the packet does not
            // carry, is.
            LaserConfigData oLaser = (LaserConfigData)obj;

            //UInt32 BaudRate
            if ( BaudRate != oLaser.BaudRate )
            {
                return false;
            }

            //string Delimiter
            if ( Delimiter.CompareTo(oLaser.Delimiter) != 0 )
            {
                // CompareTo is called on this object's string, so it must be non-null; a null on
                // the other side compares as greater and yields false.
                return false;
            }

            //bool LaserFPKHigh
            if ( LaserFPKHigh != oLaser.LaserFPKHigh )
            {
                return false;
            }

            //int FpsPosition
            if ( FpsPosition != oLaser.FpsPosition )
            {
                return false;
            }

            //int FpsWidth
            if ( FpsWidth != oLaser.FpsWidth )
            {
                return false;
            }

            //int InitBits
            if ( InitBits != oLaser.InitBits )
            {
                return false;
            }

            //bool InitLaser
            if ( InitLaser != oLaser.InitLaser )
            {
                return false;
            }

            //int InitType
            if ( InitType != oLaser.InitType )
            {
                return false;
            }

            //string InterlockTxtFile
            if ( InterlockTxtFile.CompareTo(oLaser.InterlockTxtFile) != 0 )
            {
                return false;
            }

            //bool LaserEnableHigh
            if ( LaserEnableHigh != oLaser.LaserEnableHigh )
            {
                return false;
            }

            //bool LaserOnHigh
            if ( LaserOnHigh != oLaser.LaserOnHigh )
            {
                return false;
            }

            //bool LaserOn2High
            if ( LaserOn2High != oLaser.LaserOn2High )
            {
                return false;
            }

            //int LaserOn2Cfg
            if ( LaserOn2Cfg != oLaser.LaserOn2Cfg )
            {
                return false;
            }

            //bool LaserPowerMode
            if ( LaserPowerMode != oLaser.LaserPowerMode )
            {
                return false;
            }

            //bool LaserMOD1High
            if ( LaserMOD1High != oLaser.LaserMOD1High )
            {
                return false;
            }

            //bool LaserMOD2High
            if ( LaserMOD2High != oLaser.LaserMOD2High )
            {
                return false;
            }

            //bool SyncPowerAndGate
            if ( SyncPowerAndGate != oLaser.SyncPowerAndGate )
            {
                return false;
            }

            //string LaserName
            if ( LaserName.CompareTo(oLaser.LaserName) != 0 )
            {
                return false;
            }

            //string EightBitName
            if ( EightBitName.CompareTo(oLaser.EightBitName) != 0 )
            {
                return false;
            }

            //int LaserPowerDelay
            if ( LaserPowerDelay != oLaser.LaserPowerDelay )
            {
                return false;
            }

            //int LaserType
            if ( LaserType != oLaser.LaserType )
            {
                return false;
            }

            //int LaserPowerMap
            if ( LaserPowerMap != oLaser.LaserPowerMap )
            {
                return false;
            }

            //int Analog2
            if ( Analog2 != oLaser.Analog2 )
            {
                return false;
            }

            //string LineEnd
            if ( LineEnd.CompareTo(oLaser.LineEnd) != 0 )
            {
                return false;
            }

            //int MaxBits
            if ( MaxBits != oLaser.MaxBits )
            {
                return false;
            }

            //int MaxDutyCycle
            if ( MaxDutyCycle != oLaser.MaxDutyCycle )
            {
                return false;
            }

            //float MaxFrequency
            if ( MaxFrequency != oLaser.MaxFrequency )
            {
                // Floats are compared exactly with !=, with no tolerance, so any difference in the
                // last bit counts as unequal.
                return false;
            }

            //float MaxPulseWidth
            if ( MaxPulseWidth != oLaser.MaxPulseWidth )
            {
                return false;
            }

            //float MaxVolts
            if ( MaxVolts != oLaser.MaxVolts )
            {
                return false;
            }

            //float MaxWatts
            if ( MaxWatts != oLaser.MaxWatts )
            {
                return false;
            }

            //int MinBits
            if ( MinBits != oLaser.MinBits )
            {
                return false;
            }

            //int MinDutyCycle
            if ( MinDutyCycle != oLaser.MinDutyCycle )
            {
                return false;
            }

            //float MinFrequency
            if ( MinFrequency != oLaser.MinFrequency )
            {
                return false;
            }

            //float MinPulseWidth
            if ( MinPulseWidth != oLaser.MinPulseWidth )
            {
                return false;
            }

            //float MinVolts
            if ( MinVolts != oLaser.MinVolts )
            {
                return false;
            }

            //float MinWatts
            if ( MinWatts != oLaser.MinWatts )
            {
                return false;
            }


            //string ServerName
            if ( ServerName.CompareTo(oLaser.ServerName) != 0 )
            {
                return false;
            }

            //bool ExtPwrCtrl
            if ( ExtPwrCtrl != oLaser.ExtPwrCtrl )
            {
                return false;
            }

            //bool UseExtPwrCtrl
            if ( UseExtPwrCtrl != oLaser.UseExtPwrCtrl )
            {
                return false;
            }

            //bool FixedPower
            if ( FixedPower != oLaser.FixedPower )
            {
                return false;
            }

            //bool FixedFreq
            if ( FixedFreq != oLaser.FixedFreq )
            {
                return false;
            }

            //bool FixedPW
            if ( FixedPW != oLaser.FixedPW )
            {
                return false;
            }

            //bool FixedWatts
            if ( FixedWatts != oLaser.FixedWatts )
            {
                return false;
            }

            //int TickleWidth
            if ( TickleWidth != oLaser.TickleWidth )
            {
                return false;
            }

            //float TickleFrequency
            if ( TickleFrequency != oLaser.TickleFrequency )
            {
                return false;
            }

            //int TickleWidth2
            if ( TickleWidth2 != oLaser.TickleWidth2 )
            {
                return false;
            }

            //float TickleFrequency2
            if ( TickleFrequency2 != oLaser.TickleFrequency2 )
            {
                return false;
            }

            //bool VisiblePointer
            if ( VisiblePointer != oLaser.VisiblePointer )
            {
                return false;
            }

            //bool WattsFlag
            if ( WattsFlag != oLaser.WattsFlag )
            {
                return false;
            }

            //UInt32 LaserTiming
            if ( LaserTiming != oLaser.LaserTiming )
            {
                return false;
            }

            //UInt32 LaserModDelay
            if ( LaserModDelay != oLaser.LaserModDelay )
            {
                return false;
            }

            // All three loops run to this object's counts and index the other object at the same
            // positions. ArrayEx.CompareTo returning true is taken to mean the two byte arrays are
            // equal.
            int i;
            for ( i = 0; i < InitStrings.Count; ++i )
            {
                byte[] b1 = (byte[])(InitStrings[i]);
                byte[] b2 = (byte[])(oLaser.InitStrings[i]);
                if ( !ArrayEx.CompareTo(b1, b2) )
                {
                    return false;
                }
            }

            for ( i = 0; i < DeinitStrings.Count; ++i )
            {
                byte[] b1 = (byte[])(DeinitStrings [i]);
                byte[] b2 = (byte[])(oLaser.DeinitStrings[i]);
                if ( !ArrayEx.CompareTo( b1, b2) )
                {
                    return false;
                }
            }

            // Table entries are unboxed as int on both sides before comparing.
            for ( i = 0; i < CorrTable.Count; ++i )
            {
                int i1 = (int)(CorrTable[i]);
                int i2 = (int)(oLaser.CorrTable[i]);
                if ( i1 != i2 )
                {
                    return false;
                }
            }

            // Reached only when every scalar, every string entry and every table entry matched.
            return true;
        }

        /// <summary>
        /// GetHashCode
        /// </summary>
        public override int GetHashCode( )
        {
            // A 17/37 fold: each step multiplies the running hash by 37 and adds the next field's
            // hash, in the same field order Equals uses, so the order of these lines changes the
            // result. In the default unchecked context the multiplications overflow and wrap
            // silently. Example: with BaudRate 9600 the first step gives 37 * 17 + 9600 = 10229,
            // because a UInt32 hashes to its own value.
            int hash = 17;

            hash = 37 * hash + BaudRate.GetHashCode();
            hash = 37 * hash + Delimiter.GetHashCode();
            hash = 37 * hash + LaserFPKHigh.GetHashCode();
            hash = 37 * hash + FpsPosition.GetHashCode();
            hash = 37 * hash + FpsWidth.GetHashCode();
            hash = 37 * hash + InitBits.GetHashCode();
            hash = 37 * hash + InitLaser.GetHashCode();
            hash = 37 * hash + InitType.GetHashCode();
            hash = 37 * hash + InterlockTxtFile.GetHashCode();
            hash = 37 * hash + LaserEnableHigh.GetHashCode();
            hash = 37 * hash + LaserOnHigh.GetHashCode();
            hash = 37 * hash + LaserOn2High.GetHashCode();
            hash = 37 * hash + LaserOn2Cfg.GetHashCode();
            hash = 37 * hash + LaserPowerMode.GetHashCode();
            hash = 37 * hash + LaserMOD1High.GetHashCode();
            hash = 37 * hash + LaserMOD2High.GetHashCode();
            hash = 37 * hash + SyncPowerAndGate.GetHashCode();
            hash = 37 * hash + LaserName.GetHashCode();
            hash = 37 * hash + EightBitName.GetHashCode();
            hash = 37 * hash + LaserPowerDelay.GetHashCode();
            hash = 37 * hash + LaserType.GetHashCode();
            hash = 37 * hash + LaserPowerMap.GetHashCode();
            hash = 37 * hash + Analog2.GetHashCode();
            hash = 37 * hash + LineEnd.GetHashCode();
            hash = 37 * hash + MaxBits.GetHashCode();
            hash = 37 * hash + MaxDutyCycle.GetHashCode();
            hash = 37 * hash + MaxFrequency.GetHashCode();
            hash = 37 * hash + MaxPulseWidth.GetHashCode();
            hash = 37 * hash + MaxVolts.GetHashCode();
            hash = 37 * hash + MaxWatts.GetHashCode();
            hash = 37 * hash + MinBits.GetHashCode();
            hash = 37 * hash + MinDutyCycle.GetHashCode();
            hash = 37 * hash + MinFrequency.GetHashCode();
            hash = 37 * hash + MinPulseWidth.GetHashCode();
            hash = 37 * hash + MinVolts.GetHashCode();
            hash = 37 * hash + MinWatts.GetHashCode();
            hash = 37 * hash + ServerName.GetHashCode();
            hash = 37 * hash + ExtPwrCtrl.GetHashCode();
            hash = 37 * hash + UseExtPwrCtrl.GetHashCode();
            hash = 37 * hash + FixedPower.GetHashCode();
            hash = 37 * hash + FixedFreq.GetHashCode();
            hash = 37 * hash + FixedPW.GetHashCode();
            hash = 37 * hash + FixedWatts.GetHashCode();
            hash = 37 * hash + TickleWidth.GetHashCode();
            hash = 37 * hash + TickleFrequency.GetHashCode();
            hash = 37 * hash + TickleWidth2.GetHashCode();
            hash = 37 * hash + TickleFrequency2.GetHashCode();
            hash = 37 * hash + VisiblePointer.GetHashCode();
            hash = 37 * hash + WattsFlag.GetHashCode();
            hash = 37 * hash + LaserTiming.GetHashCode();
            hash = 37 * hash + LaserModDelay.GetHashCode();

            // Init and deinit strings add each byte directly rather than one hash per array, so an
            // empty array adds nothing. Entries [1] then [] hash the same as [] then [1].
            for ( int i = 0; i < InitStrings.Count; ++i )
            {
                byte[] b1 = (byte[])(InitStrings[i]);
                foreach ( byte b in b1 )
                    hash = 37 * hash + b;
            }

            for ( int i = 0; i < DeinitStrings.Count; ++i )
            {
                byte[] b1 = (byte[])(DeinitStrings [i]);
                foreach ( byte b in b1 )
                    hash = 37 * hash + b;
            }

            // Table entries are folded by their int hash, which is the value itself.
            for ( int i = 0; i < CorrTable.Count; ++i )
            {
                int i1 = (int)(CorrTable[i]);
                hash = 37 * hash + i1.GetHashCode();
            }

            return hash;
        }

        /// <summary>
        /// Encodes the configuration as the packet that the byte-array constructor reads. Each
        /// value first becomes its own byte array through BitConverter. The packet size is the sum
        /// of those lengths plus the fixed blocks, and the arrays are then copied in at a running
        /// offset. The locals share names with the properties, so this. is needed to reach the
        /// properties.
        /// </summary>
        public byte[] ToBytes()
        {
            // BitConverter.GetBytes on a bool yields a single byte, matching the one-byte flag
            // slots the constructor reads.
            byte[] FixedPower = BitConverter.GetBytes(this.FixedPower);
            byte[] FixedFreq = BitConverter.GetBytes(this.FixedFreq);
            byte[] FixedPW = BitConverter.GetBytes(this.FixedPW);
            byte[] FixedWatts = BitConverter.GetBytes(this.FixedWatts);
            byte[] WattsFlag = BitConverter.GetBytes(this.WattsFlag);
            byte[] ExtPwrCtrl = BitConverter.GetBytes(this.ExtPwrCtrl);
            byte[] UseExtPwrCtrl = BitConverter.GetBytes(this.UseExtPwrCtrl);
            byte[] VisiblePointer = BitConverter.GetBytes(this.VisiblePointer);
            byte[] LaserEnableHigh = BitConverter.GetBytes(this.LaserEnableHigh);
            byte[] LaserOnHigh = BitConverter.GetBytes(this.LaserOnHigh);
            byte[] LaserOn2High = BitConverter.GetBytes(this.LaserOn2High);
            // The overload is chosen by LaserOn2Cfg's type. The reader skips four bytes for this
            // slot, so the two sides stay in step only while this conversion yields four bytes.
            byte[] LaserOn2Cfg = BitConverter.GetBytes(this.LaserOn2Cfg);
            byte[] LaserPowerMode = BitConverter.GetBytes(this.LaserPowerMode);
            byte[] LaserMOD1High = BitConverter.GetBytes(this.LaserMOD1High);
            byte[] LaserMOD2High = BitConverter.GetBytes(this.LaserMOD2High);
            byte[] SyncPowerAndGate = BitConverter.GetBytes(this.SyncPowerAndGate);
            byte[] LaserFPKHigh = BitConverter.GetBytes(this.LaserFPKHigh);
            byte[] InitLaser = BitConverter.GetBytes(this.InitLaser);
            // Floats and ints convert to four bytes each, in machine byte order.
            byte[] MinPulseWidth = BitConverter.GetBytes(this.MinPulseWidth);
            byte[] MaxPulseWidth = BitConverter.GetBytes(this.MaxPulseWidth);
            byte[] MinBits = BitConverter.GetBytes(this.MinBits);
            byte[] MaxBits = BitConverter.GetBytes(this.MaxBits);
            byte[] InitBits = BitConverter.GetBytes(this.InitBits);
            byte[] FpsPosition = BitConverter.GetBytes(this.FpsPosition);
            byte[] FpsWidth = BitConverter.GetBytes(this.FpsWidth);
            byte[] LaserPowerDelay = BitConverter.GetBytes(this.LaserPowerDelay);
            byte[] TickleWidth = BitConverter.GetBytes(this.TickleWidth);
            byte[] TickleFrequency = BitConverter.GetBytes(this.TickleFrequency);
            byte[] TickleWidth2 = BitConverter.GetBytes(this.TickleWidth2);
            byte[] TickleFrequency2 = BitConverter.GetBytes(this.TickleFrequency2);
            byte[] MinDutyCycle = BitConverter.GetBytes(this.MinDutyCycle);
            byte[] MaxDutyCycle = BitConverter.GetBytes(this.MaxDutyCycle);
            byte[] LaserType = BitConverter.GetBytes(this.LaserType);
            byte[] LaserPowerMap = BitConverter.GetBytes(this.LaserPowerMap);
            byte[] Analog2 = BitConverter.GetBytes(this.Analog2);
            byte[] InitType = BitConverter.GetBytes(this.InitType);
            byte[] BaudRate = BitConverter.GetBytes(this.BaudRate);
            byte[] MinFrequency = BitConverter.GetBytes(this.MinFrequency);
            byte[] MaxFrequency = BitConverter.GetBytes(this.MaxFrequency);
            byte[] MinWatts = BitConverter.GetBytes(this.MinWatts);
            byte[] MaxWatts = BitConverter.GetBytes(this.MaxWatts);
            byte[] MinVolts = BitConverter.GetBytes(this.MinVolts);
            byte[] MaxVolts = BitConverter.GetBytes(this.MaxVolts);
            byte[] EnableDelay = BitConverter.GetBytes(this.EnableDelay);
            byte[] EnableTimeout = BitConverter.GetBytes(this.EnableTimeout);
            byte[] LaserTiming = BitConverter.GetBytes(this.LaserTiming);
            byte[] LaserModDelay = BitConverter.GetBytes(this.LaserModDelay);

            // The sum covers seventeen one-byte flags, the scalar arrays, 1024 bytes of correction
            // table and 35 text slots of 256 bytes. With a four-byte LaserOn2Cfg that is 10121
            // bytes, the length the constructor consumes. A new byte array is all zeros, so text
            // shorter than its slot is followed by zero bytes.
            byte[] pbPacketStream = new byte[FixedPower.Length
                                             + FixedFreq.Length
                                             + FixedPW.Length
                                             + FixedWatts.Length
                                             + WattsFlag.Length
                                             + ExtPwrCtrl.Length
                                             + UseExtPwrCtrl.Length
                                             + VisiblePointer.Length
                                             + LaserEnableHigh.Length
                                             + LaserOnHigh.Length
                                             + LaserOn2High.Length
                                             + LaserOn2Cfg.Length
                                             + LaserPowerMode.Length
                                             + LaserMOD1High.Length
                                             + LaserMOD2High.Length
                                             +  SyncPowerAndGate.Length
                                             + LaserFPKHigh.Length
                                             + InitLaser.Length
                                             + MinPulseWidth.Length
                                             + MaxPulseWidth.Length
                                             + MinBits.Length
                                             + MaxBits.Length
                                             + InitBits.Length
                                             + FpsPosition.Length
                                             + FpsWidth.Length
                                             + LaserPowerDelay.Length
                                             + TickleWidth.Length
                                             + TickleFrequency.Length
                                             + TickleWidth2.Length
                                             + TickleFrequency2.Length
                                             + MinDutyCycle.Length
                                             + MaxDutyCycle.Length
                                             + LaserType.Length
                                             + LaserPowerMap.Length
                                             + Analog2.Length
                                             + 256 * 4 // CorrTable, 256 ints
                                             + InitType.Length
                                             + BaudRate.Length
                                             + MinFrequency.Length
                                             + MaxFrequency.Length
                                             + MinWatts.Length
                                             + MaxWatts.Length
                                             + MinVolts.Length
                                             + MaxVolts.Length
                                             + EnableDelay.Length
                                             + EnableTimeout.Length
                                             + LaserTiming.Length
                                             + LaserModDelay.Length
                                             + 256 //m_byteLaserName
                                             + 256 //m_byteEightBitName
                                             + 256 //m_byteLineEnd
                                             + 256 //m_byteDelimiter
                                             + 256 //m_byteInterlockTxtFile
                                             + 256 * 20 // InitStrings, 20 entries of 256 bytes
                                             + 256 * 10]; // DeinitStrings, 10 entries of 256 bytes

            // Write cursor; each copy lands at iPos and advances it by the length copied.
            int iPos = 0;

            // The copies run in exactly the constructor's read order. Moving one of these blocks
            // without the matching change in the constructor shifts every field after it.
            Array.Copy(FixedPower, 0, pbPacketStream, iPos, FixedPower.Length);
            iPos += FixedPower.Length;

            Array.Copy(FixedFreq, 0, pbPacketStream, iPos, FixedFreq.Length);
            iPos += FixedFreq.Length;

            Array.Copy(FixedPW, 0, pbPacketStream, iPos, FixedPW.Length);
            iPos += FixedPW.Length;

            Array.Copy(FixedWatts, 0, pbPacketStream, iPos, FixedWatts.Length);
            iPos += FixedWatts.Length;

            Array.Copy(WattsFlag, 0, pbPacketStream, iPos, WattsFlag.Length);
            iPos += WattsFlag.Length;

            Array.Copy(ExtPwrCtrl, 0, pbPacketStream, iPos, ExtPwrCtrl.Length);
            iPos += ExtPwrCtrl.Length;

            Array.Copy(UseExtPwrCtrl, 0, pbPacketStream, iPos, UseExtPwrCtrl.Length);
            iPos += UseExtPwrCtrl.Length;

            Array.Copy(VisiblePointer, 0, pbPacketStream, iPos, VisiblePointer.Length);
            iPos += VisiblePointer.Length;

            Array.Copy(LaserEnableHigh, 0, pbPacketStream, iPos, LaserEnableHigh.Length);
            iPos += LaserEnableHigh.Length;

            Array.Copy(LaserOnHigh, 0, pbPacketStream, iPos, LaserOnHigh.Length);
            iPos += LaserOnHigh.Length;

            Array.Copy(LaserOn2High, 0, pbPacketStream, iPos, LaserOn2High.Length);
            iPos += LaserOn2High.Length;

            Array.Copy(LaserOn2Cfg, 0, pbPacketStream, iPos, LaserOn2Cfg.Length);
            iPos += LaserOn2Cfg.Length;

            Array.Copy(LaserPowerMode, 0, pbPacketStream, iPos, LaserPowerMode.Length);
            iPos += LaserPowerMode.Length;

            Array.Copy(LaserMOD1High, 0, pbPacketStream, iPos, LaserMOD1High.Length);
            iPos += LaserMOD1High.Length;

            Array.Copy(LaserMOD2High, 0, pbPacketStream, iPos, LaserMOD2High.Length);
            iPos += LaserMOD2High.Length;

            Array.Copy(SyncPowerAndGate, 0, pbPacketStream, iPos, SyncPowerAndGate.Length);
            iPos += SyncPowerAndGate.Length;

            Array.Copy(LaserFPKHigh, 0, pbPacketStream, iPos, LaserFPKHigh.Length);
            iPos += LaserFPKHigh.Length;

            Array.Copy(InitLaser, 0, pbPacketStream, iPos, InitLaser.Length);
            iPos += InitLaser.Length;

            Array.Copy(MinPulseWidth, 0, pbPacketStream, iPos, MinPulseWidth.Length);
            iPos += MinPulseWidth.Length;

            Array.Copy(MaxPulseWidth, 0, pbPacketStream, iPos, MaxPulseWidth.Length);
            iPos += MaxPulseWidth.Length;

            Array.Copy(MinBits, 0, pbPacketStream, iPos, MinBits.Length);
            iPos += MinBits.Length;

            Array.Copy(MaxBits, 0, pbPacketStream, iPos, MaxBits.Length);
            iPos += MaxBits.Length;

            Array.Copy(InitBits, 0, pbPacketStream, iPos, InitBits.Length);
            iPos += InitBits.Length;

            Array.Copy(FpsPosition, 0, pbPacketStream, iPos, FpsPosition.Length);
            iPos += FpsPosition.Length;

            Array.Copy(FpsWidth, 0, pbPacketStream, iPos, FpsWidth.Length);
            iPos += FpsWidth.Length;

            Array.Copy(LaserPowerDelay, 0, pbPacketStream, iPos, LaserPowerDelay.Length);
            iPos += LaserPowerDelay.Length;

            Array.Copy(TickleWidth, 0, pbPacketStream, iPos, TickleWidth.Length);
            iPos += TickleWidth.Length;

            Array.Copy(TickleFrequency, 0, pbPacketStream, iPos, TickleFrequency.Length);
            iPos += TickleFrequency.Length;

            Array.Copy(TickleWidth2, 0, pbPacketStream, iPos, TickleWidth2.Length);
            iPos += TickleWidth2.Length;

            Array.Copy(TickleFrequency2, 0, pbPacketStream, iPos, TickleFrequency2.Length);
            iPos += TickleFrequency2.Length;

            Array.Copy(MinDutyCycle, 0, pbPacketStream, iPos, MinDutyCycle.Length);
            iPos += MinDutyCycle.Length;

            Array.Copy(MaxDutyCycle, 0, pbPacketStream, iPos, MaxDutyCycle.Length);
            iPos += MaxDutyCycle.Length;

            Array.Copy(LaserType, 0, pbPacketStream, iPos, LaserType.Length);
            iPos += LaserType.Length;

            Array.Copy(LaserPowerMap, 0, pbPacketStream, iPos, LaserPowerMap.Length);
            iPos += LaserPowerMap.Length;

            Array.Copy(Analog2, 0, pbPacketStream, iPos, Analog2.Length);
            iPos += Analog2.Length;

            // Exactly 256 table entries are written whatever CorrTable.Count is, so the table must
            // hold at least 256 entries, and any beyond 256 are left out. Each entry is unboxed as
            // int.
            for ( int i = 0; i < 256; ++i )
            {
                byte[] CorrTable = BitConverter.GetBytes( (int)(this.CorrTable[i]) );
                Array.Copy( CorrTable, 0, pbPacketStream, iPos, CorrTable.Length );
                iPos += CorrTable.Length;
            }

            Array.Copy(InitType, 0, pbPacketStream, iPos, InitType.Length);
            iPos += InitType.Length;

            Array.Copy(BaudRate, 0, pbPacketStream, iPos, BaudRate.Length);
            iPos += BaudRate.Length;

            Array.Copy(MinFrequency, 0, pbPacketStream, iPos, MinFrequency.Length);
            iPos += MinFrequency.Length;

            Array.Copy(MaxFrequency, 0, pbPacketStream, iPos, MaxFrequency.Length);
            iPos += MaxFrequency.Length;

            Array.Copy(MinWatts, 0, pbPacketStream, iPos, MinWatts.Length);
            iPos += MinWatts.Length;

            Array.Copy(MaxWatts, 0, pbPacketStream, iPos, MaxWatts.Length);
            iPos += MaxWatts.Length;

            Array.Copy(MinVolts, 0, pbPacketStream, iPos, MinVolts.Length);
            iPos += MinVolts.Length;

            Array.Copy(MaxVolts, 0, pbPacketStream, iPos, MaxVolts.Length);
            iPos += MaxVolts.Length;

            Array.Copy(EnableDelay, 0, pbPacketStream, iPos, EnableDelay.Length);
            iPos += EnableDelay.Length;

            Array.Copy(EnableTimeout, 0, pbPacketStream, iPos, EnableTimeout.Length);
            iPos += EnableTimeout.Length;

            Array.Copy(LaserTiming, 0, pbPacketStream, iPos, LaserTiming.Length);
            iPos += LaserTiming.Length;

            Array.Copy(LaserModDelay, 0, pbPacketStream, iPos, LaserModDelay.Length);
            iPos += LaserModDelay.Length;

            // Text fields are copied at their own length while the cursor moves a full slot, which
            // leaves the zero padding in place. Each array must hold at most 256 bytes to stay
            // inside its slot.
            Array.Copy(m_byteLaserName, 0, pbPacketStream, iPos, m_byteLaserName.Length);
            iPos += 256;

            Array.Copy(m_byteEightBitName, 0, pbPacketStream, iPos, m_byteEightBitName.Length);
            iPos += 256;

            Array.Copy(m_byteLineEnd, 0, pbPacketStream, iPos, m_byteLineEnd.Length);
            iPos += 256;

            Array.Copy(m_byteDelimiter, 0, pbPacketStream, iPos, m_byteDelimiter.Length);
            iPos += 256;

            Array.Copy(m_byteInterlockTxtFile, 0, pbPacketStream, iPos, m_byteInterlockTxtFile.Length);
            iPos += 256;

            // All twenty init and ten deinit entries are copied, so each must be a byte array
            // here; the as cast gives null for any other type.
            for ( int i = 0; i < 20; ++i )
            {
                Array.Copy( (InitStrings[i] as byte[]), 0, pbPacketStream, iPos, (InitStrings[i] as byte[]).Length );
                iPos += 256;
            }

            for ( int i = 0; i < 10; ++i )
            {
                Array.Copy( (DeinitStrings[i] as byte[]), 0, pbPacketStream, iPos, (DeinitStrings[i] as byte[]).Length );
                iPos += 256;
            }

            // The filled packet, ready for the byte-array constructor.
            return pbPacketStream;
        }

        /// <summary>
        /// ToXML
        /// </summary>
        public string ToXML( )
        {
            // Passes this object to XmlHelper with an indent of 0 and the flag false, so it gives
            // the same result as the overload below called with 0.
            return (XmlHelper.ToXML( this, 0, false ));
        }

        /// <summary>
        /// ToXML
        /// </summary>
        public string ToXML( uint puiTabIndent )
        {
            // Same call as above, with the caller's indent level.
            return (XmlHelper.ToXML( this, puiTabIndent, false ));
        }

        /// <summary>
        /// ToXMLHeader
        /// </summary>
        public string ToXMLHeader( )
        {
            // The opening part of the XML, produced by XmlHelper from this object.
            return (XmlHelper.ToXMLHeader( this ));
        }

        /// <summary>
        /// ToXMLFooter
        /// </summary>
        public string ToXMLFooter( )
        {
            // The closing part of the XML, produced by XmlHelper from this object.
            return (XmlHelper.ToXMLFooter( this ));
        }

        /// <summary>
        /// ToXML
        /// </summary>
        public void ToXML( XmlTextWriter poWrite, uint puiTabIndent )
        {
            // Each element is preceded by a line break, the string XmlHelper.Indent returns and
            // one more tab, so children sit one level deeper than puiTabIndent. This whitespace is
            // the only layout the output gets.
            string strIndent = XmlHelper.Indent(puiTabIndent);

            //Start with LsrName
            poWrite.WriteWhitespace( "\r\n" + strIndent + "\t");
            // The XML tags are short names that differ from the property names; for example
            // WattsFlag becomes WattsUnits and VisiblePointer becomes VisPtr. Renaming a property
            // leaves the XML unchanged, while renaming a tag changes the format.
            poWrite.WriteElementString ("LsrName", LaserName );

            //bool FixedPower
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // Flags are written through bool.ToString, which gives True or False.
            poWrite.WriteElementString ("FixedPower", FixedPower.ToString( ) );

            //bool FixedFreq
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("FixedFreq", FixedFreq.ToString( ) );

            //bool FixedPW
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("FixedPW", FixedPW.ToString( ) );

            //bool FixedWatts
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("FixedWatts", FixedWatts.ToString( ) );

            //bool m_WattsFlag
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("WattsUnits", WattsFlag.ToString( ) );

            //bool ExtPwrCtrl
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("ExtPwrCtrl", ExtPwrCtrl.ToString( ) );

            //bool UseExtPwrCtrl
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("UseExtPwrCtrl", UseExtPwrCtrl.ToString( ) );

            //bool yVisiblePointer
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("VisPtr", VisiblePointer.ToString( ) );

            //bool yLaserEnableHigh
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LENAHigh", LaserEnableHigh.ToString( ) );

            //bool yLaserOnHigh
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LONHigh", LaserOnHigh.ToString( ) );

            //bool yLaserOn2High
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LON2High", LaserOn2High.ToString( ) );

            //byte yLaserOn2Cfg
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LON2Cfg", LaserOn2Cfg.ToString( ) );

            //bool yLaserPowerMode
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // LaserPowerMode is written as a mode word rather than a flag: true gives 7bit and
            // false gives 8bit, the same meaning as the laserpower7bits INI key.
            if ( LaserPowerMode )
            {
                poWrite.WriteElementString ("LsrPwrMode", "7bit" );
            }
            else
            {
                poWrite.WriteElementString ("LsrPwrMode", "8bit" );
            }

            //bool yLaserMOD1High
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LMOD1High", LaserMOD1High.ToString( ) );

            //bool yLaserMOD2High
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LMOD2High", LaserMOD2High.ToString( ) );

            //bool SyncPowerAndGate
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("SyncPowerAndGate", SyncPowerAndGate.ToString( ) );

            //bool yLaserFPKHigh
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LFPKHigh", LaserFPKHigh.ToString( ) );

            //bool yInitLaser
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("InitLaser", InitLaser.ToString( ) );

            //float fMinPulseWidth
            //float fMaxPulseWidth
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // Each min and max pair becomes two attributes on one element. Float attributes use
            // the en-US culture, so the separator is a point; int attributes such as those of Bits
            // and Duty use the current culture.
            poWrite.WriteStartElement ("Pulse");
            poWrite.WriteAttributeString ("min", MinPulseWidth.ToString(usCulture) );
            poWrite.WriteAttributeString ("max", MaxPulseWidth.ToString(usCulture) );
            poWrite.WriteEndElement ( ); //Pulse

            //int iMinBits
            //int iMaxBits;
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteStartElement ("Bits");
            poWrite.WriteAttributeString ("min", MinBits.ToString( ) );
            poWrite.WriteAttributeString ("max", MaxBits.ToString( ) );
            poWrite.WriteEndElement ( ); //Bits

            //int iInitBits
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("InitBits", InitBits.ToString( ) );

            //int iFpsPosition
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("FpsPos", FpsPosition.ToString( ) );

            //int iFps
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("FpsWidth", FpsWidth.ToString( ) );

            //int iLaserDelay
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LsrPwrDly", LaserPowerDelay.ToString( ) );

            //int iKeepAlivePulseWidth
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("TickleWidth1", TickleWidth.ToString( ) );

            //float fKeepAliveFrequency
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // Tickle frequencies are floats and use the en-US culture; the tickle widths are ints.
            poWrite.WriteElementString ("TickleFreq1", TickleFrequency.ToString(usCulture) );

            //int iKeepAlivePulseWidth2
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("TickleWidth2", TickleWidth2.ToString( ) );

            //int iKeepAliveFrequency2
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("TickleFreq2", TickleFrequency2.ToString(usCulture) );

            //int MinDutyCycle;
            //int MaxDutyCycle;
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteStartElement ("Duty");
            poWrite.WriteAttributeString ("min", MinDutyCycle.ToString( ) );
            poWrite.WriteAttributeString ("max", MaxDutyCycle.ToString( ) );
            poWrite.WriteEndElement ( ); //Duty

            //int LaserType
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LsrType", LaserType.ToString( ) );

            //int iLaserPowerMap
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LsrPowerMap", LaserPowerMap.ToString( ) );

            //int iAnalog2
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("Analog2", Analog2.ToString( ) );

            //int InitType
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("InitType", InitType.ToString( ) );

            //UInt32 BaudRate
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("BaudRate", BaudRate.ToString( ) );

            //float fMinFrequency
            //float fMaxFrequency
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteStartElement ("Freq");
            poWrite.WriteAttributeString ("min", MinFrequency.ToString(usCulture) );
            poWrite.WriteAttributeString ("max", MaxFrequency.ToString(usCulture) );
            poWrite.WriteEndElement ( ); //Freq

            //float fMinWatts
            //float fMaxWatts
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteStartElement ("Watts");
            poWrite.WriteAttributeString ("min", MinWatts.ToString(usCulture) );
            poWrite.WriteAttributeString ("max", MaxWatts.ToString(usCulture) );
            poWrite.WriteEndElement ( ); //Watts

            //float fMinVolts
            //float fMaxVolts
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteStartElement ("Volts");
            poWrite.WriteAttributeString ("min", MinVolts.ToString(usCulture) );
            poWrite.WriteAttributeString ("max", MaxVolts.ToString(usCulture) );
            poWrite.WriteEndElement ( ); //Volts

            //UInt32 iEnableDelay;
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // The enable delay, enable timeout, timing and mod delay are written as plain unsigned
            // numbers.
            poWrite.WriteElementString ("LsrEnaDly", EnableDelay.ToString( ) );

            //UInt32 iEnableTimeout;
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LsrEnaTmo", EnableTimeout.ToString( ) );

            //UInt32 iTiming;
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LsrTiming", LaserTiming.ToString( ) );

            //UInt32 iLaserModDelay;
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("LsrModDly", LaserModDelay.ToString( ) );

            //string EightBitName
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // Strings are written as they are held. WriteElementString escapes markup characters,
            // so a line end or delimiter containing < or & still gives well-formed XML.
            poWrite.WriteElementString ("EightBitName", EightBitName);

            //string LineEnd
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("InitStrEOL", LineEnd );

            //string Delimiter
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString ("InitStrDelim", Delimiter );

            //string InterlockTxtFile
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            poWrite.WriteElementString("Interlock", InterlockTxtFile);

            //vector<string> yInitStrings;
            poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            // Each list element is written only when its collection is non-empty, so an empty list
            // produces no element at all rather than an empty one.
            if ( InitStrings.Count > 0 )
            {
                poWrite.WriteStartElement(null, "InitStrings", null);
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");

                // The foreach casts every entry to byte[]. Only the first ArrayEx.ValueLength
                // bytes of each entry are decoded as ASCII and written as the element text.
                foreach ( byte[] bSection in InitStrings )
                {
                    // The extra tab places each entry one level below its list element.
                    poWrite.WriteWhitespace("\t");
                    poWrite.WriteElementString( "InitString", Encoding.ASCII.GetString(bSection,0,ArrayEx.ValueLength(bSection,0,bSection.Length,Encoding.ASCII)) );
                    poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
                }

                poWrite.WriteEndElement();
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            }

            //vector<string> yDeinitStrings;
            if ( DeinitStrings.Count > 0 )
            {
                poWrite.WriteStartElement(null, "DeinitStrings", null);
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");

                foreach ( byte[] bSection in DeinitStrings )
                {
                    poWrite.WriteWhitespace("\t");
                    // Deinit entries are decoded and written in the same way as init entries.
                    poWrite.WriteElementString( "DeinitString", Encoding.ASCII.GetString(bSection,0,ArrayEx.ValueLength(bSection,0,bSection.Length,Encoding.ASCII)) );
                    poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
                }

                poWrite.WriteEndElement();
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
            }

            //vector<int> CorrTable;
            if ( CorrTable.Count > 0 )
            {
                poWrite.WriteStartElement(null, "CorrTable", null);
                poWrite.WriteWhitespace("\r\n" + strIndent + "\t");

                // The foreach unboxes each table entry as int and writes it as an Entry element
                // with its integer text.
                foreach ( int iSection in CorrTable )
                {
                    poWrite.WriteWhitespace("\t");
                    poWrite.WriteElementString( "Entry", iSection.ToString( ) );
                    poWrite.WriteWhitespace("\r\n" + strIndent + "\t");
                }

                poWrite.WriteEndElement();
                // This last whitespace has no trailing tab, so whatever the caller writes next
                // lines up with puiTabIndent.
                poWrite.WriteWhitespace("\r\n" + strIndent);
            }
        } // End of ToXML

        /// <summary>
        /// ToXMLHeader
        /// </summary>
        public void ToXMLHeader( XmlTextWriter poWrite )
        {
            // The header is built from the Type and Version members; the body that ToXML(writer,
            // indent) writes is not part of it.
            XmlHelper.ToXMLHeader( poWrite, this.Type, this.Version );
        } // End of ToXMLHeader

        /// <summary>
        /// ToXMLFooter
        /// </summary>
        public void ToXMLFooter( XmlTextWriter poWrite )
        {
            // Closes the element that ToXMLHeader opened, through XmlHelper.
            XmlHelper.ToXMLFooter( poWrite );
        } // End of ToXMLFooter

        /// <summary>
        /// Converts a physical power into a control value on the MinBits..MaxBits scale. In watts
        /// mode the input is taken as a fraction of MaxWatts; otherwise it is a percent. When
        /// MaxBits is below MinBits the scale is inverted, and more power gives a lower value. The
        /// result is clamped to 0..255 but not to the bits range, so with MaxBits 200 an input of
        /// 150 percent gives 255.
        /// </summary>
        public float CalcLogicalPower( float pfDevicePower )
        {
            float fLogicalPower;

            // Watts example: MaxWatts 20, MinBits 0, MaxBits 255 and an input of 5 give a ratio of
            // 0.25 and a result of 63.75.
            if ( WattsFlag )
            {
                float fRatio = pfDevicePower / MaxWatts;
                // When MaxBits equals MinBits the else branch runs and the result is MinBits for
                // any input.
                if ( MaxBits > MinBits )
                    fLogicalPower = (float)((fRatio * (MaxBits - MinBits)) + MinBits);
                else
                    fLogicalPower = (float)(MinBits - (fRatio * (MinBits - MaxBits)));
            }
            else
            {
                // Percent example: MinBits 10, MaxBits 250 and an input of 50 give 50 * 0.01 * 240
                // + 10 = 130. Inverted, with MinBits 255, MaxBits 0 and an input of 50, the result
                // is 255 - 127.5 = 127.5.
                if ( MaxBits > MinBits )
                    fLogicalPower = (float)(pfDevicePower * 0.01 * (MaxBits - MinBits) + MinBits);
                else
                    fLogicalPower = (float)(MinBits - pfDevicePower * 0.01 * (MinBits - MaxBits));
            }

            // The upper bound is applied first, then the lower. Nothing is rounded, so callers can
            // get fractions such as 63.75.
            fLogicalPower = Math.Min(fLogicalPower, 255);
            return Math.Max(fLogicalPower, 0);
        }

        /// <summary>
        /// Convert a logical (control) power value to a physical power value.
        /// The input should be in range; if it is not, the minimum bits value is used.
        /// </summary>
        public float CalcDevicePower(float pfDevicePower)
        {
            float fPower;

            if (WattsFlag)
            {
                // An out-of-range input is replaced by MinBits rather than clamped, so a value
                // just past MaxBits gives 0 instead of full power. Example: MinBits 0, MaxBits
                // 255, MaxWatts 20 and an input of 63.75 give a ratio of 0.25 and 5 watts, while
                // an input of 300 gives 0.
                if (MaxBits > MinBits)
                {
                    if (pfDevicePower > MaxBits || pfDevicePower < MinBits)
                        pfDevicePower = MinBits;

                    float fRatio = (pfDevicePower - MinBits) / (MaxBits - MinBits);
                    fPower = fRatio * MaxWatts;
                }
                else
                {
                    // On an inverted scale, valid inputs run from MaxBits up to MinBits and the
                    // ratio is measured down from MinBits. With MinBits 255 and MaxBits 0, an
                    // input of 127.5 gives a ratio of 0.5.
                    if (pfDevicePower < MaxBits || pfDevicePower > MinBits)
                        pfDevicePower = MinBits;

                    float fRatio = (MinBits - pfDevicePower) / (MinBits - MaxBits);
                    fPower = fRatio * MaxWatts;
                }
            }
            else
            {
                if (MaxBits > MinBits)
                {
                    if (pfDevicePower > MaxBits || pfDevicePower < MinBits)
                        pfDevicePower = MinBits;

                    // The arithmetic is float because pfDevicePower is a float. MinBits 10,
                    // MaxBits 250 and an input of 130 give 120 * 100 / 240 = 50, the inverse of
                    // the CalcLogicalPower example.
                    fPower = (pfDevicePower - MinBits) * 100 / (MaxBits - MinBits);
                }
                else
                {
                    if (pfDevicePower < MaxBits || pfDevicePower > MinBits)
                        pfDevicePower = MinBits;

                    fPower = (MinBits - pfDevicePower) * 100 / (MinBits - MaxBits);
                }
            }

            // Percent results are capped at 100; watts results are not capped here. Both are
            // floored at 0.
            if (!WattsFlag)
                fPower = Math.Min(fPower, 100);

            return Math.Max(fPower, 0);
        }

        /// <summary>
        /// FindLaserFile
        /// </summary>
        static public string FindLaserFile( string pstrDisplayName, string pstrPath, string pstrSuggestedFile )
        {
            // An empty name or path returns the empty string, which is also the result when
            // nothing matches. A match is returned as a bare file name, never as a path.
            if ( pstrDisplayName.Length == 0 || pstrPath.Length == 0 )
                return "";

            //if asked to check a suggested file first, do that.
            if ( pstrSuggestedFile.Length > 0 )
            {
                // The suggested file is tried first and returned as given, so a correct guess
                // avoids opening every file in the folder.
                string strPathFile = Path.Combine( pstrPath, pstrSuggestedFile );
                if ( File.Exists( strPathFile ) )
                {
                    IniFile Lsr = new IniFile( strPathFile );
                    // The match uses the [LASER] name as stored. ToFile with a unique id stores
                    // the name with " (id)" appended, so the display name must include that suffix
                    // to match. CompareTo is culture-aware and case-sensitive.
                    string strLaserName = Lsr.ReadString( "LASER", "name", "" );
                    if ( strLaserName.CompareTo( pstrDisplayName ) == 0 )
                    {
                        return pstrSuggestedFile;
                    }
                }
            }

            //go through all the files in the input path and find the file whose laser name matches
            string[] strFiles = Directory.GetFiles( pstrPath );
            // Every file in the folder is tried, not only .cfg files, and the suggested file is
            // opened a second time in this scan.
            if ( strFiles.Length == 0 )
            {
                return "";
            }

            // The first match in Directory.GetFiles order wins, and that order is not guaranteed,
            // so when two files hold the same name either may be returned.
            foreach ( string strPathFileTmp in strFiles )
            {
                // Each file is opened as an INI file whatever its format. A file with no [LASER]
                // name yields an empty name, which cannot match because empty display names were
                // rejected at the start.
                IniFile Lsr = new IniFile( strPathFileTmp );
                string strLaserName = Lsr.ReadString( "LASER", "name", "" );
                if ( strLaserName.CompareTo( pstrDisplayName ) == 0 )
                {
                    return Path.GetFileName( strPathFileTmp );
                }
            }

            return "";
        }

        /// <summary>
        /// NextLaserFile
        /// </summary>
        static public string NextLaserFile( string pstrPath )
        {
            // Looks only at files named laser*.cfg; with none, numbering starts at laser00.cfg.
            string[] strFiles = Directory.GetFiles( pstrPath, "laser*.cfg" );
            if ( strFiles.Length == 0 )
                return "laser00.cfg";

            int iLaserFile = 0;

            foreach ( string strPathFile in strFiles )
            {
                // The text after laser in the name without extension must parse as an int. Names
                // that do not, such as laserA.cfg, throw inside the try and are skipped.
                try
                {
                    string strFile = Path.GetFileNameWithoutExtension( strPathFile );
                    // "laser".Length is 5, so laser07 yields "07", which parses as 7.
                    int i = Convert.ToInt32( strFile.Substring( "laser".Length ) );
                    iLaserFile = Math.Max( i, iLaserFile );
                }
                catch ( Exception )
                {
                }
            }

            // One past the highest number found. Example: laser00.cfg and laser07.cfg give 8 and
            // laser08.cfg; if only unparsable names exist, the result is laser01.cfg.
            ++iLaserFile;

            // Numbers below 10 get a leading zero to make two digits; 10 and above are written as
            // they are, so laser99.cfg is followed by laser100.cfg.
            string str = (iLaserFile < 10) ? "laser0{0}.cfg" : "laser{0}.cfg";

            return string.Format( str, iLaserFile );
        }

        /// <summary>
        /// Reads an init or deinit entry as text whether the collection holds a byte array or a
        /// string. A byte array is decoded as ASCII over its ArrayEx.ValueLength prefix; any other
        /// type, including null, yields null, which callers turn into an empty string.
        /// </summary>
        private static string EntryToString( object poEntry )
        {
            // The as cast gives null for a string or null entry, which sends it to the second
            // return.
            byte[] bEntry = poEntry as byte[];
            if ( bEntry != null )
                return Encoding.ASCII.GetString(bEntry, 0, ArrayEx.ValueLength(bEntry, 0, bEntry.Length, Encoding.ASCII));
            return poEntry as string;
        }

        /// <summary>
        /// Loads values from an INI file over the current ones and returns the [LEC] id, or the
        /// empty string when there is none. Most keys pass the current value as their default, so a
        /// key missing from the file leaves that value unchanged. Keys this method never reads,
        /// such as LaserMOD2High and SyncPowerAndGate, are never touched.
        /// </summary>
        public string FromFile( string pstrFileName )
        {
            // One 260-character buffer is reused for every string read, and each call overwrites
            // it.
            StringBuilder sb = new StringBuilder( 260 );
            string strUniqueId = "";
            // The id default is empty, so a zero length here means the file has no id.
            int iLen = IniFile.GetPrivateProfileString("LEC", "id", "", sb, 260, pstrFileName);
            if (iLen != 0)
            {
                strUniqueId = sb.ToString();
            }

            // The current LaserName is the default, so a file without a name keeps it.
            iLen = IniFile.GetPrivateProfileString("LASER", "name", LaserName, sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                LaserName = sb.ToString();
            }
            // Removes the unique id that ToFile(name, id) appended, so the in-memory name is the
            // plain one.
            if ( strUniqueId.Length > 0 )
            {
                int i = LaserName.IndexOf( strUniqueId );
                if ( i != -1 )
                {
                    // Example: the name "Fiber 20W (A12)" with id A12 finds the id at 11 and keeps
                    // the first 10 characters, "Fiber 20W ", which trim to "Fiber 20W". The
                    // bracket before the id and everything after it are dropped.
                    LaserName = LaserName.Substring( 0, i - 1 ).Trim( );
                }
            }

            // Integer keys pass the current value as the default, so a missing key keeps it.
            LaserType = IniFile.GetPrivateProfileInt( "LASER", "type", LaserType, pstrFileName );
            LaserPowerMap = IniFile.GetPrivateProfileInt( "CONFIG", "laserpowermap", LaserPowerMap, pstrFileName );
            Analog2 = IniFile.GetPrivateProfileInt( "CONFIG", "analog2", Analog2, pstrFileName );

            // Float keys are read as text and parsed with usCulture, so the file must use a point
            // as the decimal separator. Text that does not parse throws a FormatException and
            // stops the load partway, with the values read before it already changed.
            iLen = IniFile.GetPrivateProfileString("CONFIG", "minfrequency", MinFrequency.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MinFrequency = Convert.ToSingle(sb.ToString(), usCulture);
            }
            iLen = IniFile.GetPrivateProfileString("CONFIG", "maxfrequency", MaxFrequency.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MaxFrequency = Convert.ToSingle(sb.ToString(), usCulture);
            }
            iLen = IniFile.GetPrivateProfileString("CONFIG", "minwatts", MinWatts.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MinWatts = Convert.ToSingle(sb.ToString(), usCulture);
            }
            iLen = IniFile.GetPrivateProfileString("CONFIG", "maxwatts", MaxWatts.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MaxWatts = Convert.ToSingle(sb.ToString(), usCulture);
            }
            iLen = IniFile.GetPrivateProfileString("CONFIG", "minpulsewidth", MinPulseWidth.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MinPulseWidth = Convert.ToSingle(sb.ToString(), usCulture);
            }
            iLen = IniFile.GetPrivateProfileString("CONFIG", "maxpulsewidth", MaxPulseWidth.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MaxPulseWidth = Convert.ToSingle(sb.ToString(), usCulture);
            }

            MinBits = IniFile.GetPrivateProfileInt( "CONFIG", "minbits", MinBits, pstrFileName );
            MaxBits = IniFile.GetPrivateProfileInt( "CONFIG", "maxbits", MaxBits, pstrFileName );
            InitBits = IniFile.GetPrivateProfileInt( "CONFIG", "initbits", InitBits, pstrFileName );
            iLen = IniFile.GetPrivateProfileString("CONFIG", "minvolts", MinVolts.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MinVolts = Convert.ToSingle(sb.ToString(), usCulture);
            }
            iLen = IniFile.GetPrivateProfileString("CONFIG", "maxvolts", MaxVolts.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                MaxVolts = Convert.ToSingle(sb.ToString(), usCulture);
            }
            // Unsigned values pass through int for the INI call and are cast back to uint.
            EnableDelay = (uint)IniFile.GetPrivateProfileInt( "CONFIG", "enabledelay", (int)EnableDelay, pstrFileName );
            EnableTimeout = (uint)IniFile.GetPrivateProfileInt( "CONFIG", "enabletimeout", (int)EnableTimeout, pstrFileName );
            LaserTiming = (uint)IniFile.GetPrivateProfileInt( "CONFIG", "timing", (int)LaserTiming, pstrFileName );
            LaserModDelay = (uint)IniFile.GetPrivateProfileInt( "CONFIG", "lasermoddelay", (int)LaserModDelay, pstrFileName );

            // Flags are stored as integers, and any nonzero value means true. The keys cross over:
            // knobpower feeds ExtPwrCtrl and extpwrctrl feeds UseExtPwrCtrl. ToFile writes the
            // same pairing, so both values round-trip.
            ExtPwrCtrl = (IniFile.GetPrivateProfileInt("CONFIG", "knobpower", ExtPwrCtrl ? 1 : 0, pstrFileName) != 0);
            UseExtPwrCtrl = (IniFile.GetPrivateProfileInt("CONFIG", "extpwrctrl", UseExtPwrCtrl ? 1 : 0, pstrFileName) != 0);
            VisiblePointer = (IniFile.GetPrivateProfileInt("CONFIG", "visiblepointer", VisiblePointer ? 1 : 0, pstrFileName) != 0);

            FpsPosition = IniFile.GetPrivateProfileInt( "CONFIG", "fpspos", FpsPosition, pstrFileName );
            FpsWidth = IniFile.GetPrivateProfileInt( "CONFIG", "fps", FpsWidth, pstrFileName );
            TickleWidth = IniFile.GetPrivateProfileInt( "CONFIG", "ticklewidth", TickleWidth, pstrFileName );
            iLen = IniFile.GetPrivateProfileString("CONFIG", "ticklefrequency", TickleFrequency.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                TickleFrequency = Convert.ToSingle(sb.ToString(), usCulture);
            }
            TickleWidth2 = IniFile.GetPrivateProfileInt( "CONFIG", "ticklewidth2", TickleWidth2, pstrFileName );
            iLen = IniFile.GetPrivateProfileString("CONFIG", "ticklefrequency2", TickleFrequency2.ToString(), sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                TickleFrequency2 = Convert.ToSingle(sb.ToString(), usCulture);
            }
            MinDutyCycle = IniFile.GetPrivateProfileInt( "CONFIG", "mindutycycle", MinDutyCycle, pstrFileName );
            MaxDutyCycle = IniFile.GetPrivateProfileInt( "CONFIG", "maxdutycycle", MaxDutyCycle, pstrFileName );
            // laserdelay is first probed with an empty default, so LaserPowerDelay changes only
            // when the key exists. The file holds the delay divided by 1000: a stored 5 becomes
            // 5000, and because ToFile divides with integer division, 5500 is written as 5 and
            // reads back as 5000.
            iLen = IniFile.GetPrivateProfileString("CONFIG", "laserdelay", "", sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                LaserPowerDelay = IniFile.GetPrivateProfileInt( "CONFIG", "laserdelay", LaserPowerDelay / 1000, pstrFileName ) * 1000;
            }

            // The display keys are inverted: showpower 0 sets FixedPower true and any other number
            // sets it false. ToFile writes the opposite digit to match.
            FixedPower = (IniFile.GetPrivateProfileInt("DISPLAY", "showpower", FixedPower ? 1 : 0, pstrFileName) == 0);
            FixedFreq = (IniFile.GetPrivateProfileInt("DISPLAY", "showfrequency", FixedFreq ? 1 : 0, pstrFileName) == 0);
            FixedPW = (IniFile.GetPrivateProfileInt("DISPLAY", "showpulsewidth", FixedPW ? 1 : 0, pstrFileName) == 0);
            // A laserpowerunits value of % selects percent mode; any other text, including empty,
            // selects watts. The buffer is tested whatever length comes back. The default keeps
            // the current mode when the key is missing: empty when WattsFlag is already true, %
            // when it is false.
            iLen = IniFile.GetPrivateProfileString("DISPLAY", "laserpowerunits", WattsFlag ? "" : "%", sb, 260, pstrFileName);
            WattsFlag = (sb.ToString().CompareTo("%") != 0);
            // The current EightBitName is the default, so a missing key keeps it.
            iLen = IniFile.GetPrivateProfileString("DISPLAY", "eightbitname", EightBitName, sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                EightBitName = sb.ToString();
            }

            LaserEnableHigh = (IniFile.GetPrivateProfileInt("CONFIG", "laserenableactivehigh", LaserEnableHigh ? 1 : 0, pstrFileName) != 0);
            LaserOnHigh = (IniFile.GetPrivateProfileInt("CONFIG", "lasergateactivehigh", LaserOnHigh ? 1 : 0, pstrFileName) != 0);
            LaserOn2High = (IniFile.GetPrivateProfileInt("CONFIG", "lasergate2activehigh", LaserOn2High ? 1 : 0, pstrFileName) != 0);
            // EightBitHigh is kept only in the INI file; the packet, the XML and Equals do not use
            // it.
            EightBitHigh = (IniFile.GetPrivateProfileInt("CONFIG", "eightbitactivehigh", EightBitHigh ? 1 : 0, pstrFileName) != 0);
            // lasergate2config is a plain integer, stored as it is.
            LaserOn2Cfg = IniFile.GetPrivateProfileInt( "CONFIG", "lasergate2config", LaserOn2Cfg, pstrFileName );
            LaserPowerMode = (IniFile.GetPrivateProfileInt("CONFIG", "laserpower7bits", LaserPowerMode ? 1 : 0, pstrFileName) != 0);
            LaserFPKHigh = (IniFile.GetPrivateProfileInt("CONFIG", "laserfpkactivehigh", LaserFPKHigh ? 1 : 0, pstrFileName) != 0);
            LaserMOD1High = (IniFile.GetPrivateProfileInt("CONFIG", "lasermodactivehigh", LaserMOD1High ? 1 : 0, pstrFileName) != 0);

            InitLaser = (IniFile.GetPrivateProfileInt("CONFIG", "initlaser", InitLaser ? 1 : 0, pstrFileName) != 0);
            // inittype is a plain integer, stored as it is.
            InitType = IniFile.GetPrivateProfileInt( "CONFIG", "inittype", InitType, pstrFileName );

            // Each interlock string is replaced only when the returned length is nonzero, with the
            // current value as the default.
            iLen = IniFile.GetPrivateProfileString("INTERLOCKS", "endofline", LineEnd, sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                LineEnd = sb.ToString();
            }
            iLen = IniFile.GetPrivateProfileString("INTERLOCKS", "delimiter", Delimiter, sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                Delimiter = sb.ToString();
            }
            // BaudRate passes through int for the INI call and is cast back to uint.
            BaudRate = (uint)IniFile.GetPrivateProfileInt( "INTERLOCKS", "baudrate", (int)BaudRate, pstrFileName );
            // The entry is read as text whether it holds a string or a byte array, and is stored
            // back as ASCII bytes like the packet constructor's entries. Only entry 0 is kept in
            // the file.
            string strInitString = EntryToString(InitStrings[0]);
            iLen = IniFile.GetPrivateProfileString("INTERLOCKS", "initstring", strInitString == null ? "" : strInitString, sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                InitStrings[0] = Encoding.ASCII.GetBytes(sb.ToString());
            }

            string strDeinitString = EntryToString(DeinitStrings[0]);
            iLen = IniFile.GetPrivateProfileString("INTERLOCKS", "deinitstring", strDeinitString == null ? "" : strDeinitString, sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                DeinitStrings[0] = Encoding.ASCII.GetBytes(sb.ToString());
            }

            iLen = IniFile.GetPrivateProfileString("INTERLOCKS", "file", InterlockTxtFile, sb, 260, pstrFileName);
            if ( iLen != 0 )
            {
                InterlockTxtFile = sb.ToString();
            }

            //read the correction table
            IniFile inifile = new IniFile( pstrFileName );
            // Every string ReadSection returns for CORRECTION must parse as an int, or
            // Convert.ToInt32 throws. Existing slots are overwritten in order and extra values are
            // appended, so the table never shrinks: 10 values over a 256-entry table change only
            // the first 10.
            StringCollection ctValues = inifile.ReadSection( "CORRECTION" );
            int iCounter = 0;
            foreach ( string strValue in ctValues )
            {
                if ( iCounter < CorrTable.Count )
                    CorrTable[iCounter] = Convert.ToInt32( strValue );
                else
                {
                    CorrTable.Add( Convert.ToInt32( strValue ) );
                }

                ++iCounter;
            }

            // The id read at the start, with the name already stripped of it.
            return strUniqueId;
        }

        /// <summary>
        /// Writes the file with an [LEC] id and a name that carries the id. ToFile(file) first
        /// writes the plain name, and the block below then overwrites it, so the order of these
        /// calls matters. FromFile strips the suffix again on load.
        /// </summary>
        public void ToFile( string pstrFileName, string pstrUniqueId )
        {
            //write header
            if ( pstrUniqueId.Length > 0 )
            {
                // The id is written only when it is non-empty; with an empty id this overload
                // writes the same keys as ToFile(file).
                IniFile.WritePrivateProfileString( "LEC", "id", pstrUniqueId, pstrFileName );
            }

            //save values to file
            ToFile( pstrFileName );

            //append the unique id to the laser name unless it is already there
            if ( pstrUniqueId.Length > 0 && LaserName.IndexOf( pstrUniqueId ) == -1 )
            {
                // Example: the name Fiber 20W with id A12 is stored as "Fiber 20W (A12)". A name
                // that already contains the id is left as ToFile(file) wrote it, so the suffix is
                // never doubled.
                IniFile.WritePrivateProfileString( "LASER", "name", LaserName + " (" + pstrUniqueId + ")", pstrFileName );
            }
        }

        /// <summary>
        /// Writes every [LASER], [CONFIG], [DISPLAY] and [INTERLOCKS] key that FromFile reads, with
        /// the same section and key names, then the correction table and an END section. Each key
        /// is written in its own static call, identified by the file name.
        /// </summary>
        public void ToFile( string pstrFileName )
        {
            //write header
            IniFile.WritePrivateProfileString("HEADER", "Company", "Copyright © 2010 CalriNo Inc.", pstrFileName);
            IniFile.WritePrivateProfileString("HEADER", "Title", "Laser Configuration File", pstrFileName);
            // Modified is set to today's date in the current culture's short format.
            IniFile.WritePrivateProfileString("HEADER", "Modified", DateTime.Now.ToShortDateString(), pstrFileName);

            //write laser config settings to the file
            IniFile.WritePrivateProfileString( "LASER", "name", LaserName, pstrFileName );
            IniFile.WritePrivateProfileString( "LASER", "type", LaserType.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "laserpowermap", LaserPowerMap.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "analog2", Analog2.ToString( ), pstrFileName );
            // Floats use usCulture so that FromFile's en-US parse reads them back; integers and
            // unsigned values use plain ToString.
            IniFile.WritePrivateProfileString( "CONFIG", "minwatts", MinWatts.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "maxwatts", MaxWatts.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "minbits", MinBits.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "maxbits", MaxBits.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "initbits", InitBits.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "minvolts", MinVolts.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "maxvolts", MaxVolts.ToString(usCulture), pstrFileName );

            // Flags are written as 1 or 0, which FromFile reads back with its nonzero test.
            IniFile.WritePrivateProfileString( "CONFIG", "knobpower", ExtPwrCtrl?"1":"0", pstrFileName );
            IniFile.WritePrivateProfileString("CONFIG", "visiblepointer", VisiblePointer ? "1" : "0", pstrFileName);

            IniFile.WritePrivateProfileString( "CONFIG", "fps", FpsWidth.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "ticklewidth", TickleWidth.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "ticklefrequency", TickleFrequency.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "mindutycycle", MinDutyCycle.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "maxdutycycle", MaxDutyCycle.ToString( ), pstrFileName );
            // Integer division by 1000, the inverse of the multiplication in FromFile; any
            // remainder below 1000 is not kept.
            IniFile.WritePrivateProfileString( "CONFIG", "laserdelay", (LaserPowerDelay / 1000).ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "enabledelay", EnableDelay.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "enabletimeout", EnableTimeout.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "minfrequency", MinFrequency.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "maxfrequency", MaxFrequency.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "minpulsewidth", MinPulseWidth.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "maxpulsewidth", MaxPulseWidth.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "fpspos", FpsPosition.ToString( ), pstrFileName );

            IniFile.WritePrivateProfileString( "CONFIG", "initlaser", InitLaser ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "inittype", InitType.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "extpwrctrl", UseExtPwrCtrl ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "timing", LaserTiming.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "lasermoddelay", LaserModDelay.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "ticklewidth2", TickleWidth2.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "ticklefrequency2", TickleFrequency2.ToString(usCulture), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "laserenableactivehigh", LaserEnableHigh ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "lasergateactivehigh", LaserOnHigh ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "lasergate2activehigh", LaserOn2High ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "eightbitactivehigh", EightBitHigh ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "lasergate2config", LaserOn2Cfg.ToString( ), pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "laserpower7bits", LaserPowerMode ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "laserfpkactivehigh", LaserFPKHigh ? "1" : "0", pstrFileName );
            IniFile.WritePrivateProfileString( "CONFIG", "lasermodactivehigh", LaserMOD1High ? "1" : "0", pstrFileName );

            // The display keys store the inverse of the Fixed flags, so FixedPower true writes
            // showpower 0.
            IniFile.WritePrivateProfileString( "DISPLAY", "showpower", FixedPower ? "0" : "1", pstrFileName );
            IniFile.WritePrivateProfileString( "DISPLAY", "showfrequency", FixedFreq ? "0" : "1", pstrFileName );
            IniFile.WritePrivateProfileString( "DISPLAY", "showpulsewidth", FixedPW ? "0" : "1", pstrFileName );
            // Empty text means watts and % means percent, matching the test in FromFile.
            IniFile.WritePrivateProfileString( "DISPLAY", "laserpowerunits", WattsFlag ? "" : "%", pstrFileName );
            IniFile.WritePrivateProfileString( "DISPLAY", "eightbitname", EightBitName, pstrFileName );

            IniFile.WritePrivateProfileString( "INTERLOCKS", "endofline", LineEnd, pstrFileName );
            IniFile.WritePrivateProfileString( "INTERLOCKS", "delimiter", Delimiter, pstrFileName );
            IniFile.WritePrivateProfileString( "INTERLOCKS", "baudrate", BaudRate.ToString( ), pstrFileName );

            // Only entry 0 is saved, as text, whether it holds a string or a byte array; otherwise
            // an empty value is written.
            string strInitString = EntryToString(InitStrings[0]);
            IniFile.WritePrivateProfileString( "INTERLOCKS", "initstring", strInitString == null ? "" : strInitString, pstrFileName );
            string strDeinitString = EntryToString(DeinitStrings[0]);
            IniFile.WritePrivateProfileString( "INTERLOCKS", "deinitstring", strDeinitString == null ? "" : strDeinitString, pstrFileName );

            IniFile.WritePrivateProfileString( "INTERLOCKS", "file", InterlockTxtFile, pstrFileName );

            //write the correction table to file
            StringCollection ctValues = new StringCollection( );
            // The whole CorrTable is written, one string per entry unboxed as int, as the
            // CORRECTION section that FromFile reads back in order.
            foreach ( int iValue in CorrTable )
            {
                ctValues.Add( iValue.ToString( ) );
            }

            // An IniFile instance is needed only for these section writes; the key writes above
            // use static calls with the file name.
            IniFile inifile = new IniFile( pstrFileName );
            inifile.WriteSection( "CORRECTION", ctValues );

            // The collection is reused for an END section holding one empty entry, written after
            // CORRECTION.
            ctValues.Clear();
            ctValues.Add("");
            inifile.WriteSection( "END", ctValues );
        }
    }
}
