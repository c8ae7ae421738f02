/*
 * Writes a job and its objects to a ".dat" file as one byte block: a file header, then a jump
 * table with one entry per record, then the serialized records. The buffer is sized from lengths
 * measured in a first ToBytes pass and filled in a second pass. The block goes to disk only after
 * it is complete. Any exception is logged and returned as FileError.
 */
using System;
using System.IO;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Static interface to save a job file
    /// </summary>
    internal static class LECJobParser
    {
        /// <summary>
        /// Full display name of the assembly that defines PassMode.
        /// </summary>
        private static string commonLibAQN = typeof( CalriNo.LECDefinitions.PassMode ).Assembly.FullName;
        /// <summary>
        /// Saves a LMS-API job file
        /// </summary>
        /// <param name="jobFile">Path of the file to be saved</param>
        internal static LECResponse SaveToFile( string jobFile, LECJob currentJob )
        {
            FileStream jobFileStream = null;
            BinaryWriter bWriter = null;
            try
            {
                // Returns before any file is opened, so for an empty job an existing file at
                // jobFile is left untouched.
                if ( currentJob.ObjectCount == 0 )
                {
                    return ( LECResponse.EmptyJobFileForSave );
                }

                string extension = Path.GetExtension( jobFile );
                // The check ignores case, so "job.DAT" passes. A name with no extension gives an
                // empty string and is rejected.
                if ( extension.ToLower() != ".dat" )
                {
                    return ( LECResponse.BadJobFileFormat );
                }

                // Get size of memory we need to create the file in memory before we write it to the actual file
                int totalSize = LECJobFileHeader.SizeOf();
                // One table entry for each object, plus one for the job record itself.
                totalSize += ( currentJob.ObjectCount + 1 ) * JumpTable.SizeOf();
                byte[] byteArray = null;
                totalSize += currentJob.ToBytes( ref byteArray, 0 );
                foreach ( LECBase o in currentJob.ObjectList )
                {
                    totalSize += o.ToBytes( ref byteArray, 0 );
                }

                // Allocate the memory and save the file to memory
                byteArray = new byte[totalSize];
                int currentOffset = 0;
                int currentSize = 0;

                // Add record 0 - File Header
                LECJobFileHeader header = new LECJobFileHeader();
                header.magicNumber = 61453;
                header.numObjects = (ushort)( currentJob.ObjectCount + 1 );
                header.tableOffset = LECJobFileHeader.SizeOf();
                Buffer.BlockCopy( header.ToBytes(), 0, byteArray, 0, LECJobFileHeader.SizeOf() );
                currentOffset = LECJobFileHeader.SizeOf();
                // Start of the record data region, just past the header and the whole table. With
                // header size H, entry size J and two objects, the table spans H to H+3J and the
                // job record starts at H+3J.
                currentSize = header.numObjects * JumpTable.SizeOf() + header.tableOffset;

                // Add record 1 - Job Object
                JumpTable jmpTable = new JumpTable();
                jmpTable.listOffset = currentSize;
                // The job writes itself at currentSize and returns its length, which becomes the
                // entry's size. The data fits the buffer only if each ToBytes returns the same
                // length in both passes.
                jmpTable.listSize = currentJob.ToBytes( ref byteArray, currentSize );

                // Each entry is written only after its listSize is known, so the table fills from
                // its start one entry at a time while record data is appended after it.
                Buffer.BlockCopy( jmpTable.ToBytes(), 0, byteArray, currentOffset, JumpTable.SizeOf() );
                currentOffset += JumpTable.SizeOf();
                currentSize += jmpTable.listSize;

                // Add records 2-n - objects in the job
                foreach ( LECBase o in currentJob.ObjectList )
                {
                    jmpTable = new JumpTable();
                    jmpTable.listOffset = currentSize;
                    jmpTable.listSize = o.ToBytes( ref byteArray, currentSize );
                    Buffer.BlockCopy( jmpTable.ToBytes(), 0, byteArray, currentOffset, JumpTable.SizeOf() );
                    currentOffset += JumpTable.SizeOf();
                    currentSize += jmpTable.listSize;
                }

                // Save the file from memory to disk
                jobFileStream = new FileStream( jobFile, FileMode.Create, FileAccess.Write );
                bWriter = new BinaryWriter( jobFileStream );
                bWriter.Write( byteArray, 0, byteArray.Length );
                bWriter.Close();
                jobFileStream.Close();
            }
            catch ( Exception e )
            {
                LECLibrary.Instance.Log( LoggingFlag.EXCEPTION, "LECJobParser.SaveToFile - EXCEPTION -" + e.Message );
                if ( bWriter != null )
                {
                    bWriter.Close();
                }
                if ( jobFileStream != null )
                {
                    jobFileStream.Close();
                }
                return ( LECResponse.FileError );
            }
            return ( LECResponse.OK );
        }
    }
}
