/*
 * CmContainerTypeDetails pairs a firm code with an activation id and compares by both values.
 * JsonHelper classifies firm codes by numeric range and collects the distinct pairs listed in a
 * ticket's licensing systems.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web.Script.Serialization;

namespace CalriNo.MarkerLib.NET
{
    public class CmContainerTypeDetails
    {
        public uint FirmCode;
        public string CodeMeterActId;

        public CmContainerTypeDetails(uint firmCode, string codeMeterActId)
        {
            FirmCode = firmCode;
            CodeMeterActId = codeMeterActId;
            // A null id is stored as "" so that Equals can call Equals on it.
            if (CodeMeterActId == null)
                CodeMeterActId = "";
        }

        public override bool Equals(object obj)
        {
            CmContainerTypeDetails dItem = obj as CmContainerTypeDetails;

            return dItem != null &&
                   this.FirmCode.Equals(dItem.FirmCode) &&
                   this.CodeMeterActId.Equals(dItem.CodeMeterActId);
        }

        public override int GetHashCode()
        {
            // The hash comes from the concatenated text. For example, codes 12 with "3" and 1 with
            // "23" both hash "123", but Equals still tells them apart.
            string value = string.Format("{0}{1}", FirmCode, CodeMeterActId);
            return value.GetHashCode();
        }
    }

    public class JsonHelper
    {

        public static CodeMeterAct.CmContainerType getLicenseType(CmContainerTypeDetails cmContainerTypeDetails)
        {
            // The ranges are: 5000000 and above is CmActLicense, 100000..4999999 is CmDongle,
            // 5000..99999 is CmActLicense and below 5000 is CmDongle. For example, 6000 gives
            // CmActLicense and 200000 gives CmDongle.
            if (cmContainerTypeDetails.FirmCode >= 5000000)
                return CodeMeterAct.CmContainerType.CmActLicense;

            if (cmContainerTypeDetails.FirmCode >= 100000)
                return CodeMeterAct.CmContainerType.CmDongle;

            if (cmContainerTypeDetails.FirmCode >= 5000)
                return CodeMeterAct.CmContainerType.CmActLicense;

            return CodeMeterAct.CmContainerType.CmDongle;
        }

        public static CmContainerTypeDetails[] getFirmCodes(JsonGetTicketInformation TicketInformation)
        {
            List<CmContainerTypeDetails> retval = new List<CmContainerTypeDetails>();
            if (TicketInformation.Result != null)
            {
                foreach (JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense licenseItem in TicketInformation.Result.ticketLicense)
                {
                    foreach (JsonGetTicketInformation.JsonGetTicketInformationResult.JsonTicketLicense.JsonLicensingSystem licensingSystemItem in licenseItem.licensingSystem)
                    {
                        string codeMeterActId = "";
                        
                        // An id is taken only when there is exactly one activation scheme. Zero or
                        // several leave "".
                        if ((licensingSystemItem.activationScheme != null) && (licensingSystemItem.activationScheme.Count() == 1))
                        {
                            codeMeterActId = licensingSystemItem.activationScheme[0].cmActId;
                        }

                        retval.Add(new CmContainerTypeDetails(licensingSystemItem.firmCode, codeMeterActId));
                    }
                }

                // Distinct uses the Equals and GetHashCode overrides, so repeated pairs collapse
                // to one. A null Result returns null, not an empty array.
                return (retval.Distinct().ToArray());
            }

            return null;
        }
    }
}
