/*
 * Records that point to a configuration file by folder location and file name, with an original
 * and a current display name. BaseConfigRecord carries these as plain get/set properties, plus
 * Clone and Equals. LensConfigRecord adds a correction file name and derives the config file name
 * from it. Neither Equals compares the current DisplayName or ParentObject, so renaming a record
 * alone still leaves it equal to its clone.
 */
namespace CalriNo.MarkerLib.NET
{
    internal class BaseConfigRecord
    {
        /// <summary>
        /// Not set by the constructor, so it stays null until assigned; Clone copies it, and Equals
        /// compares it by reference.
        /// </summary>
        protected object settingsOwner;

        protected object parentObject;

        protected CalriNo.LECDefinitions.LECFolderLocation location = LECDefinitions.LECFolderLocation.LOC_NONE;

        protected string configFileName = string.Empty;

        protected string originalDisplayName = "";

        protected string displayName = "";

        public BaseConfigRecord(object parentObject, CalriNo.LECDefinitions.LECFolderLocation location, string fileName,
                            string originalDisplayName, string displayName)
        {
            this.parentObject = parentObject;
            this.location = location;
            this.configFileName = fileName;
            this.originalDisplayName = originalDisplayName;
            this.displayName = displayName;
        }

        public override string ToString()
        {
            return this.DisplayName;
        }

        public object SettingsOwner
        {
            get { return settingsOwner; }
            set { settingsOwner = value; }
        }

        public object ParentObject
        {
            get { return parentObject; }
            set { parentObject = value; }
        }

        public CalriNo.LECDefinitions.LECFolderLocation Location
        {
            get { return location; }
            set { location = value; }
        }

        public string ConfigFileName
        {
            get { return configFileName; }
            set { configFileName = value; }
        }

        public string OriginalDisplayName
        {
            get { return originalDisplayName; }
            set { originalDisplayName = value; }
        }

        public string DisplayName
        {
            get { return displayName; }
            set { displayName = value; }
        }

        public BaseConfigRecord Clone()
        {
            // Passes every constructor value through, then copies SettingsOwner, which the
            // constructor does not take.
            BaseConfigRecord src = new BaseConfigRecord(parentObject, location, configFileName, originalDisplayName, displayName);

            src.SettingsOwner = this.SettingsOwner;

            return src;
        }

        /// <summary>
        /// Compares SettingsOwner by reference plus location, file name and original display name.
        /// DisplayName and ParentObject are not compared.
        /// </summary>
        public bool Equals(BaseConfigRecord src)
        {
            if (src.SettingsOwner != SettingsOwner)
            {
                return false;
            }

            if (src.Location != this.Location)
            {
                return false;
            }

            if (src.ConfigFileName != this.ConfigFileName)
            {
                return false;
            }

            if (src.OriginalDisplayName != this.OriginalDisplayName)
            {
                return false;
            }

            return true;
        }
    }

    internal sealed class LensConfigRecord : BaseConfigRecord
    {
        private string corrFileName = "";

        /// <summary>
        /// The config file name is the correction file's name without directory or extension, plus
        /// "_config.xml"; for example, "lens.dat" gives "lens_config.xml". displayName becomes both
        /// the original and the current display name.
        /// </summary>
        public LensConfigRecord(object parentObject, CalriNo.LECDefinitions.LECFolderLocation location, string corrFileName, string displayName):
                base(parentObject, location, System.IO.Path.GetFileNameWithoutExtension(corrFileName) + "_config.xml", displayName, displayName)
        {
            this.corrFileName = corrFileName;
        }

        public string CorrFileName
        {
            get { return corrFileName; }
            set { corrFileName = value; }
        }

        public LensConfigRecord Clone()
        {
            // The constructor derives the config name again and sets OriginalDisplayName to the
            // current name, so the next lines put back this record's own values.
            LensConfigRecord src = new LensConfigRecord(parentObject, location, corrFileName, displayName);

            src.SettingsOwner = this.SettingsOwner;
            src.OriginalDisplayName = this.OriginalDisplayName;
            src.ConfigFileName = this.ConfigFileName;

            return src;
        }

        /// <summary>
        /// Same checks as the base Equals, plus CorrFileName. DisplayName and ParentObject are
        /// still left out.
        /// </summary>
        public bool Equals(LensConfigRecord src)
        {
            if (src.SettingsOwner != SettingsOwner)
            {
                return false;
            }

            if (src.Location != this.Location)
            {
                return false;
            }

            if (src.ConfigFileName != this.ConfigFileName)
            {
                return false;
            }

            if (src.CorrFileName != this.CorrFileName)
            {
                return false;
            }

            if (src.OriginalDisplayName != this.OriginalDisplayName)
            {
                return false;
            }

            return true;
        }
    }


}
