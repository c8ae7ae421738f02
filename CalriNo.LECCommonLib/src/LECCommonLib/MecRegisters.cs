/*
 * Carries a register mask for a register request. The reader side takes the mask from received
 * bytes. The writer side turns it into an 8-byte message, the ID and then the mask, both in
 * BitConverter's machine byte order, and checks an XML request for the expected Data and Msg
 * attributes.
 */
using System;
using System.IO;
using System.Xml;

namespace CalriNo.LECCommonLib
{
	/// <summary>
	/// Summary description for RegisterReader.
	/// </summary>
	public class AtRegistersReader
	{	
		public AtRegistersReader()
		{
		}

        // Create class from a byte array
        public AtRegistersReader(byte[] pbyteData)
        {
            // The four ID bytes are not compared with ID. The mask comes from offsets 4 to 7, so
            // data shorter than 8 bytes throws.
            int index = 4;		//Skip ID

            RegisterValue = (MecFPGARegister)(int)BitConverter.ToUInt32(pbyteData, index);
            index += 4;
        }
		public static readonly int ID = 1118;
		//Register bit pattern to describe which registers are to be set/read
		public MecFPGARegister RegisterValue
		{
			get {return registerValue;}
			set {registerValue = value;}
		}
		/// <summary>
		/// Stays MecReg_ALL until a caller or the byte constructor sets it.
		/// </summary>
		private MecFPGARegister registerValue = MecFPGARegister.MecReg_ALL;
	}
	/// <summary>
	/// Summary description for Registers.
	/// </summary>
	public class AtRegisters : AtRegistersReader
	{
		public AtRegisters():base()
		{
		}
        // Create bytes array for class for network transmission
		public byte[] ToBytes()
		{
            byte[] byteSendReg = BitConverter.GetBytes((int)RegisterValue);
            int len = 4 + byteSendReg.Length;

            byte[] byteBuffer = new byte[len];

            int index = 0;
            Array.Copy(BitConverter.GetBytes(AtRegistersReader.ID), 0, byteBuffer, index, 4);
            index += 4;

            Array.Copy(byteSendReg, 0, byteBuffer, index, byteSendReg.Length);
            index += byteSendReg.Length; 

            return byteBuffer;
		}

		/// <summary>
		/// Only checks the XML and never changes RegisterValue. It returns false on a Data element
		/// whose type is not ServiceData or a Msg element whose id is not GetRegisters. It returns
		/// true on a Msg with id GetRegisters or at the end of the text. A Data or Msg element
		/// without that attribute makes CompareTo run on null and throw.
		/// </summary>
		public bool FromXML(string pstrData)
		{
			StringReader sr = new StringReader(pstrData);
			XmlTextReader r = new XmlTextReader(sr);
			r.XmlResolver = null;
			bool bGetMsg = false;

			bool read = r.Read();
			while(read)
			{
				if (r.NodeType == XmlNodeType.Element)
				{
					if (r.Name.CompareTo("Data") == 0)
					{
						if(r.GetAttribute("type").CompareTo("ServiceData") == 0)
						{ 
							read = r.Read(); 
							continue;
						}
						else
						{
							r.Close();
							sr.Close();

							return false;
						}
					}
					else if (r.Name.CompareTo("Msg") == 0)
					{
						if(r.GetAttribute("id").CompareTo("GetRegisters") == 0)
						{
							bGetMsg = true;
						}
						else
						{
							r.Close();
							sr.Close();

							return false;
						}
					}

					if(bGetMsg) break;
				}

				read = r.Read();
			}

			r.Close();
			sr.Close();

			return true;

		}

	
	}
}
