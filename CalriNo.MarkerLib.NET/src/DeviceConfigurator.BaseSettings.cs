/*
 * Provides the settings objects that a DeviceConfigurator control drives when reading and writing
 * device settings. BaseSettings holds the owning configurator, the tab page that shows the
 * settings, and the Initialized and Invalid flags. It also offers a feedback event that subclasses
 * raise through UpdateOutputWindow to report progress text and colour. NetworkSettings keeps an
 * original and a current ConnectivityRecord and marks itself Invalid whenever the two differ. Its
 * GetDeviceSettings either reports completion at once or reads the settings on a new thread.
 */
using System;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Drawing;
using System.ComponentModel;
using System.Threading;
using System.Linq; //.net3.5 sp1 or above ONLY
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
    public sealed partial class DeviceConfigurator : UserControl
    {
        /// <summary>
        /// Default members do nothing, so subclasses override only the reads, writes and change
        /// handling their page needs.
        /// </summary>
        internal class BaseSettings : GlobalizedObject
        {
            #region Structs, Enums and References

            protected DeviceConfigurator dc;

            internal delegate void ConfigurationFeedbackEventHandler( bool finished, string logString, Color stringColor, bool newLine );
            private ConfigurationFeedbackEventHandler configurationFeedbackHandler;

            #endregion Structs, Enums and References

            #region Events Triggers

            /// <summary>
            /// Both accessors carry MethodImplOptions.Synchronized, so they lock on this instance
            /// and concurrent subscribe or unsubscribe calls cannot lose a delegate.
            /// </summary>
            public event ConfigurationFeedbackEventHandler OnConfigurationFeedback
            {
                [MethodImpl( MethodImplOptions.Synchronized )]
                add { configurationFeedbackHandler += value; }
                [MethodImpl( MethodImplOptions.Synchronized )]
                remove { configurationFeedbackHandler -= value; }
            }

            #endregion Events Trigger

            #region Properties

            protected TabPage ownerPage;
            [Browsable( false ), ReadOnly( true )]
            public virtual TabPage OwnerPage
            {
                get { return ownerPage; }
                set { ownerPage = value; }
            }

            protected bool initialized = false;
            [Browsable( false ), ReadOnly( true )]
            public virtual bool Initialized
            {
                get { return initialized; }
                set { initialized = value; }
            }

            protected bool invalid = false;
            [Browsable( false ), ReadOnly( true )]
            public virtual bool Invalid
            {
                get { return invalid; }
                set { invalid = value; }
            }
            #endregion Properties

            #region Methods

            protected BaseSettings( DeviceConfigurator dc )
            {
                this.dc = dc;
            }

            internal virtual void GetDeviceSettings()
            {
                return;
            }

            /// <summary>
            /// The base version never contacts the device; it logs at Minimal level and returns
            /// NoOverride, so any subclass that writes settings must override this.
            /// </summary>
            internal virtual CalriNo.LECDefinitions.LECResponse SetDeviceSettings()
            {
                LECLibrary.Instance.Log( CalriNo.LECCommonLib.LoggingFlag.Minimal, "DeviceConfigurator.BaseSettings.SetDeviceSettings - Error: NoOverride" );
                return LECDefinitions.LECResponse.NoOverride;
            }

            #endregion Methods

            #region Virtual Methods

            internal virtual void OnPropertyChange()
            {
                return;
            }

            /// <summary>
            /// With no subscribers the message is dropped; otherwise every handler runs
            /// synchronously on the calling thread, which may not be the UI thread.
            /// </summary>
            protected void UpdateOutputWindow( bool finished, string message, Color stringColor, bool newLine )
            {
                if( configurationFeedbackHandler != null )
                    configurationFeedbackHandler( finished, message, stringColor, newLine );
            }

            #endregion Virtual Methods
        }

        internal sealed partial class NetworkSettings : BaseSettings
        {
            #region Fields

            private ConnectivityRecord originalRecord;
            private ConnectivityRecord currentRecord;

            #endregion Fields

            #region Properties
            internal ConnectivityRecord CurrentRecord
            {
                get { return currentRecord; }
                set
                {
                    currentRecord = value;
                    // Changing the current record re-derives Invalid by comparing it with
                    // originalRecord through Equals, so reverting to an equal record clears the
                    // flag again.
                    Invalid = !currentRecord.Equals( originalRecord );
                }
            }
            #endregion Properties

            public NetworkSettings( DeviceConfigurator dc )
                : base( dc )
            {
            }

            internal override void GetDeviceSettings()
            {
                // A second call after initialization raises GetSettingsComplete with Success
                // synchronously, without reading the device again.
                if( Initialized )
                {
                    this.OnStatusChange( this, ProgramStatus.GetSettingsComplete, CalriNo.LECDefinitions.LECResponse.Success );
                    return;
                }

                Thread t = new Thread( new ThreadStart( this.GetDeviceSettingsThread ) );
                // A foreground thread keeps the process alive until the read finishes.
                t.IsBackground = false;
                t.Name = "GetDeviceSettingsThread";
                t.Start();
            }
        }
    }
}
