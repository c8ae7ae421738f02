/*
 * Holds encoder and part-motion settings built from a MOTFMode, a dual-encoder flag, two
 * calibration values, a direction of 0, 90, 180 or 270, and a circle center. It splits them into
 * separately editable grid properties. Each editable value is kept twice, as the current value and
 * as an original captured in the constructor, and each setter updates motfInvalid by comparing
 * against that original. The Get methods pack the values back into the constructor's form, which
 * Clone uses to build a copy. ManageBrowsableProps changes labels and visibility only when it is
 * called.
 */
using System;
using System.ComponentModel;
using CalriNo.LocalizedStrings;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.MotionControlLib;

namespace CalriNo.MarkerLib.NET
{
	internal sealed class MOTFRecord : GlobalizedObject
	{
		internal enum EncoderMode
		{
			Simulated	= 0,
			Encoder		= 1
		}

		internal enum MovementMode
		{
			Linear		= 0,
			Circular	= 1
		}

		internal enum EncoderInput
		{
			SingleInput = 0,
			DualInput	= 1
		}

		internal EncoderMode		originalEncoderInputMode;
		private EncoderMode			encoderInputMode;
		internal EncoderInput		originalEncoderInputCount;
		private EncoderInput		encoderInputCount;
		internal double				originalEncoder1Cal;
		private double				encoder1Cal				= 1.0;
		internal double				originalEncoder2Cal;
		private double				encoder2Cal				= 1.0;
		internal MovementMode		originalPartMovement;
		private MovementMode		partMovement;
		internal RestrictedRotation	originalLinearDirection;
		private RestrictedRotation	linearDirection;
		internal CircularMode		originalCircularRotation;
		private CircularMode		circularRotation;
		internal ObjLocation		originalRotationCenter	= new ObjLocation(0, 0);
		private ObjLocation			rotationCenter			= new ObjLocation(0, 0);

		/// <summary>
		/// True when the property set last differs from its original value. Each setter recomputes
		/// it from its own field only, so setting one property back to its original clears the flag
		/// even if another property still differs.
		/// </summary>
		public bool motfInvalid = false;

		/// <summary>
		/// Per-instance descriptors taken from TypeDescriptor when the object is built;
		/// ManageBrowsableProps edits them in place.
		/// </summary>
		private PropertyDescriptorCollection instanceProperties;

		internal MOTFRecord(MOTFMode motfMode, bool dualEncoders, double encoder1Cal, double encoder2Cal, int motfDirection, double xCircleCenter, double yCircleCenter) : base()
		{
			instanceProperties = TypeDescriptor.GetProperties(this);

			SetEncoderMode(motfMode);
			this.originalEncoderInputMode	= this.encoderInputMode;
			this.originalPartMovement		= this.partMovement;
			
			// This call goes through the EncoderInputCount setter, which compares against
			// originalEncoderInputCount while that still holds its default SingleInput. Dual
			// encoders therefore set motfInvalid to true, and the reset below clears it.
			SetEncoderInputCount(dualEncoders);
			this.originalEncoderInputCount	= this.encoderInputCount;
			this.motfInvalid				= false;
			
			// SetEncoder1Cal also sets circularRotation from the sign, which is why
			// originalCircularRotation is captured only after this call.
			this.SetEncoder1Cal(encoder1Cal);
			this.encoder2Cal			= encoder2Cal;
			// Keeps the stored non-negative value. For example, 2.5 is stored here when -2.5 is
			// passed in, matching encoder1Cal.
			this.originalEncoder1Cal	= this.encoder1Cal;
			this.originalEncoder2Cal	= encoder2Cal;

			// The direction sets only linearDirection; circularRotation keeps the value chosen
			// from the sign of encoder 1.
			this.SetPartDirection(motfDirection);
			this.originalLinearDirection	= this.linearDirection;
			this.originalCircularRotation	= this.circularRotation;

			this.rotationCenter.X		= xCircleCenter;
			this.rotationCenter.Y		= yCircleCenter;
			this.originalRotationCenter.X	= xCircleCenter;
			this.originalRotationCenter.Y	= yCircleCenter;
		}


		object owner = null;
		[Browsable(false)]
		public object Owner
		{
			get {return this.owner;}
			set {this.owner = value;}
		}


		[GlobalizedCategory("CAT1,1688"), Browsable(true), ReadOnly(false),
		DisplayName("4026"), Description("4026")]
		public EncoderInput EncoderInputCount
		{
			get {return this.encoderInputCount;}
			set
			{
				this.encoderInputCount = value;
				this.motfInvalid = !(this.encoderInputCount == this.originalEncoderInputCount);
			}
		}

		[GlobalizedCategory("CAT1,1688"), Browsable(true), ReadOnly(false),
		DisplayName("4025"), Description("4025")]
		public EncoderMode EncoderInputMode
		{
			get {return this.encoderInputMode;}
			set
			{
				this.encoderInputMode = value;
				this.motfInvalid = !(this.encoderInputMode == this.originalEncoderInputMode);
			}
		}

		[GlobalizedCategory("CAT2,2888"), Browsable(true), ReadOnly(false),
		DisplayName("4028"), Description("4028")]
		public MovementMode PartMovement
		{
			get {return this.partMovement;}
			set
			{
				this.partMovement = value;
				this.motfInvalid = !(this.partMovement == this.originalPartMovement);
			}
		}

		[GlobalizedCategory("CAT1,1688"), Browsable(true), ReadOnly(false),
		DisplayName("1691"), Description("1691"), TypeConverter(typeof(FloatMOTFScaleFactorConverter))]
		public double Encoder1Cal
		{
			get {return this.encoder1Cal;}
			set
			{
				this.encoder1Cal = value;
				this.motfInvalid = !(this.encoder1Cal == this.originalEncoder1Cal);
			}
		}

		[GlobalizedCategory("CAT1,1688"), Browsable(true), ReadOnly(false),
		DisplayName("1691"), Description("1691"), TypeConverter(typeof(FloatMOTFScaleFactorConverter))]
		public double Encoder2Cal
		{
			get {return this.encoder2Cal;}
			set
			{
				this.encoder2Cal = value;
				this.motfInvalid = !(this.encoder2Cal == this.originalEncoder2Cal);
			}
		}

		[GlobalizedCategory("CAT2,2888"), Browsable(true), ReadOnly(false),
		DisplayName("4027"), Description("4027"), TypeConverter(typeof(RestrictedRotationConverter))]
		public RestrictedRotation LinearDirection
		{
			get {return this.linearDirection;}
			set
			{
				this.linearDirection = value;
				this.motfInvalid = !(this.linearDirection == this.originalLinearDirection);
			}
		}

		[GlobalizedCategory("CAT2,2888"), Browsable(true), ReadOnly(false),
		DisplayName("3900"), Description("3900"), TypeConverter(typeof(CircularModeConverter))]
		public CircularMode CircularRotation
		{
			get {return this.circularRotation;}
			set
			{
				this.circularRotation = value;
				this.motfInvalid = !(this.circularRotation == this.originalCircularRotation);
			}
		}

		[GlobalizedCategory("CAT2,2888"), Browsable(true), ReadOnly(false),
		MergableProperty(true),
		DisplayName("3897"), Description("3897")]
		public ObjLocation RotationCenter
		{
			get {return this.rotationCenter;}
			set
			{
				this.rotationCenter = value;
			}
		}


		/// <summary>
		/// Rebuilds the copy from the packed values, so the clone's originals are this record's
		/// current values and its motfInvalid starts false. The signed value from GetEncoder1Cal
		/// restores circularRotation, and Owner is copied after construction.
		/// </summary>
		public MOTFRecord Clone()
		{
			
			return new MOTFRecord(this.GetEncoderMode(),
								  this.GetDualInputFlag(),
								  this.GetEncoder1Cal(),
								  this.encoder2Cal,
								  this.GetPartDirection(),
								  this.rotationCenter.X,
								  this.rotationCenter.Y) {Owner = this.Owner};
		}


		/// <summary>
		/// Compares Owner by reference and the current values field by field; the original values
		/// and motfInvalid are not compared. A null src throws on the first access.
		/// </summary>
		public bool Equals(MOTFRecord src)
		{
			if (src.Owner != this.Owner)
				return false;

			if (src.encoderInputCount != this.encoderInputCount)
				return false;

			if (src.encoderInputMode != this.encoderInputMode)
				return false;

			if (src.partMovement != this.partMovement)
				return false;

			if (src.partMovement != this.partMovement)
				return false;

			if (src.encoder1Cal != this.encoder1Cal)
				return false;

			if (src.encoder2Cal != this.encoder2Cal)
				return false;

			if (src.linearDirection != this.linearDirection)
				return false;

			if (src.circularRotation != this.circularRotation)
				return false;

			if (src.rotationCenter.X != this.rotationCenter.X)
				return false;

			if (src.rotationCenter.Y != this.rotationCenter.Y)
				return false;

			return true;
		}


		/// <summary>
		/// Splits a MOTFMode into encoder source and movement: LINLE gives Encoder and Linear,
		/// LINLS gives Simulated and Linear, ROTLE gives Encoder and Circular, and ROTLS gives
		/// Simulated and Circular. Any other mode falls back to Simulated and Linear.
		/// </summary>
		void SetEncoderMode(MOTFMode mode)
		{
			switch (mode)
			{
				case MOTFMode.LINLE:
					this.encoderInputMode	= EncoderMode.Encoder;
					this.partMovement		= MovementMode.Linear;
					break;
		
				case MOTFMode.LINLS:
					this.encoderInputMode	= EncoderMode.Simulated;
					this.partMovement		= MovementMode.Linear;
					break;
			
				case MOTFMode.ROTLE:
					this.encoderInputMode	= EncoderMode.Encoder;
					this.partMovement		= MovementMode.Circular;
					break;
			
				case MOTFMode.ROTLS:
					this.encoderInputMode	= EncoderMode.Simulated;
					this.partMovement		= MovementMode.Circular;
					break;

				default:
					this.encoderInputMode	= EncoderMode.Simulated;
					this.partMovement		= MovementMode.Linear;
					break;
			}
		}


		/// <summary>
		/// Reverses SetEncoderMode, so an unrecognised mode passed in comes back as LINLS and does
		/// not survive Clone.
		/// </summary>
		public MOTFMode GetEncoderMode()
		{
			if ((this.encoderInputMode == EncoderMode.Simulated) && (this.partMovement == MovementMode.Linear))
				return MOTFMode.LINLS;
			else if ((this.encoderInputMode == EncoderMode.Encoder) && (this.partMovement == MovementMode.Linear))
				return MOTFMode.LINLE;

			else if ((this.encoderInputMode == EncoderMode.Simulated) && (this.partMovement == MovementMode.Circular))
				return MOTFMode.ROTLS;
			else if ((this.encoderInputMode == EncoderMode.Encoder) && (this.partMovement == MovementMode.Circular))
				return MOTFMode.ROTLE;

			// Reached only when a field holds a value outside its enum.
			return MOTFMode.LINLS;
		}

		void SetEncoderInputCount(bool dualEncoders)
		{
			this.EncoderInputCount = EncoderInput.SingleInput;
			if (dualEncoders == true)
				this.EncoderInputCount = EncoderInput.DualInput;		// multiple encoders
		}

		
		public bool GetDualInputFlag()
		{
			return (this.EncoderInputCount == EncoderInput.DualInput);
		}
        /// <summary>
        /// Maps 0, 90, 180 and 270 to the matching RestrictedRotation; any other value, such as 45
        /// or -90, becomes Rotation0.
        /// </summary>
        void SetPartDirection(int direction)
        {
			switch (direction)
			{
				case 0:
					this.linearDirection = RestrictedRotation.Rotation0;
					break;

				case 90:
					this.linearDirection = RestrictedRotation.Rotation90;
					break;

				case 180:
					this.linearDirection = RestrictedRotation.Rotation180;
					break;

				case 270:
					this.linearDirection = RestrictedRotation.Rotation270;
					break;

				default:
					this.linearDirection = RestrictedRotation.Rotation0;
					break;
			}
		}
		

		/// <summary>
		/// Returns the underlying integer of the RestrictedRotation value, which Clone passes back
		/// through SetPartDirection.
		/// </summary>
		public int GetPartDirection()
		{
			return Convert.ToInt32(this.linearDirection);
		}
        
		/// <summary>
		/// The sign of the calibration carries the circular turn direction: -1.5 stores 1.5 with
		/// TurnLeft, while 1.5 or 0 is stored unchanged with TurnRight.
		/// </summary>
		void SetEncoder1Cal(double cal)
		{
			if (cal < 0)
			{
				this.encoder1Cal	  = -cal;
				this.circularRotation = CircularMode.TurnLeft;
			}
			else
			{
				this.encoder1Cal = cal;
				this.circularRotation = CircularMode.TurnRight;
			}
		}

		
		/// <summary>
		/// Restores the sign from circularRotation, so a record built from -1.5 returns -1.5.
		/// Changing CircularRotation in the grid flips the sign of the returned value without
		/// touching the stored magnitude.
		/// </summary>
		public double GetEncoder1Cal()
		{
			if (this.circularRotation == CircularMode.TurnRight)
				return this.encoder1Cal;
			else
				return -this.encoder1Cal;
			
		}

		
		/// <summary>
		/// Both calibration labels get a suffix chosen by movement mode, and the rotation center
		/// label gets the display units appended. Visibility follows the mode: Encoder2Cal shows
		/// only for dual input with linear movement, EncoderInputCount only in Encoder mode,
		/// LinearDirection only for linear movement, and CircularRotation and RotationCenter only
		/// for circular movement.
		/// </summary>
		public void ManageBrowsableProps()
		{
			if (this.PartMovement == MovementMode.Linear)
			{
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder1Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(1692) + " )", ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder2Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(1692) + " )", ref instanceProperties);
			}
			else //circular
			{
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder1Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(2922) + " )", ref instanceProperties);
				GlobalizedPropertyDescriptor.SetPropertyDisplayName("Encoder2Cal", LocStr.GetLocStr(1691) + " ( " + LocStr.GetLocStr(2922) + " )", ref instanceProperties);
			}

			GlobalizedPropertyDescriptor.SetPropertyDisplayName("RotationCenter", LocStr.GetLocStr(3897) + LECLibrary.DisplayUnitsString, ref instanceProperties);

			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Encoder2Cal", (this.EncoderInputCount == EncoderInput.DualInput) && (this.PartMovement == MovementMode.Linear), ref instanceProperties);

			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("EncoderInputCount", (this.EncoderInputMode == EncoderMode.Encoder), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("LinearDirection", (this.PartMovement == MovementMode.Linear), ref instanceProperties);

			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("CircularRotation", (this.PartMovement == MovementMode.Circular), ref instanceProperties);
			GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("RotationCenter", (this.PartMovement == MovementMode.Circular), ref instanceProperties);

			// Refresh makes TypeDescriptor drop its cached information for this object, so an
			// attached grid picks up the changed labels and visibility.
			TypeDescriptor.Refresh(this);
		}
	}
}
