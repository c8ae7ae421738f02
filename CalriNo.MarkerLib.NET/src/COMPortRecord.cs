/*
 * Holds mode and baud rate for three serial ports of a marker device and flags those that differ
 * from the values it was built with. The constructor snapshots its arguments as originals. Each
 * COMx mode setter sets that port's invalid flag against the snapshot and unassigns any other port
 * holding the same mode. MotionPort, MotionPortLimited and MotionBaud are views over the same six
 * fields, keyed on whichever port is in MarkerMotion mode. ManageBrowsableProps picks which views
 * a property grid shows from License, Model and the current motion port, so it needs calling again
 * after any of these change.
 */
using System.Security.Permissions;
using CalriNo;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
	#region COMPortRecord
		internal sealed class COMPortRecord : GlobalizedObject
		{
			#region Fields

				/// <summary>
				/// Descriptor set read from TypeDescriptor in the constructor; ManageBrowsableProps
				/// passes it by reference each time it toggles whether a property is browsable.
				/// </summary>
				private System.ComponentModel.PropertyDescriptorCollection instanceProperties;
			
				/// <summary>
				/// Snapshot of the constructor arguments. The invalid flags below are true only
				/// while the matching current value differs from its snapshot, so setting a value
				/// back to its original clears its flag.
				/// </summary>
				internal LECCOMPortMode originalCOM1Mode;
				internal BaudRate originalCOM1Baud;
				internal LECCOMPortMode originalCOM2Mode;
				internal BaudRate originalCOM2Baud;
				internal LECCOMPortMode originalCOM3Mode;
				internal BaudRate originalCOM3Baud;

				/// <summary>
				/// Set by the COMxMode setters, including when a port loses its mode because
				/// another port took the same mode.
				/// </summary>
				public bool com1ModeInvalid = false;
				public bool com2ModeInvalid = false;
				public bool com3ModeInvalid = false;

				/// <summary>
				/// Set only by the COMxBaud setters, which MotionBaud also writes through.
				/// </summary>
				public bool com1BaudInvalid = false;
				public bool com2BaudInvalid = false;
				public bool com3BaudInvalid = false;

				private object owner = null;

				/// <summary>
				/// These defaults last only until the constructor, which overwrites every one of
				/// them; owner is not a constructor argument and stays null until Owner is set.
				/// </summary>
				private HardwareModel model = HardwareModel.Unknown;
				private LECLicenseVersion license = LECLicenseVersion.Full;
				private LECCOMPortMode com1Mode = LECCOMPortMode.cpm_Unassigned;
				private LECCOMPortMode com2Mode = LECCOMPortMode.cpm_Unassigned;
				private LECCOMPortMode com3Mode = LECCOMPortMode.cpm_Unassigned;
				private BaudRate com1Baud = BaudRate.Baud9600;
				private BaudRate com2Baud = BaudRate.Baud9600;
				private BaudRate com3Baud = BaudRate.Baud9600;

			#endregion
			
			#region Enums

				/// <summary>
				/// Values 1 to 3 name COM1 to COM3 in MotionPort; 0 means no port is in
				/// MarkerMotion mode.
				/// </summary>
				internal enum FullCOMPorts 
				{
					Disabled =0,
					COM1,
					COM2,
					COM3
				}

				/// <summary>
				/// Narrower choice used by MotionPortLimited, which offers only COM1.
				/// </summary>
				internal enum LimitedCOMPorts 
				{
					Disabled = 0,
					COM1 = 1,					
				}

				/// <summary>
				/// Each value equals its rate in bits per second, so a cast gives the number, e.g.
				/// (int)BaudRate.Baud19200 is 19200.
				/// </summary>
				internal enum BaudRate
				{
					Baud110 = 110,
					Baud300 = 300,
					Baud600 = 600,
					Baud1200 = 1200,
					Baud2400 = 2400,
					Baud4800 = 4800,
					Baud9600 = 9600,
					Baud14400 = 14400,
					Baud19200 = 19200,
					Baud38400 = 38400,
					Baud56000 = 56000,
					Baud57600 = 57600,
					Baud115200 = 115200,
					Baud128000 = 128000,
					Baud256000 = 256000

				}


			#endregion

			#region Constructors
				/// <summary>
				/// Assigns the fields directly rather than through the setters, so duplicate modes
				/// in the arguments are kept as given and every invalid flag starts false.
				/// </summary>
				internal COMPortRecord
					(HardwareModel model , LECLicenseVersion license 
						,LECCOMPortMode com1Mode , BaudRate com1Baud
						,LECCOMPortMode com2Mode , BaudRate com2Baud
						,LECCOMPortMode com3Mode , BaudRate com3Baud)
				{
					// Fetched before any field is assigned, so the collection reflects only the
					// type's declared attributes.
					instanceProperties = System.ComponentModel.TypeDescriptor.GetProperties(this);
					this.model = model;
					this.license = license;
					this.com1Mode = com1Mode;
					this.com2Mode = com2Mode;
					this.com3Mode = com3Mode;
					this.com1Baud = com1Baud;
					this.com2Baud = com2Baud;
					this.com3Baud = com3Baud;

					// Originals copy the values just assigned; every later edit is compared
					// against these.
					this.originalCOM1Mode = this.com1Mode;
					this.originalCOM1Baud = this.com1Baud;
					this.originalCOM2Mode = this.com2Mode;
					this.originalCOM2Baud = this.com2Baud;
					this.originalCOM3Mode = this.com3Mode;
					this.originalCOM3Baud = this.com3Baud;

				}
			#endregion

			#region Properties General
				[System.ComponentModel.Browsable(false)]
				public object Owner
				{
					get {return this.owner;}
					set {this.owner=value;}
				}

				[System.ComponentModel.Browsable(false)]
				public HardwareModel Model
				{
					get {return this.model;}
					set {this.model = value;}
				}

				[System.ComponentModel.Browsable(false)]
				public LECLicenseVersion License
				{
					get {return this.license;}
					set {this.license = value;}
				}

			#endregion

			#region Properties overridden

				#region COM Port Grouping

				/// <summary>
				/// The getter returns the first of COM1, COM2 and COM3 in MarkerMotion mode, so if
				/// the constructor was given that mode on several ports the lowest wins. Writing
				/// goes through the COMxMode setters: choosing COM2 while COM1 holds MarkerMotion
				/// unassigns COM1 and updates both invalid flags.
				/// </summary>
				[GlobalizedCategory("CAT1,3649")] // Motion Port
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.DisplayName("4045")]   // Marker motion port
					[System.ComponentModel.Description("4045")]
					[System.ComponentModel.Browsable(true)]
					public FullCOMPorts MotionPort
					{
						get 
						{
							if ( this.com1Mode == LECCOMPortMode.MarkerMotion) return FullCOMPorts.COM1;
							if ( this.com2Mode == LECCOMPortMode.MarkerMotion) return FullCOMPorts.COM2;
							if ( this.com3Mode == LECCOMPortMode.MarkerMotion) return FullCOMPorts.COM3;
							return FullCOMPorts.Disabled;
						}

						set 
						{
							// Values outside the enum fall into default and change nothing.
							switch (value)
							{
								default: 
								{
									break;
								}
								// Only the first port found in MarkerMotion mode is set to
								// cpm_Unassigned.
								case FullCOMPorts.Disabled: 
								{ 
									if ( this.com1Mode == LECCOMPortMode.MarkerMotion) this.COM1Mode = LECCOMPortMode.cpm_Unassigned;
									else if ( this.com2Mode == LECCOMPortMode.MarkerMotion) this.COM2Mode = LECCOMPortMode.cpm_Unassigned;
									else if ( this.com3Mode == LECCOMPortMode.MarkerMotion) this.COM3Mode = LECCOMPortMode.cpm_Unassigned;
									break;
								}
								case FullCOMPorts.COM1: 
								{ 
									this.COM1Mode = LECCOMPortMode.MarkerMotion;
									break;
								}
								case FullCOMPorts.COM2: 
								{ 
									this.COM2Mode = LECCOMPortMode.MarkerMotion;
									break;
								}
								case FullCOMPorts.COM3: 
								{ 
									this.COM3Mode = LECCOMPortMode.MarkerMotion;
									break;
								}
							} //end switch
						} // end set

					}

				
					/// <summary>
					/// Reports COM1 only, so a motion port on COM2 or COM3 reads as Disabled here.
					/// Setting Disabled still clears the first MarkerMotion port among all three,
					/// as MotionPort does.
					/// </summary>
					[GlobalizedCategory("CAT1,3649")] // Motion Port
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.DisplayName("4045")]   // Marker motion port
					[System.ComponentModel.Description("4045")]
					[System.ComponentModel.Browsable(true)]
					public LimitedCOMPorts MotionPortLimited
					{
						get 
						{
							if ( this.com1Mode == LECCOMPortMode.MarkerMotion) return LimitedCOMPorts.COM1;
							return LimitedCOMPorts.Disabled;
						}

						set 
						{
							switch (value)
							{
								default: 
								{
									break;
								}
								case LimitedCOMPorts.Disabled: 
								{ 
									if ( this.com1Mode == LECCOMPortMode.MarkerMotion) this.COM1Mode = LECCOMPortMode.cpm_Unassigned;
									else if ( this.com2Mode == LECCOMPortMode.MarkerMotion) this.COM2Mode = LECCOMPortMode.cpm_Unassigned;
									else if ( this.com3Mode == LECCOMPortMode.MarkerMotion) this.COM3Mode = LECCOMPortMode.cpm_Unassigned;
									break;
								}
								case LimitedCOMPorts.COM1: 
								{ 
									this.COM1Mode = LECCOMPortMode.MarkerMotion;
									break;
								}
							} //end switch
						} // end set

					}

					/// <summary>
					/// Reads and writes the baud of whichever port is in MarkerMotion mode, checked
					/// in COM1, COM2, COM3 order. With no motion port the getter returns Baud9600
					/// and the setter drops the value. Writes go through COMxBaud, so that port's
					/// baud invalid flag is kept current.
					/// </summary>
					[GlobalizedCategory("CAT1,3649")] // Motion Port
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.TypeConverter(typeof(BaudRateConverter))] 
					[System.ComponentModel.DisplayName("502")]   // Baud Rate
					[System.ComponentModel.Description("502")]
					[System.ComponentModel.Browsable(true)]
					public BaudRate MotionBaud
					{
						get 
						{
							if ( this.com1Mode == LECCOMPortMode.MarkerMotion) return this.com1Baud;
							if ( this.com2Mode == LECCOMPortMode.MarkerMotion) return this.com2Baud;
							if ( this.com3Mode == LECCOMPortMode.MarkerMotion) return this.com3Baud;
							return BaudRate.Baud9600;
													
						}

						set 
						{
							if ( this.com1Mode == LECCOMPortMode.MarkerMotion) this.COM1Baud = value;
							else if ( this.com2Mode == LECCOMPortMode.MarkerMotion) this.COM2Baud = value;
							else if ( this.com3Mode == LECCOMPortMode.MarkerMotion) this.COM3Baud = value;
						} // end set
					}

				#endregion


				#region COM1 Port

					/// <summary>
					/// The other ports are cleared by writing their fields rather than their
					/// setters, so no setter calls another. Example: with COM3 in MarkerMotion,
					/// setting COM1 to MarkerMotion sets COM3 to cpm_Unassigned and recomputes
					/// com3ModeInvalid against COM3's original. Setting cpm_Unassigned also matches
					/// other unassigned ports, which stay unassigned but have their flags
					/// recomputed.
					/// </summary>
					[GlobalizedCategory("CAT2,4041")] // COM1
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.TypeConverter(typeof(LECCOMPortModeConverter))]
					[System.ComponentModel.DisplayName("4044")]   // 'Mode'
					[System.ComponentModel.Description("4044")]
					[System.ComponentModel.Browsable(true)]
					public  LECCOMPortMode COM1Mode
					{
						get {return this.com1Mode;}
						set 
						{
							this.com1Mode = value;
							// record changes for later updating
							this.com1ModeInvalid = (this.com1Mode!=this.originalCOM1Mode);

							// turn off any other port if we turn on this one
							if ( this.com2Mode == this.com1Mode  ) 
							{
								this.com2Mode = LECCOMPortMode.cpm_Unassigned;
								this.com2ModeInvalid = (this.com2Mode!=this.originalCOM2Mode);
							}
							if ( this.com3Mode == this.com1Mode)
							{
								this.com3Mode = LECCOMPortMode.cpm_Unassigned;
								this.com3ModeInvalid = (this.com3Mode!=this.originalCOM3Mode);
							}

						}
							
					}
						

					/// <summary>
					/// Stores the value and recomputes com1BaudInvalid; no other port is touched,
					/// so two ports may share a baud rate.
					/// </summary>
					[GlobalizedCategory("CAT2,4041")] // COM1
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.TypeConverter(typeof(BaudRateConverter))] 
					[System.ComponentModel.DisplayName("502")]   // Baud Rate
					[System.ComponentModel.Description("502")]
					[System.ComponentModel.Browsable(true)]
					public  BaudRate COM1Baud
					{
						get {return this.com1Baud;}
						set 
						{
							this.com1Baud = value;
							// record changes for later updating
							this.com1BaudInvalid = (this.com1Baud!=this.originalCOM1Baud);

						}
					}
				#endregion COM1 Port

				#region COM2 Port

					/// <summary>
					/// Same rule as COM1Mode: COM1 and COM3 lose this mode if they held it.
					/// </summary>
					[GlobalizedCategory("CAT3,4042")] // COM2
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.TypeConverter(typeof(LECCOMPortModeConverter))]
					[System.ComponentModel.DisplayName("4044")]   // 'Mode'
					[System.ComponentModel.Description("4044")]
					[System.ComponentModel.Browsable(true)]
					public  LECCOMPortMode COM2Mode
					{
						get {return this.com2Mode;}
						set 
						{
							this.com2Mode = value;
							// record changes for later updating
							this.com2ModeInvalid = (this.com2Mode!=this.originalCOM2Mode);
							// turn off any other port if we turn on this one
							if ( this.com1Mode == this.com2Mode  ) 
							{
								this.com1Mode = LECCOMPortMode.cpm_Unassigned;
								this.com1ModeInvalid = (this.com1Mode!=this.originalCOM1Mode);
							}
							if ( this.com3Mode == this.com2Mode ) 
							{
								this.com3Mode = LECCOMPortMode.cpm_Unassigned;
								this.com3ModeInvalid = (this.com3Mode!=this.originalCOM3Mode);
							}

						}
							
					}
						

					/// <summary>
					/// Same as COM1Baud, for COM2 only.
					/// </summary>
					[GlobalizedCategory("CAT3,4042")] // COM2
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.TypeConverter(typeof(BaudRateConverter))] 
					[System.ComponentModel.DisplayName("502")]   // Baud Rate
					[System.ComponentModel.Description("502")]
					[System.ComponentModel.Browsable(true)]
					public  BaudRate COM2Baud
					{
						get {return this.com2Baud;}
						set 
						{
							this.com2Baud = value;
							// record changes for later updating
							this.com2BaudInvalid = (this.com2Baud!=this.originalCOM2Baud);
						}
					}
				#endregion COM2 Port


				#region COM3 Port

					/// <summary>
					/// Same rule as COM1Mode: COM1 and COM2 lose this mode if they held it.
					/// </summary>
					[GlobalizedCategory("CAT4,4043")] // COM3
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.TypeConverter(typeof(LECCOMPortModeConverter))]
					[System.ComponentModel.DisplayName("4044")]   // 'Mode'
					[System.ComponentModel.Description("4044")]
					[System.ComponentModel.Browsable(true)]
					public  LECCOMPortMode COM3Mode
					{
						get {return this.com3Mode;}
						set 
						{
							this.com3Mode = value;
							// record changes for later updating
							this.com3ModeInvalid = (this.com3Mode!=this.originalCOM3Mode);
							// turn off any other port if we turn on this one
							if ( this.com1Mode == this.com3Mode) 
							{
								this.com1Mode = LECCOMPortMode.cpm_Unassigned;
								this.com1ModeInvalid = (this.com1Mode!=this.originalCOM1Mode);
							}
							if ( this.com2Mode == this.com3Mode ) 
							{
								this.com2Mode = LECCOMPortMode.cpm_Unassigned;
								this.com2ModeInvalid = (this.com2Mode!=this.originalCOM2Mode);
							}

						}
							
					}
						

					[GlobalizedCategory("CAT4,4043")] // COM3
					[System.ComponentModel.ReadOnly(false)]
					[System.ComponentModel.TypeConverter(typeof(BaudRateConverter))] 
					[System.ComponentModel.DisplayName("502")]   // Baud Rate
					[System.ComponentModel.Description("502")]
					[System.ComponentModel.Browsable(true)]
					public  BaudRate COM3Baud
					{
						get {return this.com3Baud;}
						set 
						{
							this.com3Baud = value;
							// record changes for later updating
							this.com3BaudInvalid = (this.com3Baud!=this.originalCOM3Baud);

						}
					}
				#endregion COM3 Port

			#endregion Properties

			#region Methods

				/// <summary>
				/// Builds through the constructor from the current values, so the copy's originals
				/// are this record's current values and all its invalid flags start false. Owner is
				/// copied as the same reference, and the copy fetches its own property descriptors.
				/// </summary>
				public COMPortRecord Clone()
				{				
					COMPortRecord clone = new COMPortRecord(this.model , this.license
						, this.COM1Mode , this.COM1Baud
						,this.COM2Mode , this.COM2Baud
						,this.COM3Mode , this.COM3Baud);
                    clone.Owner = this.Owner;
					return clone;

				}
			

				/// <summary>
				/// Compares Owner by reference, Model and the six current mode and baud values;
				/// License, originals and invalid flags do not affect the result. A null src throws
				/// NullReferenceException.
				/// </summary>
				public bool Equals(COMPortRecord src)
				{
					if ( src.Owner != this.Owner) return false;
					if ( src.model != this.model ) return false;
	
					if ( src.com1Mode != this.com1Mode ) return false;
					if ( src.com1Baud != this.com1Baud ) return false;
					if ( src.com2Mode != this.com2Mode ) return false;
					if ( src.com2Baud != this.com2Baud ) return false;
					if ( src.com3Mode != this.com3Mode ) return false;
					if ( src.com3Baud != this.com3Baud ) return false;
					return true;
				}


					/// <summary>
					/// Sets which properties a grid shows, then refreshes the type descriptor so
					/// views reread the list.
					/// </summary>
					public void ManageBrowsableProps()
					{
						// Any license other than Basic and L100CIO shows only the motion-port
						// views and hides all six per-port rows.
						if ( this.License != LECLicenseVersion.Basic
							&&
							this.License != LECLicenseVersion.L100CIO ) // no com port settings at all
						{
							// LD100 Lite, Uv and CO2 get the three-port MotionPort; every other
							// model gets MotionPortLimited.
							if (  this.Model == HardwareModel.LaserLD100Lite
								||
								this.Model == HardwareModel.LaserLD100Uv
								||
								this.Model == HardwareModel.LaserLD100CO2
								)  // UI Change for Laser LD100 3.8.12 (CheckSum)
							{ // show both regular and pulsed motion options

								// motion port item selection
								GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPort", true , ref this.instanceProperties);
								GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPortLimited", false , ref this.instanceProperties);
								// motion baud rate selection
								if ( this.MotionPort != FullCOMPorts.Disabled )
								{
									GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud", true , ref this.instanceProperties);
								}
								else GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud", false , ref this.instanceProperties);


							}
							else  // show the limited version
							{
								// motion port item selection
								GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPort", false , ref this.instanceProperties);
								GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPortLimited", true , ref this.instanceProperties);
								// motion baud rate selection
								if ( this.MotionPortLimited != LimitedCOMPorts.Disabled )
								{
									GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud", true , ref this.instanceProperties);
								}
								else GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud", false , ref this.instanceProperties);


							}

							// clear all individual control com-port modes
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Mode" , false , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Baud" , false , ref this.instanceProperties);

							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Mode" , false , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Baud" , false , ref this.instanceProperties);
		
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Mode" , false , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Baud" , false , ref this.instanceProperties);

						}
						else if ( this.License == LECLicenseVersion.Basic
								||
								  this.License == LECLicenseVersion.L100CIO )
						{
							// clear all the Motion-port grouped options
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPort" , false , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionPortLimited" , false , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MotionBaud" , false , ref this.instanceProperties);

							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Mode" , true , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM1Baud" , true , ref this.instanceProperties);

							bool includeBasicCOMPorts = ( this.Model == HardwareModel.LaserLD100Lite
												|| 
														this.Model == HardwareModel.LaserLD100Uv
												||			this.Model == HardwareModel.LaserLD100CO2 );  // UI Change for Laser LD100 3.8.12 (CheckSum)
	
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Mode" , includeBasicCOMPorts , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM2Baud" , includeBasicCOMPorts , ref this.instanceProperties);

							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Mode" , includeBasicCOMPorts , ref this.instanceProperties);
							GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("COM3Baud" , includeBasicCOMPorts , ref this.instanceProperties);


						}
						// Without this refresh, a grid already showing the object can keep the
						// previous set of browsable properties.
						System.ComponentModel.TypeDescriptor.Refresh(this);
					}

			#endregion

		} // End COM Port Record
	#endregion
}
