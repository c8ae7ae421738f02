/*
 * Talks to a license server and to local CodeMeter license containers. JsonCall posts form data to
 * a named server page and maps the JSON reply onto the nested message classes with
 * JavaScriptSerializer. CodeMeterAct uses the CodeMeter Api to list containers, register license
 * files, read remote contexts, run remote updates, retire containers and do phone activation. Each
 * of those calls opens a CmAccess2 handle, runs one operation and then calls CmRelease. Containers
 * are named by "mask-serial" strings. GetCmContainer and SetRemoteUpdateBuffer produce them, and
 * StringToSerial parses them back for the per-container calls.
 */
using System;
using System.Text;

using System.Collections.Generic;
using System.IO;
using System.Web.Script.Serialization;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Base of every server reply. JavaScriptSerializer fills public fields whose names match the
    /// JSON members, and ReturnMessage carries the server's own status next to the transport status
    /// from JsonCall.
    /// </summary>
    public class JsonMessage
    {
        public JsonReturnMessage ReturnMessage;

        public class JsonReturnMessage
        {
            public int ReturnCode;
            public string ErrorText;
            public string Application;
            public string Function;
            public string Version;
        }
    }

    /// <summary>
    /// Reply of getTicketInformation: the ticket, its licenses, and for each license the licensing
    /// systems it can go to and its existing activations.
    /// </summary>
    public class JsonGetTicketInformation : JsonMessage
    {
        public JsonGetTicketInformationResult Result;
        public class JsonGetTicketInformationResult
        {
            public string ticketIdentification;
            public string customerIdentification;
            public string clientIdentification;
            public string creationDate;
            public bool tempBlocked;
            public string orderIdentification;
            public long orderId;
            public JsonTicketLicense[] ticketLicense;
            public int ticketLicenseCount;

            public class JsonTicketLicense
            {
                public int ticketLicenseId;
                public string name;
                public string itemIdentification;
                public bool returnAllowed;
                public string returnType;
                public bool splitAllowed;
                public string activationType;
                public int activationCountCurrent;
                public string nextActivation;
                public JsonLicensingSystem[] licensingSystem;
                public JsonActivation[] activation;
                public int splitLicenseQuantity;
                public bool licensingSystemSwitchAllowed;
                public bool canBeActivated;

                public class JsonActivation
                {
                    public int activationId;
                    public string activationStatus;
                    public string cmBoxSerial;
                    public string comment;
                    public Int64 firmCode;
                    public string activationDate;
                    public string kind;
                }

                public class JsonLicensingSystem
                {
                    public int id;
                    public string name;
                    /// <summary>
                    /// Unsigned here but Int64 in JsonActivation, so a firm code read from one must
                    /// be converted before comparing it with the other.
                    /// </summary>
                    public uint firmCode;
                    public int activationCountMax;
                    public string telephoneId;
                    public int activationCountCurrent;
                    public JsonActivationScheme[] activationScheme;
                    /// <summary>
                    /// A string here but a bool on JsonTicketLicense, so JSON for this member must
                    /// be a string or absent.
                    /// </summary>
                    public string canBeActivated;

                    public class JsonActivationScheme
                    {
                        public string name;
                        public string cmActId;
                        public string activationMethod;
                        public string[] operatingSystem;
                    }
                }
            }
        }
    }

    /// <summary>
    /// getLicenses, returnLicenses and getLicenseUpdateAgain all reply with the same three fields.
    /// updateContext presumably carries the payload, with md5 and length describing it.
    /// </summary>
    public class JsonGetLicenses : JsonMessage
    {
        public JsonGetLicensesResult Result;
        public class JsonGetLicensesResult
        {
            public string updateContext;
            public string md5;
            public uint length;
        }
    }

    public class JsonReturnLicenses : JsonMessage
    {
        public JsonReturnLicensesResult Result;
        public class JsonReturnLicensesResult
        {
            public string updateContext;
            public string md5;
            public uint length;
        }
    }
    /// <summary>
    /// Reply of confirmLicenseUpdate, which carries only a status flag.
    /// </summary>
    public class JsonConfirmLicenseUpdate : JsonMessage
    {
        public JsonConfirmLicenseUpdateResult Result;
        public class JsonConfirmLicenseUpdateResult
        {
            public bool Status;
        }
    }

    /// <summary>
    /// licenseInformationFile is a string; RegisterCmActContainerBuffer expects such a file as
    /// base64 text.
    /// </summary>
    public class JsonGetLicenseInformationFile : JsonMessage
    {
        public JsonGetLicenseInformationFileResult Result;
        public class JsonGetLicenseInformationFileResult
        {
            public string licenseInformationFile;
            public string md5;
            public uint length;
        }
    }

    public class JsonGetLicenseUpdateAgain : JsonMessage
    {
        public JsonGetLicenseUpdateAgainResult Result;
        public class JsonGetLicenseUpdateAgainResult
        {
            public string updateContext;
            public string md5;
            public uint length;
        }
    }

    /// <summary>
    /// Page names relative to the caller's urlServer. Each method builds the address by plain
    /// string concatenation, so urlServer must already end with the path separator.
    /// </summary>
    public static class JsonCall
    {
        static string UrlGetTicketInformation = "getTicketInformation.php";
        static string UrlGetLicenses = "getLicenses.php";
        static string UrlReturnLicenses = "returnLicenses.php";
        static string UrlGetConfirmLicenseUpdate = "confirmLicenseUpdate.php";
        static string UrlGetLicenseInformationFile = "getLicenseInformationFile.php";
        static string UrlGetLicenseUpdateAgain = "getLicenseUpdateAgain.php";


        /// <summary>
        /// GetInformation for a Ticket in a DeliveryNote
        /// </summary>
        /// <param name="ticket">Identifier</param>
        /// <param name="ticketInformation">Received Ticket-Data</param>
        /// <returns></returns>
        public static JsonReturnType GetTicketInformation(string ticket, string urlServer, out JsonGetTicketInformation ticketInformation)
        {
            string url = urlServer + UrlGetTicketInformation;
            // Form-encoded body. The ticket is inserted as given, and lang is always en.
            string data = string.Format(@"id={0}&lang=en", ticket);
            ticketInformation = null;
            string res, cook;
            // doWebRequest yields the transport status and the response body in res. The cookie
            // output is not used by any method here.
            JsonReturnType jsonRetValue = Communication.doWebRequest(url, data, out res, out cook);
            // Only these three statuses stop before parsing, and ticketInformation stays null. Any
            // other status, including other failures, goes on to parse res.
            if (jsonRetValue == JsonReturnType.ServerNotFound
                || jsonRetValue == JsonReturnType.TemporarilyUnreachable
                || jsonRetValue == JsonReturnType.ServerFormatError){
                return jsonRetValue;
            }
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                // If Deserialize throws, the out value stays null and UnknownError replaces the
                // transport status. Otherwise the transport status is returned as is, so callers
                // must also check ReturnMessage.ReturnCode.
                ticketInformation = jss.Deserialize<JsonGetTicketInformation>(res);
            }
            catch
            {
                return JsonReturnType.UnknownError;
            }
            return jsonRetValue;
        }

        public static JsonReturnType GetLicenses(string ticket, uint firmCode, string context, string ticketLicenseIds,
            string comment, string urlServer, out JsonGetLicenses getLicenses)
        {
            string url = urlServer + UrlGetLicenses;
            // Same four fields as ReturnLicenses and ConfirmLicenseUpdate, which differ only in
            // the page posted to. firmCode is written in decimal, for example 10 becomes
            // firmcode=10.
            string data = string.Format(@"id={0}&firmcode={1}&context={2}&ticketlicenseids={3}&lang=en",
                ticket, firmCode, context, ticketLicenseIds);
            getLicenses = null;
            string res, cook;
            JsonReturnType jsonRetValue = Communication.doWebRequest(url, data, out res, out cook);
            if (jsonRetValue == JsonReturnType.ServerNotFound
                || jsonRetValue == JsonReturnType.TemporarilyUnreachable
                || jsonRetValue == JsonReturnType.ServerFormatError){
                return jsonRetValue;
            }
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                getLicenses = jss.Deserialize<JsonGetLicenses>(res);
            }
            catch
            {
                return JsonReturnType.UnknownError;
            }
            return jsonRetValue;
        }

        public static JsonReturnType ReturnLicenses(string ticket, uint firmCode, string context,
            string ticketLicenseIds, string urlServer, out JsonReturnLicenses returnLicenses)
        {
            string url = urlServer + UrlReturnLicenses;
            string data = string.Format(@"id={0}&firmcode={1}&context={2}&ticketlicenseids={3}&lang=en",
                ticket, firmCode, context, ticketLicenseIds);
            returnLicenses = null;
            string res, cook;
            JsonReturnType jsonRetValue = Communication.doWebRequest(url, data, out res, out cook);
            if (jsonRetValue == JsonReturnType.ServerNotFound
                || jsonRetValue == JsonReturnType.TemporarilyUnreachable
                || jsonRetValue == JsonReturnType.ServerFormatError){
                return jsonRetValue;
            }
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                returnLicenses = jss.Deserialize<JsonReturnLicenses>(res);
            }
            catch
            {
                return JsonReturnType.UnknownError;
            }
            return jsonRetValue;
        }

        public static JsonReturnType ConfirmLicenseUpdate(string ticket, uint firmCode, string context, string ticketLicenseIds,
            string urlServer, out JsonConfirmLicenseUpdate confirmLicenseUpdate)
        {
            string url = urlServer + UrlGetConfirmLicenseUpdate;
            string data = string.Format(@"id={0}&firmcode={1}&context={2}&ticketlicenseids={3}&lang=en",
                ticket, firmCode, context, ticketLicenseIds);
            confirmLicenseUpdate = null;
            string res, cook;
            JsonReturnType jsonRetValue = Communication.doWebRequest(url, data, out res, out cook);
            if (jsonRetValue == JsonReturnType.ServerNotFound
                || jsonRetValue == JsonReturnType.TemporarilyUnreachable
                || jsonRetValue == JsonReturnType.ServerFormatError){
                return jsonRetValue;
            }
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                confirmLicenseUpdate = jss.Deserialize<JsonConfirmLicenseUpdate>(res);
            }
            catch
            {
                return JsonReturnType.UnknownError;
            }
            return jsonRetValue;
        }

        public static JsonReturnType GetLicenseInformationFile(string ticket, uint firmCode, string ticketLicenseIds,
             string urlServer, out JsonGetLicenseInformationFile getLicenseInformationFile)
        {
            string url = urlServer + UrlGetLicenseInformationFile;
            // Unlike the three calls above, this one sends no context field.
            string data = string.Format(@"id={0}&firmcode={1}&ticketlicenseids={2}&lang=en",
                ticket, firmCode, ticketLicenseIds);
            getLicenseInformationFile = null;
            string res, cook;
            JsonReturnType jsonRetValue = Communication.doWebRequest(url, data, out res, out cook);
            if (jsonRetValue == JsonReturnType.ServerNotFound
                || jsonRetValue == JsonReturnType.TemporarilyUnreachable
                || jsonRetValue == JsonReturnType.ServerFormatError){
                return jsonRetValue;
            }
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                getLicenseInformationFile = jss.Deserialize<JsonGetLicenseInformationFile>(res);
            }
            catch
            {
                return JsonReturnType.UnknownError;
            }
            return jsonRetValue;
        }

        public static JsonReturnType GetLicenseUpdateAgain(string ticket, string serial,
            string urlServer, out JsonGetLicenseUpdateAgain getLicenseUpdateAgain)
        {
            string url = urlServer + UrlGetLicenseUpdateAgain;
            // Identifies the target by container serial instead of firm code and license ids, and
            // follows the same early-return and parse rules as the other calls.
            string data = string.Format(@"id={0}&serial={1}&lang=en",
                ticket, serial);
            getLicenseUpdateAgain = null;
            string res, cook;
            JsonReturnType jsonRetValue = Communication.doWebRequest(url, data, out res, out cook);
            if (jsonRetValue == JsonReturnType.ServerNotFound
                || jsonRetValue == JsonReturnType.TemporarilyUnreachable
                || jsonRetValue == JsonReturnType.ServerFormatError)
            {
                return jsonRetValue;
            }
            try
            {
                JavaScriptSerializer jss = new JavaScriptSerializer();
                getLicenseUpdateAgain = jss.Deserialize<JsonGetLicenseUpdateAgain>(res);
            }
            catch
            {
                return JsonReturnType.UnknownError;
            }
            return jsonRetValue;
        }
    }

    public static class CodeMeterAct
    {
        /// <summary>
        /// Chooses which boxes GetCmContainer keeps. A box without act status info counts as a
        /// dongle; a box with it counts as an act license container.
        /// </summary>
        public enum CmContainerType
        {
            CmDongle = 0,
            CmActLicense = 1
        }

        /// <summary>
        /// For dongles, the firm code and product id arguments are never read, so 0 and "" are
        /// placeholders.
        /// </summary>
        public static string[] GetCmDongles() { return GetCmContainer(CmContainerType.CmDongle, 0, ""); }
        public static string[] GetCmActLicenses(uint FirmCode, string CodeMeterActId) { return GetCmContainer(CmContainerType.CmActLicense, FirmCode, CodeMeterActId); }


        /// <summary>
        /// Register a License-File in a given Container
        /// </summary>
        /// <param name="LicenseInformationFile">base64-encoded buffer of the License-File</param>
        /// <param name="FirmCode">FirmCode of the Container where the License-File should be stored</param>
        /// <param name="CodeMeterActId">ProductCode of the Container where the License-File should be stored</param>
        /// <param name="NewSerial">Serial of the Container where the License-File has been stored</param>
        /// <returns></returns>
        public static bool RegisterCmActContainerBuffer(string LicenseInformationFile, uint FirmCode, string CodeMeterActId, out string NewSerial)
        {
            // Finds the container created by the import by comparing the container lists from
            // before and after it. NewSerial is that new "mask-serial", or null.
            NewSerial = null;
            CodeMeter.Api mAPI = new CodeMeter.Api();
            CodeMeter.CmAccess2 Access2 = new CodeMeter.CmAccess2();
            bool success = false;

            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_SERVICEPORT;
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_LOCALONLY; // CM_ACCESS_LOCALONLY
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_USENET;

            // A null handle means access failed, and the method returns false with NewSerial still
            // null.
            CodeMeter.HCMSysEntry handle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);

            if (handle != null)
            {
                // get old act
                string[] Acts_old = GetCmActLicenses(FirmCode, CodeMeterActId);

                // try register file
                try
                {
                    // Malformed base64 throws FormatException. The empty catch leaves success
                    // false, so the method ends up returning false.
                    byte[] arrLicenseInformationFile = Convert.FromBase64String(LicenseInformationFile);
                    success = mAPI.CmActLicenseControl(handle, CodeMeter.CmActLicenseControlOption.CM_ACT_LICENSE_CONTROL_MODIFY, arrLicenseInformationFile);
                }
                catch
                {
                }

                // Released before listing again, because GetCmContainer opens and releases its own
                // handles.
                mAPI.CmRelease(handle);

                if (success == true)
                {
                    // cm-act-register was successful
                    // -> get new act container
                    string[] Acts_new = GetCmActLicenses(FirmCode, CodeMeterActId);
                    bool bFound;

                    // find new act file
                    foreach (string newAct in Acts_new)
                    {
                        bFound = false;
                        foreach (string oldAct in Acts_old)
                        {
                            if (oldAct == newAct)
                            {
                                bFound = true;
                                break;
                            }
                        }
                        if (!bFound)
                        {
                            NewSerial = newAct;
                            break;
                        }
                    }
                }

                // A successful import that adds no new container (one that only changed an
                // existing one) still returns false, with NewSerial null.
                if (NewSerial == null) return(false);
                else return(success);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Register a License-File in a given Container
        /// </summary>
        /// <param name="FileName">File Name + Path of the License-File</param>
        /// <param name="FirmCode">FirmCode of the Container where the License-File should be stored</param>
        /// <param name="CodeMeterActId">ProductCode of the Container where the License-File should be stored</param>
        /// <param name="newSerial">Serial of the Container where the License-File has been stored</param>
        /// <returns></returns>
        public static bool RegisterCmActContainerFile(string FileName, uint FirmCode, string CodeMeterActId, out string newSerial)
        {
            // Reads the whole file and passes it base64-encoded to RegisterCmActContainerBuffer.
            // Any exception, from opening the file to registering, gives false.
            newSerial = null;
            try
            {
                // Read File, encode and call RegisterCmActContainerBuffer()
                FileStream aFile = new FileStream(FileName, FileMode.Open, FileAccess.Read);
                byte[] aBytes = new byte[aFile.Length];
                aFile.Read(aBytes, 0, (int)aFile.Length);

                bool ret = RegisterCmActContainerBuffer(System.Convert.ToBase64String(aBytes), FirmCode, CodeMeterActId, out newSerial);
                return(ret);
            }
            catch
            {
            }
            return (false);            
        }

        /// <summary>
        /// Get Remote Context of given Container
        /// </summary>
        /// <param name="Serial">Serial-Number of Container to be read from</param>
        /// <param name="FirmCode">FirmCode of Container to read</param>
        /// <param name="CmRemoteContext">Remote-Context read from the Container</param>
        /// <returns></returns>
        public static bool GetRemoteContextBuffer(string Serial, uint FirmCode, out string CmRemoteContext)
        {
            CodeMeter.Api mAPI = new CodeMeter.Api();
            CodeMeter.CmAccess2 Access2 = new CodeMeter.CmAccess2();
            bool success = false;

            // The container is picked by the mask and serial parsed from Serial. A string without
            // exactly one '-' becomes mask 0 and serial 0.
            Access2.BoxMask = StringToSerial(Serial).Mask;
            Access2.SerialNumber = StringToSerial(Serial).Serial;

            // Erster Zugriffsschlüssel
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_SERVICEPORT;
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_LOCALONLY;

            CodeMeter.HCMSysEntry handle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);

            if (handle != null)
            {
                // Auxiliary variables
                uint[] Firmcodes = new uint[1];

                Firmcodes[0] = FirmCode;

                // Asks for the context, with history, for the one firm code only. The Api's
                // success flag becomes the return value.
                success = mAPI.CmGetRemoteContextBuffer(handle, CodeMeter.CmGetContextFileOption.CM_GET_CONTEXT_WITH_HISTORY, Firmcodes, out CmRemoteContext);

                mAPI.CmRelease(handle);

                return(success);
            }
            else
            {
                // When no handle is obtained, the out value is "" and the result false.
                CmRemoteContext = "";
                return (false);
            }
        }

        /// <summary>
        /// Get Remote Context File of given Container
        /// </summary>
        /// <param name="Serial">Serial-Number of Container to be read from</param>
        /// <param name="FirmCode">FirmCode of Container to read</param>
        /// <param name="FileName">Name of File which should contain remote-Context afterwards</param>
        /// <returns></returns>
        public static bool GetRemoteContextFile(string Serial, uint FirmCode, string FileName)
        {
            string CmRemoteContext = "";
            bool ret = GetRemoteContextBuffer(Serial, FirmCode, out CmRemoteContext);

            if (ret)
            {
                // write Remote-Context to File
                try
                {
                    // write this id with upper-case characters
                    CmRemoteContext = CmRemoteContext.Replace("00020006-0001-1100-8005-0000c06b5161", "00020006-0001-1100-8005-0000C06B5161");

                    // Written as ASCII, so any character outside ASCII is stored as '?'.
                    System.IO.File.WriteAllText(FileName, CmRemoteContext, System.Text.Encoding.ASCII);
                }
                catch
                {
                    // A failed write turns the result into false even though the context was read.
                    ret = false;
                }
            }
            return (ret);
        }

        /// <summary>
        /// Update a Containers License-File
        /// </summary>
        /// <param name="CmRemoteUpdate">ASCII-String containing the RemoteUpdate</param>
        /// <returns></returns>
        public static bool SetRemoteUpdateBuffer(string CmRemoteUpdate, out string newSerial)
        {
            // Applies remote update text to whichever local container it targets. newSerial is
            // filled only when the update reports exactly one container.
            newSerial = "";
            CodeMeter.Api mAPI = new CodeMeter.Api();
            CodeMeter.CmAccess2 Access2 = new CodeMeter.CmAccess2();
            bool success = false;
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_SERVICEPORT;
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_LOCALONLY; // CM_ACCESS_LOCALONLY
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_USENET;

            CodeMeter.HCMSysEntry handle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);

            if (handle != null)
            {
                CodeMeter.CmFas[] Fas = new CodeMeter.CmFas[0];

                success = mAPI.CmExecuteRemoteUpdate(handle, CodeMeter.CmExecuteRemoteUpdateOption.CM_ACT_OPTION_NONE, CmRemoteUpdate, null, out Fas);
                if(Fas.Length==1){
                    // Uses the same "mask-serial" form as GetCmContainer, so the value can be
                    // passed to the serial-based methods here. With zero or several containers
                    // reported, newSerial stays "".
                    newSerial = string.Format("{0}-{1}", Fas[0].Mask, Fas[0].Serial);
                }
                mAPI.CmRelease(handle);

                return(success);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Update a Containers License-File
        /// </summary>
        /// <param name="FileName">Name of File containing the RemoteUpdate</param>
        /// <returns></returns>
        public static bool SetRemoteUpdateFile(string FileName)
        {
            // Reads the whole file as text and calls SetRemoteUpdateBuffer, discarding the new
            // serial. A read error returns false.
            bool success = false;
            string data = "";
            try
            {
                // Read File
                data = System.IO.File.ReadAllText(FileName);
                string s;
                // Execute Remote-Update
                success = SetRemoteUpdateBuffer(data, out s);

            }
            catch (Exception)
            {
                success = false;
            }
            return (success);
        }

        /// <summary>
        /// Remove given License-Containers License-File
        /// </summary>
        /// <param name="Serial">Serial-Number of Container to be clear</param>
        /// <returns></returns>
        public static bool RemoveCmActContainer(string Serial)
        {
            // Sets the named container's license to the zombie state through
            // CM_ACT_LICENSE_CONTROL_SET_ZOMBIE with value 1. It returns the Api's result, or
            // false on no handle or any exception.
            CodeMeter.Api mAPI = new CodeMeter.Api();
            CodeMeter.CmAccess2 Access2 = new CodeMeter.CmAccess2();
            bool success = false;

            Access2.BoxMask = StringToSerial(Serial).Mask;
            Access2.SerialNumber = StringToSerial(Serial).Serial;

            // Erster Zugriffsschlüssel
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_SERVICEPORT;
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_LOCALONLY;

            CodeMeter.HCMSysEntry handle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);

            if (handle != null)
            {
                // Auxiliary variables
                success = false;

                try
                {
                    // Exceptions are swallowed here so that the handle below is still released.
                    success = mAPI.CmActLicenseControl(handle, CodeMeter.CmActLicenseControlOption.CM_ACT_LICENSE_CONTROL_SET_ZOMBIE, 1);
                }
                catch
                {
                }
                mAPI.CmRelease(handle);
                return(success);
            }
            else
            {
                return (false);
            }
        }

        /// <summary>
        /// Get all Container Serial-Numbers with a certain Container Type
        /// </summary>
        /// <param name="cmType">Type of Containers including dongles</param>
        /// <param name="FirmCode">FirmCode of Container</param>
        /// <param name="CodeMeterActId">ProductCode of Container</param>
        /// <returns></returns>
        static private string[] GetCmContainer(CmContainerType cmType, uint FirmCode, string CodeMeterActId)
        {
            // Lists every box through one handle, then opens each box in turn by mask and serial,
            // using only the service port, to read its act status. The names that pass the type
            // and product test come back sorted.
            CodeMeter.Api mAPI = new CodeMeter.Api();
            CodeMeter.CmAccess2 Access2 = new CodeMeter.CmAccess2();

            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_USENET;
            Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_LOCALONLY;

            // Combined flags USENET and LOCALONLY for the enumeration handle, which is released as
            // soon as BoxList is read.
            CodeMeter.HCMSysEntry SingleHandle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);
            CodeMeter.CmBoxInfo[] BoxList = mAPI.CmGetBoxes(SingleHandle, CodeMeter.CmGetBoxesOption.CM_GETBOXES_ALL);

            mAPI.CmRelease(SingleHandle);
            // Keys sort by string comparison, not by number. For example "128-10" comes before
            // "128-9" because '1' sorts before '9'.
            SortedList<string, string> Containers = new SortedList<string, string>();


            for (int i = 0; i < BoxList.Length; i++)
            {
                Access2.SerialNumber = BoxList[i].SerialNumber;
                Access2.BoxMask = BoxList[i].BoxMask;

                // Assigned rather than OR-ed, so the per-box handle drops the flags used for
                // enumeration.
                Access2.Ctrl = CodeMeter.CmAccess.Option.CM_ACCESS_SERVICEPORT;
                CodeMeter.HCMSysEntry handle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);

                CodeMeter.CmActLicenseInfo cmActInfo = (CodeMeter.CmActLicenseInfo) mAPI.CmGetInfo(handle, CodeMeter.CmGetInfoOption.CM_GE_ACT_INFO_ACTSTATUS);

                mAPI.CmRelease(handle);

                if (cmActInfo != null)
                {
                    if (cmType == CmContainerType.CmActLicense)
                    {
                        // CM-Act license container
                        string s = cmActInfo.ProductIdMajor;
                        // The product id is the major part alone when the minor part is 0,
                        // otherwise "major-minor". Example: major "1000" and minor 2 give "1000-2"
                        // and must match CodeMeterActId exactly.
                        if (cmActInfo.ProductIdMinor != 0) s = string.Format("{0}-{1}", cmActInfo.ProductIdMajor, cmActInfo.ProductIdMinor);
                        if (s == CodeMeterActId && cmActInfo.FirmCode == FirmCode)
                        {
                            // SortedList.Add throws ArgumentException if the same "mask-serial"
                            // key is added twice.
                            Containers.Add(string.Format("{0}-{1}", BoxList[i].BoxMask, BoxList[i].SerialNumber), "");
                        }
                    }
                }
                else
                {
                    if (cmType == CmContainerType.CmDongle)
                    {
                        Containers.Add(string.Format("{0}-{1}", BoxList[i].BoxMask, BoxList[i].SerialNumber), "");
                    }
                }
            }

            // sort by MarkerlaserSerial
            string[] containerList = new string[Containers.Count];
            // Copies the keys in sorted order. The stored values are always "" and are not used.
            for (int i = 0; i < Containers.Count; i++)
            {
                containerList[i] = Containers.Keys[i];
            }
            return containerList;
        }

        private struct CmSerial
        {
            public UInt16 Mask;
            public UInt32 Serial;
        }

        /// <summary>
        /// Splits "mask-serial" on '-'. Example: "128-1234567" becomes Mask 128 and Serial 1234567.
        /// Any other number of parts gives 0 and 0. Non-numeric parts throw FormatException, and a
        /// mask above 65535 throws OverflowException.
        /// </summary>
        static private CmSerial StringToSerial(string serial)
        {
            CmSerial aSerial;
            string[] strList = serial.Split('-');
            if (2 == strList.Length)
            {
                aSerial.Mask = ushort.Parse(strList[0]);
                aSerial.Serial = uint.Parse(strList[1]);
                return (aSerial);
            }
            else
            {
                aSerial.Mask = 0;
                aSerial.Serial = 0;
                return (aSerial);
            }
        }
        public static class Phone
        {
            /// <summary>
            /// Returns the installation id from CM_ACT_LICENSE_CONTROL_GET_MACHINE_ID for the named
            /// container. It returns "" if no handle is obtained, the call fails or it throws. The
            /// handle is released on both the success and the failure path.
            /// </summary>
            public static string GetInstallationId(string Serial)
            {
                CodeMeter.Api mAPI = new CodeMeter.Api();
                CodeMeter.CmAccess2 Access2 = new CodeMeter.CmAccess2();
                bool success = false;

                Access2.BoxMask = CodeMeterAct.StringToSerial(Serial).Mask;
                Access2.SerialNumber = CodeMeterAct.StringToSerial(Serial).Serial;

                // Erster Zugriffsschlüssel
                Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_SERVICEPORT;
                Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_LOCALONLY;

                CodeMeter.HCMSysEntry handle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);

                if (handle != null)
                {
                    try
                    {
                        CodeMeter.CmActActivation cmActActivation = new CodeMeter.CmActActivation();
                        // The request struct goes in and the filled struct comes back through the
                        // out argument into the same variable.
                        success = mAPI.CmActLicenseControl(handle, CodeMeter.CmActLicenseControlOption.CM_ACT_LICENSE_CONTROL_GET_MACHINE_ID, cmActActivation, out cmActActivation);
                        if(success){
                            mAPI.CmRelease(handle);
                            return(cmActActivation.InstallationId);
                        }
                    }
                    catch
                    {
                    }

                    mAPI.CmRelease(handle);
                }

                return("");
            }

            /// <summary>
            /// Sends the activation code as ASCII bytes to the named container and returns the
            /// Api's result. It returns false when no handle is obtained or the call throws.
            /// </summary>
            public static bool ActivateLicense(string Serial, string ActivationCode)
            {
                CodeMeter.Api mAPI = new CodeMeter.Api();
                CodeMeter.CmAccess2 Access2 = new CodeMeter.CmAccess2();
                bool success = false;

                Access2.BoxMask = StringToSerial(Serial).Mask;
                Access2.SerialNumber = StringToSerial(Serial).Serial;

                Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_SERVICEPORT;
                Access2.Ctrl |= CodeMeter.CmAccess.Option.CM_ACCESS_LOCALONLY;

                CodeMeter.HCMSysEntry handle = mAPI.CmAccess2(CodeMeter.CmAccessOption.CM_ACCESS_PRIORITY_LAN_THEN_USB, Access2);

                if (handle != null)
                {
                    try
                    {
                        byte[] buffer = Encoding.ASCII.GetBytes(ActivationCode);
                        success = mAPI.CmActLicenseControl(handle, CodeMeter.CmActLicenseControlOption.CM_ACT_LICENSE_CONTROL_ADD_ACTIVATION_BY_CODE, buffer);
                        mAPI.CmRelease(handle);
                        return (success);
                    }
                    catch
                    {
                    }

                    mAPI.CmRelease(handle);
                }

                return (false);
            }
        }
    }
}
