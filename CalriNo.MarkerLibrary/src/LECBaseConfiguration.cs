using System;
using System.Globalization;

using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// Base of the per-node configurations of a ConnectionSession (Controller, Lens, Laser,
    /// MotionManager). It keeps where the configuration lives (the node-side file name and folder,
    /// the local and node addresses) and the type and revision its XML carries; each subclass reads
    /// and writes its own XML in FromXML and ToXML. A configuration without a connection of its own
    /// connects, initialises and disconnects as a no-op.
    /// </summary>
    public abstract class LECBaseConfiguration
    {
        protected static readonly CultureInfo usCulture = new CultureInfo("en-US", false);

        private readonly ConnectionSession connectionSession;
        private readonly string type;
        private readonly string version;
        private readonly string localIPAddress;
        private readonly string nodeIPAddress;
        private readonly string configFileName;
        private readonly string nodeConfigFilePath;
        private string displayName = "";

        protected LECBaseConfiguration(ConnectionSession connectionSession, string type, string version,
            string localIPAddress, string nodeIPAddress, string configFileName, string nodeConfigFilePath)
        {
            this.connectionSession = connectionSession;
            this.type = type;
            this.version = version;
            this.localIPAddress = localIPAddress;
            this.nodeIPAddress = nodeIPAddress;
            this.configFileName = configFileName;
            this.nodeConfigFilePath = nodeConfigFilePath;
        }

        public ConnectionSession ConnectionSession
        {
            get { return connectionSession; }
        }

        public string Type
        {
            get { return type; }
        }

        public string Version
        {
            get { return version; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public string LocalIPAddress
        {
            get { return localIPAddress; }
        }

        public string NodeIPAddress
        {
            get { return nodeIPAddress; }
        }

        public string ConfigFileName
        {
            get { return configFileName; }
        }

        public string NodeConfigFilePath
        {
            get { return nodeConfigFilePath; }
        }

        public virtual LECResponse LoadConfigFile(string fileName)
        {
            return FromXML(fileName);
        }

        public virtual LECResponse SaveConfigFile(string fileName)
        {
            return ToXML(fileName);
        }

        public virtual LECResponse InitializeConnections(bool disconnectExisting)
        {
            return LECResponse.LEC_SUCCESS;
        }

        public virtual LECResponse InitializeControllers()
        {
            return LECResponse.LEC_SUCCESS;
        }

        public virtual void Disconnect()
        {
        }

        protected abstract LECResponse FromXML(string fileName);

        protected abstract LECResponse ToXML(string fileName);
    }
}
