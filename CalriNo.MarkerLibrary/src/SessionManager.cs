/*
 * Keeps one connection session per named marker node and manages each session's controller, lens,
 * laser and motion configuration objects. SessionManager.Instance holds the list of sessions.
 * OpenSession creates a ConnectionSession, whose Connect fetches the node's controller and motion
 * files by FTP into the local temp folder, loads them, and then asks each loaded configuration to
 * initialize its connections. A separate default session, built by CreateDefaultSession, loads
 * laser, lens and motion files from under the installation folder read from the registry, and
 * SaveDefaultConfigurationToFile writes that session back. Closing a session, or a reported loss
 * of connection for its IP, disconnects it and removes it from the list.
 */
using Microsoft.Win32;
using System;
using System.Collections;
using System.IO;
using System.Xml;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLibrary
{
	/// <summary>
	/// Holds one node's addresses and the configuration objects loaded for it. Each object stays
	/// null until its Set…Config method runs, and the getters return whatever was last set.
	/// </summary>
	public sealed class ConnectionSession
	{
		/// <summary>
		/// Each name is used both as the file to fetch from the node's config folder and as the
		/// name handed to the matching configuration object. Connect fetches only the controller
		/// and motion names.
		/// </summary>
		private readonly string controllerFileName = "LECControlConfig.xml";
		private readonly string lensFileName = "lenscfg.xml";
		private readonly string laserFileName = "lasercfg.xml";
		private readonly string motionFileName = "motioncfg.xml";
		/// <summary>
		/// Relative to InstallationPath; SetMotionConfig saves here whenever it takes the local
		/// branch.
		/// </summary>
		private readonly string defaultMotionFile = @"marker\motion\default\motiondef.xml";

		private bool			defaultSession = false;
		private SessionManager	sessionManager = null;
		private Controller		controllerConfiguration	= null;
		private Lens			lensConfiguration = null;
		private Laser			laserConfiguration = null;
		private MotionManager	motionManager = null;

		private string localIPAddress	= "0.0.0.0";
		private string nodeIPAddress	= "0.0.0.0";
		private int	nodeIPPort			= 11000;
		private string nodeName			= "Default";
	
		public ConnectionSession(SessionManager sessionManager, string localIPAddress, string nodeName, string nodeIPAddress, int nodeIPPort, bool defaultSession ) 
		{
			this.sessionManager	= sessionManager;
			this.nodeName		= nodeName;
			this.localIPAddress = localIPAddress;
			this.nodeIPAddress	= nodeIPAddress;
			this.nodeIPPort		= nodeIPPort;
			this.defaultSession = defaultSession;
		}

		public bool DefaultSession
		{
			get { return defaultSession; }
		}

		public string LocalIPAddress
		{
			get { return localIPAddress; }
		}

		public string NodeIPAddress
		{
			get { return nodeIPAddress; }
		}

		public int NodeIPPort
		{
			get { return nodeIPPort; }
		}

		public SessionManager SessionManager
		{
			get { return sessionManager; }
		}

		public Controller ControllerConfig
		{
			get { return controllerConfiguration; }
		}

		public Lens LensConfig
		{
			get { return lensConfiguration; }
		}

		public Laser LaserConfig
		{
			get { return laserConfiguration; }
		}

		public MotionManager MotionMgr
		{
			get { return motionManager; }
		}

		/// <summary>
		/// Write-only; it forwards the flag to the motion manager and is ignored while no motion
		/// config is loaded.
		/// </summary>
		public bool JobTerminated
		{
			set 
			{
				if( motionManager != null ) 
					motionManager.JobTerminated = value;
			}
		}
		public string NodeName
		{
			get { return nodeName; }
		}

		#region Public Methods
		/// <summary>
		/// Downloads the controller file, then the motion file, into the local temp folder and
		/// loads each from there. A controller failure, in download or load, ends Connect with that
		/// code. A motion download failure is only logged and Connect goes on with the motion
		/// manager left unset, while a motion load failure still returns its code. Otherwise the
		/// result is that of InitializeConfigurationConnections(true).
		/// </summary>
		public LECResponse Connect( ) 
		{
			LECResponse		iResult = LECResponse.LEC_SUCCESS;

			// The same folder is the download destination and the source handed to
			// SetControllerConfig and SetMotionConfig below, e.g. temp folder +
			// LECControlConfig.xml.
			string remoteTempPath = System.IO.Path.GetTempPath();        

			// Turned into the OS value that both FTP copies take.
			string strNodeOSVersion = APIInterfaceManager.Instance.GetNodeOSVersionByIP( nodeIPAddress );
			iResult = CalriNo.LECCommonLib.FileManagement.CopyFileFromDeviceByFTP( 
				CalriNo.LECCommonLib.FileManagement.GetOSFromString( strNodeOSVersion ),
				localIPAddress, 
				nodeIPAddress,
				controllerFileName, 
				controllerFileName, 
				LECFolderLocation.LEC_CFL_CONFIG,
				string.Empty, 
				remoteTempPath,
				true );
			
			if( iResult == LECResponse.LEC_SUCCESS )
			{
				iResult = SetControllerConfig( System.IO.Path.Combine( remoteTempPath, controllerFileName )  );
				if( iResult != LECResponse.LEC_SUCCESS )
					return iResult;
			}
			else
			{
				CalriNo.SolbeLia.Logging.Instance.Log( CalriNo.LECCommonLib.LoggingFlag.DEBUG,""
					+"ConnectionSession::Connect - CopyFileFromDeviceByFTP1" 
					+ " FAILED - " + controllerFileName + "  Error code: " + iResult.ToString( ) );
				return iResult;
			}

			iResult = CalriNo.LECCommonLib.FileManagement.CopyFileFromDeviceByFTP( 
				CalriNo.LECCommonLib.FileManagement.GetOSFromString( strNodeOSVersion ),
				localIPAddress, 
				nodeIPAddress,
				motionFileName, 
				motionFileName, 
				LECFolderLocation.LEC_CFL_CONFIG,
				string.Empty, 
				remoteTempPath,
				true );
			
			if( iResult == LECResponse.LEC_SUCCESS )
			{
				// loadLocally is true here, so the loaded motion settings are also saved to the
				// installation's default motion file instead of being sent by node index.
				iResult = SetMotionConfig( System.IO.Path.Combine( remoteTempPath, motionFileName ), true );
				if( iResult != LECResponse.LEC_SUCCESS )
					return iResult;
			}
			else
			{
				CalriNo.SolbeLia.Logging.Instance.Log( CalriNo.LECCommonLib.LoggingFlag.DEBUG,""
					+"ConnectionSession::Connect - CopyFileFromDeviceByFTP2" 
					+ " FAILED - " + motionFileName + "  Error code: " + iResult.ToString( ) );
			}

			return InitializeConfigurationConnections( true );
		}

		/// <summary>
		/// Initializes controller, lens, laser, then motion, skipping any that are not loaded and
		/// stopping at the first failure with its code. With nothing loaded it returns success.
		/// </summary>
		public LECResponse InitializeConfigurationConnections(bool disconnectExisting)
		{
			LECResponse		iResult = LECResponse.LEC_SUCCESS;

			if( ControllerConfig != null )
			{
				iResult = ControllerConfig.InitializeConnections( disconnectExisting );
				if( iResult != LECResponse.LEC_SUCCESS )
					return iResult;
			}

			if( LensConfig != null ) 
			{
				iResult = LensConfig.InitializeConnections( disconnectExisting );
				if( iResult != LECResponse.LEC_SUCCESS )
					return iResult;
			}

			if( LaserConfig != null ) 
			{
				iResult = LaserConfig.InitializeConnections( disconnectExisting );
				if( iResult != LECResponse.LEC_SUCCESS )
					return iResult;
			}

			if( MotionMgr != null ) 
			{
				iResult = MotionMgr.InitializeConnections( disconnectExisting );
				if( iResult != LECResponse.LEC_SUCCESS )
					return iResult;
			}

			return LECResponse.LEC_SUCCESS;
		}

		/// <summary>
		/// Replaces the controller object, which is named by controllerFileName and the node's
		/// config path, then fills it from fileName, which may be a different local copy. The new
		/// object stays assigned even when loading fails.
		/// </summary>
		public LECResponse SetControllerConfig(string fileName)
		{
			controllerConfiguration = new Controller( 
				this,
				localIPAddress, 
				nodeIPAddress,
				controllerFileName, 
				CalriNo.LECCommonLib.FileManagement.GetPath( LECFolderLocation.LEC_CFL_CONFIG ) );
			if( controllerConfiguration == null )
				return LECResponse.LEC_ERR_MEM_ALLOC;

			LECResponse iResult = controllerConfiguration.LoadConfigFile( fileName );
			if( iResult != LECResponse.LEC_SUCCESS )
				return iResult;

			return LECResponse.LEC_SUCCESS;
		}

		/// <summary>
		/// Same pattern as SetControllerConfig: replace the lens object, then load it from
		/// fileName.
		/// </summary>
		public LECResponse SetLensConfig(string fileName)
		{
			lensConfiguration = new Lens( 
				this,
				localIPAddress, 
				nodeIPAddress,
				lensFileName, 
				CalriNo.LECCommonLib.FileManagement.GetPath( LECFolderLocation.LEC_CFL_CONFIG ) );
			if( lensConfiguration == null )
				return LECResponse.LEC_ERR_MEM_ALLOC;

			LECResponse iResult = lensConfiguration.LoadConfigFile( fileName );
			if( iResult != LECResponse.LEC_SUCCESS )
				return iResult;

			return LECResponse.LEC_SUCCESS;
		}

		/// <summary>
		/// Same pattern for the laser object.
		/// </summary>
		public LECResponse SetLaserConfig(string fileName)
		{
			laserConfiguration = new Laser( 
				this,
				localIPAddress, 
				nodeIPAddress,
				laserFileName, 
				CalriNo.LECCommonLib.FileManagement.GetPath( LECFolderLocation.LEC_CFL_CONFIG ) );
			if( laserConfiguration == null )
				return LECResponse.LEC_ERR_MEM_ALLOC;

			LECResponse iResult = laserConfiguration.LoadConfigFile( fileName );
			if( iResult != LECResponse.LEC_SUCCESS )
				return iResult;

			return LECResponse.LEC_SUCCESS;
		}

		/// <summary>
		/// Same pattern for motion, plus a save step chosen by node index and loadLocally. A load
		/// failure returns before any save.
		/// </summary>
		public LECResponse SetMotionConfig(string fileName, bool loadLocally )
		{
			motionManager = new MotionManager( 
				this,
				localIPAddress, 
				nodeIPAddress,
				motionFileName, 
				CalriNo.LECCommonLib.FileManagement.GetPath( LECFolderLocation.LEC_CFL_CONFIG ) );
			if( motionManager == null )
				return LECResponse.LEC_ERR_MEM_ALLOC;

			LECResponse iResult = motionManager.LoadConfigFile( fileName );
			if( iResult != LECResponse.LEC_SUCCESS )
				return iResult;

			// When the node is not listed (negative index) or loadLocally is set, the motion
			// settings are written to the default motion file. Otherwise the node's
			// motion file is updated from fileName.
			int	iNodeIndex	= APIInterfaceManager.Instance.GetNodeIndexByName( nodeName );

			if( iNodeIndex < 0 || loadLocally ) 
				return motionManager.SaveConfigFile( System.IO.Path.Combine( SessionManager.Instance.InstallationPath, defaultMotionFile ) );

			return  APIInterfaceManager.Instance.UpdateMotionFile( iNodeIndex, localIPAddress, fileName );
		}

		/// <summary>
		/// Requires a loaded motion manager; while motionManager is null this throws
		/// NullReferenceException.
		/// </summary>
		public LECResponse InitializeMotionControllers()
		{
			return motionManager.InitializeControllers();
		}

		/// <summary>
		/// Disconnects lens, laser, controller, then motion, skipping null ones. The objects stay
		/// assigned afterwards.
		/// </summary>
		public void Disconnect() 
		{
			if( lensConfiguration != null ) 
				lensConfiguration.Disconnect();

			if( laserConfiguration != null )
				laserConfiguration.Disconnect();

			if( controllerConfiguration != null ) 
				controllerConfiguration.Disconnect();

			if( motionManager != null ) 
				motionManager.Disconnect();
		}
		/// <summary>
		/// Aborts motion only; the other configurations keep their connections.
		/// </summary>
		public void TerminateJob() 
		{
			if( motionManager != null ) 
				motionManager.AbortMotion();
		}
		#endregion
	}

	/// <summary>
	/// Lens configuration that passes its section name and version to the base. FromXML and ToXML
	/// return success without using fileName.
	/// </summary>
	public sealed class Lens : LECBaseConfiguration
	{
		public Lens(	ConnectionSession	connectionSession, 
			string			localIPAddress,
			string			nodeIPAddress, 
			string			configFileName, 
			string			nodeConfigFilePath) : 
			base( connectionSession,
			"LensConfigData", 
			"1.0",
			localIPAddress,
			nodeIPAddress, 
			configFileName, 
			nodeConfigFilePath)
		{
		}

		protected override LECResponse FromXML(string fileName)
		{
			return LECResponse.LEC_SUCCESS;
		}

		protected override LECResponse ToXML(string fileName)
		{
			return LECResponse.LEC_SUCCESS;
		}

	}

	/// <summary>
	/// Owns the open node sessions in sessionList and the separate default session. The default
	/// session is not in that list, so GetConnectionSession does not find it.
	/// </summary>
	public sealed class SessionManager
	{
		static readonly SessionManager instance = new SessionManager();

		private readonly string defaultLaserFile = @"marker\laser\default\laserdef.xml";
		private readonly string defaultLensFile = @"marker\lens\default\lensdef.xml";
		private readonly string defaultMotionFile = @"marker\motion\default\motiondef.xml";

		ArrayList				sessionList		= null;
		ConnectionSession		defaultSession	= null;
		string					m_strInstallationPath = "";
		
		public SessionManager()
		{
			sessionList = new ArrayList();
		}

		public static SessionManager Instance
		{
			get
			{
				return instance;
			}
		}

		public ConnectionSession DefaultSession
		{
			get
			{
				return defaultSession;
			}
		}

		/// <summary>
		/// Read from the install key under HKLM and cached. While the cached value is empty, the
		/// registry is read again on each access.
		/// </summary>
		public string InstallationPath
		{
			get
			{
				if( m_strInstallationPath.Length == 0 )
				{
					CalriNo.LECCommonLib.RegistryKeyWriter RegKey = new CalriNo.LECCommonLib.RegistryKeyWriter();
					m_strInstallationPath = RegKey.GetStringValue( Registry.LocalMachine,
						@"Software\Seltanor Technologies\WinLaseServer\Install",
						"InstallFolder" );
				}
				return m_strInstallationPath;
			}
		}

		public LECResponse CreateDefaultSession()
		{
			defaultSession = new ConnectionSession( this, "0.0.0.0", "Default", "0.0.0.0", 0, true  );
			if( defaultSession == null )
				return LECResponse.LEC_ERR_MEM_ALLOC;

			LECResponse iResult = defaultSession.SetLaserConfig( System.IO.Path.Combine( InstallationPath, defaultLaserFile )  ); 
			if( iResult != LECResponse.LEC_SUCCESS)
				return iResult;

			iResult = defaultSession.SetLensConfig( System.IO.Path.Combine( InstallationPath, defaultLensFile ) ); 
			if( iResult != LECResponse.LEC_SUCCESS)
				return iResult;

			return defaultSession.SetMotionConfig( System.IO.Path.Combine( InstallationPath, defaultMotionFile ), true ); 
		}

		/// <summary>
		/// Sessions are keyed by node name only. A second call with a known name returns success
		/// and keeps the first session, even if the IP or port differ.
		/// </summary>
		public LECResponse OpenSession( string localIPAddress, string nodeName, string nodeIPAddress, int nodePortNum ) 
		{
			if( SessionExists( nodeName ) == true )
				return LECResponse.LEC_SUCCESS;

			ConnectionSession newConnectionSession = new ConnectionSession( this, localIPAddress, nodeName, nodeIPAddress, nodePortNum, false );

			LECResponse iResult = newConnectionSession.Connect();
			if( iResult != LECResponse.LEC_SUCCESS )
			{
				newConnectionSession.Disconnect();
				return iResult;
			}

			// A session is listed only after Connect succeeds; a failed connect is disconnected
			// before returning.
			sessionList.Add( newConnectionSession );

			return iResult;
		}

		/// <summary>
		/// Returns LEC_ERR_SESSION_NOT_FOUND for an unknown name; otherwise it disconnects the
		/// session before dropping it from the list.
		/// </summary>
		public LECResponse CloseSession( string nodeName ) 
		{
			ConnectionSession SessionLookup = GetConnectionSession( nodeName );

			if( SessionLookup == null )
				return LECResponse.LEC_ERR_SESSION_NOT_FOUND;

			SessionLookup.Disconnect();

			sessionList.Remove( SessionLookup );

			return LECResponse.LEC_SUCCESS;
		}

		/// <summary>
		/// Linear search using culture-sensitive string.CompareTo; returns the first match or null.
		/// </summary>
		public ConnectionSession GetConnectionSession( string nodeName )
		{
			foreach( ConnectionSession connectionSession in sessionList )
			{
				if( connectionSession.NodeName.CompareTo( nodeName ) == 0 )
					return connectionSession;
			}
			return null;
		}
	
		/// <summary>
		/// Returns the text of a DisplayName element, or "" when the file is missing or no
		/// DisplayName has direct text. The whole file is scanned and the last match wins; e.g.
		/// &lt;Cfg&gt;&lt;DisplayName&gt;Lens A&lt;/DisplayName&gt;&lt;/Cfg&gt; yields "Lens A".
		/// </summary>
		public string GetDisplayNameFromConfigFile( string fileName )
		{
			if( File.Exists( fileName ) == false )
				return "";

			StreamReader streamReader = new StreamReader( fileName );
			if( streamReader == null )
				return "";
			XmlTextReader xmlReader = new XmlTextReader( streamReader );
			// With no resolver, external entities and DTD references are not fetched.
			xmlReader.XmlResolver = null;

			string name = "" ;

			while ( true )
			{
				// Each pass advances the reader at most once. Only a failed Read outside an
				// element ends the loop, which also covers end of file because NodeType is then
				// not Element.
				if ( xmlReader.NodeType == XmlNodeType.Element )
				{

					switch ( xmlReader.Name ) 
					{
						case "DisplayName":
							// Moves onto the node right after the start tag; only a text node
							// there is taken as the name.
							xmlReader.Read();
							if ( xmlReader.NodeType == XmlNodeType.Text )
							{
								name = xmlReader.Value ;
							}
							break;

						default:
							xmlReader.Read();
							break;
					}
				}
				else
				{
					if ( !xmlReader.Read() )
					{
						break;
					}
				}
			}
			xmlReader.Close();
			streamReader.Close();

			return name;
		}

		private bool SessionExists( string nodeName )
		{
			foreach( ConnectionSession sessionConnection in sessionList )
			{
				if( sessionConnection.NodeName.CompareTo( nodeName ) == 0 )
					return true;
			}
			return false;
		}

		/// <summary>
		/// Needs CreateDefaultSession to have loaded the chosen type. A null defaultSession or
		/// config object makes the call throw. Unknown types are logged and return
		/// LEC_ERR_UNDEFINED.
		/// </summary>
		public LECResponse SaveDefaultConfigurationToFile( ConfigurationFileType configType )
		{
			string fileName = "";
			LECResponse iResult = LECResponse.LEC_ERR_UNDEFINED;

			switch( configType )
			{
				case ConfigurationFileType.CFT_LASER:
					fileName = System.IO.Path.Combine( InstallationPath, defaultLaserFile );
					iResult = defaultSession.LaserConfig.SaveConfigFile( fileName  );
					break;

				case ConfigurationFileType.CFT_LENS:
					fileName = System.IO.Path.Combine( InstallationPath, defaultLensFile );
					iResult = defaultSession.LensConfig.SaveConfigFile( fileName );
					break;

				case ConfigurationFileType.CFT_MOTION:
					fileName = System.IO.Path.Combine( InstallationPath, defaultMotionFile );
					iResult = defaultSession.MotionMgr.SaveConfigFile( fileName  );
					break;

				default:
					CalriNo.SolbeLia.Logging.Instance.Log( CalriNo.LECCommonLib.LoggingFlag.DEBUG,""+"SessionManager::SaveDefaultConfigurationToFile failed"  );
				break;
			}
			return iResult;
		}
		/// <summary>
		/// Only disconnects are handled, and only the first session with that IP is closed.
		/// </summary>
		public void	OnConnectionChange(string nodeIPAddress, bool	pbConnected )
		{
			if( pbConnected == false )
			{
				foreach( ConnectionSession connectionSession in sessionList )
				{
					if( connectionSession.NodeIPAddress.CompareTo( nodeIPAddress ) == 0 )
					{
						CloseSession( connectionSession.NodeName );
						// Returning right after CloseSession matters: it removes the entry from
						// sessionList, and resuming the foreach over the changed ArrayList would
						// throw InvalidOperationException.
						return;
					}
				}
			}
		}
	}
}
