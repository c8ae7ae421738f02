/*
 * Both accessors return one shared MySettings instance.
 */
using System.Configuration;

namespace melmefen.LaserControl.My
{
    internal sealed class MySettings : ApplicationSettingsBase
    {
        /// <summary>
        /// The instance is created once and wrapped by SettingsBase.Synchronized.
        /// </summary>
        private static MySettings defaultInstance = (MySettings)SettingsBase.Synchronized(new MySettings());

        public static MySettings Default
        {
            get
            {
                return defaultInstance;
            }
        }
    }

    internal static class MySettingsProperty
    {
        internal static MySettings Settings
        {
            get
            {
                return MySettings.Default;
            }
        }
    }
}
