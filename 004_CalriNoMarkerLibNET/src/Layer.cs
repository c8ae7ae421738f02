/*
 * Holds one marking layer's settings (its name, the markable, locked and visible flags and
 * nineteen drawing colors) and shows them in a localized property grid through attribute-tagged
 * properties. PropertiesToBytes writes the settings as named records through
 * objutils.GetPropertyHeaders, and PropertyFromBytes reads one record back by matching its name,
 * so both sides must use the same record names. ManageBrowsableProps shows or hides the color
 * properties from the Locked and Visible flags, working on the descriptor collection captured in
 * the constructor. GetMarkPen, GetJumpPen and the three radial getters hand out pens the layer
 * owns, recoloring them on each call and rebuilding them when arrowheads are toggled, and Dispose
 * releases those pens.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Text;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// A marking layer with its flags and drawing colors.
	/// </summary>
	[TypeConverter(typeof(LayerConverter))]
	public sealed class Layer: GlobalizedObject, IDisposable
	{
		//=======================================================
		#region Private internal types
		//-------------------------------------------------------
		//----------------------------------------------------------
		/// <summary>
		///		Specifies which type of pen will be used to draw marks.
		///	Used by CMarkList.DrawMarks() and CMarkList.DrawMarkHandles()
		///</summary>		
		//----------------------------------------------------------

		internal enum MarkPenTask
		{
			/// <summary>
			/// Of these tasks, OutlineSelected, FillSelected and SegmentOutlineSelected are drawn
			/// with the layer's separate selected pen in GetMarkPen; every other task,
			/// OutlineSelectedDisabled included, shares the unselected mark pen.
			/// </summary>
			OutlineUnselected,
			OutlineSelected,
			OutlineSelectedDisabled,
			OutlineUnselectedDisabled,
			FillUnselected,
			FillSelected,
			/// <summary>
			/// Transform, SegmentLeadIn and SegmentLeadout take TransformColor, LeadInColor and
			/// LeadOutColor respectively, all on the unselected mark pen.
			/// </summary>
			Transform,
			SegmentOutlineUnselected,
			SegmentOutlineSelected,
			SegmentLeadIn,
			SegmentLeadout
		};

		//----------------------------------------------------------
		/// <summary>
		///		Specifies which type of pen will be used to draw
		///marks.  Used by CMarkList.DrawJumps().
		///</summary>		
		//----------------------------------------------------------

		internal enum JumpPenTask
		{
			/// <summary>
			/// GetJumpPen paints this task plain black rather than a layer color; the three
			/// Selected tasks use the separate selected jump pen and the rest share the unselected
			/// one.
			/// </summary>
			Default,						// Used before jump has been assigned an outline
											//		or fill color.
			OutlineJumpUnselected,
			/// <summary>
			/// A selected but disabled jump is drawn with the unselected jump pen, so its arrowhead
			/// follows the unselected arrow setting.
			/// </summary>
			OutlineJumpSelectedDisabled,
			OutlineJumpSelected,
			FillJumpUnselected,
			FillJumpSelected,
			SegmentJumpUnselected,
			SegmentJumpSelected,
		};

		//----------------------------------------------------------
		/// <summary>
		///		Specifies which type of shape of radial cursors
		///	will be used. Used by
		///	CMarkList.DrawBaselineOrXHeightRadialCursor(),
		///CMarkList.DrawAscentRadialCursor(), and
		///CMarkList.DrawDescentRadialCursor()
		///</summary>		
		//----------------------------------------------------------
		
		internal enum RadialPenTask
		{
			/// <summary>
			/// The only declared task; GetBaselinePen, GetAscentPen and GetDescentPen recolor their
			/// pen for it and return the pen unchanged for any other value cast to this type.
			/// </summary>
			Selected,
		};

		#endregion Private internal types
		//=======================================================
		#region Private data members
		//-------------------------------------------------------

		private bool							unselectedMarkArrowsShown = false;
		/// <summary>
		/// This flag and its three neighbours record whether the matching pen was last built with
		/// an arrow end cap, so GetMarkPen and GetJumpPen rebuild a pen only when the requested
		/// arrow state differs from this record.
		/// </summary>
		private bool							selectedMarkArrowsShown = false;
		private bool							unselectedJumpArrowsShown = false;
		private bool							selectedJumpArrowsShown = false;

		/// <summary>
		/// Pens owned by the layer and reused across draws; each getter recolors one in place and
		/// returns it, so callers must not dispose a returned pen, and a pen returned earlier can
		/// be recolored or replaced by a later call. All start black with the width -1.
		/// </summary>
		private System.Drawing.Pen				markPen =new Pen(Color.Black,-1.0f);
		private System.Drawing.Pen				markPenSelected=new Pen(Color.Black,-1.0f);
		private System.Drawing.Pen				jumpPen=new Pen(Color.Black,-1.0f);
		private System.Drawing.Pen				jumpPenSelected=new Pen(Color.Black,-1.0f);
		/// <summary>
		/// The radial cursor pens are never rebuilt; only their color changes, and a color set for
		/// the Selected task stays until set again.
		/// </summary>
		private System.Drawing.Pen				baselinePen=new Pen(Color.Black,-1.0f);
		private System.Drawing.Pen				ascentPen=new Pen(Color.Black,-1.0f);
		private System.Drawing.Pen				descentPen=new Pen(Color.Black,-1.0f);


		/// <summary>
		/// Descriptor collection captured in the constructor; ManageBrowsableProps passes it by
		/// reference so individual properties can have their browsability flipped.
		/// </summary>
		private PropertyDescriptorCollection	instanceProperties;

		/// <summary>
		/// The default name is a localized string looked up by number; it is assigned to the field
		/// directly, so it does not pass through the Name setter's length limit.
		/// </summary>
		private string							name
			=LocStr.GetLocStr(611);

		/// <summary>
		/// Within this class only Locked and Visible change behavior, through ManageBrowsableProps;
		/// Markable is stored, serialized and copied but not consulted here.
		/// </summary>
		private bool							markable=true;

		private bool							locked=false;

		private bool							visible=true;

		/// <summary>
		/// LockedColor is the only color ManageBrowsableProps shows while the layer is locked; the
		/// eighteen colors below are shown only while the layer is visible and unlocked.
		/// </summary>
		private System.Drawing.Color			lockedColor=System.Drawing.Color.DarkGray;

		/// <summary>
		/// The jump, mark, fill and segment colors below are the defaults GetJumpPen and GetMarkPen
		/// apply until they are changed through a property, Copy or PropertyFromBytes.
		/// </summary>
		private System.Drawing.Color			outlineJumpColorUnselected
			=System.Drawing.Color.LightGray;

		private System.Drawing.Color			outlineJumpColorSelectedDisabled
			=System.Drawing.Color.Moccasin;

		private System.Drawing.Color			outlineJumpColorSelected=
			System.Drawing.Color.Orange;

		private System.Drawing.Color			outlineMarkColorUnselected
			=System.Drawing.Color.DarkGray;

		private System.Drawing.Color			outlineMarkColorUnselectedDisabled
			=System.Drawing.Color.LightGray;

		private System.Drawing.Color			outlineMarkColorSelectedDisabled
			=System.Drawing.Color.LightGray;

		private System.Drawing.Color			outlineMarkColorSelected
			=System.Drawing.Color.Black;

		private System.Drawing.Color			fillJumpColorUnselected
			=System.Drawing.Color.LightGreen;

		private System.Drawing.Color			fillJumpColorSelected
			=System.Drawing.Color.MediumSeaGreen;

		private System.Drawing.Color			fillMarkColorUnselected
			=System.Drawing.Color.DeepSkyBlue;

		private System.Drawing.Color			fillMarkColorSelected
			=System.Drawing.Color.Blue;

		private System.Drawing.Color			segmentJumpColorUnselected
			=System.Drawing.Color.Gray;

		private System.Drawing.Color			segmentJumpColorSelected
			=System.Drawing.Color.Orange;

		private System.Drawing.Color			segmentMarkColorUnselected
			=System.Drawing.Color.Black;

		private System.Drawing.Color			segmentMarkColorSelected
			=System.Drawing.Color.OrangeRed;

		/// <summary>
		/// The transform, lead-in and lead-out colors are applied only to the unselected mark pen,
		/// never the selected one.
		/// </summary>
		private	System.Drawing.Color			transformColor=Color.OrangeRed;

		private System.Drawing.Color			leadInColor=Color.LightGreen;

		private System.Drawing.Color			leadOutColor=Color.DarkOrange;

		/// <summary>
		/// Handle set from outside through LayerRef; Copy carries it over, so a clone refers to the
		/// same handle as its source.
		/// </summary>
		private UInt64 							layerRef;
		#endregion Private data members		
		//=======================================================
		#region Constructors/Destructor
		//-------------------------------------------------------

		//-------------------------------------------------------
		/// <summary>
		/// Constructor
		/// </summary>
		//-------------------------------------------------------
	
		public Layer()
		{
				// Taking the descriptors once means later browsability changes in
				// ManageBrowsableProps act on this same collection rather than on a fresh one each
				// time.
				instanceProperties=TypeDescriptor.GetProperties(this);
		}

		//-------------------------------------------------------
		/// <summary>
		/// Override ToString() so this object isn't represented by
		/// the constructor, but by the name
		/// </summary>
		//-------------------------------------------------------
	
		public override string ToString()
		{
			// Property grids and lists therefore display the layer's name, which the setter keeps
			// to at most 255 characters.
			return Name;
		}

		//-------------------------------------------------------
		/// <summary>
		/// Releases the pens used by the layer.
		///</summary>
		//-------------------------------------------------------
	
		public void Dispose()
		{
			// Releases each of the seven pens the layer owns; a pen handed out earlier by a getter
			// is the same object and is released with it.
			if (markPen!=null)
				markPen.Dispose();

			if (markPenSelected!=null)
				markPenSelected.Dispose();

			if (jumpPen!=null)
				jumpPen.Dispose();

			if (jumpPenSelected!=null)
				jumpPenSelected.Dispose();

			if (baselinePen!=null)
				baselinePen.Dispose();

			if (ascentPen!=null)
				ascentPen.Dispose();

			if (descentPen!=null)
				descentPen.Dispose();

		}

		#endregion Constructors/Destructor
		//=======================================================
		#region Public properties
		//-------------------------------------------------------

		//----------------------------------------------------------
		/// <summary>
		///		The name of the layer
		///</summary>		
		//----------------------------------------------------------

		[Description("219")]
		[Browsable(true)]
		[DisplayName("219")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public string Name
		{
			get{return name;}
			set
			{
				// Names longer than 255 characters are cut to their first 255: a 300-character
				// value keeps indices 0 to 254, since Remove(255) drops everything from index 255
				// on. PropertyFromBytes assigns through this setter, so decoded names are cut the
				// same way.
				if (value.Length>255)
					value=value.Remove(255);

				name=value;
			}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Whether or not a layer is markable.  Prevents any
		///type of marking.
		///</summary>		
		//----------------------------------------------------------

		[Description("3415")]
		[Browsable(true)]
		[DisplayName("3415")]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT1,611")]
		public bool Markable
		{
			get{return markable;}
			set{markable=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Whether or not a layer is locked.  This locking
		///applies to the object, not the layer.
		///</summary>		
		//----------------------------------------------------------

		[Description("3193")]
		[Browsable(true)]
		[DisplayName("3193")]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT1,611")]
		public bool Locked
		{
			// Changing this alters which color properties ManageBrowsableProps shows, but only
			// once that method is called again.
			get{return locked;}
			set{locked=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Whether or not a layer is visible
		///</summary>		
		//----------------------------------------------------------
	
		[Description("3416")]
		[Browsable(true)]
		[DisplayName("3416")]
		[ReadOnly(false)]
		[TypeConverter(typeof(BooleanYesNoConverter))]
		[GlobalizedCategory("CAT1,611")]
		public bool Visible
		{
			// Works together with Locked in ManageBrowsableProps: the eighteen drawing colors are
			// browsable only when Visible is true and Locked is false.
			get{return visible;}
			set{visible=value;}
		}
	
		//----------------------------------------------------------
		/// <summary>
		///		Color of an object when it is locked.  This Color
		///is layer-specific.
		///</summary>		
		//----------------------------------------------------------

		[Description("3193")]
		[Browsable(true)]
		[DisplayName("3193")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color LockedColor
		{
			// Stored under the record name LockedCol by PropertiesToBytes and browsable only while
			// Locked is true.
			get{return lockedColor;}
			set{lockedColor=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Jump outline Color when a jump is not selected
		///</summary>		
		//----------------------------------------------------------

		[Description("4460")]
		[Browsable(true)]
		[DisplayName("4460")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color OutlineJumpColorUnselected
		{
			// Used by GetJumpPen for the OutlineJumpUnselected task on the unselected jump pen;
			// stored as OutlJumpColUnsel.
			get{return outlineJumpColorUnselected;}
			set{outlineJumpColorUnselected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Jump outline Color when the jump is selected, but
		///disabled
		///</summary>		
		//----------------------------------------------------------

		[Description("3421")]
		[Browsable(true)]
		[DisplayName("3421")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color OutlineJumpColorSelectedDisabled
		{
			// Used by GetJumpPen for OutlineJumpSelectedDisabled, which draws on the unselected
			// jump pen despite the selected state.
			get{return outlineJumpColorSelectedDisabled;}
			set{outlineJumpColorSelectedDisabled=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Jump outline Color when the jump is selected
		///</summary>		
		//----------------------------------------------------------

		[Description("3422")]
		[Browsable(true)]
		[DisplayName("3422")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color OutlineJumpColorSelected
		{
			// Used by GetJumpPen for OutlineJumpSelected on the separate selected jump pen.
			get{return outlineJumpColorSelected;}
			set{outlineJumpColorSelected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Mark outline Color when the mark is not selected
		///</summary>		
		//----------------------------------------------------------

		[Description("3417")]
		[Browsable(true)]
		[DisplayName("3417")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color OutlineMarkColorUnselected
		{
			// Used by GetMarkPen for OutlineUnselected; stored under the record name OutlColUnsel.
			get{return outlineMarkColorUnselected;}
			set{outlineMarkColorUnselected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Mark outline Color when the mark is not selected
		///	and is disabled
		///</summary>		
		//----------------------------------------------------------

		[Description("3418")]
		[Browsable(true)]
		[DisplayName("3418")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color OutlineMarkColorUnselectedDisabled
		{
			// Used by GetMarkPen for OutlineUnselectedDisabled on the unselected mark pen.
			get{return outlineMarkColorUnselectedDisabled;}
			set{outlineMarkColorUnselectedDisabled=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Mark outline Color when the mark is selected and
		///disabled
		///</summary>		
		//----------------------------------------------------------

		[Description("3419")]
		[Browsable(true)]
		[DisplayName("3419")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color OutlineMarkColorSelectedDisabled
		{
			// Used by GetMarkPen for OutlineSelectedDisabled, which draws on the unselected mark
			// pen.
			get{return outlineMarkColorSelectedDisabled;}
			set{outlineMarkColorSelectedDisabled=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Mark outline Color when the mark is selected
		///</summary>		
		//----------------------------------------------------------

		[Description("3420")]
		[Browsable(true)]
		[DisplayName("3420")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color OutlineMarkColorSelected
		{
			// Used by GetMarkPen for OutlineSelected on the selected mark pen.
			get{return outlineMarkColorSelected;}
			set{outlineMarkColorSelected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Jump fill Color when the jump is not selected
		///</summary>		
		//----------------------------------------------------------

		[Description("4461")]
		[Browsable(true)]
		[DisplayName("4461")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color FillJumpColorUnselected
		{
			// Used by GetJumpPen for FillJumpUnselected on the unselected jump pen.
			get{return fillJumpColorUnselected;}
			set{fillJumpColorUnselected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Jump fill Color when the jump is selected
		///</summary>		
		//----------------------------------------------------------

		[Description("3425")]
		[Browsable(true)]
		[DisplayName("3425")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color FillJumpColorSelected
		{
			// Used by GetJumpPen for FillJumpSelected on the selected jump pen.
			get{return fillJumpColorSelected;}
			set{fillJumpColorSelected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Mark fill Color when the mark is not selected
		///</summary>		
		//----------------------------------------------------------

		[Description("3423")]
		[Browsable(true)]
		[DisplayName("3423")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color FillMarkColorUnselected
		{
			// Used by GetMarkPen for FillUnselected; stored under the record name FillColUnsel.
			get{return fillMarkColorUnselected;}
			set{fillMarkColorUnselected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Mark fill Color when the mark is selected
		///</summary>		
		//----------------------------------------------------------

		[Description("3424")]
		[Browsable(true)]
		[DisplayName("3424")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color FillMarkColorSelected
		{
			// Used by GetMarkPen for FillSelected on the selected mark pen.
			get{return fillMarkColorSelected;}
			set{fillMarkColorSelected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Outline Color of an unselected jump in a segment's
		///selected profile.
		///</summary>		
		//----------------------------------------------------------

		[Description("3678")]
		[Browsable(true)]
		[DisplayName("3678")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color SegmentJumpColorUnselected
		{
			// Used by GetJumpPen for SegmentJumpUnselected; stored as JumpSegColUnsel.
			get{return segmentJumpColorUnselected;}
			set{segmentJumpColorUnselected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Jump outline Color when a jump is selected
		///in a segment's selected profile.
		///</summary>		
		//----------------------------------------------------------

		[Description("3679")]
		[Browsable(true)]
		[DisplayName("3679")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color SegmentJumpColorSelected
		{
			// Used by GetJumpPen for SegmentJumpSelected; stored as JumpSegColSel.
			get{return segmentJumpColorSelected;}
			set{segmentJumpColorSelected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Outline Color for an unselected mark in a
		///segment's selected profile.
		///</summary>		
		//----------------------------------------------------------

		[Description("3676")]
		[Browsable(true)]
		[DisplayName("3676")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color SegmentMarkColorUnselected
		{
			// Used by GetMarkPen for SegmentOutlineUnselected; stored as OutlSegColUnsel.
			get{return segmentMarkColorUnselected;}
			set{segmentMarkColorUnselected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Mark outline Color when the mark is selected
		///and is part of a segment's selected profile.
		///</summary>		
		//----------------------------------------------------------

		[Description("3677")]
		[Browsable(true)]
		[DisplayName("3677")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color SegmentMarkColorSelected
		{
			// Used by GetMarkPen for SegmentOutlineSelected; stored as OutlSegColSel.
			get{return segmentMarkColorSelected;}
			set{segmentMarkColorSelected=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Color of a transform represented as a mark
		///</summary>		
		//----------------------------------------------------------

		[Description("3426")]
		[Browsable(true)]
		[DisplayName("3426")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color TransformColor
		{
			// Used by GetMarkPen for the Transform task; stored as TransfCol.
			get{return transformColor;}
			set{transformColor=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Color of a segment leadIn mark.
		///</summary>		
		//----------------------------------------------------------

		[Description("4499")]
		[Browsable(true)]
		[DisplayName("4499")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color LeadInColor
		{
			// Used by GetMarkPen for SegmentLeadIn; its record name is the property name itself.
			get{return leadInColor;}
			set{leadInColor=value;}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Color of a segment leadOut mark.
		///</summary>		
		//----------------------------------------------------------

		[Description("4500")]
		[Browsable(true)]
		[DisplayName("4500")]
		[ReadOnly(false)]
		[GlobalizedCategory("CAT1,611")]
		public System.Drawing.Color LeadOutColor
		{
			// Used by GetMarkPen for SegmentLeadout; its record name is the property name itself.
			get{return leadOutColor;}
			set{leadOutColor=value;}
		}

		#region Internal

		//----------------------------------------------------------
		/// <summary>
		///		The reference handle to the corresponding subregion
		///or layer, as created by DCoM.
		///</summary>		
		//----------------------------------------------------------
	
		[Browsable(false)]
		internal UInt64 LayerRef
		{
			// Hidden from the grid; Copy duplicates this value, so a clone holds the same handle.
			get{ return layerRef; }
			set{ layerRef=value; }
		}
		#endregion Internal

		#endregion Public properties
		//=======================================================
		#region Internal methods
		//-------------------------------------------------------

		//=======================================================
		#region Property passing
		//-------------------------------------------------------

		//----------------------------------------------------------
		/// <summary>
		///		Returns the number of properties in a layer, used for
		/// aggregating layer and marklist properties
		///</summary>
		//----------------------------------------------------------

		public static int NumProperties()
		{
			// Adds one per increment, giving 24: twenty-three labelled increments match the record
			// names PropertiesToBytes writes, and the final unlabelled one adds one more. Adding a
			// record to PropertiesToBytes needs a matching increment here for the aggregated count
			// to stay in step.
			int numProperties=0;
			numProperties++;  // LayerName
			numProperties++;  // Visible
			numProperties++;  // Markable
			numProperties++;  // Locked
			numProperties++;  // LockedCol
			numProperties++;  // OutlJumpColUnsel
			numProperties++;  // OutlJumpColSelDis
			numProperties++;  // OutlJumpColSel
			numProperties++;  // OutlColUnsel
			numProperties++;  // OutlColUnselDis
			numProperties++;  // OutlColSelDis
			numProperties++;  // OutlColSel
			numProperties++;  // FillJumpColUnsel
			numProperties++;  // FillJumpColSel
			numProperties++;  // FillColUnsel
			numProperties++;  // FillColSel
			numProperties++;  // JumpSegColUnsel
			numProperties++;  // JumpSegColSel
			numProperties++;  // OutlSegColUnsel
			numProperties++;  // OutlSegColSel
			numProperties++;  // TransfCol
			numProperties++;  // LeadInColor
			numProperties++;  // LeadOutColor
			numProperties++;

			return numProperties;
		}

		//----------------------------------------------------------
		/// <summary>
		///		Extracts a property's data from a byte array record.
		///</summary>
		//----------------------------------------------------------

		internal static LECResponse PropertyFromBytes(
			ref Layer layer,
			ref byte[] byteArray,
			ref LECPropertyHeader propRecord)
		{
			// LayerName
			if (propRecord.propertyName.Equals("LayerName"))
			{
				// Each record is tested by exact, case-sensitive name match and the first match
				// returns. Text is decoded as UTF-16 little-endian from size bytes starting at
				// dataOffset, so a five-character name occupies 10 bytes.
				UnicodeEncoding unicodeCoder=new UnicodeEncoding();
				// The layer is passed by reference but never replaced; only its properties change.
				// The name goes through the Name setter and is cut to 255 characters.
				layer.Name
					=unicodeCoder.GetString(
					byteArray,
					propRecord.dataOffset,
					propRecord.size);
				return LECResponse.LE_OK;
			}

			// Visible
			if (propRecord.propertyName.Equals("Visible"))
			{
				// BitConverter.ToBoolean reads the single byte at dataOffset, 0 giving false and
				// any other value true; size is not consulted.
				layer.Visible=
					System.BitConverter.ToBoolean(byteArray,propRecord.dataOffset);
				return LECResponse.LE_OK;
			}

			// Markable
			if (propRecord.propertyName.Equals("Markable"))
			{
				// Same one-byte decoding as Visible, written by PropertiesToBytes with
				// BitConverter.GetBytes.
				layer.Markable=
					System.BitConverter.ToBoolean(byteArray,propRecord.dataOffset);
				return LECResponse.LE_OK;
			}

			// Locked
			if (propRecord.propertyName.Equals("Locked"))
			{
				// The name and boolean records have no try block, so an exception raised while
				// decoding them, such as for an offset outside the array, reaches the caller.
				layer.Locked=
					System.BitConverter.ToBoolean(byteArray,propRecord.dataOffset);
				return LECResponse.LE_OK;
			}

			// LockedCol
			if (propRecord.propertyName.Equals("LockedCol"))
			{
				// Color records hold UTF-16 text in the form ColorTranslator.ToHtml wrote, such as
				// a color name or #RRGGBB, and FromHtml turns it back into a Color. If decoding or
				// parsing throws, the catch keeps the layer's current color and still returns
				// LE_OK, so one bad color record leaves that color at its prior value without
				// stopping the caller.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					// Assigned through the property, which stores the parsed value as is.
					layer.LockedColor
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlJumpColUnsel
			if (propRecord.propertyName.Equals("OutlJumpColUnsel"))
			{
				// Record OutlJumpColUnsel feeds OutlineJumpColorUnselected; the short record name
				// must match the one PropertiesToBytes writes.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					// For example the text #FFA500 yields a Color with red 255, green 165, blue 0
					// and full alpha, which replaces the default LightGray.
					layer.OutlineJumpColorUnselected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlJumpColSelDis
			if (propRecord.propertyName.Equals("OutlJumpColSelDis"))
			{
				// Feeds OutlineJumpColorSelectedDisabled; on a parse failure the default Moccasin
				// or any earlier value stays.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.OutlineJumpColorSelectedDisabled
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlJumpColSel
			if (propRecord.propertyName.Equals("OutlJumpColSel"))
			{
				// Feeds OutlineJumpColorSelected on the same decode-and-parse path.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.OutlineJumpColorSelected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlColUnsel
			if (propRecord.propertyName.Equals("OutlColUnsel"))
			{
				// Mark outline records drop the word Mark: OutlColUnsel maps to
				// OutlineMarkColorUnselected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.OutlineMarkColorUnselected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}
			// OutlColUnselDis
			if (propRecord.propertyName.Equals("OutlColUnselDis"))
			{
				// OutlColUnselDis maps to OutlineMarkColorUnselectedDisabled.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.OutlineMarkColorUnselectedDisabled
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlColSelDis
			if (propRecord.propertyName.Equals("OutlColSelDis"))
			{
				// OutlColSelDis maps to OutlineMarkColorSelectedDisabled.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.OutlineMarkColorSelectedDisabled
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlColSel
			if (propRecord.propertyName.Equals("OutlColSel"))
			{
				// OutlColSel maps to OutlineMarkColorSelected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.OutlineMarkColorSelected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// FillJumpColUnsel
			if (propRecord.propertyName.Equals("FillJumpColUnsel"))
			{
				// Fill jump colors, unselected and selected, follow the same decode-and-parse
				// path.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.FillJumpColorUnselected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// FillJumpColSel
			if (propRecord.propertyName.Equals("FillJumpColSel"))
			{
				// FillJumpColSel maps to FillJumpColorSelected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.FillJumpColorSelected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// FillColUnsel
			if (propRecord.propertyName.Equals("FillColUnsel"))
			{
				// FillColUnsel maps to the mark fill color FillMarkColorUnselected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.FillMarkColorUnselected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// FillColSel
			if (propRecord.propertyName.Equals("FillColSel"))
			{
				// FillColSel maps to the mark fill color FillMarkColorSelected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.FillMarkColorSelected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// JumpSegColUnsel
			if (propRecord.propertyName.Equals("JumpSegColUnsel"))
			{
				// Segment jump records put Jump before Seg: JumpSegColUnsel maps to
				// SegmentJumpColorUnselected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.SegmentJumpColorUnselected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// JumpSegColSel
			if (propRecord.propertyName.Equals("JumpSegColSel"))
			{
				// JumpSegColSel maps to SegmentJumpColorSelected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.SegmentJumpColorSelected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlSegColUnsel
			if (propRecord.propertyName.Equals("OutlSegColUnsel"))
			{
				// OutlSegColUnsel maps to SegmentMarkColorUnselected, the mark color in a
				// segment's selected profile.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.SegmentMarkColorUnselected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// OutlSegColSel
			if (propRecord.propertyName.Equals("OutlSegColSel"))
			{
				// OutlSegColSel maps to SegmentMarkColorSelected.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.SegmentMarkColorSelected
						=ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// TransfCol
			if (propRecord.propertyName.Equals("TransfCol"))
			{
				// TransfCol maps to TransformColor.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.TransformColor=
						ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// LeadInColor
			if (propRecord.propertyName.Equals("LeadInColor"))
			{
				// The lead-in and lead-out records use the full property names.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.LeadInColor=
						ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			// LeadOutColor
			if (propRecord.propertyName.Equals("LeadOutColor"))
			{
				// LeadOutColor is the last name tested; anything else falls through to the final
				// return.
				try
				{
					UnicodeEncoding unicodeCoder=new UnicodeEncoding();

					string colorStr
						=unicodeCoder.GetString(
						byteArray,
						propRecord.dataOffset,
						propRecord.size);

					layer.LeadOutColor=
						ColorTranslator.FromHtml(colorStr);
					return LECResponse.LE_OK;
				}
				catch
				{
					return LECResponse.LE_OK;
				}
			}

			
			// A record whose name matches none of the tests above is ignored and the layer is left
			// unchanged; the result is LE_OK here as on every other path, so it never tells the
			// caller whether a record was applied.
			return LECResponse.LE_OK;
		}
	
		//----------------------------------------------------------
		/// <summary>
		///		Generates a properties byte array for a Layer
		///structure.
		///</summary>
		//----------------------------------------------------------

		internal static int PropertiesToBytes(
			ref Layer layer,
			ref byte[] byteArray,
			string structName,
			int arrayRank,
			ref int jumpTableStart,
			ref int propertiesStart,
			ref int numProperties)
		{
			// Writes twenty-three records in a fixed order: the name, three flags, then the
			// nineteen colors. Each step encodes one value into propertyData and hands it with its
			// record name to objutils.GetPropertyHeaders; byteArray and the three counters are
			// passed by reference, so values one call changes carry into the next, and the order
			// of the calls sets the order of the records.
			byte[] propertyData=null;

			// LayerName
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes(layer.Name);
			// The name is stored as UTF-16 little-endian without a byte order mark: "Layer 1"
			// becomes 14 bytes.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"LayerName",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// Visible
			propertyData=BitConverter.GetBytes(layer.Visible);
			// BitConverter.GetBytes on a bool gives one byte, 1 for true and 0 for false, which
			// PropertyFromBytes reads back with ToBoolean.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"Visible",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// Markable
			propertyData=BitConverter.GetBytes(layer.Markable);
			// Same one-byte form as Visible.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"Markable",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// Locked
			propertyData=BitConverter.GetBytes(layer.Locked);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"Locked",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// LockedCol
			propertyData
				=new UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.LockedColor)
				);
			// Colors are stored as the text ColorTranslator.ToHtml produces, then UTF-16 encoded;
			// a named color such as DarkGray comes out as its name and an unnamed one as #RRGGBB.
			// That text carries no alpha, so a translucent color reads back opaque.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"LockedCol",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlJumpColUnsel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.OutlineJumpColorUnselected)
				);
			// Record name OutlJumpColUnsel pairs with the matching test in PropertyFromBytes;
			// renaming one side alone stops that color from being read back.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlJumpColUnsel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlJumpColSelDis
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.OutlineJumpColorSelectedDisabled)
				);
			// Written as OutlJumpColSelDis from OutlineJumpColorSelectedDisabled.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlJumpColSelDis",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlJumpColSel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.OutlineJumpColorSelected)
				);
			// Written as OutlJumpColSel from OutlineJumpColorSelected.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlJumpColSel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlColUnsel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.OutlineMarkColorUnselected)
				);
			// The four mark outline colors follow, in the order unselected, unselected disabled,
			// selected disabled, selected.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlColUnsel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlColUnselDis
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.OutlineMarkColorUnselectedDisabled)
				);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlColUnselDis",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlColSelDis
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.OutlineMarkColorSelectedDisabled)
				);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlColSelDis",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlColSel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.OutlineMarkColorSelected)
				);
			// Written as OutlColSel from OutlineMarkColorSelected.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlColSel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// FillJumpColUnsel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.FillJumpColorUnselected)
				);
			// Jump fill colors come before mark fill colors, unselected first in each pair.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"FillJumpColUnsel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// FillJumpColSel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.FillJumpColorSelected)
				);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"FillJumpColSel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// FillColUnsel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.FillMarkColorUnselected)
				);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"FillColUnsel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// FillColSel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.FillMarkColorSelected)
				);
			// Written as FillColSel from FillMarkColorSelected.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"FillColSel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// JumpSegColUnsel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.SegmentJumpColorUnselected)
				);
			// Segment jump colors are written under JumpSegCol names, then segment mark colors
			// under OutlSegCol names.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"JumpSegColUnsel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// JumpSegColSel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.SegmentJumpColorSelected)
				);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"JumpSegColSel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlSegColUnsel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.SegmentMarkColorUnselected)
				);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlSegColUnsel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// OutlSegColSel
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.SegmentMarkColorSelected)
				);
			// Written as OutlSegColSel from SegmentMarkColorSelected.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"OutlSegColSel",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// TransfCol
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.TransformColor)
				);
			// Transform, lead-in and lead-out colors close the list.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"TransfCol",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// LeadInColor
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.LeadInColor)
				);
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"LeadInColor",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// LeadOutColor
			propertyData
				=new System.Text.UnicodeEncoding().GetBytes
				(
				ColorTranslator.ToHtml(layer.LeadOutColor)
				);
			// LeadOutColor is the last record; a new one added after it must also be tested in
			// PropertyFromBytes and counted in NumProperties.
			objutils.GetPropertyHeaders(
				ref byteArray,
				structName,
				"LeadOutColor",
				ref propertyData,
				arrayRank,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties);

			// Returns propertiesStart as the last GetPropertyHeaders call left it.
			return propertiesStart;
		}

		//----------------------------------------------------------
		/// <summary>
		///		Manages browsability of Layer properties within
		/// the context of the specified property grid
		///</summary>
		//----------------------------------------------------------

		internal void ManageBrowsableProps
			(
			LECPropertyEventArgs e
			)
		{
			// Returns early when no selection is passed or its first entry is null. Otherwise
			// LockedColor is made browsable exactly when this layer's Locked is true, and the
			// eighteen other colors exactly when Visible is true and Locked is false; Name and the
			// three flags are left alone. For example, visible and locked shows LockedColor and
			// hides the eighteen, visible and unlocked does the reverse, and invisible and
			// unlocked hides all nineteen colors.
			if (e.selectedObjects==null
				|| e.selectedObjects[0]==null)
				return;

			// Assume the selected Layer

			// LockedColor
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"LockedColor",
				Locked,
				ref instanceProperties
				);

			// OutlineJumpColorUnselected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"OutlineJumpColorUnselected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// OutlineJumpColorSelectedDisabled
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"OutlineJumpColorSelectedDisabled",
				(Visible && !Locked),
				ref instanceProperties
				);

			// OutlineJumpColorSelected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"OutlineJumpColorSelected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// OutlineMarkColorUnselected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"OutlineMarkColorUnselected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// OutlineMarkColorUnselectedDisabled
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"OutlineMarkColorUnselectedDisabled",
				(Visible && !Locked),
				ref instanceProperties
				);

			// OutlineMarkColorSelectedDisabled
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"OutlineMarkColorSelectedDisabled",
				(Visible && !Locked),
				ref instanceProperties
				);

			// OutlineMarkColorSelected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"OutlineMarkColorSelected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// FillJumpColorUnselected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"FillJumpColorUnselected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// FillJumpColorSelected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"FillJumpColorSelected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// FillMarkColorUnselected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"FillMarkColorUnselected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// FillMarkColorSelected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"FillMarkColorSelected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// SegmentJumpColorUnselected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"SegmentJumpColorUnselected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// SegmentJumpColorSelected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"SegmentJumpColorSelected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// SegmentMarkColorUnselected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"SegmentMarkColorUnselected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// SegmentMarkColorSelected
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"SegmentMarkColorSelected",
				(Visible && !Locked),
				ref instanceProperties
				);

			// TransformColor
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"TransformColor",
				(Visible && !Locked),
				ref instanceProperties
				);

			// LeadInColor
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"LeadInColor",
				(Visible && !Locked),
				ref instanceProperties
				);

			// LeadOutColor
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable
				(
				"LeadOutColor",
				(Visible && !Locked),
				ref instanceProperties
				);

			// Both the selected object and this layer are refreshed so cached descriptors are
			// dropped and a grid showing either one picks up the new browsability.
			TypeDescriptor.Refresh(e.selectedObjects[0]);
			TypeDescriptor.Refresh(this);
		}
		#endregion Property passing
		//=======================================================
	
		#region Pen management
		//----------------------------------------------------------
		/// <summary>
		///		Returns pen for drawing a mark with the given state.
		/// addArrows determines whether the pen's end will have a
		/// triangular arrowhead
		///</summary>		
		//----------------------------------------------------------
	
		internal System.Drawing.Pen GetMarkPen(
			MarkPenTask task,bool addArrows)
		{
			// Take care of triangular arrowheads to indicate
			// mark direction
			switch(task)
			{
				// The first switch only manages the arrow cap: these three selected tasks rebuild
				// markPenSelected and every other task rebuilds markPen, each only when addArrows
				// differs from its recorded state. A rebuilt pen is black with width -1 and, when
				// arrows are wanted, carries an AdjustableArrowCap of width and height 4 at its
				// end.
				case Layer.MarkPenTask.OutlineSelected:
				case Layer.MarkPenTask.FillSelected:
				case Layer.MarkPenTask.SegmentOutlineSelected:
					if (addArrows!=selectedMarkArrowsShown)
					{
						// Disposing the old pen here also releases the object any caller kept from
						// an earlier call.
						if (markPenSelected!=null)
							markPenSelected.Dispose();
					
						markPenSelected=new Pen(Color.Black,-1);

						if (addArrows)
							markPenSelected.CustomEndCap
								=new System.Drawing.Drawing2D.AdjustableArrowCap(4,4);
					}
					// Recorded after the rebuild so the next call with the same addArrows reuses
					// the pen.
					selectedMarkArrowsShown=addArrows;
					break;

				default:
					// Example: two calls with OutlineUnselected, first with addArrows true and
					// then false, dispose and recreate markPen twice, while a following
					// FillSelected call touches only markPenSelected.
					if (addArrows!=unselectedMarkArrowsShown)
					{
						if (markPen!=null)
							markPen.Dispose();
					
						markPen=new Pen(Color.Black,-1);

						if (addArrows)
							markPen.CustomEndCap
								=new System.Drawing.Drawing2D.AdjustableArrowCap(4,4);
					}
					unselectedMarkArrowsShown=addArrows;
					break;
			}

			System.Drawing.Pen retPen=null;

			// The second switch sets the task's layer color on the pen chosen above; both switches
			// send each task to the same pen, so the arrow state and the color end up on one
			// object.
			switch(task)
			{
				case Layer.MarkPenTask.OutlineUnselected:
					// Example: with default colors, OutlineUnselected returns markPen colored
					// DarkGray.
					markPen.Color=OutlineMarkColorUnselected;
					retPen=markPen;
					break;

				case Layer.MarkPenTask.OutlineSelected:
					markPenSelected.Color=OutlineMarkColorSelected;
					retPen=markPenSelected;
					break;

				case Layer.MarkPenTask.SegmentOutlineUnselected:
					markPen.Color=SegmentMarkColorUnselected;
					retPen=markPen;
					break;

				case Layer.MarkPenTask.SegmentOutlineSelected:
					markPenSelected.Color=SegmentMarkColorSelected;
					retPen=markPenSelected;
					break;

				case Layer.MarkPenTask.OutlineSelectedDisabled:
					// A selected but disabled mark is drawn on the unselected pen, so its
					// arrowhead follows unselectedMarkArrowsShown.
					markPen.Color=OutlineMarkColorSelectedDisabled;
					retPen=markPen;
					break;

				case Layer.MarkPenTask.OutlineUnselectedDisabled:
					markPen.Color=OutlineMarkColorUnselectedDisabled;
					retPen=markPen;
					break;

				case Layer.MarkPenTask.FillUnselected:
					markPen.Color=FillMarkColorUnselected;
					retPen=markPen;
					break;

				case Layer.MarkPenTask.FillSelected:
					markPenSelected.Color=FillMarkColorSelected;
					retPen=markPenSelected;
					break;

				// Transform and the two lead tasks recolor the shared unselected pen, so the color
				// from the previous task on markPen is overwritten.
				case Layer.MarkPenTask.Transform:
					markPen.Color=TransformColor;
					retPen=markPen;
					break;

				case Layer.MarkPenTask.SegmentLeadIn:
					markPen.Color=LeadInColor;
					retPen=markPen;
					break;

				case Layer.MarkPenTask.SegmentLeadout:
					markPen.Color=LeadOutColor;
					retPen=markPen;
					break;

				// Reached only for a value outside the declared tasks; markPen is returned with
				// whatever color it last had.
				default:
					retPen=markPen;
					break;
			}

			return retPen;
		}

		//----------------------------------------------------------
		/// <summary>
		///		Returns the appropriate pen color for drawing a
		///jump with the given state. addArrows determines whether
		///the pen's end will have a triangular arrowhead
		///</summary>		
		//----------------------------------------------------------
	
		internal System.Drawing.Pen GetJumpPen(
			JumpPenTask task,bool addArrows)
		{
			// Mirrors GetMarkPen with the jump pens: these three selected tasks rebuild
			// jumpPenSelected when the arrow state changes, and all other tasks, Default included,
			// rebuild jumpPen.
			switch(task)
			{
				case Layer.JumpPenTask.OutlineJumpSelected:
				case Layer.JumpPenTask.FillJumpSelected:
				case Layer.JumpPenTask.SegmentJumpSelected:
					if (addArrows!=selectedJumpArrowsShown)
					{
						if (jumpPenSelected!=null)
							jumpPenSelected.Dispose();
					
						// Rebuilt pens start black, so the color set in the second switch below is
						// what shows.
						jumpPenSelected=new Pen(Color.Black,-1);

						if (addArrows)
							jumpPenSelected.CustomEndCap
								=new System.Drawing.Drawing2D.AdjustableArrowCap(4,4);
					}
					selectedJumpArrowsShown=addArrows;
					break;

				default:
					if (addArrows!=unselectedJumpArrowsShown)
					{
						if (jumpPen!=null)
							jumpPen.Dispose();
					
						jumpPen=new Pen(Color.Black,-1);

						if (addArrows)
							jumpPen.CustomEndCap
								=new System.Drawing.Drawing2D.AdjustableArrowCap(4,4);
					}
					unselectedJumpArrowsShown=addArrows;
					break;
			}

			System.Drawing.Pen retPen=null;
			switch(task)
			{
				// Default is the only task with a fixed color, black, independent of any layer
				// property.
				case Layer.JumpPenTask.Default:
					jumpPen.Color=Color.Black;
					retPen=jumpPen;
					break;

				case Layer.JumpPenTask.OutlineJumpUnselected:
					jumpPen.Color=OutlineJumpColorUnselected;
					retPen=jumpPen;
					break;

				// Selected but disabled jumps draw on jumpPen, like unselected ones.
				case Layer.JumpPenTask.OutlineJumpSelectedDisabled:
					jumpPen.Color=OutlineJumpColorSelectedDisabled;
					retPen=jumpPen;
					break;

				case Layer.JumpPenTask.OutlineJumpSelected:
					jumpPenSelected.Color=OutlineJumpColorSelected;
					retPen=jumpPenSelected;
					break;

				case Layer.JumpPenTask.FillJumpUnselected:
					jumpPen.Color=FillJumpColorUnselected;
					retPen=jumpPen;
					break;

				case Layer.JumpPenTask.FillJumpSelected:
					jumpPenSelected.Color=FillJumpColorSelected;
					retPen=jumpPenSelected;
					break;

				case Layer.JumpPenTask.SegmentJumpUnselected:
					jumpPen.Color=SegmentJumpColorUnselected;
					retPen=jumpPen;
					break;

				case Layer.JumpPenTask.SegmentJumpSelected:
					jumpPenSelected.Color=SegmentJumpColorSelected;
					retPen=jumpPenSelected;
					break;

				// Only values outside the declared tasks land here; jumpPen keeps its last color.
				default:
					retPen=jumpPen;
					break;
			}
			return retPen;
		}

		//----------------------------------------------------------
		/// <summary>
		///		Returns the Baseline pen color for a radial cursor
		///which may be either selected or not.
		///</summary>		
		//----------------------------------------------------------
	
		internal System.Drawing.Pen GetBaselinePen(RadialPenTask task)
		{
			// Selected recolors the baseline pen to Firebrick; any other value returns it with the
			// last color it was given, black until the first Selected call.
			switch(task)
			{
				case Layer.RadialPenTask.Selected:
					baselinePen.Color=System.Drawing.Color.Firebrick;
					return baselinePen;

				default:
					return baselinePen;
			}
		}

		//----------------------------------------------------------
		/// <summary>
		///		Returns the Ascent pen color for a radial cursor
		///which may be either selected or not.
		///</summary>		
		//----------------------------------------------------------
	
		internal System.Drawing.Pen GetAscentPen(RadialPenTask task)
		{
			// Same pattern as GetBaselinePen with DarkSeaGreen; this pen never gets an arrow cap.
			switch(task)
			{
				case Layer.RadialPenTask.Selected:
					ascentPen.Color=System.Drawing.Color.DarkSeaGreen;
					return ascentPen;

				default:
					return ascentPen;
			}
		}


		//----------------------------------------------------------
		/// <summary>
		///		Returns the Descent pen color for a radial cursor
		///which may be either selected or not.
		///</summary>		
		//----------------------------------------------------------
	
		internal System.Drawing.Pen GetDescentPen(RadialPenTask task)
		{
			// Same pattern with Plum; once set, the color persists for later non-Selected calls.
			switch(task)
			{
				case Layer.RadialPenTask.Selected:
					descentPen.Color=System.Drawing.Color.Plum;
					return descentPen;

				default:
					return descentPen;
			}
		}
		#endregion Pen management
		//=======================================================

		//----------------------------------------------------------
		/// <summary>
		///		Duplicates all of the properties of another layer
		/// to the current object
		///</summary>		
		//----------------------------------------------------------
	
		internal void Copy(Layer layer)
		{
			// Copies the name, the three flags, all nineteen colors and the handle straight into
			// the fields, bypassing the setters. Pens, arrow-state flags and the descriptor
			// collection are not copied, so this layer keeps its own drawing resources.
			name=layer.name;
			markable=layer.markable;
			locked=layer.locked;
			visible=layer.visible;
			lockedColor=layer.lockedColor;
			outlineJumpColorUnselected
				=layer.outlineJumpColorUnselected;
			outlineJumpColorSelectedDisabled
				=layer.outlineJumpColorSelectedDisabled;
			outlineJumpColorSelected=layer.outlineJumpColorSelected;
			outlineMarkColorUnselected=layer.outlineMarkColorUnselected;
			outlineMarkColorUnselectedDisabled
				=layer.outlineMarkColorUnselectedDisabled;
			outlineMarkColorSelectedDisabled
				=layer.outlineMarkColorSelectedDisabled;
			outlineMarkColorSelected=layer.outlineMarkColorSelected;
			fillJumpColorUnselected=layer.fillJumpColorUnselected;
			fillJumpColorSelected=layer.fillJumpColorSelected;
			fillMarkColorUnselected=layer.fillMarkColorUnselected;
			fillMarkColorSelected=layer.fillMarkColorSelected;
			segmentJumpColorUnselected=layer.segmentJumpColorUnselected;
			segmentJumpColorSelected=layer.segmentJumpColorSelected;
			segmentMarkColorUnselected=layer.segmentMarkColorUnselected;
			segmentMarkColorSelected=layer.segmentMarkColorSelected;
			transformColor=layer.transformColor;
			leadInColor=layer.leadInColor;
			leadOutColor=layer.leadOutColor;
			// The handle is copied too, so both layers refer to the same handle afterwards.
			layerRef=layer.layerRef;
		}

        //-------------------------------------------------------

		internal Layer Clone()
		{
			// A new Layer brings its own pens and descriptor collection, then Copy fills in the
			// settings; the clone's pens start without arrow caps whatever the source's state, and
			// each layer's pens are released only by its own Dispose.
			Layer newLayer=new Layer();
			newLayer.Copy(this);
			return newLayer;
		}
		#endregion Internal methods
		//=======================================================
	}
}
