/*
 * Holds an automation record's job selections and exposes them to a property grid, one grid
 * property per entry. Every JobSelection has its browsable properties set up as it is inserted.
 * FromArray rebuilds the list from a name array, skipping the first entry and padding with empty
 * selections. ToArray writes the list back with a blank leading entry. Clone builds a collection
 * for the same record and clones each selection into it.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Collection of job selections belonging to an automation record.
	/// </summary>
	[TypeConverter(typeof(JobSelectionCollectionConverter))]
	[Editor(typeof(JobSelectionCollectionEditor), typeof(UITypeEditor))]
	internal sealed class JobSelectionCollection : CollectionBase, ICustomTypeDescriptor
	{
		/// <summary>
		/// The owning record. Clone passes this same reference to the copy, so the original and the
		/// copy share it.
		/// </summary>
		public AutomationRecord automationRecord;

		public JobSelectionCollection(AutomationRecord automationRecord)
		{
			this.automationRecord = automationRecord;
		}

		public void Add(JobSelection obj)
		{
			List.Add(obj);
		}

		public int IndexOf(JobSelection obj)
		{
			return List.IndexOf(obj);
		}

		public JobSelection this[int index]
		{
			get { return (JobSelection)List[index]; }
		}

		public JobSelectionCollection Clone()
		{
			JobSelectionCollection copy = new JobSelectionCollection(automationRecord);

			foreach (JobSelection selection in List)
				copy.Add(selection.Clone());

			return copy;
		}

		public void FromArray(string[] jobList)
		{
			List.Clear();

			if (jobList == null || jobList.Length == 0)
			{
				// With no names given, this creates 255 empty selections with indices 0 to 254.
				for (int index = 0; index < 255; index++)
					List.Add(new JobSelection(this, string.Empty, index));

				return;
			}

			int jobIndex = 0;
			foreach (string jobName in jobList)
			{
				// The first array entry is skipped but still uses up index 0, so named selections
				// start at 1. For example, {"", "A", "B"} adds A at index 1 and B at index 2.
				if (jobIndex == 0)
					jobIndex++;
				else
					List.Add(new JobSelection(this, jobName, jobIndex++));
			}

			// Pads with empty selections through index 255. In the example above, indices 3 to 255
			// are added, which gives 255 entries in all.
			for (int index = jobIndex; index < 256; index++)
				List.Add(new JobSelection(this, string.Empty, index));
		}

		public string[] ToArray()
		{
			// The inverse of FromArray: a blank first entry stands where FromArray skips one, then
			// each selection in list order with its device prefix, as GetSelectionList writes them.
			if (List.Count == 0)
				return new string[0];

			// One slot longer than the list, so index 0 can hold the blank entry; a list of 255
			// selections gives 256 names.
			string[] jobNames = new string[List.Count + 1];
			int index = 0;
			jobNames[0] = string.Empty;

			foreach (JobSelection selection in List)
				jobNames[1 + index] = selection.GetJobName(index++);

			return jobNames;
		}

		public PropertyDescriptorCollection GetProperties()
		{
			PropertyDescriptorCollection properties = new PropertyDescriptorCollection(null);

			for (int index = 0; index < List.Count; index++)
			{
				// Each descriptor is built from this collection and the entry's position in it.
				GlobalizedJobSelectionCollectionPropertyDescriptor descriptor = new GlobalizedJobSelectionCollectionPropertyDescriptor(this, index);
				properties.Add(descriptor);
			}

			return properties;
		}

		protected override void OnInsertComplete(int index, object value)
		{
			if (value is JobSelection)
			{
				JobSelection selection = value as JobSelection;
				// Only JobSelection values are set up here; the event args name the new selection
				// as the sole target.
				selection.ManageBrowsableProps(new LECPropertyEventArgs(new object[] { selection }, null, string.Empty));
			}

			base.OnInsertComplete(index, value);
		}

		#region "ICustomTypeDescriptor"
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

		public object GetPropertyOwner(PropertyDescriptor pd)
		{
			// Returns the collection itself as the owner of any descriptor.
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
		/// The attribute filter is ignored, and the same one-property-per-entry set is returned.
		/// </summary>
		public PropertyDescriptorCollection GetProperties(Attribute[] attributes)
		{
			return GetProperties();
		}
		#endregion
	}
}
