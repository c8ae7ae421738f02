using System;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents one pass of an optical outlining object.  This is used
	/// to allow for more complicated outlines through a series of OutlinePass
	/// objects.
	/// 
	/// Outlining consists of three variables.
	/// 
	/// 1.) Outline element
	/// 2.) Inflation Amount
	/// 3.) Inflate On Side
	/// </summary>
	public sealed class OutlinePass : GlobalizedObject
	{
		private PropertyDescriptorCollection instanceProperties;
		
		/// <summary>
		/// The repeat mode of the OutlinePass
		/// </summary>
		private ElementRepeatMode repeatMode;

		/// <summary>
		/// The name of the OutlinePass
		/// </summary>
		private string name = LocStr.GetLocStr(3305);

		/// <summary>
		/// The number of times the OutlinePass should be repeated
		/// </summary>
		private int numRepetitions = 1;

		/// <summary>
		/// Marking parameters for the OutlinePass
		/// </summary>
		private MarkParameters markParameters;

		/// <summary>
		/// Outlining settings for the OutlinePass
		/// </summary>
		private OutlineSettings outlineSettings;

		/// <summary>
		/// An instance of an "owner" object such as a FreeformMark
		/// </summary>
		private LECBase parentObject;
		
		/// <summary>
		/// Constructor for the OutlinePass.  By default, the constructor creates
		/// a marking parameter object, outline settings object, and assigns default
		/// values to the outline pass.
		/// </summary>
		/// <returns>An OutlinePass object</returns>
		public OutlinePass(LECBase parentObject)
		{
			// Taken before the sub-objects exist. ManageBrowsableProps later toggles read-only
			// flags on this cached set.
			this.instanceProperties = TypeDescriptor.GetProperties(this);
			this.parentObject = parentObject;
			this.markParameters = new MarkParameters(this.parentObject);
			this.outlineSettings = new OutlineSettings(this);
		}

		/// <summary>
		/// ToString function for an OutlinePass.  Returns a string that
		/// gives the name of the outline pass.
		/// </summary>
		/// <returns>String representing the OutlinePass object</returns>
		public override string ToString()
		{
			return this.Name;
		}
		
		#region Outline Pass Parameters

		/// <summary>
		/// Gets the name of the OutlinePass object.
		/// </summary>
		/// <returns></returns>
		[ReadOnly(false)]
		[Browsable(true)]
		[Description("219")]
		[GlobalizedCategoryAttribute("CAT4,680")]
		[DisplayName("219")]
		public string Name
		{
			get {return this.name;}
			set 
				{
					// Caps the name at 255 characters. A null value throws here.
					if(value.Length > 255)
						value = value.Remove(255);
					this.name = value;
				}
		}

		/// <summary>
		/// Gets/sets the repeat mode of the OutlinePass.
		/// </summary>
		[TypeConverter(typeof(BitmapRepeatModeConverter))]
		[Browsable(true)]
		[ReadOnly(false)]
		[DisplayName("4178")]
		[GlobalizedCategoryAttribute("CAT4,680")]
		[Description("4178")]
		public ElementRepeatMode RepeatMode
		{
			get {return this.repeatMode;}
			set 
				{
						this.repeatMode = value;
				}
		}

		/// <summary>
		/// Gets/sets the number of repetitions of an OutlinePass.  For
		/// example three concentric loops represents 3 repetitions.  The
		/// value should have a minimum of one.
		/// </summary>
		[DisplayName("3309")]
		[GlobalizedCategoryAttribute("CAT4,680")]
		[Description("3309")]
		[ReadOnly(false)]
		[Browsable(true)]
		public int Repetitions
		{
			get {return this.numRepetitions;}
			
			set 
				{
					{
						// Zero or negative counts become 1, so a pass always runs at least once.
						if(value <= 0)
						{
							this.numRepetitions = 1;
							return;
						}
						this.numRepetitions = value;
					}
				}
		}

		/// <summary>
		/// Gets/sets the MarkParameters object.
		/// </summary>
		[TypeConverter(typeof(CalriNo.MarkerLib.NET.MarkParametersConverter))]
		[ReadOnly(false)]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT4,680")]
		[DisplayName("3202")]
		[Description("3202")]
		public MarkParameters MarkingParameters
		{
			get {return this.markParameters;}
			
			set 
				{
					{
						this.markParameters = value;
					}
				}
		}

		
		/// <summary>
		/// Gets/sets the outline settings object.
		/// </summary>
		[ReadOnly(false)]
		[DisplayName("3531")]
		[Description("3531")]
		[Browsable(true)]
		[GlobalizedCategoryAttribute("CAT4,680")]
		[TypeConverter(typeof(OutlineSettingsConverter))]
		public OutlineSettings OutliningSettings
		{
			get {return this.outlineSettings;}
			
			set 
				{
					{
						this.outlineSettings = value;
					}
				}
		}	

		/// <summary>
		/// Gets the object that is using the OutlinePass.
		/// </summary>
		[Browsable(false)]

		public LECBase ParentObject
		{
			get {return this.parentObject;}
		}
		#endregion
		
		#region OutlinePass properties

		internal static int NumProperties()
		{
			// Must match the number of records PropertiesToBytes writes: three own fields plus
			// those of the two sub-objects.
			int numProperties = 0;
			
			//Three properties on the outline pass object
			numProperties++;	//Name
			numProperties++;	//RepeatMode
			numProperties++;	//Repetitions
			
			numProperties += MarkParameters.NumProperties();
			numProperties += OutlineSettings.NumProperties();

			return numProperties;
		}
		#endregion

		#region OutlinePass custom data functions
		/// <summary>
		/// Reads one property of an OutlinePass from a byte array.
		/// </summary>
		/// <param name="pass"></param>
		/// <param name="byteArray"></param>
		/// <param name="propRecord"></param>
		/// <returns></returns>
		internal static LECResponse PropertyFromBytes(ref OutlinePass pass, ref Byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Records are matched by property name. Names not handled here go to MarkParameters
			// and then OutlineSettings.
			if(propRecord.propertyName.Equals("Name"))
			{
				// UTF-16 text; size is the byte count, so 4 bytes gives 2 characters.
				pass.Name = new System.Text.UnicodeEncoding().GetString(byteArray,propRecord.dataOffset,propRecord.size);
				return LECResponse.Success;
			}
			else if (propRecord.propertyName.Equals("RepeatMode"))
			{
				// Reads 4 bytes at dataOffset and casts them to the enum without checking the
				// value.
				pass.RepeatMode = (ElementRepeatMode) BitConverter.ToInt32(byteArray,propRecord.dataOffset);
				return LECResponse.Success;
			}
			else if (propRecord.propertyName.Equals("Repetitions"))
			{
				// Goes through the setter, so a stored 0 or a negative value is read back as 1.
				pass.Repetitions = BitConverter.ToInt32(byteArray,propRecord.dataOffset);
				return LECResponse.Success;
			}
			else 
			{
				LECResponse res = MarkParameters.PropertyFromBytes(ref pass.markParameters, ref byteArray,ref propRecord);
				// OutlineSettings is tried only when MarkParameters reports success.
				if(res != LECResponse.Success)
					return res;
			}
			
			return OutlineSettings.PropertyFromBytes(ref pass.outlineSettings, ref byteArray, ref propRecord);
		}

		/// <summary>
		/// Custom serialization method for serializing an OutlinePass class object.
		/// </summary>
		/// <param name="pass"></param>
		/// <param name="byteArray"></param>
		/// <param name="structName"></param>
		internal static int PropertiesToBytes (ref OutlinePass pass, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			Byte[] subArray = null;
			
			//string values are converted to an array of Unicode bytes
			subArray = new System.Text.UnicodeEncoding().GetBytes(pass.Name);
			// Records are written in the order Name, RepeatMode, Repetitions, mark parameters,
			// outline settings. Each call advances the jump table, the property offsets and the
			// count.
			objutils.GetPropertyHeaders(ref byteArray, structName, "Name", ref subArray, arrayRank, ref jumpTableStart, ref propertiesStart, 
				ref numProperties);

			//For enumerated types, we first need to get the underlying type
			subArray = BitConverter.GetBytes((int)pass.RepeatMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RepeatMode", ref subArray, arrayRank, ref jumpTableStart, ref propertiesStart, 
				ref numProperties);

			
			subArray = BitConverter.GetBytes(pass.Repetitions);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Repetitions", ref subArray, arrayRank, ref jumpTableStart, ref propertiesStart, 
				ref numProperties);
			
			MarkParameters.PropertiesToBytes(ref pass.markParameters, ref byteArray, structName,arrayRank, ref jumpTableStart, ref propertiesStart, 
				ref numProperties);

			OutlineSettings.PropertiesToBytes(ref pass.outlineSettings, ref byteArray, structName, arrayRank, 
				ref jumpTableStart, ref propertiesStart, ref numProperties);
				
			// The offset just past the last written property.
			return propertiesStart;
		}
		#endregion
		
		#region Browsable Props
		internal void ManageBrowsableProps(LECPropertyEventArgs e)
		{
			//Handle outline pass specific stuff
			LECMark parentObj = this.ParentObject as LECMark;
			bool isBmp = this.ParentObject is LECBitmap;
			// Whether marking parameters are read-only follows the mark's UsePens setting. They
			// are always read-only when the parent is not an LECMark.
			if(parentObj != null)
				PropertyDescriptorReadOnly.SetReadOnlyProperty("MarkingParameters", parentObj.UsePens,true, ref this.instanceProperties);
			else
				PropertyDescriptorReadOnly.SetReadOnlyProperty("MarkingParameters", true,true, ref this.instanceProperties);
			// For bitmaps, outlining settings stay editable and repeat mode is read-only; for
			// other owners it is the reverse.
			PropertyDescriptorReadOnly.SetReadOnlyProperty("OutliningSettings", !isBmp,true, ref this.instanceProperties);
			PropertyDescriptorReadOnly.SetReadOnlyProperty("RepeatMode", isBmp,true, ref this.instanceProperties);
			this.outlineSettings.ManageBrowsableProps(e);

			//Update the MarkParameters' ViewMode if outlining or drilling are on
			if (isBmp)
			{
				this.markParameters.ViewMode = ParametersViewMode.BitmapOutliningParameters;
			}
			else if (this.ParentObject is LECDrill)
			{
				this.markParameters.ViewMode = ParametersViewMode.OutliningParameters;
			}
			else if (this.outlineSettings.Element == PathElement.Slot)
			{
				this.markParameters.ViewMode = ParametersViewMode.OutliningParameters;
			}
			else 
			{
				this.markParameters.ViewMode = ParametersViewMode.MarkingParameters;
			}

			this.markParameters.ManageBrowsableProps(e);
		}
		#endregion
		
		#region Internal Utility Methods
		/// <summary>
		/// Gets a deep copy of an OutlinePass object.
		/// </summary>
		/// <param name="parentObject"></param>
		/// <returns></returns>
		internal OutlinePass Clone(LECBase parentObject)
		{
			// The new pass builds fresh sub-objects bound to the given parent. The values are then
			// copied in, so nothing is shared with the source.
			OutlinePass clone = new OutlinePass(parentObject);
			clone.Name = this.Name;
			clone.RepeatMode = this.RepeatMode;
			// Copied through the setters, so the 255-character name cap and the minimum of 1
			// repetition apply to the clone.
			clone.Repetitions = this.Repetitions;
			clone.markParameters.Copy(this.markParameters);
			clone.outlineSettings.Copy(this.outlineSettings);
			return clone;
		}
		#endregion
	}
}
