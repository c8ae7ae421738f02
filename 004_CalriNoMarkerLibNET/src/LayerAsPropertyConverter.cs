using System.ComponentModel;
using cadcontrol = CalriNo.MarkerLib.NET;
using lib = CalriNo.MarkerLib.NET;


namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Summary description for LayerAsPropertyConverter.
	/// </summary>
	public sealed class LayerAsPropertyConverter : StringConverter
	{
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesSupported(
			ITypeDescriptorContext context)
		{
			// Specifies that this type supports a standard set of values 
			// that can be picked from a list.
			return true;
		}
   		
		/// <param name="context"></param>
		/// <returns></returns>
		public override bool GetStandardValuesExclusive(
			ITypeDescriptorContext context)
		{
			// Specifies that the list of standard values is not an exclusive list. 
			// If you wanted the property grid to include only the values specified 
			// in the list, then return true.
			return false;
		}
		
		/// <param name="context"></param>
		/// <returns></returns>
		public override StandardValuesCollection GetStandardValues(
			ITypeDescriptorContext context)
		{
			lib.LECMark obj = null;
			
			// Layer names come from the parent job of the selected mark.
			if(context.Instance != null)
			{
				if(context.Instance is lib.LECMark)
					obj = context.Instance as LECMark;
				
				//for multi selct case context.Instance is an array of objects
				if(context.Instance is lib.LECBase[])
				{
					lib.LECBase[] obj1 = context.Instance as LECBase[];
					if(obj1[0] is lib.LECMark)
						obj = obj1[0] as LECMark;
				}
			}
			
			if(obj != null)
			{
				// This assumes the mark has a parent job; a null ParentJob would throw.
				int cnt = obj.ParentJob.LayerColl.Count;
				string[] value = new string[cnt];

				for(int i = 0; i < cnt; i++)
					value[i] = obj.ParentJob.LayerColl[i].Name;
				
				return new StandardValuesCollection(value);
			}
			else
				return new StandardValuesCollection(new string[]{"Layer"});
		}
	}
}
