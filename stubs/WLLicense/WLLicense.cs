// Stand-in for WLLicense, the dongle licence query of CalriNo.MarkerLibrary (GetMemStatus),
// which reads the WIBU CodeMeter container on the PC. No container exists here, so the check always
// refuses: no licence is detected and the access level stays 0. Compiled into
// CalriNo.MarkerLibrary (see its .csproj); not part of the product.
namespace CalriNo.MarkerLibrary
{
    public sealed class WLLicense
    {
        private static readonly WLLicense instance = new WLLicense();
        private bool licenseDetected;

        private WLLicense()
        {
        }

        public static WLLicense Instance
        {
            get { return instance; }
        }

        /// <summary>
        /// Looks for a licence container; there is none.
        /// </summary>
        public bool DetectLicense()
        {
            licenseDetected = false;
            return licenseDetected;
        }

        /// <summary>
        /// False with access level and key version 0 while no licence was detected.
        /// </summary>
        public bool GetAccessLevel(out int accessLevel, out int keyVersion)
        {
            accessLevel = 0;
            keyVersion = 0;
            return licenseDetected;
        }
    }
}
