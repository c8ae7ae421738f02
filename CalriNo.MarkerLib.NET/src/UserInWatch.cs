using System;
using System.Drawing;
using System.Windows.Forms;

namespace CalriNo.MarkerLib.NET
{
    public sealed partial class UserInWatch : BaseIOWatch
    {
        #region Fields
        Label[] label = new System.Windows.Forms.Label[20];
        #endregion

        #region Constructor
        public UserInWatch()
        {
            InitializeComponent();
        }
        #endregion

        protected override void OnCreateControl()
        {
            base.OnCreateControl();

            if( !this.IsHandleCreated )
                this.CreateHandle();
        }

        #region ILocalToOwner
        public override void LocalizeStrings()
        {
        }
        #endregion
        #region Methods
        protected override void Initialize()
        {
            // Call the base Initizalize routine to have common common functionality
            base.Initialize();

            // Init the control arrays, if there are any
            CreateControlArray();
            // Invoke_OnUpdateDeviceState reads label[0] to label[3], so they must be assigned
            // before any state update.
            ApplyCustomLabels();            
        }

        void CreateControlArray()
        {
            // Slot order must match bit order, with slot 0 for bit 0. Only the first four slots
            // are filled, so the update loop must not run past index 3.
            label[0] = labelLEDUserIn1; label[1] = labelLEDUserIn2; label[2] = labelLEDUserIn3; label[3] = labelLEDUserIn4;
        }
                
        void ApplyCustomLabels()
        {
            
        }
        #endregion

        #region BaseWatch Implementaion
        /// <summary>
        /// Saves a device layer ID and layer Name into the stored configuration file
        /// </summary>
        /// <param name="deviceID">The device layer ID</param>
        /// <param name="friendlyName">The device layer Name</param>
        protected override void SaveDeviceNames( string deviceID, string friendlyName )
        {
            Properties.Watch.Default.UserInWatchDeviceID   = deviceID;
            Properties.Watch.Default.UserInWatchDeviceName = friendlyName;
        }

        /// <summary>
        /// Gets a device layer ID and layer Name from the stored configuration file
        /// </summary>
        /// <param name="deviceID">Returns the device layer ID</param>
        /// <param name="friendlyName">Returns the device layer Name</param>
        protected override void GetDeviceNames( ref string deviceID, ref string friendlyName )
        {
            deviceID = Properties.Watch.Default.UserInWatchDeviceID;
            friendlyName = Properties.Watch.Default.UserInWatchDeviceName;
        }

        /// <summary>
        /// Sets enable states based on selected device state and shows the
        /// on/off state of each user input
        /// </summary>
        /// <param name="baseDevice">The selected device, which may be null</param>
        protected override void Invoke_OnUpdateDeviceState( BaseDetectedDevice baseDevice )
        {
            // Track the current DIO status
            uint currentDio = 0;
            // With no device the mask test sees 0, so every indicator shows unlit while its panel
            // is greyed out.
            if ( baseDevice != null )
                currentDio = baseDevice.CurrentDIO;

            // Toggle the whole watch control
            this.panelUserIn1.Enabled = !( baseDevice == null );
            this.panelUserIn2.Enabled = !( baseDevice == null );
            this.panelUserIn3.Enabled = !( baseDevice == null );
            this.panelUserIn4.Enabled = !( baseDevice == null );
            uint onOffBitMask = 0;
            int  index = 0;
            for ( int i = 0; i < 4; i++ )
            {
                // Bit i holds input i+1, so the masks are 1, 2, 4 and 8. A CurrentDIO of 5 (binary
                // 0101) lights inputs 1 and 3 and leaves inputs 2 and 4 unlit. Bits above the
                // fourth are ignored.
                onOffBitMask = ( uint )Math.Pow( 2, i );

                if ( ( currentDio & onOffBitMask ) > 0 )
                {
                    label[index].Text = "●";
                    label[index].ForeColor = Color.Green;
                }
                else
                {
                    label[index].Text = "○";
                    label[index].ForeColor = Color.Black;
                }
                index++;
            }
        }
        #endregion
    }
}
