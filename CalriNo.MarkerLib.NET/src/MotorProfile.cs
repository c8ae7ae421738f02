using System;
using System.ComponentModel;
using System.Text;
//localization
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.MarkerLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Encapsulates the <see cref="MarkBufferComponent">settings</see> commonly used while using a <see cref="BaseMotionDevice">motion device</see>
	/// to process a
	/// <see cref="LECMark">mark</see>.
	/// </summary>
	[TypeConverter(typeof(MotorProfileConverter))]
	public sealed class MotorProfile : CalriNo.LocalizedStrings.GlobalizedObject
	{
		private PropertyDescriptorCollection instanceProperties;
		private object	owner;

		private MotorType			axisType		= MotorType.NoAxes;
		private string			motionDeviceName	= string.Empty;
		private BaseMotionDevice	motionDevice;
		private double			moveX;
		private double			moveY;
		private double			partRadius		= 1;
		private bool			invertDirection;
		private MoveMethod		movingMethod		= MoveMethod.FullField;
		private MotionSequence	moveSequence		= MotionSequence.RowByRow;
		private int				moveDelay			= 10;
		private double			iVelocity			= 400.0;
		private double			sVelocity		= 5016.0;
		private double			accelRamp		= 5.0;
		private double			decelRamp		= 5.0;
		private MoveMethod		motionResetMethod	= MoveMethod.None;
		private double			resetX;
		private double			resetY;
		private double			resetIVelocity	= 400.0;
		private double			resetSVelocity	= 5016.0;
		private double			resetAccelRamp	= 5.0;
		private double			resetDecelRamp	= 5.0;
		private int				cycleReset		= 1;
		private int				moveToXDAT;
		private int				moveToYDAT;
		private int				initialVelocityDAT		= 400;
		private int				slewVelocityDAT         = 5016;
		private int				accelerationStepsDAT     = 5;
		private int				decelerationStepsDAT	= 5;
		private int				resetToXDAT;
		private int				resetToYDAT;

		/// <summary>
		/// Caches the property descriptors once at construction. ManageBrowsableProps calls
		/// TypeDescriptor.Refresh, which the cached collection does not pick up on its own.
		/// </summary>
		internal MotorProfile( object owner )
		{
			this.owner = owner;
			this.instanceProperties = TypeDescriptor.GetProperties( this );
		}

		/// <summary>
		/// The type of axis, such as gantry or rotary, that carries out the motion.
		/// </summary>
		[GlobalizedCategoryAttribute( "CAT1,2662" )]
		[ReadOnly( false )]
		[DefaultValue( (MotorType)0 )]
		[DisplayName( "4074" )]
		[Description( "4074" )]
		[Browsable( true )]
		public MotorType AxisType
		{
			get { return axisType; }
			set { axisType = value; }
		}

		/// <summary>
		/// This is the name of the motion device that is going to carry out the functions of Motion.
		/// </summary>
		[GlobalizedCategoryAttribute( "CAT1,2662" )]
		[DefaultValue( "" )]
		[DisplayName( "4437" )]
		[Description( "4437" )]
		[ReadOnly( false )]
		[Browsable( true )]
		public string MotionDeviceName
		{
			get { return motionDeviceName; }
			set
			{
				if( motionDeviceName != value )
					motionDevice = null;
				motionDeviceName = value;
			}
		}

		/// <summary>
		/// The Motorprofile Class has a reference to the actual driver with the name you enter in the MotionDeviceName Property.
		/// </summary>
		[ReadOnly( false )]
		[Browsable( false )]
		internal BaseMotionDevice MotionDevice
		{
			get
			{
				if( motionDevice == null )
				{
					// Resolved lazily and only while the field is null. Once a device is found, it
					// is kept until MotionDeviceName changes or MotionDevice is set. If the lookup
					// returns null, it is retried on the next read.
					motionDevice = LECLibrary.Instance.DefaultMotion.GetMotionDeviceByName( motionDeviceName );
				}
				return motionDevice;
			}
			set { motionDevice = value; }
		}
 
		/// <summary>
		/// The radius of the part, measured from the center of part.
		/// </summary>
		[ReadOnly( false )]
		[DisplayName( "1590" )]
		[Description( "1590" )]
		[Browsable( true )]
		[GlobalizedCategoryAttribute( "CAT3,223" )]
		[DefaultValue( false )]
		public double PartRadius
		{
			get { return partRadius; }
			set { partRadius = value; }
		}

		/// <summary>
		/// MovingMethod lets you select which set of parameters to use, depending on if you are working with a small array or
		/// a large full field of array marks.
		/// </summary>
		[Browsable( true )]
		[DefaultValue( MoveMethod.FullField )]
		[DisplayName( "3078" )]
		[Description( "3078" )]
		[GlobalizedCategoryAttribute( "CAT2,278" )]
		[ReadOnly( false )]
		public MoveMethod MovingMethod
		{
			get { return movingMethod; }
			set { movingMethod = value; }
		}

		/// <summary>
		/// The X distance of a move.
		/// </summary>
		[DefaultValue( 0 )]
		[GlobalizedCategoryAttribute( "CAT2,278" )]
		[DisplayName( "2768" )]
		[Description( "2768" )]
		[Browsable( true )]
		[ReadOnly( false )]
		public double MoveX
		{
			get { return moveX; }
			set { moveX = value; }
		}

		/// <summary>
		/// The Y distance of a move.
		/// </summary>
		[Description( "3085" )]
		[GlobalizedCategoryAttribute( "CAT2,278" )]
		[DisplayName( "3085" )]
		[Browsable( true )]
		[ReadOnly( false )]
		[DefaultValue( 0 )]
		public double MoveY
		{
			get { return moveY; }
			set { moveY = value; }
		}

		/// <summary>
		/// This tells the motionsystem whether to Traverse rows in a field serpentine pattern or one direction pattern.
		/// </summary>
		[Description( "3080" )]
		[GlobalizedCategoryAttribute( "CAT2,278" )]
		[DisplayName( "3080" )]
		[DefaultValue( MotionSequence.RowByRow )]
		[Browsable( true )]
		[ReadOnly( false )]
		public MotionSequence MoveSequence
		{
			get { return moveSequence; }
			set { moveSequence = value; }
		}

		/// <summary>
		/// XYReverse property adjusts after you know if the motion is set to go the wrong direction
		/// you set it true or false to make the system run in the reverse direction.
		/// </summary>
		[DefaultValue( false )]
		[GlobalizedCategoryAttribute( "CAT2,278" )]
		[DisplayName( "2791" )]
		[Description( "2791" )]
		[Browsable( true )]
		[ReadOnly( false )]
		public bool InvertDirection
		{
			get { return invertDirection; }
			set { invertDirection = value; }
		}

		/// <summary>
		/// This adds a small delay after a dot position is complete. Most situations should be left to 10, but lower value
		/// can be used for more speed, the higher value can help in synchronous motion Mode, or on bad curves.
		/// </summary>
		[DefaultValue( 10 )]
		[GlobalizedCategoryAttribute( "CAT2,278" )]
		[DisplayName( "3084" )]
		[Description( "3084" )]
		[Browsable( true )]
		[ReadOnly( false )]
		public int MoveDelay
		{
			get { return moveDelay; }
			set { moveDelay = value; }
		}

		/// <summary>
		/// The property sets the Initial or lowest velocity to which the part axis accelerate from and decelerate back to.
		/// </summary>
		[Browsable( true )]
		[DisplayName( "3081" )]
		[Description( "3081" )]
		[GlobalizedCategoryAttribute( "CAT3,223" )]
		[ReadOnly( false )]
		[DefaultValue( 400 )]
		public double IVelocity
		{
			get { return iVelocity; }
			set { iVelocity = value; }
		}

		/// <summary>
		/// The property sets the top velocity that the part axis moves when marking the serial number or label.
		/// </summary>
		[GlobalizedCategoryAttribute( "CAT3,223" )]
		[DisplayName( "3086" )]
		[Description( "3086" )]
		[Browsable( true )]
		[ReadOnly( false )]
		[DefaultValue( 5016 )]
		public double SVelocity
		{
			get { return sVelocity; }
			set { sVelocity = value; }
		}

		/// <summary>
		/// This Define how fast the axis accelerates to the top speed.
		/// </summary>
		[Description( "3063" )]
		[GlobalizedCategoryAttribute( "CAT3,223" )]
		[DisplayName( "3063" )]
		[Browsable( true )]
		[ReadOnly( false )]
		[DefaultValue( 5 )]
		public double AccelRamp
		{
			get { return accelRamp; }
			set { accelRamp = value; }
		}

		/// <summary>
		/// This Define how fast the axis decelerates from the top speed.
		/// </summary>
		[DefaultValue( 5 )]
		[GlobalizedCategoryAttribute( "CAT3,223" )]
		[DisplayName( "3064" )]
		[Description( "3064" )]
		[Browsable( true )]
		[ReadOnly( false )]
		public double DecelRamp
		{
			get { return decelRamp; }
			set { decelRamp = value; }
		}

		/// <summary>
		/// To turn off the Reset function you set this to off. A lot of systems do not need this function.
		/// </summary>
		[Description( "3079" )]
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		[DisplayName( "3079" )]
		[DefaultValue( MoveMethod.None )]
		[Browsable( true )]
		[ReadOnly( false )]
		public MoveMethod MotionResetMethod
		{
			get { return motionResetMethod; }
			set { motionResetMethod = value; }
		}

		/// <summary>
		/// This is the Reset to X value or where the Axis will stop after the field is 
		/// completed and return to the reset position.
		/// </summary>
		[DefaultValue( 0 )]
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		[DisplayName( "2770" )]
		[Description( "2770" )]
		[Browsable( true )]
		[ReadOnly( false )]
		public double ResetX
		{
			get { return resetX; }
			set { resetX = value; }
		}

		/// <summary>
		/// This is the Reset to Y value or where the Axis will stop after the field is 
		/// completed and return to the reset position.
		/// </summary>
		[Description( "3083" )]
		[DisplayName( "3083" )]
		[Browsable( true )]
		[ReadOnly( false )]
		[DefaultValue( 0 )]
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		public double ResetY
		{
			get { return resetY; }
			set { resetY = value; }
		}

		/// <summary>
		/// The property sets the Initial or lowest velocity of the reset move. 
		/// </summary>
		[ReadOnly( false )]
		[Description( "3081" )]
		[Browsable( true )]
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		[DisplayName( "3081" )]
		[DefaultValue( 400 )]
		public double ResetIVelocity
		{
			get { return resetIVelocity; }
			set { resetIVelocity = value; }
		}

		/// <summary>
		/// The property sets the top velocity of the reset move. 
		/// </summary>
		[DisplayName( "3086" )]
		[Description( "3086" )]
		[Browsable( true )]
		[ReadOnly( false )]
		[DefaultValue( 5016 )]
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		public double ResetSVelocity
		{
			get { return resetSVelocity; }
			set { resetSVelocity = value; }
		}

		/// <summary>
		/// This Define how fast the axis accelerates during the reset move.
		/// </summary>
		[DefaultValue( 5 )]
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		[DisplayName( "3063" )]
		[Description( "3063" )]
		[Browsable( true )]
		[ReadOnly( false )]
		public double ResetAccelRamp
		{
			get { return resetAccelRamp; }
			set { resetAccelRamp = value; }
		}

		/// <summary>
		/// This Define how fast the axis decelerates during the reset move.
		/// </summary>
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		[DisplayName( "3064" )]
		[Description( "3064" )]
		[Browsable( true )]
		[ReadOnly( false )]
		[DefaultValue( 5 )]
		public double ResetDecelRamp
		{
			get { return resetDecelRamp; }
			set { resetDecelRamp = value; }
		}

		/// <summary>
		/// The cycleReset int property controls the state at which the part axis resets to the initial position.
		/// </summary>
		[GlobalizedCategoryAttribute( "CAT4,4392" )]
		[Browsable( true )]
		[ReadOnly( false )]
		[DefaultValue( 1 )]
		[DisplayName( "4075" )]
		[Description( "4075" )]
		public int CycleReset
		{
			get { return cycleReset; }
			set { cycleReset = value; }
		}

		/// <summary>
		/// The DAT fields are hidden from the grid and only written by PropertiesToBytes, as
		/// MoveToX, InitialVelocity and so on. PropertyFromBytes reads none of them back, so on
		/// load they keep their field initializers.
		/// </summary>
		[System.ComponentModel.Browsable( false )]
		public int MoveToXDAT
		{
			get { return moveToXDAT; }
			set { moveToXDAT = value; }
		}

		[System.ComponentModel.Browsable( false )]
		public int MoveToYDAT
		{
			get { return moveToYDAT; }
			set { moveToYDAT = value; }
		}

		[System.ComponentModel.Browsable( false )]
		public int InitialVelocityDAT
		{
			get { return initialVelocityDAT; }
			set { initialVelocityDAT = value; }
		}

		[System.ComponentModel.Browsable( false )]
		public int SlewVelocityDAT
		{
			get { return slewVelocityDAT; }
			set { slewVelocityDAT = value; }
		}

		[System.ComponentModel.Browsable( false )]
		public int  AccelerationStepsDAT
		{
			get { return accelerationStepsDAT; }
			set { accelerationStepsDAT = value; }
		}

		[System.ComponentModel.Browsable( false )]
		public int DecelerationStepsDAT
		{
			get { return decelerationStepsDAT; }
			set { decelerationStepsDAT = value; }
		}

		[System.ComponentModel.Browsable( false )]
		public int ResetToXDAT
		{
			get { return resetToXDAT; }
			set { resetToXDAT = value; }
		}

		[System.ComponentModel.Browsable( false )]
		public int ResetToYDAT
		{
			get { return resetToYDAT; }
			set { resetToYDAT = value; }
		}

		/// <summary>
		/// Get num properties.
		/// </summary>
		/// <returns>the number of properties.</returns>
		public static int NumProperties()
		{
			int count = 0;
			count += 1; //AssignedAxis
			count += 1; //MovingMethod
			count += 1; //AxisType
			count += 1; //MoveSequence
			count += 1; //MotionResetMethod
			count += 1; //MoveToXDAT
			count += 1; //MoveToYDAT
			count += 1; //InitialVelocity
			count += 1; //SlewVelocity
			count += 1; //AccelerationSteps
			count += 1; //DecelerationSteps
			count += 1; //ResetToX
			count += 1; //ResetToY
			count += 1; //MoveDelay
			count += 1; //CycleReset
			count += 1; //InvertDirection
			count += 1; //PartRadius

			return count;
		}

		/// <summary>
		/// Create a property from a byte array
		/// </summary>
		/// <param name="profile">profile.</param>
		/// <param name="byteArray">Byte array.</param>
		/// <param name="propRecord">Property header.</param>
		/// <returns>LECResponse.</returns>
		internal static LECResponse PropertyFromBytes( 
			ref MotorProfile profile,
			ref byte[] byteArray,
			ref LECPropertyHeader propRecord)
		{
			// Dispatches on the record's name and decodes the value at dataOffset in the record's
			// byte slice. Names that are not recognised fall through to Success, so a record this
			// version does not know is skipped rather than rejected.
			if( propRecord.propertyName.Equals( "AssignedAxis" ) == true )
			{
				// Strings are stored as UTF-16 with no terminator. propRecord.size is the byte
				// count, so a 6-character name occupies 12 bytes.
				UnicodeEncoding ue = new UnicodeEncoding();
				profile.MotionDeviceName = ue.GetString( byteArray, propRecord.dataOffset, propRecord.size );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "MovingMethod" ) == true )
			{
				// The enum is cast with no range check. An out-of-range stored int is kept as an
				// undefined enum value.
				profile.MovingMethod = ( MoveMethod )BitConverter.ToInt32( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "AxisType" ) == true )
			{
				profile.AxisType = ( MotorType )BitConverter.ToInt32( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "MoveSequence" ) == true )
			{
				profile.MoveSequence = ( MotionSequence )BitConverter.ToInt32( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "MotionResetMethod" ) == true )
			{
				profile.MotionResetMethod = ( MoveMethod )BitConverter.ToInt32( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "MoveX" ) == true )
			{
				// MoveX, MoveY, IVelocity, SVelocity, the ramps and the Reset* doubles are read
				// here under their own names. PropertiesToBytes never writes those names, so they
				// are found only in records produced elsewhere.
				profile.MoveX = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
            else if (propRecord.propertyName.Equals("MoveY") == true)
            {
                profile.MoveY = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
                return LECResponse.Success;
            }
			else if( propRecord.propertyName.Equals( "IVelocity" ) == true )
			{
				profile.IVelocity = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "SVelocity" ) == true )
			{
				profile.SVelocity = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "AccelRamp" ) == true )
			{
				profile.AccelRamp = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "DecelRamp" ) == true )
			{
				profile.DecelRamp = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "MoveDelay" ) == true )
			{
				// MoveDelay and CycleReset are 4-byte ints. Reading them as doubles, or writing
				// them as longs, would shift every later offset.
				profile.MoveDelay = BitConverter.ToInt32 ( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "ResetX" ) == true )
			{
				profile.ResetX = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "ResetY" ) == true )
			{
				profile.ResetY = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "ResetIVelocity" ) == true )
			{
				profile.ResetIVelocity = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "ResetSVelocity" ) == true )
			{
				profile.ResetSVelocity = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "ResetAccelRamp" ) == true )
			{
				profile.ResetAccelRamp = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "ResetDecelRamp" ) == true )
			{
				profile.ResetDecelRamp = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "CycleReset" ) == true )
			{
				profile.CycleReset = BitConverter.ToInt32( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "InvertDirection" ) == true )
			{
				// BitConverter.ToBoolean reads one byte, and any nonzero byte is true. This
				// matches the single byte written by GetBytes(bool).
				profile.InvertDirection = BitConverter.ToBoolean( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else if( propRecord.propertyName.Equals( "PartRadius" ) == true )
			{
				profile.PartRadius = BitConverter.ToDouble( byteArray, propRecord.dataOffset );
				return LECResponse.Success;
			}
			else
			{
				return LECResponse.Success;
			}
		}

		/// <summary>
		/// Convert properties to bytes.
		/// </summary>
		/// <param name="profile">profile.</param>
		/// <param name="byteArray">Byte array.</param>
		/// <param name="structName">Struct name.</param>
		/// <param name="jumpTableStart">Jump table start.</param>
		/// <param name="propertiesStart">Properties start.</param>
		/// <param name="numProperties">Num properties.</param>
		/// <returns>Property star position.</returns>
		internal static int PropertiesToBytes(
			ref MotorProfile profile,
			ref byte[] byteArray,
			string structName,
			ref int jumpTableStart, 
			ref int propertiesStart,
			ref int numProperties )
		{
			byte[] b = null;

			// The device name is written under the record name AssignedAxis, not MotionDeviceName.
			// PropertyFromBytes looks up that same name, so both sides must be renamed together.
			b = new UnicodeEncoding().GetBytes( profile.MotionDeviceName );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"AssignedAxis", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			// Enums are stored as their Int32 value, 4 bytes each. Renumbering the MoveMethod,
			// MotorType or MotionSequence members changes how existing files load.
			b = BitConverter.GetBytes( ( int ) profile.MovingMethod );
			objutils.GetPropertyHeaders( ref byteArray,
				structName,
				"MovingMethod",
				ref b,
				0,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties );

			b = BitConverter.GetBytes( ( int ) profile.AxisType );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"AxisType", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( ( int ) profile.MoveSequence );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"MoveSequence", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( ( int ) profile.MotionResetMethod );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"MotionResetMethod", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			// What is written are the DAT ints, not the double MoveX or MoveY grid values. An edit
			// to MoveX therefore only reaches storage if something copies it into MoveToXDAT
			// first.
			b = BitConverter.GetBytes( profile.MoveToXDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"MoveToX", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.MoveToYDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"MoveToY", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.InitialVelocityDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"InitialVelocity", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.SlewVelocityDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"SlewVelocity", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.AccelerationStepsDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"AccelerationSteps", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.DecelerationStepsDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"DecelerationSteps", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.ResetToXDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"ResetToX", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.ResetToYDAT );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"ResetToY", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			b = BitConverter.GetBytes( profile.MoveDelay );
			objutils.GetPropertyHeaders( ref byteArray,
				structName, 
				"MoveDelay", 
				ref b,
				0,
				ref jumpTableStart,
				ref propertiesStart,
				ref numProperties );

			b = BitConverter.GetBytes( profile.CycleReset );
			objutils.GetPropertyHeaders( ref byteArray, 
				structName, 
				"CycleReset", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			// GetBytes(bool) produces a single byte, so this record is 1 byte long, unlike the
			// 4-byte ints and 8-byte doubles.
			b = BitConverter.GetBytes( profile.InvertDirection );
			objutils.GetPropertyHeaders( ref byteArray,
				structName, 
				"InvertDirection", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			// PartRadius is the only double written directly, 8 bytes, and it round-trips through
			// PropertyFromBytes under the same name.
			b = BitConverter.GetBytes( profile.PartRadius );
			objutils.GetPropertyHeaders( ref byteArray,
				structName, 
				"PartRadius", 
				ref b, 
				0,
				ref jumpTableStart, 
				ref propertiesStart, 
				ref numProperties );

			return propertiesStart;
		}

		/// <summary>
		/// Update the isBrowsable state of properties associated with the MotorProfile class, based on the the click state of a 
		/// Marker's MotionAdjust button.
		/// </summary>
		/// <param name="e">The event argument containing the new "yes" or "no" state of Motion Adjust.</param>
		internal void ManageBrowsableProps( LECPropertyEventArgs e )
		{
			TypeDescriptor.Refresh( this );
		}

		/// <summary>
		/// Copies every grid-visible setting from mp. The DAT ints, owner, cached descriptors and
		/// resolved motionDevice are not copied. MotionDeviceName goes through the property while
		/// the others assign the fields directly.
		/// </summary>
		internal void Copy( MotorProfile mp )
		{
			MotionDeviceName			= mp.MotionDeviceName;
			this.movingMethod			= mp.movingMethod;
			this.axisType				= mp.axisType;
			this.moveSequence			= mp.moveSequence;
			this.motionResetMethod		= mp.motionResetMethod;
			this.moveX					= mp.moveX;
			this.moveY					= mp.moveY;
			this.iVelocity				= mp.iVelocity;
			this.sVelocity				= mp.sVelocity;
			this.accelRamp				= mp.accelRamp;
			this.decelRamp				= mp.decelRamp;
			this.moveDelay				= mp.moveDelay;
			this.resetX					= mp.resetX;
			this.resetY					= mp.resetY;
			this.resetIVelocity			= mp.resetIVelocity;
			this.resetSVelocity			= mp.resetSVelocity;
			this.resetAccelRamp			= mp.resetAccelRamp;
			this.resetDecelRamp			= mp.resetDecelRamp;
			this.cycleReset				= mp.cycleReset;
			this.invertDirection		= mp.invertDirection;
			this.partRadius				= mp.partRadius;
		}
	}
}
