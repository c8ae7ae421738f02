/*
 * Models one network share mapping (friendly name, local name, remote path, logon credentials,
 * connection flags and a display image with its key) for editing in a property grid. Grid
 * categories, labels and descriptions come from string identifiers in the attributes. Each
 * instance keeps its own property descriptor collection, and ManageBrowsableProps edits it so the
 * credential and connection properties show only once a remote path is set. Copy and Clone make
 * deep copies.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Reflection;
using CalriNo.LocalizedStrings;
using CalriNo;

namespace CalriNo.MarkerLib.NET
{
    [TypeConverter(typeof(LECNetworkShareConverter))]
    internal sealed class LECNetworkShare : GlobalizedObject
    {
        /// <summary>
        /// Filled in every constructor before anything else runs, because ManageBrowsableProps
        /// changes browsable flags in this per-instance collection by reference rather than in the
        /// shared type metadata.
        /// </summary>
        private PropertyDescriptorCollection instanceProperties;
        private bool autoConnect;
        private bool connected;
        private Bitmap displayImage;
        /// <summary>
        /// The parameterless constructor leaves the names empty rather than null, which ToString,
        /// Equals and GetHashCode depend on because they call methods on these fields.
        /// </summary>
        private string friendlyName = String.Empty;
        private string localName = String.Empty;
        private string remoteName = String.Empty;
        private LogonCredentials credentials = new LogonCredentials();
        /// <summary>
        /// "Default" holds only for the parameterless constructor; the five-argument constructor
        /// sets the key to empty.
        /// </summary>
        private string imageKey = "Default";

        public LECNetworkShare()
        {
            instanceProperties = TypeDescriptor.GetProperties(this);
        }
        public LECNetworkShare(string friendlyName, string localName, string remoteName, bool connected, bool autoConnect, Bitmap image, string key)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.friendlyName = friendlyName;
            this.localName = localName;
            this.remoteName = remoteName;
            this.connected = connected;
            this.autoConnect = autoConnect;

            displayImage = image;
            imageKey = key;
        }
        /// <summary>
        /// Same as the seven-argument constructor, but with no image (null) and an empty key.
        /// </summary>
        public LECNetworkShare(string friendlyName, string localName, string remoteName, bool connected, bool autoConnect)
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            this.friendlyName = friendlyName;
            this.localName = localName;
            this.remoteName = remoteName;
            this.connected = connected;
            this.autoConnect = autoConnect;

            displayImage = null;
            imageKey = String.Empty;
        }
        /// <summary>
        /// With FriendlyName "Data" this returns "Data : " when there is no remote path, or "Data :
        /// \\srv\share" when the remote path is "\\srv\share".
        /// </summary>
        public override string ToString()
        {
            if (remoteName.Equals(String.Empty))
                return FriendlyName + " : ";
            return FriendlyName + " : " + remoteName;
        }
        /// <summary>
        /// Equality covers the three names and both flags; credentials, image and key are ignored.
        /// </summary>
        public override bool Equals(object obj)
        {
            if (!(obj is LECNetworkShare)) return false;
            LECNetworkShare share = obj as LECNetworkShare;
            if (!friendlyName.Equals(share.FriendlyName)) return false;
            if (!localName.Equals(share.localName)) return false;
            if (!remoteName.Equals(share.remoteName)) return false;
            if (connected != share.connected) return false;
            if (autoConnect != share.autoConnect) return false;
            return true;
        }
        /// <summary>
        /// Uses only fields that Equals also compares, so equal shares get equal hashes. The sum
        /// wraps on overflow in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            return remoteName.GetHashCode() + localName.GetHashCode();
        }

        /// <summary>
        /// Hidden from the grid but used by ToString as the label.
        /// </summary>
        [Browsable(false)]
        public string FriendlyName
        {
            get
            {
                return friendlyName;
            }
            set
            {
                friendlyName = value;
            }
        }
        /// <summary>
        /// Has no setter, so the value changes only through a constructor or Copy.
        /// </summary>
        [GlobalizedCategory("CAT1,4291"),
        MergablePropertyAttribute(false),
        Browsable(true),
        ReadOnly(false),
        DefaultValue("")]
        [DisplayName("4209"), Description("4209")]
        public string LocalName
        {
            get
            {
                return localName;
            }
        }
        [GlobalizedCategory("CAT1,4291"),
        MergablePropertyAttribute(false),
        Browsable(true),
        ReadOnly(false),
        DefaultValue(""),
        Editor(typeof(NetworkSharePathEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [DisplayName("4210"), Description("4210")]
        public string RemoteName
        {
            get
            {
                return remoteName;
            }
            set
            {
                // Assigning the current value returns early. Changing the path does not update
                // browsability until ManageBrowsableProps runs again.
                if (remoteName.Equals(value))
                    return;

                remoteName = value;
            }
        }
        [GlobalizedCategory("CAT1,4291"),
        MergablePropertyAttribute(false),
        Browsable(true),
        ReadOnly(false),
        DefaultValue("")]
        [DisplayName("3280"), Description("3280")]
        public LogonCredentials Credentials
        {
            get
            {
                return credentials;
            }
            // Stores the given reference as is; Copy uses a clone instead.
            set
            {
                credentials = value;
            }
        }
        [GlobalizedCategory("CAT1,4291"),
        MergablePropertyAttribute(false),
        Browsable(true),
        ReadOnly(false),
        DefaultValue(""),
        TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("4211"), Description("4211")]
        public bool AutoConnect
        {
            get {
                return autoConnect;
            }
            set {
                autoConnect = value;
            }
        }
        /// <summary>
        /// Has no setter, so the grid cannot change the connection state; it comes from a
        /// constructor or Copy.
        /// </summary>
        [GlobalizedCategory("CAT1,4291"),
        MergablePropertyAttribute(false),
        Browsable(true),
        ReadOnly(false),
        DefaultValue(""),
        TypeConverter(typeof(BooleanYesNoConverter))]
        [DisplayName("2017"), Description("2017")]
        public bool Connected
        {
            get
            {
                return connected;
            }
        }
        [Browsable(false)]
        public Bitmap Image
        {
            get
            {
                return displayImage;
            }
        }
        [Browsable(false)]
        public string Key
        {
            get
            {
                return imageKey;
            }
        }
        #region Copy
        /// <summary>
        /// Copies each field into new string, credential and image instances, so the two shares
        /// share no mutable objects. If the source has no image, this share keeps its own current
        /// image.
        /// </summary>
        internal void Copy(LECNetworkShare obj)
        {
            // Credentials are copied from the source into this share's own LogonCredentials.
            credentials = obj.credentials.Clone();
            friendlyName = String.Copy(obj.friendlyName);
            localName = String.Copy(obj.localName);
            remoteName = String.Copy(obj.remoteName);
            connected = obj.connected;
            autoConnect = obj.autoConnect;
            if (null != obj.displayImage)
                displayImage = (Bitmap)obj.displayImage.Clone();
            imageKey = String.Copy(obj.imageKey);
        }
        /// <summary>
        /// The parameterless constructor gives the copy its own descriptor collection before Copy
        /// fills its fields.
        /// </summary>
        internal LECNetworkShare Clone()
        {
            LECNetworkShare obj = new LECNetworkShare();
            obj.Copy(this);
            return obj;
        }
        #endregion Copy

        #region Update Control State
        /// <summary>
        /// Credentials, AutoConnect and Connected are browsable only when the remote path is
        /// non-empty. For example, with remoteName "" all three are hidden, and with "\\srv\share"
        /// all three are shown.
        /// </summary>
        internal void ManageBrowsableProps(LECPropertyEventArgs e)
        {
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Credentials", !remoteName.Equals(String.Empty), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("AutoConnect", !remoteName.Equals(String.Empty), ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("Connected", !remoteName.Equals(String.Empty), ref instanceProperties);

            // Both the first selected object and this share are refreshed so the grid reads the
            // changed descriptors again. e.selectedObjects must hold at least one element.
            TypeDescriptor.Refresh(e.selectedObjects[0]);
            TypeDescriptor.Refresh(this);
        }
        #endregion Update Control State
    }
}
