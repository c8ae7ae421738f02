using System;
using System.Drawing;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Represents the parameters used in polygon mode.
	/// </summary>
	public sealed class PolygonParameters : GlobalizedObject
	{
		/// <summary>
		/// These defaults are not range-checked against the lens until a setter is used.
		/// </summary>
		private double scanRate = 200;
		private double pixelPitch = 70;
		private AlternatingMode altLineDelayMode;
		private int altLineDelay = 1000;
		private float laserPower = 50;
		private int eightBitWord;
		private int dataDelay = 100;
		private ElementRepeatMode repeatMode;
		private int numRepetitions = 1;
		private Size outputBitmapSize = new Size(0, 0);
		private LECJob parentJob;

		internal PolygonParameters(LECJob parentJob)
		{
			this.parentJob = parentJob;
		}

		/// <summary>
		/// Gets or sets the rate at which the polygon mirror rotates.
		/// </summary>
		/// <value>The desired scan rate, in RPM.</value>
		[System.ComponentModel.Browsable(false)]
		public double ScanRate
		{
			get {return(scanRate);}
			set
			{
				// Out-of-range values are ignored silently and the old rate is kept. The limits
				// come from the lens fitted to the parent job at the time of the call.
				if(value < parentJob.CurrentLens.ScanRateMin || value > parentJob.CurrentLens.ScanRateMax)
					return;
				scanRate = value;
			}
		}

		/// <summary>
		/// Gets or sets the distance between sequential laser spots.
		/// </summary>
		/// <value>The desired pixel pitch, in microns.</value>
		[System.ComponentModel.Browsable(false)]
		public double PixelPitch
		{
			get {return(pixelPitch);}
			set
			{
				// The lens limits are checked first. The value must then also pass
				// GetRangeCheckedPixelPitch, which depends on the current ScanRate.
				if(value < parentJob.CurrentLens.PixelPitchMin || value > parentJob.CurrentLens.PixelPitchMax)
					return;
				pixelPitch = GetRangeCheckedPixelPitch(value);
			}
		}

		/// <summary>
		/// Gets or sets the alternating line delay mode.
		/// </summary>
		/// <value>The desired alternating line delay mode.</value>
		[System.ComponentModel.Browsable(false)]
		public AlternatingMode AltLineDelayMode
		{
			get {return(altLineDelayMode);}
			set {altLineDelayMode = value;}
		}

		/// <summary>
		/// Gets or sets the delay between alternating lines (top to bottom, left to right) in polygon mode.
		/// </summary>
		/// <value>The desired alternating line delay, in nanoseconds.</value>
		[System.ComponentModel.Browsable(false)]
		public int AltLineDelay
		{
			get {return(altLineDelay);}
			set
			{
				if(value < 0 || value > 1000000)
					return;
				altLineDelay = value;
				// Changes to timing delays mark the job's objects invalid so they are rebuilt.
				// ScanRate, PixelPitch and the other setters do not do this.
				parentJob.ObjectsInvalid = true;
			}
		}


		/// <summary>
		/// Gets or sets the desired output image density.
		/// </summary>
		/// <value>The desired output image density, in dots per inch.</value>
		[System.ComponentModel.Browsable(false)]
		public int OutputDpi
		{
			// 25400 microns per inch divided by the pitch, rounded to nearest. A pitch of 70 gives
			// 362.86 + 0.5, truncated to 363.
			get {return((int)((double)25400 / PixelPitch + 0.5));}
			set
			{
				// The dpi is converted back to a pitch and passed through the PixelPitch setter.
				// That setter applies the lens limits and the range check again. Setting 363 dpi
				// gives 25400 / 363, about 69.97 microns.
				PixelPitch = (double)25400 / GetRangeCheckedOutputDpi(value);

			}
		}

		/// <summary>
		/// Gets or sets the laser power in polygon mode.
		/// </summary>
		/// <value>The desired laser power, in percent of maximum.</value>
		[System.ComponentModel.Browsable(false)]
		public float LaserPower
		{
			get {return(laserPower);}
			set
			{
				// Out-of-range power is clamped to 0 or 100 rather than ignored, unlike the other
				// numeric setters.
				if(value < 0)
				{
					laserPower = 0;
					return;
				}
				else if(value > 100)
				{
					laserPower = 100;
					return;
				}
				else
				{
					laserPower = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the value of the EightBit control word.
		/// </summary>
		/// <value>The desired EightBit word.</value>		
		[System.ComponentModel.Browsable(false)]
		public int EightBitWord
		{
			get {return(eightBitWord);}
			set
			{
				// Only values that fit in eight bits are kept. Anything else leaves the previous
				// word.
				if(value < 0 || value > 255)
					return;
				eightBitWord = value;
			}
		}

		/// <summary>
		/// Gets or sets the polygon data scan start time.
		/// </summary>
		/// <value>The desired data scan start time, in nanoseconds.</value>		
		[System.ComponentModel.Browsable(false)]
		public int DataDelay
		{
			get {return(dataDelay);}
			set
			{
				if(value < 0 || value > 1000000)
					return;
				dataDelay = value;
				parentJob.ObjectsInvalid = true;
			}
		}

		/// <summary>
		/// Gets the size index.
		/// </summary>
		[System.ComponentModel.Browsable(false)]
		internal Size OutputBitmapSize
		{
			get
			{
				double width = parentJob.RightMargin - parentJob.LeftMargin;
				double height = parentJob.TopMargin - parentJob.BottomMargin;
				// Both dimensions are truncated toward zero. The shared field is overwritten on
				// each read, so the returned Size reflects the margins at the moment of the call.
				outputBitmapSize.Width = (int)(width / pixelPitch);
				outputBitmapSize.Height = (int)(height / pixelPitch);
				return outputBitmapSize;
			}
		}

		/// <summary>
		/// Gets or sets the element repeat mode in polygon raster mode.
		/// </summary>
		/// <value>The desired element repeat mode.</value>
		[System.ComponentModel.Browsable(false)]
		public ElementRepeatMode RepeatMode
		{
			get {return(repeatMode);}
			set {repeatMode = value;}
		}

		/// <summary>
		/// Gets or sets the number of repetitions in capture and synch mode.
		/// </summary>
		/// <value>The desired number of repetitions.</value>
		[System.ComponentModel.Browsable(false)]
		public int Repetitions
		{
			get {return(numRepetitions);}
			set
			{
				// Counts below 1, including zero and negatives, are raised to 1.
				if(value < 1)
				{
					numRepetitions = 1;
					return;
				}
				numRepetitions = value;
			}
		}

		[System.ComponentModel.Browsable(false)]
		internal LECJob ParentJob
		{
			get {return(parentJob);}
			set {parentJob = value;}
		}

		/// <summary>
		/// Returns the number of settable properties in the object.
		/// </summary>
		/// <returns>The number of properties which can be set.</returns>
		public static int NumProperties()
		{
			// This count must match the number of properties written by PropertiesToBytes and read
			// by PropertyFromBytes, currently nine.
			int numProperties = 0;
			numProperties++;	//PixelPitch
			numProperties++;	//AltLineDelayMode
			numProperties++;	//AltLineDelay
			numProperties++;	//LaserPower
			numProperties++;	//EightBitWord
			numProperties++;	//ScanRate
			numProperties++;	//DataDelay
			numProperties++;	//RepeatMode
			numProperties++;	//Repetitions
			return numProperties;
		}

		/// <summary>
		/// Sets a property from a byte array.
		/// </summary>
		/// <param name="byteArray">The byte array containing the object information.</param>
		/// <param name="propRecord">The header of the property being set.</param>
		/// <returns>An error code; 0 if successful.</returns>
		internal LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
		{
			// Each value is read at the offset given in the header and applied through its setter.
			// Out-of-range data is therefore clamped or ignored, never stored raw.
			if(propRecord.propertyName.Equals("PixelPitch"))
			{
				this.PixelPitch = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("AltLineDelayMode"))
			{
				// The enum is stored as a four-byte integer. Unknown numeric values are cast
				// without checking.
				this.AltLineDelayMode = (AlternatingMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("AltLineDelay"))
			{
				this.AltLineDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("LaserPower"))
			{
				this.LaserPower = BitConverter.ToSingle(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("EightBitWord"))
			{
				this.EightBitWord = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("ScanRate"))
			{
				this.ScanRate = BitConverter.ToDouble(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("DataDelay"))
			{
				this.DataDelay = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("RepeatMode"))
			{
				this.RepeatMode = (ElementRepeatMode)BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			if(propRecord.propertyName.Equals("Repetitions"))
			{
				this.Repetitions = BitConverter.ToInt32(byteArray, propRecord.dataOffset);
				return(LECResponse.LEC_NO_ERROR);
			}
			// An unrecognised property name is skipped and still reported as success.
			return(LECResponse.LEC_NO_ERROR);
		}

		/// <summary>
		/// Gets an object's properties in a byte array.
		/// </summary>
		/// <param name="byteArray">The byte array to place the properties into.</param>
		/// <param name="structName">The vector name if the property is part of a vector, or "" if it is not.</param>
		/// <param name="arrayRank">The vector index if the property is part of a vector, or 0 if it is not.</param>
		/// <param name="jumpTableStart">Used to add properties in order.</param>
		/// <param name="propertiesStart">Used to add properties in order.</param>
		/// <returns>The next starting point in the byte array.  This is used when a property list is being written.</returns>
		internal int PropertiesToBytes(ref byte[] byteArray, string structName, int arrayRank, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
		{
			byte[] bytes = null;

			// Every value is written through BitConverter in the machine's byte order. The names
			// written here must match the names tested in PropertyFromBytes.
			bytes = BitConverter.GetBytes(this.PixelPitch);
			objutils.GetPropertyHeaders(ref byteArray, structName, "PixelPitch", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes((int)this.AltLineDelayMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "AltLineDelayMode", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(this.AltLineDelay);
			objutils.GetPropertyHeaders(ref byteArray, structName, "AltLineDelay", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(this.LaserPower);
			objutils.GetPropertyHeaders(ref byteArray, structName, "LaserPower", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(this.EightBitWord);
			objutils.GetPropertyHeaders(ref byteArray, structName, "EightBitWord", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(this.ScanRate);
			objutils.GetPropertyHeaders(ref byteArray, structName, "ScanRate", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(this.DataDelay);
			objutils.GetPropertyHeaders(ref byteArray, structName, "DataDelay", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes((int)this.RepeatMode);
			objutils.GetPropertyHeaders(ref byteArray, structName, "RepeatMode", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			bytes = BitConverter.GetBytes(this.Repetitions);
			objutils.GetPropertyHeaders(ref byteArray, structName, "Repetitions", ref bytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

			// propertiesStart has been advanced past every property written, so the next writer
			// continues from there.
			return(propertiesStart);
		}

		internal void Copy(PolygonParameters p)
		{
			// PixelPitch is copied before ScanRate. Its range check therefore uses this object's
			// existing scan rate, not p's. Moving these lines changes which pitches are accepted.
			this.PixelPitch = p.PixelPitch;
			this.AltLineDelayMode = p.AltLineDelayMode;
			this.AltLineDelay = p.AltLineDelay;
			this.LaserPower = p.LaserPower;
			this.EightBitWord = p.EightBitWord;
			this.ScanRate = p.ScanRate;
			this.DataDelay = p.DataDelay;
			this.RepeatMode = p.RepeatMode;
			this.Repetitions = p.Repetitions;
		}

		internal PolygonParameters Clone()
		{
			// The clone shares the same parent job, and its values pass back through every setter.
			PolygonParameters clone = new PolygonParameters(this.ParentJob);
			clone.Copy(this);
			return clone;
		}

		private int GetPixelCount(double pixelPitch)
		{
			double width = parentJob.RightMargin - parentJob.LeftMargin;
			return (int)(width / pixelPitch);
		}

		/// <summary>
		/// Returns the current PixelPitch, not an error, whenever the proposal fails a check.
		/// Callers cannot tell a rejected value from an accepted one except by comparing the
		/// result.
		/// </summary>
		internal double GetRangeCheckedPixelPitch(double proposedPixelPitch)
		{
			// Zero or negative pitch would divide by zero or give negative pixel counts below, so
			// it is rejected first.
			if (proposedPixelPitch <= 0)
				return PixelPitch;

			// check for a pixel count which would cause an exception later
			if (GetPixelCount(proposedPixelPitch) > 65272)
				return PixelPitch;

			// The ScanRate term and the lens terms are fixed, so xPeriod grows as the pitch
			// shrinks. With ScanRate 200, 8 facets, scan length 100 and max angle 30: 200 * 90 *
			// (100 / 1000 / 30) = 60, and 60 / 70 gives about 0.86, well under 5000. Any result of
			// 5000 or more keeps the current pitch.
			double xPeriod = this.ScanRate * (720d / this.parentJob.CurrentLens.FacetCount)
				* (this.parentJob.CurrentLens.PolygonLensScanLength / 1000d / this.parentJob.CurrentLens.PolygonLensMaxAngle)
				/ proposedPixelPitch;
			if (xPeriod >= 5000)
				return PixelPitch;
			else
				return proposedPixelPitch;
		}

		/// <summary>
		/// Same checks as GetRangeCheckedPixelPitch, done on the pitch the dpi implies. On failure
		/// it returns the current OutputDpi, so the caller's conversion keeps roughly the present
		/// pitch.
		/// </summary>
		internal int GetRangeCheckedOutputDpi(int proposedOutputDpi)
		{
			if (proposedOutputDpi <= 0)
				return OutputDpi;

			double newPixelPitch = (double)25400 / proposedOutputDpi;

			// check for a pixel count which would cause an exception later
			if (GetPixelCount(newPixelPitch) > 65272)
				return OutputDpi;

			double xPeriod = this.ScanRate * (720d / this.parentJob.CurrentLens.FacetCount)
				* (this.parentJob.CurrentLens.PolygonLensScanLength / 1000d / this.parentJob.CurrentLens.PolygonLensMaxAngle)
				/ newPixelPitch;
			if (xPeriod >= 5000)
				return OutputDpi;
			else
				return proposedOutputDpi;
		}
	}
}
