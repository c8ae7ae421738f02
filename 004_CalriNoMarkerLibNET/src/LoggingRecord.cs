using CalriNo.LocalizedStrings;
using System.ComponentModel;
using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLib.NET
{
/// <summary>
/// This holds the logging options shown in the property grid and tracks which ones differ from the
/// values it was built with.
/// </summary>
internal sealed class LoggingRecord : GlobalizedObject
{
/// <summary>
/// Each member's value is the size in KB, matching the " ( KB )" label added in
/// ManageBrowsableProps.
/// </summary>
internal enum MaxLogFileSize { Size10 = 10, Size25 = 25, Size50 = 50,
							Size100 = 100, Size250 = 250, Size500 = 500 };

	private PropertyDescriptorCollection instanceProperties;

	internal LogDestination originalLogDestinationFlags;
	internal bool originalNewLogAtBoot;
	internal MaxLogFileSize originalMaxLogSize;
	internal LoggingFlag originalLogFlags;

	public bool logDestinationFlagsInvalid;
	public bool newLogAtBootInvalid;
	public bool maxLogSizeInvalid;
	public bool logFlagsInvalid;
	
	private object owner;
	private bool newLogAtBoot;
	private LoggingFlag logFlags;
	private LogDestination logDestinationFlags = LogDestination.disabled;
	private MaxLogFileSize maxLogSize = MaxLogFileSize.Size50;

	/// <summary>
	/// Constructor for LoggingRecord
	/// </summary>
	/// <param name="logDestinationFlags"></param>
	/// <param name="newLogAtBoot"></param>
	/// <param name="maxLogSize"></param>
	/// <param name="logFlags"></param>
	internal LoggingRecord(int logDestinationFlags, bool newLogAtBoot,
						int maxLogSize, int logFlags)
	{
		// The descriptors are captured per instance so ManageBrowsableProps can relabel them for
		// this object only.
		instanceProperties = TypeDescriptor.GetProperties(this);

		this.SetLogDestinationFlags(logDestinationFlags);
		this.newLogAtBoot = newLogAtBoot;
		this.SetMaxLogSize(maxLogSize);
		this.SetLogFlags(logFlags);

		// save original values for defaulting if nec.
		originalLogDestinationFlags = this.logDestinationFlags;
		// This is a snapshot of the starting values. Each setter compares against it to set its
		// invalid flag.
		originalNewLogAtBoot = this.newLogAtBoot;
		originalMaxLogSize = this.maxLogSize;
		originalLogFlags = this.logFlags;
	}

	/// <summary>
	/// Gets or sets the object that owns this instance of LoggingRecord.
	/// </summary>
	[Browsable(false)]
	public object Owner
	{
		get { return owner; }
		set { owner = value; }
	}

	#region Category1
	/// <summary>
	/// Gets or sets define where system logging messages will be written.
	/// </summary>
	[System.ComponentModel.TypeConverter(typeof(LogDestinationConverter))]
	[DisplayName("4049"), Description("4049"), Browsable(true), ReadOnly(false)]
	[GlobalizedCategoryAttribute("CAT1,4046")]
	public LogDestination LogDestinationFlags
	{
		get { return logDestinationFlags; }
		set { logDestinationFlags = value;
			  // The flag stays true while the value differs from the snapshot, and setting the
			  // original value back clears it.
			  logDestinationFlagsInvalid = !(logDestinationFlags == originalLogDestinationFlags);
		}
	}

	/// <summary>
	/// Gets or sets if on next boot should a new log file be created or should new logging messages be appended to the current log file.
	/// </summary>
	[TypeConverter(typeof(BooleanNewLogAtBootConverter))]
	[GlobalizedCategoryAttribute("CAT1,4046")]
	[DisplayName("4047"), Description("4047"), Browsable(true), ReadOnly(false)]
	public bool NewLogAtBoot
	{
		get { return newLogAtBoot; }
		set { newLogAtBoot = value;                  
			  newLogAtBootInvalid = !(newLogAtBoot == originalNewLogAtBoot);
		}
	}

	/// <summary>
	/// Gets or sets the maximum size of the log file. Once the maximum size is reached subsequent messages overwrite the oldest messages.
	/// </summary>
	[DisplayName("4048"), Description("4048"), Browsable(true), ReadOnly(false)]
	[GlobalizedCategoryAttribute("CAT1,4046")]
	[TypeConverter(typeof(LogFileSizeConverter))]
	public MaxLogFileSize MaxLogSize
	{
		get { return maxLogSize; }
		set { maxLogSize = value;      
			  maxLogSizeInvalid = !(maxLogSize == originalMaxLogSize);
		}
	}


	/// <summary>
	/// Gets or sets flags that determine the amount of detail logged in log files.
	/// </summary>
	[TypeConverter(typeof(LoggingFlagConverter))]
	[DisplayName("3654"), Description("3654"), Browsable(true), ReadOnly(false)]
	[GlobalizedCategoryAttribute("CAT1,4046")]
	public LoggingFlag LogFlags
	{
		get { return logFlags; }
		set { logFlags = value;
			  logFlagsInvalid = !(logFlags == originalLogFlags);
		}
	}
	#endregion

	/// <summary>
	/// Deep copies a LoggingRecord.
	/// </summary>
	/// <returns>A new LoggingRecord which is a copy of the instance.</returns>
	public LoggingRecord Clone()
	{
		int flags = GetLogDestinationFlags();
		int maxLogSize = GetMaxLogSize();
		int logFlags = GetLogFlags();
		// Owner is shared by reference. The clone's snapshot is taken from its own starting
		// values, so its invalid flags start false.
		return new LoggingRecord(flags,
			this.newLogAtBoot, maxLogSize, logFlags)
		{
			Owner = this.Owner
		};
	}

	/// <summary>
	/// Determines if the specified instance is equal to this instance.
	/// </summary>
	/// <param name="src">The instance to compare to this instance.</param>
	/// <returns>True if they are equal, false if not.</returns>
	public bool Equals(LoggingRecord src)
	{
		// Owner is compared by reference. A null src throws, and the snapshots and invalid flags
		// are not compared.
		if (src.Owner != this.Owner) return false;
		if (src.logDestinationFlags != this.logDestinationFlags) return false;
		if (src.newLogAtBoot != this.newLogAtBoot) return false;
		if (src.maxLogSize != maxLogSize) return false;
		if (src.logFlags != this.logFlags) return false;

		return true;
	}

	#region Setter/Getters

	private void SetLogDestinationFlags(int flags)
	{
	}

	internal int GetLogDestinationFlags()
	{
		return 0;
	}

	private void SetMaxLogSize(int maxSize)
	{
	}

	internal int GetMaxLogSize()
	{
		return 0;
	}

	private void SetLogFlags(int flags)
	{                                                                       
	}

	internal int GetLogFlags()
	{                                                                       
		return 0;
	}
	#endregion


	/// <summary>
	/// Manages managed browsable properties.
	/// </summary>
	public void ManageBrowsableProps()
	{
		// The KB suffix is added at runtime. Refresh makes the grid re-read the changed
		// descriptor.
		GlobalizedPropertyDescriptor.SetPropertyDisplayName("MaxLogSize", LocStr.GetLocStr(4048) + " ( KB )", ref instanceProperties);
		TypeDescriptor.Refresh(this);
	}
}
}
