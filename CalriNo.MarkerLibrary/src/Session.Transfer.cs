using System;
using System.IO;

using CalriNo.LECDefinitions;
using CalriNo.LECCommonLib;
using CalriNo.SolbeLia;

namespace CalriNo.MarkerLibrary
{
    /// <summary>
    /// The rest of Session: the stream send on the data channel and the fixed-data calls that the
    /// rest of the class reaches. Fixed data travels as files in the device's FTP_USER_CONFIG
    /// folder, the folder internalSendFixedData uploads to.
    /// </summary>
    public sealed partial class Session
    {
        /// <summary>
        /// Sends a BaseConfig as its XML, stored under pstrStorageName or, when that is null, under
        /// "LEC" + its default file name.
        /// </summary>
        public LECResponse sendFixedData(int nodeIndex, int dataType, BaseConfig poData, string pstrStorageName, uint puiTimeout)
        {
            if (WaitingFor9001FromDevice)
            {
                return LECResponse.CONTROLLER_BUSY;
            }
            IBaseXmlWriter oWriter = poData as IBaseXmlWriter;
            if (oWriter == null)
            {
                return LECResponse.XML_TO_DATA;
            }
            return sendFixedData(nodeIndex, dataType, poData, oWriter.ToXML(), pstrStorageName, false, puiTimeout);
        }

        /// <summary>
        /// Stream data goes out on the data channel, framed by sendData.
        /// </summary>
        private LECResponse internalSendStreamData(uint puiOpcode, byte[] pbyteData, uint puiTimeout)
        {
            return sendData(this.tcpDataChannel, this.tcpDataStream, puiOpcode, pbyteData, puiTimeout);
        }

        /// <summary>
        /// Fetches the file of a fixed data type from the device and returns its text. The file is
        /// named as internalSendFixedData names it: pstrStorageName (any ':' prefix dropped) with
        /// ".xml", else "LEC" + the type's default file name.
        /// </summary>
        private LECResponse internalRequestFixedData(int piDataType, string pstrStorageName, out string pstrData, uint puiTimeout)
        {
            pstrData = "";
            if (WaitingFor9001FromDevice)
            {
                return LECResponse.CONTROLLER_BUSY;
            }

            string fileName;
            if (pstrStorageName == null || pstrStorageName.Length == 0)
            {
                BaseConfig oDefault = NewFixedData(piDataType);
                if (oDefault == null)
                {
                    return LECResponse.INVALID_SELECTION;
                }
                fileName = "LEC" + oDefault.DefaultFileName;
            }
            else
            {
                fileName = Path.GetFileNameWithoutExtension(pstrStorageName.TrimStart(':')) + ".xml";
            }

            string localFolder = Path.GetTempPath();
            string osName = APIInterfaceManager.Instance.GetNodeOSVersionByIP(this.RemoteIPAddress);
            LECResponse retVal = FileManagement.CopyFileFromDeviceByFTP(FileManagement.GetOSFromString(osName), this.localIPAddress,
                this.RemoteIPAddress, fileName, fileName, LECFolderLocation.FTP_USER_CONFIG, string.Empty, localFolder, true);
            // A file the device cannot hand over is a name it does not hold: the login answers that
            // by pushing its own copy.
            if (retVal != LECResponse.OK)
            {
                return LECResponse.LEC_FILENAME_INVALID;
            }

            string fullLocalPath = Path.Combine(localFolder, fileName);
            pstrData = File.ReadAllText(fullLocalPath);
            File.Delete(fullLocalPath);
            return LECResponse.OK;
        }

        private static BaseConfig NewFixedData(int piDataType)
        {
            switch (piDataType)
            {
                case (int)AtType.CONTROL_CONFIGURATION:
                    return new ControlConfigData();
                case (int)AtType.LENS_CONFIGURATION:
                    return new LensConfigData();
                case (int)AtType.LASER_CONFIGURAION:
                    return new LaserConfigData();
                case (int)AtType.CORRECTION_TABLE:
                    return new CorrTableData();
                case (int)AtType.USER_ACCOUNTS:
                    return new UserConfigData();
                case (int)AtType.PERFORMACE_MATRIX:
                    return new PerformanceMatrixData();
            }
            return null;
        }
    }
}
