using System.ComponentModel;
using System.Collections.Generic;

using CalriNo.LECDefinitions;
using ww = WW;

using System.Xml.Serialization;
using cadcontrol = CalriNo;
using lib = CalriNo.MarkerLib.NET;
using CalriNo.MarkerLib.NET;
using CalriNo.LocalizedStrings;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Process-wide singleton that tracks the jobs currently loaded. It is not synchronized, so
	/// callers must use it from one thread.
	/// </summary>
	public sealed class BorlandJobManager
	{
		static readonly BorlandJobManager instanceBorlandJobManager = new BorlandJobManager();

		private List<LECJob> jobList;

		/// <summary>
		/// Private constructor to prevent instantiation.
		/// </summary>
		private BorlandJobManager()
		{
			// The list starts empty and is reset only by ClearJobList.
			jobList = new List<LECJob>();		
		}
	
		/// <summary>
		/// Only instance of this class.
		/// </summary>
		public static BorlandJobManager Instance
		{
			get{ return instanceBorlandJobManager; }
		}

		/// <summary>
		/// Total number of jobs loaded, ie opened..
		/// </summary>
		[GlobalizedCategory("Category.Design")]
		[ReadOnly(true)]
		[DisplayName("LECObjectManager.Count.Label")]
		[Description("LECObjectManager.Count.Comment")]
		[Browsable(true)]
		[DefaultValue(null)]
		public int Count
		{
			get{ return jobList.Count; }
		}

		
		public LECJob this[int index]
		{
			get { return jobList[index]; }
			// The setter stores a null without checking, unlike Add.
			set { jobList[index] = value; }
		}

		/// <summary>
		/// Adds a job to the jobList if it is not null
		/// </summary>
		/// <param name="obj"></param>
		public void Add(LECJob obj)
		{
			// A null job is ignored. A job that is already in the list is added again.
			if(obj != null)
				jobList.Add(obj);
		}

		/// <summary>
		/// Clears the joblist of all jobs. Used when closing the active controller. 
		/// jobs are not deleted as they are in the BorlandControllerManager.Instance.
		/// </summary>
		public void ClearJobList()
		{
			// This only drops the references; the jobs themselves are not disposed here.
			jobList.Clear();
		}
	}
}
