/*
 * Computes the standard reflected CRC-32 (polynomial 0xEDB88320, initial value all ones, final
 * complement) over a stream in 8192-byte reads, and can copy each chunk to a second stream. The
 * constructor builds the 256-entry lookup table that every call uses. The byte counter belongs to
 * the instance and is reset at the start of each call.
 */
using System.IO;

namespace CalriNo.LECCommonLib
{
    public class CRC32
    {
        private const int BUFFER_SIZE = 8192;

        private uint[] crc32Table;
        private int _TotalBytesRead;
        public int TotalBytesRead { get { return _TotalBytesRead; } }

        /// <summary>
        /// Calculates the the checksum of a stream's content.
        /// </summary>
        /// <param name="input"></param>
        /// <returns></returns>
        public uint GetCrc32(Stream input)
        { return GetCrc32AndCopy(input, null); }

        /// <summary>
        /// Copies an input stream to an output stream while repeatedly calculating the CRC32 checksum.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="output"></param>
        /// <returns></returns>
        public uint GetCrc32AndCopy(Stream input, Stream output)
        {
            unchecked
            {
                uint crc32Result;
                crc32Result = 0xFFFFFFFF;
                byte[] buffer = new byte[BUFFER_SIZE];
                int readSize = BUFFER_SIZE;
                _TotalBytesRead = 0;

                int count = input.Read(buffer, 0, readSize);
                // The final zero-length read also gives a zero-length write to output.
                if (output != null) output.Write(buffer, 0, count);
                _TotalBytesRead += count;
                while (count > 0)
                {
                    for (int i = 0; i < count; i++)
                    {
                        // Folds in one byte: the low byte of the running value XOR the input byte
                        // picks a table entry, which is XORed into the value shifted right by 8
                        // bits.
                        crc32Result = ((crc32Result) >> 8) ^ crc32Table[(buffer[i]) ^ ((crc32Result) & 0x000000FF)];
                    }
                    count = input.Read(buffer, 0, readSize);
                    if (output != null) output.Write(buffer, 0, count);
                    _TotalBytesRead += count;
                }
                // Empty input yields ~0xFFFFFFFF = 0; the ASCII bytes of "123456789" yield
                // 0xCBF43926.
                return ~crc32Result;
            }
        }

        public CRC32()
        {
            uint polynomial = 0xEDB88320;
            crc32Table = new uint[256];
            for (uint i = 0; i < 256; i++)
            {
                uint temp = i;

                // Eight shift steps per entry, one for each bit of the index byte.
                for (uint j = 8; j > 0; j--)
                {
                    if ((temp & 1) == 1)
                    {
                        temp = (temp >> 1) ^ polynomial;
                    }
                    else
                    {
                        temp >>= 1;
                    }
                }
                crc32Table[i] = temp;
            }
        }
    }
}
