/*
 * Defines fixed-size binary records for a job file and a network share list, each convertible to
 * and from a byte array. Each record type has a reading constructor that pulls fields from a
 * buffer at a given index in declaration order, a ToBytes that writes the same layout, and a
 * static SizeOf giving the record length. The reading constructors take bufferIndex by value, so
 * callers must advance their own position by SizeOf() between records. Integers go through
 * BitConverter, so byte order follows the platform, and strings are stored as ASCII in
 * fixed-width, zero-padded fields that are trimmed of trailing nulls on read.
 */
using System;
using System.Text;

namespace CalriNo.LECCommonLib
{
    /// <summary>
    /// Eight-byte record pairing an offset with a size: listOffset fills bytes 0 to 3 and listSize
    /// bytes 4 to 7, in both ToBytes and the reading constructor.
    /// </summary>
    public struct JumpTable
    {
        public int listOffset;
        public int listSize;

        public JumpTable(
            int listOffset,
            int listSize)
        {
            this.listOffset = listOffset;
            this.listSize = listSize;
        }

        /// <summary>
        /// The buffer must hold at least SizeOf() bytes from bufferIndex, or BitConverter throws;
        /// bufferIndex is a local copy, so the caller's position does not move.
        /// </summary>
        public JumpTable(
            ref byte[] buffer,
            int bufferIndex)
        {
            listOffset = BitConverter.ToInt32(buffer,
                                              bufferIndex);
            bufferIndex += sizeof(int);

            listSize = BitConverter.ToInt32(buffer,
                                            bufferIndex);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[SizeOf()];

            byte[] bIn = BitConverter.GetBytes(listOffset);

            Buffer.BlockCopy(bIn, 0, bytes, 0, sizeof(int));

            bIn = BitConverter.GetBytes(listSize);

            Buffer.BlockCopy(bIn, 0, bytes, sizeof(int), sizeof(int));

            return bytes;
        }

        public static int SizeOf()
        {
            return sizeof(int) + sizeof(int);
        }
    }


    /// <summary>
    /// Eight-byte file header laid out as magicNumber at offset 0, numObjects at 2 and tableOffset
    /// at 4.
    /// </summary>
    public struct LECJobFileHeader
    {
        public ushort magicNumber;
        public ushort numObjects;
        public int tableOffset;

        public LECJobFileHeader(
            ushort numObjects,
            int tableOffset)
        {
            // The writing constructor always stamps the fixed marker value that IsValid later
            // compares against.
            magicNumber = 49374;
            this.numObjects = numObjects;
            this.tableOffset = tableOffset;
        }

        public LECJobFileHeader(
            ref byte[] buffer,
            int bufferIndex)
        {
            magicNumber = BitConverter.ToUInt16(buffer,
                                                bufferIndex);
            bufferIndex += sizeof(ushort);

            numObjects = BitConverter.ToUInt16(buffer,
                                               bufferIndex);
            bufferIndex += sizeof(ushort);

            tableOffset = BitConverter.ToInt32(buffer,
                                               bufferIndex);
            bufferIndex += sizeof(int);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[SizeOf()];

            byte[] bIn = BitConverter.GetBytes(magicNumber);

            Buffer.BlockCopy(bIn, 0, bytes, 0, sizeof(ushort));

            bIn = BitConverter.GetBytes(numObjects);

            Buffer.BlockCopy(bIn, 0, bytes, sizeof(ushort), sizeof(ushort));

            bIn = BitConverter.GetBytes(tableOffset);

            Buffer.BlockCopy(bIn, 0, bytes, sizeof(ushort) + sizeof(ushort), sizeof(int));

            return bytes;
        }

        /// <summary>
        /// Only the marker is tested; numObjects and tableOffset are not range-checked against any
        /// buffer.
        /// </summary>
        public bool IsValid()
        {
            if (magicNumber != 49374)
            {
                return false;
            }

            return true;
        }

        public static int SizeOf()
        {
            return sizeof(ushort) + sizeof(ushort) + sizeof(int);
        }
    }


    /// <summary>
    /// Structures the job file starts with, then the job data, then the table of contents,
    /// offset by LECJobFileHeader.tableOffset.
    /// 
    /// The MAIN header provides the offset and count for the class headers, 
    /// then there are that many header structures with data describing where the data
    /// for the class is, where the class properties are for that class, etc.
    /// </summary>
    public struct LECObjectHeader
    {
        public string type;
        public ushort numProperties;
        public int tableOffset;

        /// <summary>
        /// Cuts dataType to at most 100 characters so ToBytes cannot write past the name field; a
        /// null dataType throws as soon as its Length is read.
        /// </summary>
        public LECObjectHeader(
            string dataType,
            ushort numProperties,
            int tableOffset)
        {
            // enforce constraints
            this.type = dataType.Substring(0, Math.Min(100, dataType.Length));

            this.numProperties = numProperties;
            this.tableOffset = tableOffset;
        }

        public LECObjectHeader(
            ref byte[] buffer,
            int bufferIndex)
        {
            // type is currently 200 bytes big
            type = new ASCIIEncoding().GetString(buffer,
                                                 bufferIndex,
                                                 100 * sizeof(char)).TrimEnd(new char[] { '\0' });
            // The whole field is skipped regardless of the string's length, so numProperties is
            // always read at offset 200 and tableOffset at 202.
            bufferIndex += 100 * sizeof(char);

            numProperties = BitConverter.ToUInt16(buffer,
                                                  bufferIndex);
            bufferIndex += sizeof(ushort);

            tableOffset = BitConverter.ToInt32(buffer,
                                               bufferIndex);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[SizeOf()];

            int totalOffset = 0;

            // ASCII writes one byte per character, so even a 100-character type fills only bytes 0
            // to 99 and bytes 100 to 199 stay zero; characters outside ASCII are written as '?'.
            new ASCIIEncoding().GetBytes(type,
                                         0,
                                         type.Length,
                                         bytes,
                                         totalOffset);

            // Assigned rather than added, so numProperties lands at offset 200 however long type
            // was.
            totalOffset = 100 * sizeof(char);

            byte[] bIn = BitConverter.GetBytes(numProperties);

            Buffer.BlockCopy(bIn, 0, bytes, totalOffset, sizeof(ushort));

            totalOffset += sizeof(ushort);

            bIn = BitConverter.GetBytes(tableOffset);

            Buffer.BlockCopy(bIn, 0, bytes, totalOffset, sizeof(int));

            return bytes;
        }

        /// <summary>
        /// 100 * 2 + 2 + 4 = 206 bytes, since sizeof(char) is 2 in C#.
        /// </summary>
        public static int SizeOf()
        {
            return 100 * sizeof(char) + sizeof(ushort) + sizeof(int);
        }
    }


    public struct LECPropertyHeader
    {
        public int size;
        public string structName;
        public string propertyName;
        public int dataOffset;
        public ushort arrayRank;

        public LECPropertyHeader(
            int dataSize,
            string objectName,
            string propertyName,
            int dataOffset,
            ushort arrayRank)
        {
            // Names are cut to 25 characters (50 / 2), leaving the rest of each 50-byte field zero
            // so the reader's TrimEnd recovers them; for example, a 30-character objectName keeps
            // only its first 25.
            this.structName = objectName.Substring(0, Math.Min(objectName.Length, 50 / 2));
            this.propertyName = propertyName.Substring(0, Math.Min(propertyName.Length, 50 / 2));

            this.size = dataSize;
            this.dataOffset = dataOffset;

            this.arrayRank = arrayRank;
        }

        public LECPropertyHeader(
            ref byte[] buffer,
            int bufferIndex)
        {
            size = BitConverter.ToInt32(buffer,
                                        bufferIndex);
            bufferIndex += sizeof(int);

            // Each name field is a fixed 50 bytes; trailing zero bytes are trimmed, so padding
            // never shows in the returned name.
            structName = new ASCIIEncoding().GetString(buffer,
                                                       bufferIndex,
                                                       50).TrimEnd(new char[] { '\0' });
            bufferIndex += 50;

            propertyName = new ASCIIEncoding().GetString(buffer,
                                                         bufferIndex,
                                                         50).TrimEnd(new char[] { '\0' });
            bufferIndex += 50;

            dataOffset = BitConverter.ToInt32(buffer,
                                              bufferIndex);
            bufferIndex += sizeof(int);

            arrayRank = BitConverter.ToUInt16(buffer,
                                              bufferIndex);
        }

        public byte[] ToBytes()
        {
            byte[] bytes = new byte[SizeOf()];

            byte[] bIn = BitConverter.GetBytes(size);

            Buffer.BlockCopy(bIn, 0, bytes, 0, sizeof(int));

            // The array comes fresh from new, so the unused tail of each name field is already
            // zero and needs no explicit padding.
            new ASCIIEncoding().GetBytes(this.structName,
                                         0,
                                         this.structName.Length,
                                         bytes,
                                         sizeof(int));

            new ASCIIEncoding().GetBytes(this.propertyName,
                                         0,
                                         this.propertyName.Length,
                                         bytes,
                                         sizeof(int) + 50);

            bIn = BitConverter.GetBytes(dataOffset);

            Buffer.BlockCopy(bIn, 0, bytes, sizeof(int) + 50 + 50, sizeof(int));

            bIn = BitConverter.GetBytes(arrayRank);

            Buffer.BlockCopy(bIn, 0, bytes, sizeof(int) + 50 + 50 + sizeof(int), sizeof(ushort));

            /// would look like:
            /// (bytes[]  struct description          bytes)  type
            /// offset  0 int (sizeof)                 4     int
            /// offset  4 string                      50    string[50]
            /// offset 54 string                      50    string[50]
            /// offset 104 int                         4     int
            /// offset 108 ushort                      2     ushort

            return bytes;
        }

        /// <summary>
        /// 4 + 50 + 50 + 4 + 2 = 110 bytes, matching the offsets ToBytes writes to.
        /// </summary>
        public static int SizeOf()
        {
            return sizeof(int) + 50 + 50 + sizeof(int) + sizeof(ushort);
        }
    }


    /// <summary>
    /// One share slot holding two flags and a short name; it has no serializer of its own, and
    /// LECNetworkShareList reads its fields in place.
    /// </summary>
    public struct LECShare
    {
        public bool assigned;
        public bool connected;
        public string name;

        public LECShare(
            bool assigned,
            bool connected,
            string name)
        {
            this.assigned = assigned;
            this.connected = connected;
            // string.Copy throws when name is null.
            this.name = string.Copy(name);
        }

        public string FriendlyName()
        {
            // Removes every lowercase 's' but keeps uppercase 'S'; for example, name "s1" gives
            // "Share1" and "ss" gives just "Share".
            return "Share" + name.Replace("s", "");
        }

        /// <summary>
        /// 1 + 1 + 4 = 6 bytes, the 4 being the fixed name width the share list reads.
        /// </summary>
        public static int SizeOf()
        {
            return
                sizeof(bool) + // assigned
                sizeof(bool) + // connected
                4; // name
        }
    }


    public class LECNetworkShareList
    {
        public string header = string.Empty;
        /// <summary>
        /// Allocated up front with default slots (flags false, names null), so an early return from
        /// the constructor still leaves 12 readable entries.
        /// </summary>
        public LECShare[] shares = new LECShare[12];

        public LECNetworkShareList(
            byte[] buffer,
            int bufferIndex,
            int size)
        {
            // A size mismatch returns before anything is read, leaving header empty so HasShares
            // reports false.
            if (size != LECNetworkShareList.SizeOf())
            {
                return;
            }

            // "Share$$" is 7 characters, so a match further down requires the eighth byte to be
            // zero, which TrimEnd removes.
            header = new ASCIIEncoding().GetString(buffer,
                                                   bufferIndex,
                                                   8).TrimEnd(new char[] { '\0' });
            bufferIndex += 8;

            // On a mismatch the text just read stays in header, but no slot is filled and
            // HasShares returns false.
            if (!header.Equals("Share$$"))
            {
                return;
            }

            for (int i = 0; i < MaxShares(); i++)
            {
                // shares holds structs, so assigning through shares[i] updates the array element
                // itself rather than a copy; any nonzero byte reads as true.
                shares[i].assigned = BitConverter.ToBoolean(buffer,
                                                            bufferIndex);
                bufferIndex += sizeof(bool);
                shares[i].connected = BitConverter.ToBoolean(buffer,
                                                             bufferIndex);
                bufferIndex += sizeof(bool);

                // Each slot takes 6 bytes, so the 12 slots after the 8-byte header end 80 bytes
                // past the starting index, which the buffer must contain.
                shares[i].name = new ASCIIEncoding().GetString(buffer,
                                                               bufferIndex,
                                                               4).TrimEnd(new char[] { '\0' });
                bufferIndex += 4;
            }
        }

        /// <summary>
        /// Two lists are equal when every one of the 12 slots matches on assigned and connected;
        /// header and names are not compared.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is LECNetworkShareList))
            {
                return false;
            }

            // The is-check above has already rejected null and other types, so operand is non-null
            // here.
            LECNetworkShareList operand = obj as LECNetworkShareList;
            for (int i = 0; i < MaxShares(); i++)
            {
                if (shares[i].assigned != operand.shares[i].assigned)
                {
                    return false;
                }

                if (shares[i].connected != operand.shares[i].connected)
                {
                    return false;
                }
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Copies the header and both flags of each slot but not the share names, which is exactly
        /// what Equals compares, so this.Equals(src) holds afterwards.
        /// </summary>
        public void Copy(LECNetworkShareList src)
        {
            header = string.Copy(src.header);
            for (int i = 0; i < MaxShares(); i++)
            {
                shares[i].assigned = src.shares[i].assigned;
                shares[i].connected = src.shares[i].connected;
            }
        }

        /// <summary>
        /// True only when the header matched during parsing and at least one slot is marked
        /// assigned.
        /// </summary>
        public bool HasShares()
        {
            if (header == null ||
                 !header.Equals("Share$$"))
            {
                return false;
            }

            // The literal 12 matches MaxShares() and the array length; all three must change
            // together.
            for (int i = 0; i < 12; i++)
            {
                if (shares[i].assigned)
                {
                    return true;
                }
            }

            return false;
        }

        public int MaxShares()
        {
            return 12;
        }

        /// <summary>
        /// 8 + 12 * (1 + 1 + 4) = 80 bytes; the constructor rejects any other size.
        /// </summary>
        public static int SizeOf()
        {
            return
                8 + // header
                (12 *
                 (
                 sizeof(bool) + // shares.assigned
                 sizeof(bool) + // shares.connected
                 4 // shares.name
                 )
                );
        }
    }


    /// <summary>
    /// Holds an address and its mask exactly as passed, with no check that they belong to the same
    /// address family.
    /// </summary>
    public sealed class IPAndNetmaskAddress
    {
        public System.Net.IPAddress ip;
        public System.Net.IPAddress mask;

        public IPAndNetmaskAddress(
             System.Net.IPAddress ip,
             System.Net.IPAddress mask)
        {
            this.ip = ip;
            this.mask = mask;
        }
    }
}
