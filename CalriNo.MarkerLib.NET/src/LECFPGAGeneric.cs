using System.ComponentModel;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Class does nothing but works as place holder for FPGA (follow pattern function) program command. It needs to exist
    /// to be compatible with other Laser Engraving Controls
    /// </summary>
	[DefaultProperty("ObjectName")]
	sealed public class LECFPGAGeneric : LECBaseFPGA
    {

        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="owner">Owner of this object</param>
		public LECFPGAGeneric(LECJob owner) : base(owner)
		{

		}

        #region ILECDatabase Members, except those common to LECSegment and LECGraphic

        ///<summary>
        /// Returns the number of objects required to store properties in the internal format
        ///</summary>
        protected override int NumProperties(int ACount)
        {
            // This command adds no properties of its own, so the count must match the base for
            // saved jobs to keep the same layout.
            return base.NumProperties(ACount);
        }

        /// <summary>
        /// Converts record to properties. If record type is inconsistent with class type, return LE_ERRMISMATCHYPEERR.
        /// Call this method before setting private data members (to avoid breaking them).
        /// </summary>
        /// <param name="byteArray">data to convert</param>
        /// <param name="propRecord">description of the record</param>
        /// <returns>LECResponse result of conversion</returns>
        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Every record is handed to the base; this placeholder keeps no state of its own to
            // restore.
            return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        /// <summary>
        /// Call the base version
        /// </summary>
        /// <param name="byteArray">data to convert</param>
        /// <param name="jumpTableStart"> jumpTableStart</param>
        /// <param name="propertiesStart"> propertiesStart</param>
        /// <param name="numProperties"> numProperties</param>
        /// <returns>int </returns>
        protected override int PropertiesToBytes(
            ref byte[] byteArray,
            ref int jumpTableStart,
            ref int propertiesStart,
            ref int numProperties
            )
        {
            // Only base properties are written, and the offsets passed by ref are advanced by the
            // base so that following objects stay aligned.
            return base.PropertiesToBytes(
                    ref byteArray,
                    ref jumpTableStart,
                    ref propertiesStart,
                    ref numProperties);
        }

        #endregion
    }
}
