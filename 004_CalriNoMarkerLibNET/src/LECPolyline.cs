using System;
using System.Drawing;
//localization
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// A mark in the form of a polyline.
	/// </summary>
	[System.ComponentModel.DefaultProperty("ObjectName")]
	public class LECPolyline : LECMark
	{
		/// <summary>
		/// Initialize a new instance of LECPolyline.
		/// </summary>
		/// <param name="owner">Owner of object.</param>
		public LECPolyline(LECJob owner)
			: base(owner)
		{}

		/// <summary>
		/// Get type name.
		/// </summary>
		/// <returns>Type name.</returns>
		public override string GetTypeName()
		{
			return LocStr.GetLocStr ( 3191 );
		}

		/// <summary>
		/// Gets the key used to store an image that represents this
		/// object in the tree.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		public override string ImageKey
		{
			get { return "polylineimage"; }
		}

		/// <summary>
		/// Get or set the object name.
		/// </summary>
		[GlobalizedCategoryAttribute( "CAT1,3430" )]
		public override string ObjectName
		{
			get { return objName; }
			set { objName = value; }                
		}

		/// <summary>
		/// Get or set note string list.
		/// </summary>
		[GlobalizedCategoryAttribute( "CAT1,3430" )]
		public override string Notes
		{
			get { return this.objNotes; }
			set { this.objNotes = value; }                
		}

		/// <summary>
		/// Get num properties.
		/// </summary>
		/// <param name="ACount">Count.</param>
		/// <returns>the number of properties.</returns>
		protected override int NumProperties(int ACount)
		{
			return base.NumProperties(ACount);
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
		/// Do hittest on a segment with given segment and mousepoint.
		/// </summary>
		/// <param name="worldMousePoint">World mouse location.</param>
		/// <param name="screenMousePoint">Screen mouse location.</param>
		/// <param name="shiftDown">shiftDown.</param>
		/// <param name="worldClipRectangle">Screen selection rectangle.</param>
		/// <param name="nodeHitTolerance">Hit tolerance of node.</param>
		/// <param name="lineHitTolerance">Hit tolerance of line.</param>
		/// <param name="mousePointerMode">Mode or pointer in mouse.</param>
		/// <param name="seg">The segment with the given segment and mousepoint.</param>
		/// <param name="actualHit">Mouse point and the firstnode of Segment with given segment and mousepoint posotion.</param>
		/// <param name="predicate">The segment with the given segment and mousepoint.</param>
		internal override void SegmentHitTest(PointD worldMousePoint,
			Point screenMousePoint,
			bool shiftDown,
			RectangleF worldClipRectangle,
			double nodeHitTolerance,
			double lineHitTolerance,
			MouseMode mousePointerMode,
			ref LECSegment seg,
			out HitTestResult actualHit,
			Predicate<LECSegment> predicate)
		{
			SegmentHitTestHelper(worldMousePoint,
				screenMousePoint,
				shiftDown,
				worldClipRectangle,
				nodeHitTolerance,
				lineHitTolerance,
				mousePointerMode,
				ref seg,
				out actualHit,
				predicate );
		}
 
		/// <summary>
		/// Do the hittest in the current screen and save the hitted segment.
		/// </summary>
		/// <param name="mousePointerMode">Mode or pointer in mouse.</param>
		/// <param name="seg">The segment with the given segment and mousepoint.</param>
		/// <param name="screenSelectionRectangle">Screen selection rectangle.</param>
		/// <returns>Hit node test result.</returns>
		internal override HitTestResult RectangleContainsNode(MouseMode mousePointerMode,
			LECSegment seg,
			RectangleF screenSelectionRectangle)
		{
			return RectangleContainsNodeHelper( mousePointerMode,
				seg,
				screenSelectionRectangle );
		}

		/// <summary>
		/// Field indicates whether the mark supports node editing tasks, such as cut and paste 
		/// of individual nodes.  The default is false.
		/// </summary>
		/// <returns>Should return (bool) "true"</returns>
		protected override bool SupportsNodeEditing()
		{
			return true;
		}

		/// <summary>
		/// Get obj ID of native object.
		/// </summary>
		/// <param name="objType">Native object ID</param>
		internal override void GetType(ref NativeObjID objType)
		{
			objType = NativeObjID.Line;
		}

		/// <summary>
		/// Return a new LECPolyline object based on this object ( a clone ).
		/// </summary>
		/// <param name="parentJob">The new object's parent object</param>
		/// <returns>LECBase new clone object</returns>
		public override LECBase ShallowClone( LECJob parentJob )
		{
			return new LECPolyline( parentJob );
		}
		/// <summary>
		/// Return a new LECPolyline object based on this object ( a clone )
		/// with all Empty values.
		/// </summary>
		/// <returns>LECBase new clone object</returns>
		public override LECBase CloneAsDefault()
		{
			LECBase lmb = new LECPolyline( ParentJob );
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

		/// <summary>
		/// Return the pen color for with the mark 
		/// specified.
		/// </summary>
		/// <param name="pen">The pen</param>
		/// <param name="currentColor">The current color</param>
		/// <returns>Color color.</returns>
		protected override Color GetPenColor( int pen, Color currentColor )
		{
			return objutils.GetPenColor( pen, currentColor );
		}

		/// <summary>
		/// Copies the properties from the new object to this one, using no properties from the original except where 
		/// necessary.  This used by the LECFile when storing the shape on file, and the new
		/// object is not going to be stored in the object list.
		/// </summary>
		/// <param name="sourceObject">The object to use as the copy's properties.</param>
		internal void PartialCopy( LECMark sourceObject )
		{
			this.LayerName				= sourceObject.LayerName;
			this.ExternalEnable			= sourceObject.ExternalEnable;
			this.ExternalEnableLogicMode = sourceObject.ExternalEnableLogicMode;
			this.ExternalEnableWord		= sourceObject.ExternalEnableWord;
			this.LayerName				= sourceObject.LayerName;
			this.MarkFill				= sourceObject.MarkFill;
			this.MarkFillFirst			= sourceObject.MarkFillFirst;
			this.MarkOutline			= sourceObject.MarkOutline;
			this.MarkInArray			= sourceObject.MarkInArray;
			this.UsePens				= sourceObject.UsePens;
			this.MotorSettingsProfile.Copy( sourceObject.MotorSettingsProfile );
			this.Notes					= sourceObject.Notes;
			this.NumCyclesToSkip		= sourceObject.NumCyclesToSkip;
			this.ObjectName				= sourceObject.ObjectName;
			this.SkipCyclesOffset		= sourceObject.SkipCyclesOffset;
		}
	}
}
