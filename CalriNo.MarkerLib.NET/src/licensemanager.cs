/*
 * Manages software licenses through the CodeMeter runtime and a JSON activation service. It
 * creates the local license container from an embedded template and looks up which product a
 * ticket key grants. It can also activate online, write the container fingerprint to a request
 * file, obtain a license update for file contents on another machine's behalf, and pass a license
 * file's bytes to the container. Online activation follows a fixed order: read the container
 * context, query the ticket, request licenses, apply the returned update, read the context again,
 * then confirm. Most entry points catch exceptions, log them and return ACTIVATION_FAILED, and
 * service errors are translated by Convert.
 */
using CodeMeter;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using System;
using System.IO;

namespace CalriNo.MarkerLib.NET
{
    internal static class licensemanager
    {
        /// <summary>
        /// Base address handed to every JsonCall in this class.
        /// </summary>
        private static string ActivationServerUrl = @"https://licensing.vendor.example/gateway/";
        /// <summary>
        /// Firm code passed to each context-buffer read and license request; nothing in this class
        /// assigns it.
        /// </summary>
        private static uint firmCodeSoft = 0;

        internal static LECResponse CreateLicenseContainer()
        {
            try
            {
                var api = new CodeMeter.Api();

                CmAccess2 access = new CmAccess2();
                // Adds the CmActLicense option to the access flags before opening the local entry.
                access.Ctrl |= CmAccess.Option.CmActLicense;

                HCMSysEntry hcmSysEntry = api.CmAccess2(CmAccessOption.Local, access);

                // When CmAccess2 returns no entry, initialization is skipped and the method still
                // reports OK.
                if(hcmSysEntry != null)
                {
                    byte[] WibuTemplate = Properties.Resources.WibuTemplate;

                    if(WibuTemplate == null || WibuTemplate.Length == 0)
                    {
                        LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.CreateLicenseContainer - FAILED - No template bytes");
                        return LECResponse.ACTIVATION_FAILED_TEMPLATE;
                    }

                    // The result of the call is not read directly; the outcome is taken from
                    // CmGetLastErrorCode. AlreadyExists is accepted alongside Success, so
                    // repeating this on a machine that already has the container still returns OK.
                    api.CmActLicenseControl(hcmSysEntry, CmActLicenseControlOption.Initialize, WibuTemplate);

                    ErrorCodes errorCode = api.CmGetLastErrorCode();
                    if(errorCode != ErrorCodes.Success && errorCode != ErrorCodes.AlreadyExists)
                    {
                        LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.CreateLicenseContainer - FAILED - No license container found");
                        return LECResponse.CONTAINER_NOT_FOUND;
                    }
                }
                return LECResponse.OK;
            }
            catch(Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.CreateLicenseContainer - EXCEPTION -" + e.Message);
                return LECResponse.ACTIVATION_FAILED;
            }
        }



        internal static LECResponse GetProductCodeByKey(string key, out WinLaseProductCode ProductCode)
        {
            string licenseType = "Unknown";
            // Set before the try so the out parameter has a value on every return path, including
            // failures and exceptions.
            ProductCode = WinLaseProductCode.None;

            try
            {
                string remoteContextBuffer = "";
                // Only the success flag matters here: a failed context read is reported as a
                // missing container before the service is contacted.
                bool ok = CodeMeterAct.GetRemoteContextBuffer(remoteContextBuffer, firmCodeSoft, out string fingerPrint);
                if(!ok)
                {
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.GetProductCodeByKey - FAILED - No license container found");
                    return LECResponse.CONTAINER_NOT_FOUND;
                }

                JsonGetTicketInformation returnValue;
                JsonReturnType jsonReturnType = JsonCall.GetTicketInformation(key, ActivationServerUrl, out returnValue);
                if(jsonReturnType != JsonReturnType.Ok)
                {
                    LECResponse response = Convert(jsonReturnType);
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.GetProductCodeByKey - GetTicketInformation FAILED Errorcode: " + response.ToString());
                    return response;
                }

                string licenseTypeList = "";
                // Joins the item identifications of all ticket licenses with ";". A single license
                // gives "MarkExpert", and two give "MarkExpert;MarkLight".
                foreach(JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense license in returnValue.Result.ticketLicense)
                {
                    if(licenseTypeList != "")
                    {
                        licenseTypeList += ";";
                    }
                    licenseTypeList += license.itemIdentification;
                }
                if(licenseTypeList == "")
                {
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.GetProductCodeByKey - FAILED - no tickets found to redeem");
                    // A ticket without any licenses ends here with ticket_list_empty, and
                    // ProductCode stays None.
                    return LECResponse.ticket_list_empty;
                }

                licenseType = licenseTypeList;

                // Matching is exact, case-sensitive equality against the enum names. Only a ticket
                // whose joined list equals one name yields a code; "MarkExpert;MarkLight" matches
                // nothing and falls to None.
                if(licenseType.Equals(WinLaseProductCode.MarkMentor.ToString()))
                {
                    ProductCode = WinLaseProductCode.MarkMentor;
                }
                else if(licenseType.Equals(WinLaseProductCode.MarkExpert.ToString()))
                {
                    ProductCode = WinLaseProductCode.MarkExpert;
                }
                else if(licenseType.Equals(WinLaseProductCode.Mark3DP.ToString()))
                {
                    ProductCode = WinLaseProductCode.Mark3DP;
                }
                else if(licenseType.Equals(WinLaseProductCode.MarkLight.ToString()))
                {
                    ProductCode = WinLaseProductCode.MarkLight;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_Mark3DP_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_Mark3DP_Engraver;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_Mark3DP_FfD_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_Mark3DP_FfD_Engraver;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_Mark3DP_FfD_F_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_Mark3DP_FfD_F_Engraver;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_Mark3DP_F_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_Mark3DP_F_Engraver;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_glalo_F_G_Angled_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_glalo_F_G_Angled_Engraver;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_glalo_F_G_Normal_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_glalo_F_G_Normal_Engraver;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_glalo_F_G_Perfectionist_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_glalo_F_G_Perfectionist_Engraver;
                }
                else if(licenseType.Equals(WinLaseProductCode.Standalone_Mark3DP_G_Engraver.ToString()))
                {
                    ProductCode = WinLaseProductCode.Standalone_Mark3DP_G_Engraver;
                }
                else
                {
                    // Unrecognised license types still return OK, so callers must test ProductCode
                    // for None rather than rely on the response alone.
                    ProductCode = WinLaseProductCode.None;
                }

                return LECResponse.OK;
            }
            catch(Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.GetLicenseType - EXCEPTION -" + e.Message);
                return LECResponse.ACTIVATION_FAILED;
            }
        }



        internal static LECResponse ActivateLicense(string key)
        {
            try
            {
                string remoteContextBuffer = "";
                // The fingerprint produced here identifies this container in the GetLicenses
                // request further down.
                bool ok = CodeMeterAct.GetRemoteContextBuffer(remoteContextBuffer, firmCodeSoft, out string fingerPrint);
                if(!ok)
                {
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - FAILED - No license container found");
                    return LECResponse.CONTAINER_NOT_FOUND;
                }

                JsonGetTicketInformation returnvalue1;
                JsonReturnType jsonReturnType = JsonCall.GetTicketInformation(key, ActivationServerUrl, out returnvalue1);
                if(jsonReturnType != JsonReturnType.Ok)
                {
                    LECResponse response = Convert(jsonReturnType);
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - GetTicketInformation FAILED Errorcode: " + response.ToString());
                    return response;
                }

                string ticketLicenseIdList = "";
                foreach(JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense ticketLicense in returnvalue1.Result.ticketLicense)
                {
                    // A ticket license that cannot be activated but has been activated before
                    // stops the whole activation with TICKET_CLAIMED, even if other licenses on
                    // the ticket could still be activated. One that cannot be activated and was
                    // never activated is skipped.
                    if(!ticketLicense.canBeActivated)
                    {
                        if(ticketLicense.activationCountCurrent > 0)
                        {
                            LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - FAILED - ticket already claimed");
                            return LECResponse.TICKET_CLAIMED;
                        }
                        else
                        {
                            continue;
                        }
                    }

                    if(ticketLicenseIdList != "")
                    {
                        ticketLicenseIdList += ";";
                    }
                    // Builds a ";"-separated id list such as "101;102" from the activatable
                    // licenses only.
                    ticketLicenseIdList += ticketLicense.ticketLicenseId.ToString();
                }
                if(ticketLicenseIdList == "")
                {
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - FAILED - no tickets found to redeem");
                    return LECResponse.ticket_list_empty;
                }

                JsonGetLicenses returnvalue2;
                // The empty string in this position marks an online request; ExportLicenseFile
                // passes "offline" there instead.
                jsonReturnType = JsonCall.GetLicenses(key, firmCodeSoft, fingerPrint, ticketLicenseIdList, "", ActivationServerUrl, out returnvalue2);
                if(jsonReturnType != JsonReturnType.Ok)
                {
                    LECResponse response = Convert(jsonReturnType);
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - GetLicenses FAILED Errorcode: " + response.ToString());
                    return response;
                }

                // Applies the returned update context to the local container. The resulting buffer
                // text is carried into the next context read.
                ok = CodeMeterAct.SetRemoteUpdateBuffer(returnvalue2.Result.updateContext, out string returnValue);
                if(!ok)
                {
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - SetRemoteUpdateBuffer FAILED");
                    return LECResponse.SET_UPDATE_BUFFER_FAILED;
                }

                // Reads the container context again after the update and overwrites fingerPrint,
                // so the confirmation reports the updated state rather than the state before
                // activation.
                ok = CodeMeterAct.GetRemoteContextBuffer(returnValue, firmCodeSoft, out fingerPrint);
                if(!ok)
                {
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - GetRemoteContextBuffer FAILED");
                    return LECResponse.ACTIVATION_FAILED_TEMPLATE;
                }

                JsonConfirmLicenseUpdate returnvalue;
                // Uses the same key and id list as the license request. When this fails, the
                // update has already been applied to the container, but the method still returns
                // an error.
                jsonReturnType = JsonCall.ConfirmLicenseUpdate(key, firmCodeSoft, fingerPrint, ticketLicenseIdList, ActivationServerUrl, out returnvalue);
                if(jsonReturnType != JsonReturnType.Ok)
                {
                    LECResponse response = Convert(jsonReturnType);
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - ConfirmLicenseUpdate FAILED Errorcode: " + response.ToString());
                    return response;
                }

                return LECResponse.OK;
            }
            catch(Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - EXCEPTION -" + e.Message);
                return LECResponse.ACTIVATION_FAILED;
            }
        }



        internal static LECResponse ExportLicenseFile(string key, string infile, string outfile)
        {
            string enzyme = string.Empty;
            string offline = "offline";

            try
            {
                // Rejoins the lines with "\n" after every line, so CRLF endings become LF and the
                // text always ends with a newline. A two-line file "a", "b" becomes "a\nb\n".
                string[] lines = System.IO.File.ReadAllLines(infile);

                foreach(string line in lines)
                {
                    enzyme += line + "\n";
                }

                JsonGetTicketInformation returnvalue1;
                JsonReturnType jsonReturnType = JsonCall.GetTicketInformation(key, ActivationServerUrl, out returnvalue1);
                if(jsonReturnType != JsonReturnType.Ok)
                {
                    LECResponse response = Convert(jsonReturnType);
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - GetTicketInformation FAILED Errorcode: " + response.ToString());
                    return response;
                }

                string ticketLicenseIdList = "";
                // Unlike ActivateLicense, every ticket license id is included, with no
                // canBeActivated or activation-count checks.
                foreach(JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense ticketLicense in returnvalue1.Result.ticketLicense)
                {
                    if(ticketLicenseIdList != "")
                    {
                        ticketLicenseIdList += ";";
                    }
                    ticketLicenseIdList += ticketLicense.ticketLicenseId.ToString();
                }
                if(ticketLicenseIdList == "")
                {
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - FAILED - no tickets found to redeem");
                    return LECResponse.ticket_list_empty;
                }

                JsonGetLicenses returnvalue2;
                // The file text takes the place of the fingerprint, and the "offline" marker
                // distinguishes this from the online request.
                jsonReturnType = JsonCall.GetLicenses(key, firmCodeSoft, enzyme, ticketLicenseIdList, offline, ActivationServerUrl, out returnvalue2);
                if(jsonReturnType != JsonReturnType.Ok)
                {
                    LECResponse response = Convert(jsonReturnType);
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - GetLicenses FAILED Errorcode: " + response.ToString());
                    return response;
                }

                // Only the returned update context is written out; no local container is touched
                // by this method.
                System.IO.File.WriteAllText(outfile, returnvalue2.Result.updateContext);

                return LECResponse.OK;
            }
            catch(Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - EXCEPTION -" + e.Message);
                return LECResponse.ACTIVATION_FAILED;
            }
        }



        internal static LECResponse ImportLicenseFile(string fileName)
        {
            // Checked before the try, so a missing file returns LICENSE_FILE_NOT_FOUND instead of
            // ACTIVATION_FAILED.
            if(!File.Exists(fileName))
            {
                LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ImportLicenseFile - FAILED - " + fileName + " not found");
                return LECResponse.LICENSE_FILE_NOT_FOUND;
            }

            try
            {
                var api = new CodeMeter.Api();

                CmAccess2 access = new CmAccess2();
                access.Ctrl |= CmAccess.Option.CmActLicense;
                // Force and NoUserLimit are added on top of the CmActLicense option used in
                // CreateLicenseContainer.
                access.Ctrl |= CmAccess.Option.Force;
                access.Ctrl |= CmAccess.Option.NoUserLimit;

                HCMSysEntry hcmSysEntry = api.CmAccess2(CmAccessOption.Local, access);

                if(hcmSysEntry != null)
                {
                    // Reads the whole file into an array sized from the stream length, one byte
                    // per ReadByte call.
                    FileStream fstream = new FileStream(fileName, FileMode.Open);
                    byte[] value = new byte[fstream.Length];

                    for(int i = 0; i < fstream.Length; i++)
                    {
                        value[i] = (byte)fstream.ReadByte();
                    }
                    fstream.Close();

                    // Here the return value of CmActLicenseControl is checked directly, unlike in
                    // CreateLicenseContainer, which reads the last error code instead.
                    if(!api.CmActLicenseControl(hcmSysEntry, CmActLicenseControlOption.Initialize, value))
                    {
                        LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ImportLicenseFile - CmActLicenseControl - FAILED");
                        return LECResponse.ACTIVATION_FAILED_TEMPLATE;
                    }
                }
                else
                {
                    // Unlike CreateLicenseContainer, a missing local entry is treated as a failure
                    // here.
                    LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ImportLicenseFile - CmAccess2 - FAILED");
                    return LECResponse.ACTIVATION_FAILED_TEMPLATE;
                }
                return LECResponse.OK;
            }
            catch(Exception e)
            {
                LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ImportLicenseFile - EXCEPTION -" + e.Message);
                return LECResponse.ACTIVATION_FAILED;
            }
        }



        internal static LECResponse GenerateLicenseRequestFile(string outputFileName)
        {
            string remoteContextBuffer = "";
            // Has no try block, so exceptions from the context read or the file write reach the
            // caller instead of being logged.
            bool ok = CodeMeterAct.GetRemoteContextBuffer(remoteContextBuffer, firmCodeSoft, out string fingerPrint);
            if(!ok)
            {
                LECLibrary.Instance.Log(LoggingFlag.USER, "licensemanager.ActivateLicense - FAILED - No license container found");
                return LECResponse.CONTAINER_NOT_FOUND;
            }

            // The file contains only the fingerprint text and replaces any existing file of that
            // name.
            System.IO.File.WriteAllText(outputFileName, fingerPrint);

            return LECResponse.OK;
        }



        /// <summary>
        /// Translates a JSON call result into the library's response codes; any value not listed
        /// maps to ACTIVATION_FAILED.
        /// </summary>
        private static LECResponse Convert(JsonReturnType jrt)
        {
            switch(jrt)
            {
                case JsonReturnType.Ok:
                    return LECResponse.OK;

                case JsonReturnType.ClientError:
                    return LECResponse.ERROR_ACTIVATION_JSON_CLIENTEERROR;

                case JsonReturnType.TemporarilyUnreachable:
                    return LECResponse.ERROR_ACTIVATION_JSON_TEMPERRROR;

                case JsonReturnType.ServerError:
                    return LECResponse.ERROR_ACTIVATION_JSON_SERVERERROR;

                case JsonReturnType.ServerNotFound:
                    return LECResponse.ERROR_ACTIVATION_JSON_NOTFOUNDERROR;

                case JsonReturnType.ServerFormatError:
                    return LECResponse.ERROR_ACTIVATION_JSON_FORMATERROR;

                case JsonReturnType.UnknownError:
                    return LECResponse.UNKNOWN_ERROR;

                default:
                    return LECResponse.ACTIVATION_FAILED;
            }
        }

        internal static bool IsHardlockAvailable(ref int access)
        {
            // Always clears access to 0 and reports false; no device is queried.
            access = 0;
            return false;
        }
    }
}
