/*
 * Models one fill pass: a name, a repetition count, a repeat mode, and owned MarkParameters and
 * FillSettings objects, shown in a property grid. Serialization writes the pass's own three
 * properties first and then delegates to the nested objects, using the same header routine and
 * shared offsets. Reading tries the pass's own names first and then passes the record to
 * MarkParameters and then to FillSettings. ManageBrowsableProps updates fill settings first, then
 * chooses the mark-parameter view mode from the fill element, and only then lets the mark
 * parameters update their own rows.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(FillPassConverter))]
    public sealed class FillPass : GlobalizedObject
    {
        private PropertyDescriptorCollection instanceProperties;
        
        private string name = LocStr.GetLocStr(3305);
		private int numRepetitions = 1;
        private ElementRepeatMode repeatMode;
        private MarkParameters markParameters;
        private FillSettings fillSettings;
        /// <summary>
        /// Owner passed in at construction; it is also given to MarkParameters, while FillSettings
        /// receives this pass instead.
        /// </summary>
        private LECBase parentObject;

        #region Constructors & public methods
        internal FillPass(LECBase parentObject)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
            this.parentObject = parentObject;
            // Both nested objects are created here, so FillingSettings is non-null when the
            // RepeatMode setter reads it.
            markParameters = new MarkParameters(parentObject);
            fillSettings = new FillSettings(this);
        }

        public override string ToString()
        {
            return Name;
        }
        #endregion

        #region Public Instance Properties
        [GlobalizedCategory("CAT4,680")]
        [Browsable(true), ReadOnly(false), DisplayName("219"), Description("219")]
        public string Name
        {
            get { return name; }
            set
            {
                if (value.Length > 255)
                {
                    value = value.Remove(255);
                }
                name = value;
            }
        }
        
        [GlobalizedCategory("CAT4,680")]
        [Browsable(true), ReadOnly(false), DisplayName("3309"), Description("3309")]
        public int Repetitions
        {
            get { return numRepetitions; }
            set 
			{
				// Counts below 1 are raised to 1, so 0 or -5 store 1.
				if (value < 1)
				{
					numRepetitions = 1;
				}
				else
				{
					numRepetitions = value;
				}
			}
        }

        [GlobalizedCategory("CAT4,680")]
        [Browsable(true), ReadOnly(false), DisplayName("4178"), TypeConverter(typeof(FillRepeatModeConverter)), Description("4178")]
        public ElementRepeatMode RepeatMode
        {
            get { return repeatMode; }
            set 
            { 
                repeatMode = value;
                // Path repeat mode cannot coexist with the Spur, Spoke, Vector or ScanVector fill
                // paths. Choosing Path while one of those is set switches the fill path to
                // Horizontal.
                if (repeatMode == ElementRepeatMode.Path)
                {
                    if (this.FillingSettings.Path == FillPath.Spur || this.FillingSettings.Path == FillPath.Spoke ||
                        this.FillingSettings.Path == FillPath.Vector || this.FillingSettings.Path == FillPath.ScanVector)
                    {
                        this.FillingSettings.Path = FillPath.Horizontal;
                    }
                }
            }
        }

		[GlobalizedCategory("CAT4,680")]
		[Browsable(true), ReadOnly(false), DisplayName("3202"), TypeConverter(typeof(MarkParametersConverter)), Description("3202")]
        public MarkParameters MarkingParameters
        {
            get { return markParameters; }
            set { markParameters = value; }
        }

		[GlobalizedCategory("CAT4,680")]
		[Browsable(true), ReadOnly(false), DisplayName("3304"), TypeConverter(typeof(FillSettingsConverter)), Description("3304")]
		public FillSettings FillingSettings
		{
			get { return fillSettings; }
			set { fillSettings = value; }
		}

		[Browsable(false)]
        public LECBase ParentObject
        {
            get { return parentObject; }
        }

        #endregion

        #region LEC Serialization
        /// <summary>
        /// Must equal the number of headers PropertiesToBytes emits: three for this pass plus
        /// whatever the two nested types write.
        /// </summary>
        static internal int NumProperties()
        {
            int numProps = 0;
            numProps++; //Name
            numProps++; //RepeatMode
            numProps++; //Repetitions

            numProps += MarkParameters.NumProperties();

            numProps += FillSettings.NumProperties();

            return numProps;
        }

        static internal LECResponse PropertyFromBytes(ref FillPass pass, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("Name", StringComparison.Ordinal))
            {
                pass.Name = System.Text.Encoding.Unicode.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("RepeatMode", StringComparison.Ordinal))
            {
                // Assigning through RepeatMode runs its path check against the fill path loaded so
                // far, so the order of records can decide whether the path becomes Horizontal.
                pass.RepeatMode = (ElementRepeatMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }
            else if (propRecord.propertyName.Equals("Repetitions"))
            {
                // Goes through the setter, so a stored value below 1 loads as 1.
                pass.Repetitions = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.OK;
            }



            LECResponse tmpResponse;

            // Records not matched above fall through to the nested objects. A non-OK result from
            // MarkParameters is returned at once; otherwise FillSettings has the last word.
            if ((tmpResponse = MarkParameters.PropertyFromBytes(ref pass.markParameters, ref byteArray, ref propRecord)) != LECResponse.OK)
            {
                return tmpResponse;
            }

            return FillSettings.PropertyFromBytes(ref pass.fillSettings, ref byteArray, ref propRecord);

            
        }

        static internal int PropertiesToBytes(ref FillPass pass, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] propData = null;
            propData = System.Text.Encoding.Unicode.GetBytes(pass.Name);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Name", ref propData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // The enum is stored as a 4-byte Int32, matching the ToInt32 read in
            // PropertyFromBytes.
            propData = System.BitConverter.GetBytes((int)pass.RepeatMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RepeatMode", ref propData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            propData = System.BitConverter.GetBytes(pass.Repetitions);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Repetitions", ref propData, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Nested properties share structName and the running offsets, so they are written in
            // the same table right after this pass's three entries.
            MarkParameters.PropertiesToBytes(ref pass.markParameters, ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            FillSettings.PropertiesToBytes(ref pass.fillSettings, ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            

            return (propertiesStart);
        }
        #endregion

        #region Internal Methods
        internal FillPass Clone(LECBase parentObject)
        {
            // A fresh pass gets new nested objects for the given parent. Setting RepeatMode first
            // means its path check sees default fill settings, which Copy then overwrites with the
            // source's values.
            FillPass pass = new FillPass(parentObject);
            pass.RepeatMode = RepeatMode;
            pass.Repetitions = Repetitions;
            pass.markParameters.Copy(markParameters);
            pass.fillSettings.Copy(this.fillSettings);

            return pass;
        }

        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Fill settings are updated first so that Element below reflects their current state.
            fillSettings.ManageBrowsableProps(e);

            // Check the element type of the Filling Settings
            if (fillSettings.Element == PathElement.ft_Vectors)
            {
                // Vector fills show the expert set of marking parameters; every other element uses
                // the standard set. The mode must be set before
                // markParameters.ManageBrowsableProps runs.
                markParameters.ViewMode = ParametersViewMode.Expert;
            }
            else
            {
                markParameters.ViewMode = ParametersViewMode.Standard;
            }

            markParameters.ManageBrowsableProps(e);
            
            // RepeatMode is visible only when there is more than one repetition: Repetitions 1
            // hides it, 3 shows it.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RepeatMode", Repetitions > 1, ref instanceProperties);
        }
        #endregion
    }
}
