using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;
using CalriNo.MotionControlLib;

namespace CalriNo.MarkerLib.NET
{
    /// <summary>
    /// Holds a named time zone entry with a description and an untyped owner reference. All three
    /// properties are hidden from property grids, and ToString returns the name so the object is
    /// displayed by it.
    /// </summary>
    public class LECTimeZone
    {
		private string name = string.Empty;
		private string description = string.Empty;
		private object owner;

        /// <summary>
        /// The parameterless constructor leaves name and description empty and owner null.
        /// </summary>
        public LECTimeZone()
        {
        }
        public LECTimeZone(object owner, string name, string description)
        {
            this.owner = owner;
            this.name = name;
            this.description = description;
        }


        public override string ToString()
        {
            return this.name;
        }


        [Browsable(false)]
        public object Owner
        {
            get {return this.owner;}
            set {this.owner = value;}
        }

		
		[Browsable(false)]
        public string Name
        {
            get { return name; }
            set { this.name = value; }
        }

		
		[Browsable(false)]
        public string Description
        {
            get { return description; }
            set { this.description = value; }
        }
    }
}
