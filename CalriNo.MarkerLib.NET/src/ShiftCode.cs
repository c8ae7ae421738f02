/*
 * Describes one shift: an enabled flag, start and stop times as hour and minute, a display name
 * and a string tied to the shift, all editable in a property grid and owned by a parent LECBase.
 * Every setter except Name and ParentObject marks the parent's CHECKSUM flag, so a parent must be
 * set before they run. PropertiesToBytes writes seven named records, and PropertyFromBytes reads
 * them back by name through the same setters, so range checks and the flag also apply while
 * loading. ManageBrowsableProps hides the time and string fields in the grid while the shift is
 * disabled.
 */
using System;
using System.Text;
using System.ComponentModel;
using CalriNo.LocalizedStrings;

using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(ShiftCodeConverter))]
    public sealed class ShiftCode : GlobalizedObject
    {

        #region Constructors

        /// <summary>
        /// The instance's property descriptors are fetched once here; ManageBrowsableProps later
        /// changes browsability on this collection.
        /// </summary>
        public ShiftCode( LECBase parentObject )
        {
            instanceProperties = TypeDescriptor.GetProperties( this );
            this.parentObject = parentObject;
        }

        #endregion

        ///////////////////////////////////////////////////////////////
        //
        //
        //	Members
        //
        //
        ///////////////////////////////////////////////////////////////
        #region Member data


        /// <summary>
        /// if false, no attempt will be made to display a string on this shift
        /// </summary>
        bool shiftEnabled;

        /// <summary>
        /// hour at which the shift starts
        /// </summary>
        int startHour;

        /// <summary>
        /// minute at which the shift starts
        /// </summary>
        int startMin;

        /// <summary>
        /// Hour at which the shift stops
        /// </summary>
        int stopHour;

        /// <summary>
        /// Min at which the shift stops
        /// </summary>
        int stopMin;

        /// <summary>
        /// The default name is a localized text, looked up when the object is created.
        /// </summary>
        string name = LocStr.GetLocStr(1633);

        /// <summary>
        /// Matches the DefaultValue given on StringValue.
        /// </summary>
        string stringValue = "?";

        LECBase parentObject;


        #endregion		// Member data


        #region Methods

        public override string ToString()
        {
            return Name;
        }

        #endregion     	// Methods

        ///////////////////////////////////////////////////////////////
        //
        //
        //	Properties
        //
        //
        ///////////////////////////////////////////////////////////////
        #region Properties


        [DisplayName( "219" )]
        [GlobalizedCategory( "CAT4,1633" )]
        [ReadOnly( false )]
        [Browsable( true )]
        [Description( "219" )]
        public string Name
        {
            get
            {
                return name;
            }
            set
            {
                // Names longer than 255 characters are cut to the first 255; a null value throws
                // because its Length is read.
                if ( value.Length > 255 )
                {
                    value = value.Remove( 255 );
                }
                name = value;
            }
        }

        /// <summary>
        /// if false, no attempt will be made to display a string on this shift
        /// </summary>
        [DisplayName( "1672" )]
        [Description( "1672" )]
        [Browsable( true )]
        [ReadOnly( false )]
        [DefaultValue( false )]
        [TypeConverter( typeof( BooleanYesNoConverter ) )]
        [GlobalizedCategory( "CAT4,1633" )]
        public bool Enabled
        {
            get
            {
                return shiftEnabled;
            }
            set
            {
                shiftEnabled = value;

                // Marks the parent's checksum as invalid, even when the value did not change;
                // ParentObject must be non-null at this point.
                ParentObject.InvalidFlags |= ObjInvalidFlags.CHECKSUM;
            }
        }

        /// <summary>
        /// hour at which the shift starts
        /// </summary>
        [DisplayName( "3255" )]
        [Description( "3255" )]
        [ReadOnly( false )]
        [DefaultValue( 0 )]
        [Browsable( true )]
        [GlobalizedCategory( "CAT4,1633" )]
        public int StartHour
        {
            get
            {
                return startHour;
            }
            set
            {
                // Out-of-range values are dropped silently: the old value stays and the parent
                // flags are not touched, e.g. 24 leaves startHour as it was.
                if ( (value < 0) || (value > 23) )
                {
                    return;
                }

                startHour = value;

                ParentObject.InvalidFlags |= ObjInvalidFlags.CHECKSUM;
            }
        }

        /// <summary>
        /// minute at which the shift starts
        /// </summary>
        [DisplayName( "3256" )]
        [DefaultValue( 0 )]
        [Description( "3256" )]
        [Browsable( true )]
        [ReadOnly( false )]
        [GlobalizedCategory( "CAT4,1633" )]
        public int StartMin
        {
            get
            {
                return startMin;
            }
            set
            {
                // Minutes accept 0 to 59; a value of 60 is ignored.
                if ( (value < 0) || (value > 59) )
                {
                    return;
                }

                startMin = value;

                ParentObject.InvalidFlags |= ObjInvalidFlags.CHECKSUM;
            }
        }

        /// <summary>
        /// Hour at which the shift stops
        /// </summary>
        [DisplayName( "3257" )]
        [DefaultValue( 0 )]
        [Description( "3257" )]
        [Browsable( true )]
        [ReadOnly( false )]
        [GlobalizedCategory( "CAT4,1633" )]
        public int StopHour
        {
            get
            {
                return stopHour;
            }
            set
            {
                // Same 0 to 23 rule as StartHour.
                if ( (value < 0) || (value > 23) )
                {
                    return;
                }

                stopHour = value;

                ParentObject.InvalidFlags |= ObjInvalidFlags.CHECKSUM;
            }
        }

        /// <summary>
        /// Min at which the shift stops
        /// </summary>
        [DisplayName( "3258" )]
        [DefaultValue( 0 )]
        [Description( "3258" )]
        [Browsable( true )]
        [ReadOnly( false )]
        [GlobalizedCategory( "CAT4,1633" )]
        public int StopMin
        {
            get
            {
                return stopMin;
            }
            set
            {
                // Same 0 to 59 rule as StartMin.
                if ( (value < 0) || (value > 59) )
                {
                    return;
                }

                stopMin = value;

                ParentObject.InvalidFlags |= ObjInvalidFlags.CHECKSUM;
            }
        }

        [DisplayName( "692" )]
        [DefaultValue( "?" )]
        [Description( "692" )]
        [Browsable( true )]
        [ReadOnly( false )]
        [GlobalizedCategory( "CAT4,1633" )]
        public string StringValue
        {
            get
            {
                return stringValue;
            }
            set
            {
                // Cut to the first 255 characters like Name, but unlike Name this marks the
                // parent's checksum.
                if ( value.Length > 255 )
                {
                    value = value.Remove( 255 );
                }

                stringValue = value;

                ParentObject.InvalidFlags |= ObjInvalidFlags.CHECKSUM;
            }
        }

        [Browsable( false )]
        internal LECBase ParentObject
        {
            get
            {
                return parentObject;
            }
            set
            {
                parentObject = value;
            }
        }

        #endregion     	// Properties

        ///////////////////////////////////////////////////////////////
        //
        //
        //	Data Members
        //
        //
        ///////////////////////////////////////////////////////////////
        #region Instance data

        /// <summary>
        /// use to persist instance properties
        /// </summary>
        PropertyDescriptorCollection instanceProperties;

        #endregion

        #region Serialize/Deserialize functions

        /// <summary>
        /// Gives the number of records PropertiesToBytes writes, seven, one increment each, and has
        /// to change whenever that method does.
        /// </summary>
        public static int NumProperties()
        {
            int numProperties = 0;

            numProperties++;	//Name			string
            numProperties++;	//Enabled		bool
            numProperties++;	//StartHour		int
            numProperties++;	//StartMin		int
            numProperties++;	//StopHour		int
            numProperties++;	//StopMin		int
            numProperties++;	//StringValue	string

            return numProperties;
        }

        //byte routines
        internal static LECResponse PropertyFromBytes(ref ShiftCode shift, ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            // Records are matched by their stored name; the name record is "ShiftName", not
            // "Name", to match what PropertiesToBytes writes.
            if ( propRecord.propertyName.Equals( "ShiftName" ) )
            {
                // size is the byte length of UTF-16 text, so most characters take 2 bytes.
                shift.Name = new UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return LECResponse.NONE;
            }

            else if ( propRecord.propertyName.Equals( "Enabled" ) )
            {
                // Values pass through the setters, so a stored hour of 25 is skipped with the
                // current value kept, and each accepted assignment marks the parent's checksum.
                shift.Enabled = BitConverter.ToBoolean( byteArray, propRecord.dataOffset );
                return LECResponse.NONE;
            }

            else if ( propRecord.propertyName.Equals( "StartHour" ) )
            {
                shift.StartHour = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NONE;
            }

            else if ( propRecord.propertyName.Equals( "StartMin" ) )
            {
                shift.StartMin = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NONE;
            }

            else if ( propRecord.propertyName.Equals( "StopHour" ) )
            {
                shift.StopHour = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NONE;
            }

            else if ( propRecord.propertyName.Equals( "StopMin" ) )
            {
                shift.StopMin = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
                return LECResponse.NONE;
            }

            else if ( propRecord.propertyName.Equals( "StringValue" ) )
            {
                shift.StringValue = new UnicodeEncoding().GetString( byteArray, propRecord.dataOffset, propRecord.size );
                return LECResponse.NONE;
            }

            // An unknown record name is ignored and still returns NONE.
            return LECResponse.NONE;
        }

        internal static int PropertiesToBytes(ref ShiftCode shift, ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {
            byte[] propertyBytes = null;

            //Name
            propertyBytes	= new UnicodeEncoding().GetBytes(shift.Name);
			
            // The buffer, both offsets and the counter go by reference to the helper for each
            // record, in the fixed order below.
            objutils.GetPropertyHeaders(ref byteArray, structName, "ShiftName", ref propertyBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //Enabled		
            propertyBytes	= BitConverter.GetBytes(shift.Enabled);
			
            objutils.GetPropertyHeaders(ref byteArray, structName, "Enabled", ref propertyBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //StartHour		
            propertyBytes	= BitConverter.GetBytes(shift.StartHour);
			
            objutils.GetPropertyHeaders(ref byteArray, structName, "StartHour", ref propertyBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //StartMin		
            propertyBytes	= BitConverter.GetBytes(shift.StartMin);
			
            objutils.GetPropertyHeaders(ref byteArray, structName, "StartMin", ref propertyBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //StopHour		
            propertyBytes	= BitConverter.GetBytes(shift.StopHour);
			
            objutils.GetPropertyHeaders(ref byteArray, structName, "StopHour", ref propertyBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //StopMin		
            propertyBytes	= BitConverter.GetBytes(shift.StopMin);
			
            objutils.GetPropertyHeaders(ref byteArray, structName, "StopMin", ref propertyBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            //StringValue	
            propertyBytes	= new UnicodeEncoding().GetBytes(shift.StringValue);
			
            objutils.GetPropertyHeaders(ref byteArray, structName, "StringValue", ref propertyBytes, arrayRank, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // Returns propertiesStart as the last helper call left it.
            return propertiesStart;
        }

        #endregion

        #region Copy Methods

        /// <summary>
        /// Copies the fields directly, bypassing the setters: no range checks, no truncation and no
        /// checksum flag. parentObject and instanceProperties keep their own values.
        /// </summary>
        internal void Copy(ShiftCode sc)
        {
            this.name = sc.name;
            this.shiftEnabled = sc.shiftEnabled;
            this.startHour = sc.startHour;
            this.startMin = sc.startMin;
            this.stopHour = sc.stopHour;
            this.stopMin = sc.stopMin;
            this.stringValue = sc.stringValue;
        }

        /// <summary>
        /// The constructor gives the copy its own parent and its own descriptor collection before
        /// the values are copied.
        /// </summary>
        internal ShiftCode Clone(LECBase parentObject)
        {
            ShiftCode newShift = new ShiftCode(parentObject);
            newShift.Copy(this);
            return newShift;
        }

        #endregion

        #region Property Browser Methods

        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            // Nothing happens without a selection; only the first selected object gets refreshed.
            if ( (e.selectedObjects == null) || (e.selectedObjects[0] == null))
            {
                return;
            }

            // The five fields are browsable exactly when Enabled is true.
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartHour", Enabled, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StartMin", Enabled, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StopHour", Enabled, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StopMin", Enabled, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("StringValue", Enabled, ref instanceProperties);

            // Both refreshes make the grid fetch the descriptors again, so the changed visibility
            // shows.
            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }
        #endregion  // Property Browser methods

    }	// ShiftCode

}	// CalriNo.MarkerLib.NET
