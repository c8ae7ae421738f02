using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Reflection;
using System.Security.Permissions;

namespace CalriNo.MarkerLib.NET
{
	// This version of JobSelectionCollection inherits from 
	// CollectionBase and implements ICustomTypeDescriptor.	
	[TypeConverter(typeof(JobSelectionCollectionConverter))]
    internal sealed class JobSelectionCollection : System.Collections.CollectionBase, ICustomTypeDescriptor
    {
        /// <summary>
        /// Record the slots belong to. Clone passes the same reference on to the copy, so both
        /// share it.
        /// </summary>
        public AutomationRecord automationRecord = null;

        /// <summary>
        /// Starts with no slots; FromArray fills them.
        /// </summary>
        public JobSelectionCollection(AutomationRecord automationRecord)
        {
            this.automationRecord = automationRecord;
        }

        // Add a new JobSelection to the collection
        public void Add(JobSelection obj) { List.Add(obj); }

        // Find the index of a particular JobSelection
        public int IndexOf(JobSelection obj) { return List.IndexOf(obj); }

        // For an int index, return the indexed JobSelection
        public JobSelection this[int index]
        {
            get { return (JobSelection)(List[index]); }
        }

        /// <summary>
        /// Each JobSelection is cloned, but the copy keeps the same automationRecord reference.
        /// </summary>
        public JobSelectionCollection Clone()
        {
            JobSelectionCollection newCol = new JobSelectionCollection(automationRecord);

            foreach (JobSelection obj in List)
                newCol.Add(obj.Clone());

            return newCol;
        }

        /// <summary>
        /// Rebuilds the whole list. A null or empty input gives 255 blank slots indexed 0 to 254.
        /// Otherwise the first name is skipped and the rest take indices from 1, then blanks pad up
        /// to index 255. Example: three names give slots 1 and 2 named and 3 to 255 blank, 255
        /// entries in all. With 256 or more names no padding is added.
        /// </summary>
        public void FromArray(string[] jobList)
        {
            // Clearing first means old slots never mix with the new ones.
            List.Clear();

            if ((jobList == null) || (jobList.Length == 0))
            {
                //- generate empty cols
                for (int i = 0; i < 255; i++)
                    List.Add(new JobSelection(this, string.Empty, i));
            }
            else
            {
                int ctr = 0;
                foreach (String jobName in jobList)
                {
                    // Element 0 is never stored; the counter still moves past it, so stored
                    // indices start at 1.
                    if (ctr == 0)
                    {
                        ctr++;
                        continue;
                    }

                    List.Add(new JobSelection(this, jobName, ctr++));
                }
                
                //- fill rest with empty cols if needed
                for (int i = ctr; i < 256; i++)
                    List.Add(new JobSelection(this, string.Empty, i));

            }
        }

        /// <summary>
        /// The inverse of FromArray: a blank first element stands where FromArray skips one, then
        /// each slot in list order with its location prefix, as GetSelectionList writes them.
        /// </summary>
        public string[] ToArray()
        {
            if (List.Count == 0)
                return new string[0];

            string[] outputArray = new string[List.Count + 1];
            outputArray[0] = string.Empty;
            int ctr = 0;
            foreach (JobSelection sel in List)
                outputArray[1 + ctr] = sel.GetJobName(ctr++);

            return outputArray;
        }

        #region ICustomTypeDescriptor impl

        // This is the principle function in supporting user-generated controls on the fly.
        public PropertyDescriptorCollection GetProperties()
        {
            // Create a new collection object PropertyDescriptorCollection
            PropertyDescriptorCollection pds = new PropertyDescriptorCollection(null);

            // Iterate the list of job selections
            for (int i = 0; i < this.List.Count; i++)
            {
                // For each job selection in the list, create a custom property descriptor 
                GlobalizedJobSelectionCollectionPropertyDescriptor cpd = new GlobalizedJobSelectionCollectionPropertyDescriptor(this, i);

                // Add the property descriptor to the collection
                pds.Add(cpd);
            }
            // return the property descriptor collection
            return pds;
        }

        #endregion

        #region add events

        /// <summary>
        /// CollectionBase calls this after every List.Add, so each slot sets up its browsable
        /// properties as soon as it joins, including in FromArray and Clone.
        /// </summary>
        protected override void OnInsertComplete(int index, Object value)
        {
            if (value is JobSelection)
            {
                JobSelection jobsel = value as JobSelection;
                jobsel.ManageBrowsableProps(new LECPropertyEventArgs(new Object[] { jobsel }, null, string.Empty));
            }

            base.OnInsertComplete(index, value);
        }       

        public EventDescriptorCollection GetEvents(Attribute[] attributes)
        {
            return TypeDescriptor.GetEvents(this, attributes, true);
        }

        EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
        {
            return TypeDescriptor.GetEvents(this, true);
        }

        public string GetComponentName()
        {
            return TypeDescriptor.GetComponentName(this, true);
        }

        /// <summary>
        /// Every slot descriptor acts on the collection itself, not on a separate object.
        /// </summary>
        public object GetPropertyOwner(PropertyDescriptor pd)
        {
            return this;
        }

        public AttributeCollection GetAttributes()
        {
            return TypeDescriptor.GetAttributes(this, true);
        }

        public TypeConverter GetConverter()
        {
            return TypeDescriptor.GetConverter(this, true);
        }

        public object GetEditor(Type editorBaseType)
        {
            return TypeDescriptor.GetEditor(this, editorBaseType, true);
        }

        public PropertyDescriptor GetDefaultProperty()
        {
            return TypeDescriptor.GetDefaultProperty(this, true);
        }

        public EventDescriptor GetDefaultEvent()
        {
            return TypeDescriptor.GetDefaultEvent(this, true);
        }

        public string GetClassName()
        {
            return TypeDescriptor.GetClassName(this, true);
        }

        /// <summary>
        /// The attribute filter is ignored, so the property grid always shows one row per slot.
        /// </summary>
        public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
        {
            return GetProperties();
        }

        #endregion
    }
}
