/*
 * Holds a login and password pair that is edited through its own type converter and UI editor, and
 * caps each string at 255 characters when it is assigned. Clone builds a fresh instance and fills
 * it through Copy, which assigns fresh copies of both strings.
 */
using System.ComponentModel;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for LogonCredentials.
	/// </summary>
	[TypeConverter( typeof( LogonCredentialsConverter ) ),
	Editor(typeof(CredentialsEditor),typeof(UITypeEditor))]
	internal sealed class LogonCredentials
	{
		PropertyDescriptorCollection  instanceProperties;			

		string login = string.Empty;
		string password = string.Empty;

		public LogonCredentials()
		{
			instanceProperties = TypeDescriptor.GetProperties( this );
		}

		[
			LocalizedStrings.GlobalizedCategoryAttribute("CAT1,3280"),
			DisplayName("4292"),
			Description("4292"),
			ReadOnly(false),
			Browsable(false)
		]
				public string Login
		{
			get{ return login;}
			set
			{ 
				// A longer value keeps only its first 255 characters, so a 300-character login
				// stores characters 0 through 254. Length is read first, so the value must not be
				// null.
				if ( value.Length > 255 )
				{
					value = value.Remove( 255 );
				}// endif
				login = value;
			}
		}

		[
			LocalizedStrings.GlobalizedCategoryAttribute("CAT1,3280"),
			DisplayName("256"),
			Description("256"),
			ReadOnly(false),
			PasswordPropertyText(true),
			Browsable(false)
		]
				public string Password
		{
			get{ return password;}
			set
			{ 
				if ( value.Length > 255 )
				{
					value = value.Remove( 255 );
				}// endif
				password = value;
			}
		}


		internal void Copy( LogonCredentials lc )
		{
			// Only the two strings are taken; the new instance's descriptor collection comes from
			// its own constructor.
			login = string.Copy( lc.login );
			password = string.Copy( lc.password );
		}

		internal LogonCredentials Clone()
		{
			LogonCredentials newLC = new LogonCredentials();

			newLC.Copy( this );
			return newLC;
		}
	}
}
