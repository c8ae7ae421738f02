/*
 * Holds one outline pass: its name, repeat mode, repetition count, marking parameters and outline
 * settings. These are exposed as described properties and stored in a named byte format. The
 * constructor creates the nested MarkParameters for the owning object and the OutlineSettings for
 * the pass itself. ManageBrowsableProps later shows or hides properties and picks the parameter
 * view from the owner's type and the path element. NumProperties, PropertiesToBytes and
 * PropertyFromBytes each handle the same three own properties and then hand off to the two nested
 * types, so they have to change together.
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
    [TypeConverter(typeof(OutlinePassConverter))]
    public sealed class OutlinePass : CalriNo.LocalizedStrings.GlobalizedObject
    {
        #region Private Fields

        /// <summary>
        /// Descriptor collection taken from this instance in the constructor; ManageBrowsableProps
        /// toggles entries in it by property name, so the names it passes must match the properties
        /// below.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        private string name = LocStr.GetLocStr(3305);
        private ElementRepeatMode repeatMode;
        /// <summary>
        /// Starts at 1, the same floor the Repetitions setter enforces.
        /// </summary>
        private int numRepetitions = 1;
        private MarkParameters markParameters;
        private OutlineSettings outlineSettings;
        /// <summary>
        /// Owner given to the constructor; its runtime type decides what ManageBrowsableProps shows
        /// and which parameter view it selects.
        /// </summary>
        private LECBase parentObject;

        #endregion Private Fields

        #region Constructors

        public OutlinePass(LECBase parentObject)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.parentObject = parentObject;

            markParameters = new MarkParameters(parentObject);

            // OutlineSettings is built with the pass, not the owner, unlike MarkParameters above.
            outlineSettings = new OutlineSettings(this);
            
            return;
        } //end ctor

        #endregion Constructors


        #region Overridden Methods

        public override string ToString() { return this.Name; }

        #endregion Overridden Methods

        #region Properties

        [DisplayName("219"), GlobalizedCategory("CAT4,680"),
        Description("219"), Browsable(true), ReadOnly(false)]
        public string Name
        {
            get { return name; }
            // Longer names are cut to their first 255 characters, so a 300-character value is
            // stored as 255; a null value throws on Length.
            set { if (value.Length > 255) { value = value.Remove(255); } name = value; }
        }
        
        [Browsable(true), ReadOnly(false), GlobalizedCategory("CAT4,680"),
        DisplayName("4178"), Description("4178"), 
        TypeConverterAttribute(typeof(BitmapRepeatModeConverter))]
        public ElementRepeatMode RepeatMode
        {
            get { return repeatMode; }
            set { repeatMode = value; }
        }
        
        [Browsable(true), GlobalizedCategory("CAT4,680"), 
        ReadOnly(false), DisplayName("3309"), Description("3309")]
        public int Repetitions
        {
            get  { return numRepetitions; }
            set 
            { 
                // Zero and negative counts are stored as 1, so setting -3 leaves Repetitions at 1.
                if (value < 1) 
                { 
                    numRepetitions = 1; 
                    return; 
                } 
                numRepetitions = value; 
            }
        }

        [Browsable(true), GlobalizedCategory("CAT4,680"), ReadOnly(false),
        DisplayName("3202"), Description("3202"),
        TypeConverterAttribute(typeof(MarkParametersConverter))]
        public MarkParameters MarkingParameters
        {
            get { return markParameters; }
            set { markParameters = value; }
        }

        [DisplayName("3531"), Description("3531"), Browsable(true),
        GlobalizedCategory("CAT4,680"), ReadOnly(false),
        TypeConverterAttribute(typeof(OutlineSettingsConverter))]
        public OutlineSettings OutliningSettings
        {
            get { return outlineSettings; }
            set {  outlineSettings = value; }
        }

        [Browsable(false)]
        public LECBase ParentObject
        {
            get { return this.parentObject; }
        }
        #endregion Properties


        #region Static Methods

        /// <summary>
        /// Counts the three properties this class writes itself plus whatever the two nested types
        /// report; the total has to agree with what PropertiesToBytes emits.
        /// </summary>
        internal static int NumProperties()
        {
            int numProperties = 0;
            numProperties++; // Name;
            numProperties++; // RepeatMode;
            numProperties++; // Repetitions;
            numProperties += CalriNo.MarkerLib.NET.MarkParameters.NumProperties();
            numProperties += CalriNo.MarkerLib.NET.OutlineSettings.NumProperties();
            return numProperties;
        } //end NumProperties

        /// <summary>
        /// Applies one stored property to pass, chosen by the header's name. Name is decoded as
        /// UTF-16 text of size bytes at dataOffset, and RepeatMode and Repetitions as a 4-byte int
        /// at dataOffset. Repetitions goes through its setter, so a stored 0 becomes 1.
        /// </summary>
        internal static LECResponse PropertyFromBytes(ref OutlinePass pass, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {

            if (propRecord.propertyName.Equals("Name"))
            {
                UnicodeEncoding uniEncoding = new UnicodeEncoding();
                pass.Name = uniEncoding.GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("RepeatMode"))
            {
                pass.RepeatMode = (ElementRepeatMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_SUCCESS;
            }
            if (propRecord.propertyName.Equals("Repetitions"))
            {
                pass.Repetitions = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
                return LECResponse.LEC_SUCCESS;
            }

            // Names not matched above go to MarkParameters, by ref so it may replace the field.
            // OutlineSettings is tried only if that call returns LEC_SUCCESS, and its result is
            // returned as is.
            LECResponse resp = MarkParameters.PropertyFromBytes(ref pass.markParameters, ref byteArray, ref propRecord);
            if (resp != LECResponse.LEC_SUCCESS)
            { return resp; }

            resp = OutlineSettings.PropertyFromBytes(ref pass.outlineSettings, ref byteArray, ref propRecord);
            return resp;
        }

        /// <summary>
        /// Writes Name as UTF-16 with no terminator, then RepeatMode and Repetitions as int bytes,
        /// then the nested types' properties, in that order. The position and count arguments are
        /// passed by ref through each call in turn, and the final propertiesStart is returned.
        /// </summary>
        unsafe internal static int PropertiesToBytes(ref OutlinePass pass, ref byte[] byteArray, string structName, int arrayRank,
            ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] propertyBuffer = null;
            UnicodeEncoding uniEncoding = new UnicodeEncoding();
            propertyBuffer = uniEncoding.GetBytes(pass.Name);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Name", ref propertyBuffer, arrayRank,
                ref jumpTableStart, ref propertiesStart, ref numProperties);

            propertyBuffer = BitConverter.GetBytes((int)pass.RepeatMode);
            objutils.GetPropertyHeaders(ref byteArray, structName, "RepeatMode", ref propertyBuffer, arrayRank,
                ref jumpTableStart, ref propertiesStart, ref numProperties);

            propertyBuffer = BitConverter.GetBytes(pass.Repetitions);
            objutils.GetPropertyHeaders(ref byteArray, structName, "Repetitions", ref propertyBuffer, arrayRank,
                ref jumpTableStart, ref propertiesStart, ref numProperties);

            MarkParameters.PropertiesToBytes(ref pass.markParameters, ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            OutlineSettings.PropertiesToBytes(ref pass.outlineSettings, ref byteArray, structName, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            return propertiesStart;
        }

        /// <summary>
        /// A LECMark owner hides MarkingParameters when UsePens is true, and any other owner shows
        /// it. OutliningSettings is shown for every owner except LECBitmap, and RepeatMode only for
        /// LECBitmap.
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            LECMark mark = this.ParentObject as LECMark;
            bool isBitmap = this.ParentObject is LECBitmap;
            if (mark != null)
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkingParameters", !mark.UsePens, ref this.instanceProperties);
            }
            else
            {
                GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkingParameters", true, ref this.instanceProperties);
            }
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutliningSettings", !isBitmap, ref this.instanceProperties);

            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RepeatMode", isBitmap, ref this.instanceProperties);
            this.outlineSettings.ManageBrowsableProps(e);

            // Checks run in order, so a bitmap owner gets the outline view before the drill or
            // polyline checks are reached, and a drill owner gets the drill view whatever its path
            // element.
            if (isBitmap)
            {
                markParameters.ViewMode = ParametersViewMode.eParameterViewOutline;
            }
            //Display drilling parameters if parent is a drill object.
            else if (parentObject is LECDrill)
            {
                markParameters.ViewMode = ParametersViewMode.eParameterViewDrill;
            }
            //if the path element is a polyline, show drill view
            else if (outlineSettings.Element == PathElement.ePathComponentPolyline)
            {
                markParameters.ViewMode = ParametersViewMode.eParameterViewDrill;
            }
            //everything else
            else
            {
                markParameters.ViewMode = ParametersViewMode.eParameterViewDefault;
            }

            // Runs after ViewMode is set, so the nested object shows and hides its properties for
            // the view just chosen.
            markParameters.ManageBrowsableProps(e);

        }

        #endregion Static Methods

        /// <summary>
        /// Builds a new pass for the given owner, so its nested objects are created for that owner.
        /// Values are then copied into them with Copy rather than sharing this pass's instances.
        /// </summary>
        internal OutlinePass Clone(LECBase parentObject)
        {
            OutlinePass pass = new OutlinePass(parentObject);
            pass.Name = Name;
            pass.RepeatMode = RepeatMode;
            pass.Repetitions = Repetitions;
            pass.markParameters.Copy(markParameters);
            pass.outlineSettings.Copy(outlineSettings);

            return pass;
        }
    }
}
