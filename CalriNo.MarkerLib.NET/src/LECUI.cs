/*
 * Holds a window title and a message text for one job object, both free strings with no length or
 * content checks. They are stored as named entries encoded as UTF-16 little-endian bytes, written
 * ahead of the LECBase entries and read back by matching names in PropertyFromBytes. CopyAsDefault
 * and CloneAsDefault carry both strings over, while ShallowClone gives the defaults.
 */
using System;
using System.ComponentModel;

using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    [DefaultProperty("ObjectName")]
    public sealed class LECUI : LECBase
    {
        public LECUI(LECJob owner)
            : base(owner)
        {
        }

        public override string GetTypeName()
        {
            return LocStr.GetLocStr((int)enumLocStr.LocObjTypeUI);
        }

        [Browsable(false)]
        public override string ImageKey
        {
            get { return "showmsgimage"; }
        }

        [GlobalizedCategory("CAT1,3428")]
        public override string ObjectName
        {
            get { return objName; }
            set { objName = value; }
        }

        private string windowTitle = "WinLase";
        [GlobalizedCategory("CAT1,3428"), DisplayName("455"), Description("455"), Browsable(true), ReadOnly(false)]
        public string WindowTitle
        {
            get { return windowTitle; }
            set { windowTitle = value; }
        }

        private string windowMessage = "Default message";
        [GlobalizedCategory("CAT1,3428"), DisplayName("452"), Description("452"), Browsable(true), ReadOnly(false)]
        public string WindowMessage
        {
            get { return windowMessage; }
            set { windowMessage = value; }
        }

        [GlobalizedCategory("CAT1,3428")]
        public override string Notes
        {
            get { return objNotes; }
            set { objNotes = value; }
        }

        /// <summary>
        /// Counts the two string entries that PropertiesToBytes writes; the two methods must change
        /// together.
        /// </summary>
        protected override int NumProperties(int ACount)
        {
            ACount++;	//WindowTitle property
            ACount++;	//WindowMessage property
            return base.NumProperties(ACount);
        }

        protected override LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {
            if (propRecord.propertyName.Equals("WindowTitle"))
            {
                // propRecord.size is a byte count, so a 10-byte entry decodes to 5 UTF-16 code
                // units. A new UnicodeEncoding with default settings reads little-endian and does
                // not expect a byte order mark.
                WindowTitle = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.Success;
            }
            else if (propRecord.propertyName.Equals("WindowMessage"))
            {
                WindowMessage = new System.Text.UnicodeEncoding().GetString(byteArray, propRecord.dataOffset, propRecord.size);
                return LECResponse.Success;
            }
            else
                return base.PropertyFromBytes(ref byteArray, ref propRecord);
        }

        protected override int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart,
                        ref int propertiesStart, ref int numProperties)
        {
            byte[] b = null;

            // UnicodeEncoding.GetBytes writes two bytes per UTF-16 code unit and no byte order
            // mark, so "Hi" becomes 4 bytes and an empty string gives a zero-length entry. The
            // string must not be null, because GetBytes throws ArgumentNullException for a null
            // string and the setter does not prevent one.
            b = new System.Text.UnicodeEncoding().GetBytes(WindowTitle);
            objutils.GetPropertyHeaders(ref byteArray, "", "WindowTitle", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            b = new System.Text.UnicodeEncoding().GetBytes(WindowMessage);
            objutils.GetPropertyHeaders(ref byteArray, "", "WindowMessage", ref b, 0,
                    ref jumpTableStart, ref propertiesStart, ref numProperties);

            return base.PropertiesToBytes(ref byteArray, ref jumpTableStart, ref propertiesStart, ref numProperties);
        }

        /// <summary>
        /// This member is used internally by our DLL module only.  Since this member is internal,
        ///	no additional xml documentation is provided for this member.
        /// </summary>	
        internal override void GetType(ref NativeObjID objType)
        {
            objType = NativeObjID.objUIObject;

            return;

        }

        public override LECBase ShallowClone(LECJob parentJob)
        {
            return new LECUI(parentJob);
        }

        public override LECBase CloneAsDefault()
        {
            LECBase gNewEntity = new LECUI(ParentJob);
            gNewEntity.CopyAsDefault(this);
            return gNewEntity;
        }

        public override void CopyAsDefault(LECBase obj)
        {
            // The type test returns early for a null source or one that is not an LECUI, so the
            // base copy is skipped as well.
            LECUI pObject = obj as LECUI;
            if (pObject == null)
            {
                return;
            }
            // Only string references are assigned, and strings are immutable, so later changes to
            // either object do not affect the other.
            WindowTitle = pObject.WindowTitle;
            WindowMessage = pObject.WindowMessage;
            base.CopyAsDefault(obj);
        }
    }
}
