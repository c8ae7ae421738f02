using System;
using System.IO;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// The laser configuration of a session. Its file is the LaserConfigData XML, kept in Data.
    /// </summary>
    public sealed class Laser : LECBaseConfiguration
    {
        private LaserConfigData data = new LaserConfigData();

        public Laser(ConnectionSession connectionSession,
            string localIPAddress,
            string nodeIPAddress,
            string configFileName,
            string nodeConfigFilePath) :
            base(connectionSession,
            "LaserConfigData",
            "1.0",
            localIPAddress,
            nodeIPAddress,
            configFileName,
            nodeConfigFilePath)
        {
        }

        /// <summary>
        /// This is the live instance. A load replaces it, so a reference taken before FromXML keeps
        /// the old values.
        /// </summary>
        public LaserConfigData Data
        {
            get { return data; }
        }

        protected override LECResponse FromXML(string fileName)
        {
            // A missing file leaves Data unchanged.
            if (File.Exists(fileName) == false)
                return LECResponse.LEC_ERR_FILE_NOT_FOUND;

            // The file is parsed into a new object that is swapped in last, so an exception in
            // FromXML keeps the previous Data.
            LaserConfigData newData = new LaserConfigData();
            newData.FromXML(File.ReadAllText(fileName));
            data = newData;
            return LECResponse.LEC_SUCCESS;
        }

        protected override LECResponse ToXML(string fileName)
        {
            // Overwrites the file; I/O exceptions propagate instead of becoming an LECResponse.
            File.WriteAllText(fileName, data.ToXML());
            return LECResponse.LEC_SUCCESS;
        }
    }
}
