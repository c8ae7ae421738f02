using System;
namespace CalriNo.SolbeLia {

    /// <summary>
    /// Summary description for TransmitPacket.
    /// Defines the header that wraps a data packet being transmitted.
    /// </summary>
    public class TransmitPacket {

        #region - Constants -

		/// <summary>
		/// Contains the size that an IP address will normally be returned in
        /// when being sent via a packet.
		/// </summary>
        public const int IPLength = 8;

		/// <summary>
		/// Contains the magic identifier that this packet will contain on future
		/// transmissions.  It allows us to ensure that the packet being worked on
		/// is in fact what we are interested in.
		/// </summary>
		public const string TransmitIdentify = "LECt";

		#endregion - Constants

        #region - Class Variables -

        /// <summary>
        /// Protocol
        /// 
        /// Defines a readonly which contains the converted version of the Transmit
        /// identifier.
        /// </summary>
        public readonly byte[] Protocol		= 
			new System.Text.ASCIIEncoding().GetBytes(TransmitIdentify);

        /// <summary>
        /// m_uiProtocolVersion
        /// 
        /// Contains what protocol version we have been created / packeted as.
        /// </summary>
		uint	m_uiProtocolVersion;

        /// <summary>
        /// m_ipAddress
        /// 
        /// Contains the destination address to which we are sending this packet to.
        /// </summary>
        System.Net.IPAddress	m_ipAddress;

        /// <summary>
        /// m_ipRequestAddress
        /// 
        /// Contains the originator address that we sent this data packet from.
        /// </summary>
        System.Net.IPAddress	m_ipRequestAddress;

        /// <summary>
        /// m_uiOpcode
        /// 
        /// Contains the raw opcode of the contained object.
        /// </summary>
        uint	m_uiOpcode;

		/// <summary>
		/// m_uiDataSize
		/// 
		/// Contains the raw size of the remainder of the data packet (after the 
        /// header section that is being handled at this time).
		/// </summary>
		uint	m_uiDataSize;

        /// <summary>
        /// Data
        /// 
        /// Contains the raw data packet to be used / transmitted / etc.
        /// </summary>
        public byte[]	Data;

        #endregion - Class Variables

        /// <summary>
        /// Initialize()
        /// 
        /// Given an object, reset it to default.
        /// </summary>
        void Initialize() {
			// The version defaults to 1, so a stream that ends right after the magic ID still
			// reports version 1.
			m_uiProtocolVersion			= 1;
			m_uiOpcode					= 0;
			m_uiDataSize				= 0;
            m_ipAddress                 = null;
            m_ipRequestAddress          = null;
        }

		#region - Constructors -

        /// <summary>
        /// TransmitPacket()
        /// 
        /// Constructor with no arguments
        /// </summary>
        public TransmitPacket() {
            Initialize();
        }

		/// <summary>
		/// TransmitPacket()
		/// 
		/// Constructor that uses a configuration sent as bytes.
		/// 
		/// This code is designed to be flexible in nature - as long as a 
		/// new configuration packet is spec'd with a variable size, this
		/// will work.  However it does expect the following to create
		/// the packet regardless:
        ///     4   Protocol Identifier
        ///     4   Protocol Version
        ///     8   Destination Address
        ///     8   Source address
        ///     4   Opcode
        ///     4   Data size (though this is created at packet generation time)
		/// </summary>
		/// <param name="pbPacketStream">The stream of data to use when generating the object</param>
		public TransmitPacket(byte[] pbPacketStream) {
            Initialize();
			int iIncr						= 0;

			//
			// Quick size check
			if ( pbPacketStream.Length <= iIncr ) {
				// An empty stream yields a default packet.
				return;
			}

			//
			// Verify we have a Configuration of some form (there can be multiple sub types)
			if ( ArrayEx.CompareTo(pbPacketStream, Protocol, Protocol.Length) == false ) {
				// A stream without the magic ID leaves every field at its Initialize default
				// instead of throwing.
				return;
			}
			else {
				iIncr					+= Protocol.Length;
			}

            //
            // Again a quick size check
			if ( pbPacketStream.Length <= iIncr ) {
				return;
			}

            //
            // Pull the protocol version from the stream
            m_uiProtocolVersion         = System.BitConverter.ToUInt32(pbPacketStream, iIncr);
            // BitConverter reads and writes in the machine's byte order, so a stream only
            // round-trips between hosts of the same endianness.
            iIncr                       += 4;

            //
            // Again a quick size check
			if ( pbPacketStream.Length <= iIncr ) {
				return;
			}

            //
            // Pull the Destination address from the stream
			string strFormat			= "{0}.{1}.{2}.{3}";
			string strTmp;
            object[] paData             = { Convert.ToInt32(pbPacketStream[iIncr]), 
                                                Convert.ToInt32(pbPacketStream[iIncr+1]), 
                                                Convert.ToInt32(pbPacketStream[iIncr+2]), 
                                                Convert.ToInt32(pbPacketStream[iIncr+3])};
            strTmp                      = String.Format(strFormat, paData);
			// String.Format plus Parse turns the four bytes into an IPAddress. Each value is 0 to
			// 255, so the dotted string is always a valid IPv4 form.
			m_ipAddress					= System.Net.IPAddress.Parse(strTmp);;

            // The full IPLength of 8 is skipped even though only 4 bytes were used, keeping the
            // next field aligned with what ToBytes writes.
            iIncr						+= IPLength;

            //
            // Again a quick size check
			if ( pbPacketStream.Length <= iIncr ) {
				return;
			}

			//
            // Pull the Request Originator address from the stream
            strFormat			        = "{0}.{1}.{2}.{3}";
            paData                      = new object[4]{ Convert.ToInt32(pbPacketStream[iIncr]), 
                                                Convert.ToInt32(pbPacketStream[iIncr+1]), 
                                                Convert.ToInt32(pbPacketStream[iIncr+2]), 
                                                Convert.ToInt32(pbPacketStream[iIncr+3])};
            strTmp                      = String.Format(strFormat, paData);
            m_ipRequestAddress          = System.Net.IPAddress.Parse(strTmp);;

            iIncr						+= IPLength;

            //
            // Again a quick size check
            if ( pbPacketStream.Length <= iIncr ) {
                return;
            }

            //
            // Pull the opcode from the stream
            m_uiOpcode                  = (uint)System.BitConverter.ToInt32(pbPacketStream, iIncr);
            iIncr                       += 4;

            //
            // Again a quick size check
            if ( pbPacketStream.Length <= iIncr ) {
                return;
            }

            //
            // Pull the size of the packet out of the packet stream.
			m_uiDataSize				= (uint)System.BitConverter.ToInt32(pbPacketStream, iIncr);
			iIncr						+= 4;

			// At this point iIncr is 32, the same as FixedPacketSize: magic at 0, version at 4,
			// destination at 8, source at 16, opcode at 24, size at 28. A stream that ends exactly
			// here leaves Data null even when DataSize is above zero.
			if ( pbPacketStream.Length <= iIncr ) {
				return;
			}

			// Now copy the remainder of the data to be the object.
			//
			// Again, this does require a "cast" as the objects might
			// require other components to fully complete their construction.
			if ( m_uiDataSize > 0 ) {
				// The size field is checked against the bytes actually left. If it claims more,
				// the method returns with DataSize set but Data still null. Surplus bytes beyond
				// DataSize are ignored.
				if ( m_uiDataSize > (uint)(pbPacketStream.Length - iIncr) ) {
					return;
				}
				// Data is only ever allocated here, so every early return above leaves it null.
				Data					= new byte[m_uiDataSize];
				Array.Copy(pbPacketStream, iIncr, Data, 0, (int)m_uiDataSize);
				iIncr					+= (int)m_uiDataSize;
			}
        }

		#endregion - Constructors

        #region - Getters / Setters -

        /// <summary> 
        /// ProtocolVersion
        /// 
        /// Allow the user to interface with the control protocol version contained in this packet.
        /// </summary>
		public uint ProtocolVersion {
			get {return m_uiProtocolVersion;}
			set {m_uiProtocolVersion = value;}
		}

        /// <summary> 
        /// Address
        /// 
        /// Allow the user to interface with the control address contained in this packet.
        /// </summary>
		public System.Net.IPAddress Address {
			get {return m_ipAddress;}
			set {m_ipAddress = value;}
		}

		/// <summary>
		/// RequestAddress
		/// 
		/// Allow the user to interface with the request originator address this 
        /// packet is from.
		/// </summary>
		public System.Net.IPAddress RequestAddress {
			get {return m_ipRequestAddress;}
			set {m_ipRequestAddress = value;}
		}

        /// <summary>
        /// Opcode
        /// 
        /// Allow the user to interface with the Opcode this packet contains.
        /// </summary>
        public uint Opcode {
            get {return m_uiOpcode;}
            set {m_uiOpcode = value;}
        }

		/// <summary>
		/// DataSize
		/// 
		/// Allow the user to interface with the data packet size calculated
        /// for this packet.
		/// </summary>
		public uint DataSize {
			get {return m_uiDataSize;}
			set {m_uiDataSize = value;}
		}

        #endregion - Getters / Setters

        /// <summary>
        /// ToBytes()
        /// 
        /// Export this object to a byte stream.  Again the packet that is
        /// generated should be flexible in nature to where any change in
        /// size can be prepared for.  Though the user must ensure that the
        /// size of their data packet at time of call is already stored in
        /// this object - as is their responsibility to ensure that the object
        /// is synchronized as well.
        /// </summary>
        /// <returns>A byte-stream containing our data packet</returns>
		public byte[]	ToBytes() {
			/// Convert various packet components to their byte streams
			byte[] pbVersion		= BitConverter.GetBytes(m_uiProtocolVersion);

			byte[] pbAddress;
			if ( m_ipAddress == null ) {
				// A missing address is written as 8 zero bytes, because new arrays start zeroed.
				pbAddress			= new byte[IPLength];
			}
			else {
				// An IPv4 address gives 4 bytes, and the other 4 of the field are made up by the
				// padding below.
				pbAddress			= m_ipAddress.GetAddressBytes();
			}

            byte[] pbReqAddress;
            if ( m_ipRequestAddress == null ) {
                pbReqAddress        = new byte[IPLength];
            }
            else {
                pbReqAddress        = m_ipRequestAddress.GetAddressBytes();
            }

            byte[] pbOpcode         = BitConverter.GetBytes(m_uiOpcode);

			// The size field comes from DataSize, not from Data.Length. The caller must set
			// DataSize to match Data, or the constructor on the other side will cut or reject the
			// payload.
			byte[] pbSize			= BitConverter.GetBytes(m_uiDataSize);

			/// Generate the return stream, copy the components, and return it.
			byte[] pbReturnStream	= new byte[Protocol.Length						+ // the protocol size
				                                   pbVersion.Length					+ // Version 
				                                   pbAddress.Length					+ // destination address
                                                    (pbAddress.Length<IPLength?IPLength-pbAddress.Length:0) + // dest address size buffer
                                                    pbReqAddress.Length              + // source address
                                                    (pbReqAddress.Length<IPLength?IPLength-pbReqAddress.Length:0) + // source address size buffer
                                                       pbOpcode.Length                + // Opcode
				                                       pbSize.Length					+ // Size of our packet now.
				                                      (Data==null?0:Data.Length)		];// our packet - the data.

			// For an IPv4 packet with a 10-byte payload, the stream is 32 + 10 = 42 bytes.
			int iIncr				= 0;

			//
			// Copy the Protocol magic ID
			Array.Copy(Protocol, 0, pbReturnStream, iIncr, Protocol.Length);
			iIncr					+= Protocol.Length;

			//
			// Copy the Protocol version
			Array.Copy(pbVersion, 0, pbReturnStream, iIncr, pbVersion.Length);
			iIncr					+= pbVersion.Length;

			//
			// Copy the target Address
			Array.Copy(pbAddress, 0, pbReturnStream, iIncr, pbAddress.Length);
			iIncr					+= pbAddress.Length;
			// The pad is skipped over rather than written; those bytes stay zero from the fresh
			// array.
			if ( pbAddress.Length < IPLength ) {
				iIncr				+= (IPLength - pbAddress.Length);
			}

            //
            // Copy the Request Originator address
            Array.Copy(pbReqAddress, 0, pbReturnStream, iIncr, pbReqAddress.Length);
            iIncr                   += pbReqAddress.Length;
            if ( pbReqAddress.Length < IPLength ) {
                iIncr               += (IPLength - pbReqAddress.Length);
            }

            //
            // Copy the Opcode
            Array.Copy(pbOpcode, 0, pbReturnStream, iIncr, pbOpcode.Length);
            iIncr                   += pbOpcode.Length;

			//
			// Copy the Size of contents to follow
			Array.Copy(pbSize, 0, pbReturnStream, iIncr, pbSize.Length);
			iIncr					+= pbSize.Length;

			//
			// Copy in the actual contents
			if ( m_uiDataSize > 0 ) {
				Array.Copy(Data, 0, pbReturnStream, iIncr, Data.Length);
				iIncr				+= Data.Length;
			}

			return pbReturnStream;
		}

		/// <summary>
		/// FixedPacketSize
		/// 
		/// Defines the size of the packet fields and flags below as they currently 
		/// exist.
		/// </summary>
		public static int	FixedPacketSize		=	TransmitIdentify.Length +	// Dynamic size (though no client changes)
													sizeof(UInt32)          +	// uiProtocolVersion
													IPLength                +	// TargetAddress
                                                    IPLength                +	// RequestOriginatorAddress
                                                    sizeof(UInt32)          +	// Opcode
													sizeof(UInt32)          ;	// uiPacketSize
	}
}
