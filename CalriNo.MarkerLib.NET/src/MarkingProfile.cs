/*
 * Holds a marking profile, the outline and fill settings a user edits in a property grid, and
 * saves it to or loads it from a binary file. The pass collections are not kept in the profile
 * itself. They live on a private proxy polyline inside a proxy job set to the library's default
 * laser, deflection system and motion. Serialising lays out an object header, a jump table with
 * one entry per property, then the property data. NumProperties must agree with what
 * PropertiesToBytes writes, and the names PropertiesToBytes writes are the ones PropertyFromBytes
 * matches on load. ToFile and FromFile wrap that layout with file I/O against CurrentFilePath.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Drawing.Design;
using CalriNo.LocalizedStrings;
using CalriNo.LECCommonLib;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
    public sealed class MarkingProfile : GlobalizedObject
    {
        /// <summary>
        /// Descriptor set for this instance, captured once in the constructor; ManageBrowsableProps
        /// edits browsability and display names in it.
        /// </summary>
        PropertyDescriptorCollection instanceProperties;

        internal string currentFilePath = string.Empty;
        private bool markOutline = true;
        private bool markFill = false;
        private bool markFillFirst = false;
        private bool isDefault = false;

        /// <summary>
        /// The proxy job and polyline give OutlinePass and FillPass a parent object; the profile's
        /// pass collections are the polyline's.
        /// </summary>
        LECJob proxyJob;
        LECPolyline proxyObject;

        public MarkingProfile()
        {
            instanceProperties = TypeDescriptor.GetProperties(this);

            proxyJob = new LECJob(0);
            proxyJob.CurrentLaser = LECLibrary.Instance.DefaultLaser;
            proxyJob.CurrentLens = LECLibrary.Instance.DefaultDeflectionSystem;
            proxyJob.CurrentMotion = LECLibrary.Instance.DefaultMotion;
            // The proxy job is pinned to the library defaults for laser, deflection system and
            // motion.
            proxyJob.AlwaysUseDefaultLaser = true;
            proxyJob.AlwaysUseDefaultDeflectionSystem = true;
            proxyJob.AlwaysUseDefaultMotion = true;

            proxyObject = new LECPolyline(proxyJob);
            proxyJob.AddObject(proxyObject);

            // A new profile starts with one outline pass and no fill pass; loading an outline rank
            // of 0 reuses this pass instead of adding another.
            OutlinePass outlinePass = new OutlinePass(proxyObject);
            proxyObject.OutlinePassColl.Add(outlinePass);
        }


        /// <summary>
        /// Shows the file name without folder or extension; a profile with an empty path shows as
        /// empty.
        /// </summary>
        public override string ToString()
        {
            return Path.GetFileNameWithoutExtension(currentFilePath);
        }

        #region LocalizedProperties
        /// <summary>
        /// Read-only in the grid; FromFile sets it after a successful load, and ToFile writes to
        /// it.
        /// </summary>
        [GlobalizedCategory("CAT1,680"), DisplayName("3214"), Description("3214"), ReadOnly(true), Browsable(true)]
        public string CurrentFilePath
        {
            get
            {
                return currentFilePath;
            }
            set
            {
                currentFilePath = value;
            }
        }

        /// <summary>
        /// Controls whether OutlinePassColl is shown, through ManageBrowsableProps.
        /// </summary>
        [GlobalizedCategory("CAT1,680"), DisplayName("456"), Description("456"), ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanYesNoConverter))]
        public bool MarkOutline
        {
            get
            {
                return markOutline;
            }
            set
            {
                markOutline = value;
            }
        }

        [GlobalizedCategory("CAT1,680"), DisplayName("3313"), Description("3313"), ReadOnly(false), Browsable(true)]
        public OutlinePassCollection OutlinePassColl
        {
            get
            {
                // Reads and replaces the proxy polyline's collection directly, so changes made
                // through this property are what NumProperties and the serialisers see.
                return proxyObject.outlinePassCollection;
            }
            set
            {
                proxyObject.outlinePassCollection = value;
            }
        }

        [Browsable(false)]
        internal MarkParameters DefaultMarkParameters
        {
            get
            {
                // With no outline pass, a new MarkParameters for the proxy object is returned on
                // each call, so changes to it are not kept.
                if (proxyObject.outlinePassCollection.Count == 0)
                {
                    return new MarkParameters(proxyObject);
                }
                return proxyObject.outlinePassCollection[0].MarkingParameters;
            }
        }

        [GlobalizedCategory("CAT1,680"), DisplayName("457"), Description("457"), ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanYesNoConverter))]
        public bool MarkFill
        {
            get
            {
                return markFill;
            }
            set
            {
                markFill = value;
            }
        }

        /// <summary>
        /// Shown in the grid only while MarkFill is on; see ManageBrowsableProps.
        /// </summary>
        [GlobalizedCategory("CAT1,680"), DisplayName("3195"), Description("3195"), ReadOnly(false), Browsable(true), TypeConverter(typeof(BooleanYesNoConverter))]
        public bool MarkFillFirst
        {
            get
            {
                return markFillFirst;
            }
            set
            {
                markFillFirst = value;
            }
        }

        [GlobalizedCategory("CAT1,680"), DisplayName("3314"), Description("3314"), ReadOnly(false), Browsable(true)]
        public FillPassCollection FillPassColl
        {
            get
            {
                return proxyObject.fillPassCollection;
            }
            set
            {
                proxyObject.fillPassCollection = value;
            }
        }

        /// <summary>
        /// Hidden from the grid but still saved and loaded with the other flags; Copy does not
        /// carry it over.
        /// </summary>
        [Browsable(false)]
        internal bool IsDefault
        {
            get
            {
                return isDefault;
            }
            set
            {
                isDefault = value;
            }
        }

        #endregion

        #region Private methods
        /// <summary>
        /// Must equal the count PropertiesToBytes reaches, or ToBytes throws. It is four scalars
        /// plus each pass's own count. Two outline passes and one fill pass give 4 + 2 ×
        /// OutlinePass.NumProperties() + FillPass.NumProperties(). Any property added to the writer
        /// must be counted here too.
        /// </summary>
        internal int NumProperties()
        {
            int numProp = 0;
            numProp++; // IsDefault
            numProp++; // MarkOutline
            numProp++; // MarkFill
            numProp++; // MarkFillFirst
            numProp += proxyObject.outlinePassCollection.Count * OutlinePass.NumProperties(); //Outline passes
            numProp += proxyObject.fillPassCollection.Count * FillPass.NumProperties(); //Fill passes            
            return numProp;
        }

        /// <summary>
        /// Lays out, from bufferOffset, the object header, a jump table of NumProperties() entries,
        /// then the property data. Returns the byte count from bufferOffset to the end of the data.
        /// ToFile calls it first with a null array to get the size; the header is only written when
        /// an array is given.
        /// </summary>
        internal int ToBytes(ref byte[] byteArray, int bufferOffset)
        {
            int origBufferOffset = bufferOffset;

            bufferOffset += LECObjectHeader.SizeOf();
            int recordStart = bufferOffset;
            int numProp = NumProperties();
            bufferOffset += (numProp * JumpTable.SizeOf());
            int propCount = 0;
            // propCount comes back as the number of properties written and is checked against
            // numProp.
            int ret = PropertiesToBytes(ref byteArray, ref recordStart, ref bufferOffset, ref propCount);
            if (numProp != propCount)
            {
                LECLibrary.Instance.LogAlways(@"MarkingProfile.ToBytes - Property Count mismatch!");
                throw new Exception("Runtime error: Property Count mismatch!");
            }
            if (byteArray != null)
            {
                // The header is written last, once propCount is known, into the space reserved
                // before the table; the count is stored as a ushort.
                LECObjectHeader objHeader = new LECObjectHeader(this.GetType().FullName, (ushort)(propCount), recordStart);
                System.Buffer.BlockCopy(objHeader.ToBytes(), 0, byteArray, origBufferOffset, LECObjectHeader.SizeOf());
            }
            // ret is the end offset of the data, so the result is the record length measured from
            // origBufferOffset.
            return ret - origBufferOffset;
        }

        /// <summary>
        /// Expects the record at offset 0, as FromFile passes it. Each property is reached through
        /// its jump-table entry, and entries whose header size is 0 are skipped. The first
        /// non-SUCCESS result stops the load with earlier properties already applied. Existing
        /// passes are overwritten in place, not cleared first.
        /// </summary>
        internal LECResponse FromBytes(Byte[] bytes)
        {
            LECObjectHeader objHeader = new LECObjectHeader(ref bytes, 0);
            int jumpTableStart = 0;

            for (int i = 0; i < objHeader.numProperties; i++)
            {
                jumpTableStart = objHeader.tableOffset + i * JumpTable.SizeOf();
                // jump.listOffset points at the property header, whose dataOffset locates the
                // value bytes.
                JumpTable jump = new JumpTable(ref bytes, jumpTableStart);
                LECPropertyHeader propHeader = new LECPropertyHeader(ref bytes, jump.listOffset);
                if (propHeader.size != 0)
                {
                    LECResponse res = PropertyFromBytes(ref bytes, ref propHeader);
                    if (res != LECResponse.SUCCESS)
                    {
                        return res;
                    }
                }
            }
            return LECResponse.SUCCESS;
        }

        /// <summary>
        /// Flags are matched by property name and passes by structName, with arrayRank choosing the
        /// pass; an unknown name falls through to SUCCESS and is ignored.
        /// </summary>
        LECResponse PropertyFromBytes(ref byte[] byteArray, ref LECPropertyHeader propRecord)
        {

            if (propRecord.propertyName.Equals("IsDefault"))
            {
                // BitConverter.ToBoolean reads one byte, where non-zero means true, matching
                // BitConverter.GetBytes(bool) on the writing side.
                IsDefault = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.SUCCESS;
            }

            if (propRecord.propertyName.Equals("MarkOutline"))
            {
                MarkOutline = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.SUCCESS; ;
            }

            if (propRecord.propertyName.Equals("MarkFill"))
            {
                MarkFill = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.SUCCESS; ;
            }

            if (propRecord.propertyName.Equals("MarkFillFirst"))
            {
                MarkFillFirst = BitConverter.ToBoolean(byteArray, propRecord.dataOffset);
                return LECResponse.SUCCESS; ;
            }
            if (propRecord.structName.Equals("OutlinePass"))
            {
                OutlinePass op = null;
                // Only one pass is appended when the rank is past the end, so ranks must arrive in
                // ascending order from 0, as PropertiesToBytes writes them. Later properties with
                // the same rank then find that pass by index.
                if (proxyObject.outlinePassCollection.Count < (propRecord.arrayRank + 1))
                {
                    op = new OutlinePass(proxyObject);
                    proxyObject.outlinePassCollection.Add(op);
                }
                else
                {
                    op = proxyObject.outlinePassCollection[propRecord.arrayRank];
                }
                return (OutlinePass.PropertyFromBytes(ref op, ref byteArray, ref propRecord));
            }
            else if (propRecord.structName.Equals("FillPass"))
            {
                // Same rank handling as outline passes; on a new profile, which has no fill pass,
                // rank 0 appends the first one.
                FillPass fp = null;
                if (proxyObject.fillPassCollection.Count < (propRecord.arrayRank + 1))
                {
                    fp = new FillPass(proxyObject);
                    proxyObject.fillPassCollection.Add(fp);
                }
                else
                {
                    fp = proxyObject.fillPassCollection[propRecord.arrayRank];
                }
                return (FillPass.PropertyFromBytes(ref fp, ref byteArray, ref propRecord));
            }

            return LECResponse.SUCCESS;
        }

        /// <summary>
        /// Writes the four flags with an empty struct name and rank 0, then every outline pass and
        /// every fill pass with its index as rank. The names written here are the ones
        /// PropertyFromBytes compares against, and the order matches NumProperties. Returns the
        /// offset at the end of the data.
        /// </summary>
        int PropertiesToBytes(ref byte[] byteArray, ref int jumpTableStart, ref int propertiesStart, ref int numProperties)
        {

            Byte[] propBytes = null;

            // IsDefault
            propBytes = BitConverter.GetBytes(IsDefault);
            objutils.GetPropertyHeaders(ref byteArray, "", "IsDefault", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // MarkOutline
            propBytes = BitConverter.GetBytes(MarkOutline);
            objutils.GetPropertyHeaders(ref byteArray, "", "MarkOutline", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // MarkFill
            propBytes = BitConverter.GetBytes(MarkFill);
            objutils.GetPropertyHeaders(ref byteArray, "", "MarkFill", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            // MarkFillFirst
            propBytes = BitConverter.GetBytes(MarkFillFirst);
            objutils.GetPropertyHeaders(ref byteArray, "", "MarkFillFirst", ref propBytes, 0, ref jumpTableStart, ref propertiesStart, ref numProperties);

            for (int i = 0; i < proxyObject.outlinePassCollection.Count; i++)
            {
                OutlinePass op = proxyObject.outlinePassCollection[i];
                OutlinePass.PropertiesToBytes(ref op, ref byteArray, "OutlinePass", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
            }

            for (int i = 0; i < proxyObject.fillPassCollection.Count; i++)
            {
                FillPass fp = proxyObject.fillPassCollection[i];
                FillPass.PropertiesToBytes(ref fp, ref byteArray, "FillPass", i, ref jumpTableStart, ref propertiesStart, ref numProperties);
            }

            return propertiesStart;
        }

        /// <summary>
        /// Hides OutlinePassColl when MarkOutline is off, and hides FillPassColl and MarkFillFirst
        /// when MarkFill is off. Then it puts the pass count into each collection's display name,
        /// e.g. localized text 3313 followed by two spaces and "(2)" for two outline passes. Each
        /// pass then updates its own properties from event args holding this profile and the name
        /// ObjectProfile.
        /// </summary>
        internal void ManageBrowsableProps()
        {
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("OutlinePassColl", MarkOutline, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("FillPassColl", MarkFill, ref instanceProperties);
            GlobalizedPropertyDescriptor.SetPropertyIsBrowsable("MarkFillFirst", MarkFill, ref instanceProperties);

            string name = "";
            name = LocStr.GetLocStr(3313) + "  (" + Convert.ToString(OutlinePassColl.Count) + ")";
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("OutlinePassColl", name, ref instanceProperties);

            string name1 = "";
            name1 = LocStr.GetLocStr(3314) + "  (" + Convert.ToString(FillPassColl.Count) + ")";
            GlobalizedPropertyDescriptor.SetPropertyDisplayName("FillPassColl", name1, ref instanceProperties);

            LECPropertyEventArgs eventArgs = new LECPropertyEventArgs(new object[] { this}, null, "ObjectProfile");
            foreach(OutlinePass op in OutlinePassColl)
            {
                op.ManageBrowsableProps(eventArgs);
            }
            foreach (FillPass fp in FillPassColl)
            {
                fp.ManageBrowsableProps(eventArgs);
            }
        }
        #endregion

        /// <summary>
        /// Null is ignored. Replaces this profile's passes with clones of mp's and copies the three
        /// marking flags; IsDefault and CurrentFilePath keep their own values.
        /// </summary>
        internal void Copy(MarkingProfile mp)
        {
            if (mp == null)
            {
                return;
            }
            OutlinePassColl.Clear();
            FillPassColl.Clear();
            MarkOutline = mp.MarkOutline;
            MarkFill = mp.MarkFill;
            MarkFillFirst = mp.MarkFillFirst;
            if (mp.OutlinePassColl.Count > 0)
            {
                foreach (OutlinePass op in mp.OutlinePassColl)
                {
                    OutlinePassColl.Add(op.Clone(op.ParentObject));
                }
            }
            if (mp.FillPassColl.Count > 0)
            {
                foreach (FillPass fp in mp.FillPassColl)
                {
                    FillPassColl.Add(fp.Clone(fp.ParentObject));
                }
            }
        }

        /// <summary>
        /// CurrentFilePath is set only after a fully successful load; a FromBytes failure part-way
        /// leaves earlier properties applied. An empty file, or any exception after logging,
        /// returns ERROR_FILE_READ.
        /// </summary>
        internal LECResponse FromFile(string fileName)
        {
            try
            {
                byte[] readBytes = File.ReadAllBytes(fileName);
                if (readBytes == null ||
                    readBytes.Length == 0)
                {
                    return LECResponse.ERROR_FILE_READ;
                }
                LECResponse res = FromBytes(readBytes);
                if (res != LECResponse.SUCCESS)
                {
                    return res;
                }
                CurrentFilePath = fileName;

                return LECResponse.SUCCESS;
            }
            catch (Exception exc)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkingProfile.FromFile - EXCEPTION -" + exc.Message);
                return LECResponse.ERROR_FILE_READ;
            }
        }

        /// <summary>
        /// Sizes the buffer with a first ToBytes call on a null array, fills it with a second, then
        /// replaces the file at CurrentFilePath. Any exception is logged and returns
        /// ERROR_FILE_WRITE, including the property-count mismatch thrown by ToBytes or an empty or
        /// unusable path.
        /// </summary>
        internal LECResponse ToFile()
        {
            try
            {
                byte[] docBytes = null;
                int numBytes = 0;
                //To calculate byte array size
                numBytes = ToBytes(ref docBytes, 0);
                //size the byte array object
                docBytes = new Byte[numBytes];
                //create byte array
                numBytes = ToBytes(ref docBytes, 0);
                //Write the bytes to a file
                FileStream writeStream = new FileStream(CurrentFilePath, FileMode.Create, FileAccess.Write);
                BinaryWriter writeBinary = new BinaryWriter(writeStream);
                writeBinary.Write(docBytes);
                writeBinary.Close();
                writeStream.Close();

                return LECResponse.SUCCESS;
            }
            catch (Exception exc)
            {
                LECLibrary.Instance.Log(LoggingFlag.lf_Always, "MarkingProfile.ToFile - EXCEPTION -" + exc.Message);
                return LECResponse.ERROR_FILE_WRITE;
            }
        }
    }
}
