/*
 * Holds a login name and a password, each cut to at most 255 characters when assigned, and
 * attaches a type converter and a UI editor for property-grid use. Copy and Clone duplicate both
 * strings into another instance.
 */
using System.Windows.Forms;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;


namespace CalriNo.MarkerLib.NET
{
    /// <summary>
	/// LogonCredentials class is used to store logon user name and password
	/// </summary>
    [TypeConverter(typeof(LogonCredentialsConverter))]
    [Editor(typeof(CredentialsEditor), typeof(System.Drawing.Design.UITypeEditor))]
	sealed internal class LogonCredentials
    {
        public LogonCredentials()
        {
            // Captures the property descriptors of this instance once, at construction.
            instanceProperties = TypeDescriptor.GetProperties(this);
        }

        PropertyDescriptorCollection instanceProperties;
        string login = string.Empty, password = string.Empty;

        [DisplayName("4292"), Description("4292"), GlobalizedCategoryAttribute("CAT1,3280")]
        [Browsable(false)]
        [ReadOnly(false)]
        public string Login
        {
            get { return login; }
            set
            {
                // A 300-character string keeps only its first 255 characters; value must not be
                // null, since Length is read directly.
                if (value.Length > 255)
                    value = value.Remove(255);
                login = value;
            }
        }

        [PasswordPropertyText(true)]
        [DisplayName("256"), Description("256"), GlobalizedCategoryAttribute("CAT1,3280")]
        [Browsable(false)]
        [ReadOnly(false)]
        public string Password
        {
            get { return password; }
            set
            {
                if (value.Length > 255)
                    value = value.Remove(255);
                password = value;
            }
        }
        internal void Copy(LogonCredentials lc)
        {
            // Copy assigns the fields directly and skips the 255-character trimming in the
            // setters; lc must not be null.
            this.login = string.Copy(lc.login);
            this.password = string.Copy(lc.password);
        }
        internal LogonCredentials Clone()
        {
            // The new instance runs its own constructor, so it gets its own property descriptors
            // before both strings are copied into it.
            LogonCredentials tempCredentials = new LogonCredentials();
            tempCredentials.Copy(this);
            return tempCredentials;
        }
    }
}
