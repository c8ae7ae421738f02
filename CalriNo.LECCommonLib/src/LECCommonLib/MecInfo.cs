/*
 * Parses fixed-layout binary records into three value holders: buffer parameters, a message reply
 * and a status block. Each constructor zeroes its fields, then reads them in declaration order
 * from offset 0 with BitConverter in host byte order, advancing a running offset. A short array
 * leaves the trailing fields at zero instead of failing, provided it ends on a field boundary.
 * Every field also has a setter, so a value can be edited or built without any record.
 */
using System;
using System.Text;
using CalriNo.SolbeLia;

namespace CalriNo.LECCommonLib
{
    //mec_buffer_params		59	0	532	last_error_code
    public struct	MecBufferParams
    {//		  read  begin	size	last_error_code names		type	meanning			owner
        //		 -----  ----	----	--------------	-----		-------				-----
        public const int Size = 532;
        
        private int m_iBufferSize;				//	 + 	0 	+4		  		   	int		total bytes			Engine
		private int m_iSegmentSize;				//		+4 	+4		  		   	int		max bytes per seg	Engine
        private int m_iNumSegments;				//   	+8 	+4		-1 		   	int		number of segments	Engine
        private string m_strMappedFileName;		//  	+12 +512	""	    	"MappedFileCapOut"		

        public int BufferSize
        {
            get { return m_iBufferSize; }
            set { m_iBufferSize = value; }
        }
        public int SegmentSize
        {
            get { return m_iSegmentSize; }
            set { m_iSegmentSize = value; }
        }
        public int NumSegments
        {
            get { return m_iNumSegments; }
            set { m_iNumSegments = value; }
        }
        public string MappedFileName
        {
            get { return m_strMappedFileName; }
            set { m_strMappedFileName = value; }
        }

        /// <summary>
        /// A null array throws at the first Length check. Each guard only tests that a field's
        /// first byte exists, so accepted lengths are 0, 4, 8 or at least 12; an empty array leaves
        /// every default in place.
        /// </summary>
        public MecBufferParams( byte[] pbyteRecord )
        {
            // A struct constructor must assign every field before it returns; these values also
            // stand for any field the array is too short to hold.
            m_iBufferSize = 0;
            m_iSegmentSize = 0;
            m_iNumSegments = 0;
            m_strMappedFileName = "";

            int iOffset = 0;
            if ( iOffset < pbyteRecord.Length )
            {
                m_iBufferSize = BitConverter.ToInt32( pbyteRecord, iOffset );
                iOffset += 4;
            }
            if (iOffset < pbyteRecord.Length)
            {
                m_iSegmentSize = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
            if (iOffset < pbyteRecord.Length)
            {
                m_iNumSegments = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
            if (iOffset < pbyteRecord.Length)
            {
                // All bytes from offset 12 to the end of the array are offered to
                // ArrayEx.ValueLength, and its result sets how many bytes are decoded as UTF-16
                // (Encoding.Unicode) into the name.
                int viMaxBytes = ArrayEx.ValueLength(pbyteRecord, iOffset, pbyteRecord.Length - (iOffset));
                m_strMappedFileName = Encoding.Unicode.GetString(pbyteRecord, iOffset, viMaxBytes);
            }
        }
	}

    // 4 bytes
    public struct MecMessageReply
    {
        public const int Size = 4;

        private short m_sStatus;								//	+0	  +2	-1	 	int		Previous status		Engine
        private short m_sReply;	         		 				//	+2	  +2	-1		int		Last reply errcode	Engine

        /// <summary>
        /// Uses the same guarded reading with 2-byte fields: lengths 0, 2 or at least 4 are
        /// accepted, and an empty array leaves Status and Reply at 0.
        /// </summary>
        public MecMessageReply( byte[] pbyteRecord )
        {
            m_sStatus = 0;
            m_sReply = 0;

            int iOffset = 0;
            if (iOffset < pbyteRecord.Length)
            {
                m_sStatus = BitConverter.ToInt16(pbyteRecord, iOffset);
                iOffset += 2;
            }
            if (iOffset < pbyteRecord.Length)
            {
                m_sReply = BitConverter.ToInt16(pbyteRecord, iOffset);
                iOffset += 2;
            }
        }

        public short Status
        {
            get { return m_sStatus; }
            set { m_sStatus = value; }
        }

        public short Reply
        {
            get { return m_sReply; }
            set { m_sReply = value; }
        }
	}

    //MEC_STATUS 62 2504 2532 last_record 
    public class MecStatus
    {//		  read  begin 	size	last_error_code	names		type		meaning				owner
	//		 -----  ----  ----	--------------	-----		----		-------	 			-----
	    public const int Size = 28;

		private int m_iDriverStatus;             	//	+6	  +4	-1		     	int		status		 		DeviceLib
		private int m_iFPGAStatus;               	//	+10	  +4	-1		     	int		status			 	DeviceLib
		private int m_iFreeBufferSegments;       	//	+14	  +4	-1		     	int		number of segs		DeviceLib
		private int m_iMessagesInQueue;          	//	+18	  +4	-1		     	int		number of messages	DeviceLib
		private byte m_byteRevisionMajor;        	//	+22   +1	16#FF	     	BYTE	software major revision	DeviceLib
		private byte m_byteRevisionMinor;        	//	+23   +1	16#FF	     	BYTE	software minor revision	DeviceLib
		private byte m_byteRevisionFix;          	//	+24	  +1	16#FF	     	BYTE	software fix revision	DeviceLib
		private byte m_bytePadding;             	//	+25	  +1	16#FF	     	BYTE	padding for alignment	DeviceLib
		private int m_iFPGARevision;             	//	+26	  +4	-1		     	int		revision of current fpga DeviceLib  
		private int m_iFPGABootErrorCode;        	//  +30	  +4	-1		     	int		error code from fpga boot DeviceLib 


        /// <summary>
        /// Offsets count from the start of pbyteRecord: the four ints sit at 0, 4, 8 and 12, the
        /// revision and padding bytes at 16 to 19, FPGARevision at 20 and FPGABootErrorCode at 24,
        /// ending at byte 28, which matches Size.
        /// </summary>
        public MecStatus(byte[] pbyteRecord)
        {
            m_iDriverStatus = 0;
            m_iFPGAStatus = 0;
            m_iFreeBufferSegments = 0;
            m_iMessagesInQueue = 0;
            m_byteRevisionMajor = 0;
            m_byteRevisionMinor = 0;
            m_byteRevisionFix = 0;
            m_bytePadding = 0;
            m_iFPGARevision = 0;
            m_iFPGABootErrorCode = 0;

            int iOffset = 0;
            if (iOffset < pbyteRecord.Length)
            {
                m_iDriverStatus = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_iFPGAStatus = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_iFreeBufferSegments = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_iMessagesInQueue = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
            // The single-byte fields make any length from 16 to 20 acceptable; the two ints after
            // them need a length of exactly 20, exactly 24, or at least 28.
            if ( iOffset < pbyteRecord.Length )
            {
                m_byteRevisionMajor = pbyteRecord[iOffset];
                iOffset += 1;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_byteRevisionMinor = pbyteRecord[iOffset];
                iOffset += 1;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_byteRevisionFix = pbyteRecord[iOffset];
                iOffset += 1;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_bytePadding = pbyteRecord[iOffset];
                iOffset += 1;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_iFPGARevision = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
            if ( iOffset < pbyteRecord.Length )
            {
                m_iFPGABootErrorCode = BitConverter.ToInt32(pbyteRecord, iOffset);
                iOffset += 4;
            }
        }

        public int DriverStatus
        {
            get { return m_iDriverStatus; }
            set { m_iDriverStatus = value; }
        }

        public int FPGAStatus
        {
            get { return m_iFPGAStatus; }
            set { m_iFPGAStatus = value; }
        }

        public int FreeBufferSegments
        {
            get { return m_iFreeBufferSegments; }
            set { m_iFreeBufferSegments = value; }
        }

        public int MessagesInQueue
        {
            get { return m_iMessagesInQueue; }
            set { m_iMessagesInQueue = value; }
        }

        public byte RevisionMajor
        {
            get { return m_byteRevisionMajor; }
            set { m_byteRevisionMajor = value; }
        }

        public byte RevisionMinor
        {
            get { return m_byteRevisionMinor; }
            set { m_byteRevisionMinor = value; }
        }

        public byte RevisionFix
        {
            get { return m_byteRevisionFix; }
            set { m_byteRevisionFix = value; }
        }

        public byte Padding
        {
            get { return m_bytePadding; }
            set { m_bytePadding = value; }
        }

        public int FPGARevision
        {
            get { return m_iFPGARevision; }
            set { m_iFPGARevision = value; }
        }

        public int FPGABootErrorCode
        {
            get { return m_iFPGABootErrorCode; }
            set { m_iFPGABootErrorCode = value; }
        }
    }
}
