using System; 
using System.ComponentModel;
//localization
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	#region LECSmartCamera class
	/// <summary>
	/// A smart camera object of a job.
	/// </summary>
	/// <see cref="LECBase"/>
	[DefaultProperty("ObjectName")]
	public sealed class LECSmartCamera:LECBase
	{
		/// <summary>
		/// Constructor, sets the owner of object.
		/// </summary>
		/// <param name="owner"><see cref="LECJob"/>owner of objcet.</param>
		public LECSmartCamera(LECJob owner):base(owner)
		{}

		/// <summary>
		/// Get num properties.
		/// </summary>
		/// <param name="ACount">Count.</param>
		/// <returns>the number of properties.</returns>
		protected override int NumProperties(int ACount)
		{
			int count=base.NumProperties (ACount);
			return count;
		}

		/// <summary>
		/// Create a property from a byte array
		/// </summary>
		/// <param name="byteArray">Binary location, data start location.</param>
		/// <param name="propRecord">All properties.</param>
		/// <returns>LECResponse.</returns>
		protected override LECResponse PropertyFromBytes(ref byte[] byteArray,
			ref LECPropertyHeader propRecord)
		{
			return base.PropertyFromBytes (ref byteArray, ref propRecord);
		}


		/// <summary>
		/// Convert properties to bytes.
		/// </summary>
		/// <param name="byteArray">byte array.</param>
		/// <param name="jumpTableStart">Jump table start.</param>
		/// <param name="propertiesStart">Properties start.</param>
		/// <param name="numProperties">Num properties.</param>
		/// <returns>Property start position.</returns>
		protected override int PropertiesToBytes(ref byte[] byteArray,
			ref int jumpTableStart,
			ref int propertiesStart,
			ref int numProperties)
		{
			return base.PropertiesToBytes(ref byteArray,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);
		}

		/// <summary>
		/// Get obj ID of native object.
		/// </summary>
		/// <param name="objType">Native object ID</param>
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.Camera;
		}

		/// <summary>
		/// Return a new LECSmartCamera object based on this object ( a clone ).
		/// </summary>
		/// <param name="parentJob">The new object's parent object</param>
		/// <returns>LECBase new clone object</returns>
		public override LECBase ShallowClone( LECJob parentJob )
		{
			return new LECSmartCamera( parentJob );
		}
		/// <summary>
		/// Return a new LECSmartCamera object based on this object ( a clone )
		/// with all Empty values.
		/// </summary>
		/// <returns>LECBase new clone object</returns>
		public override LECBase CloneAsDefault()
		{
			LECBase lmb = new LECSmartCamera( ParentJob );
			lmb.CopyAsDefault( this );
			return lmb;
		}
		/// <summary>
		/// Copy the obj property from sourceObject with the empty value.
		/// <Param name="obj">source object</Param>
		/// </summary>
		public override void CopyAsDefault(LECBase obj)
		{
			base.CopyAsDefault( obj );
		}
	}
	#endregion
}
