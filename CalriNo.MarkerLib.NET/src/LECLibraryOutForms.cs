using System.Drawing;
using CalriNo.LECDefinitions;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// The out forms of LECLibrary's GetLECObjectVectors, GetLECObjectPixels and GetLECObjectIndex:
	/// LECJob.EditingAndPropertyChanges.cs calls them with out arguments, while LECLibrary and its other callers
	/// pass ref. C# cannot overload a method on ref against out, so these are extension methods,
	/// which the compiler takes only where the ref form does not apply. Each starts the results
	/// empty and asks the ref form.
	/// </summary>
	internal static class LECLibraryOutForms
	{
		internal static LECResponse GetLECObjectVectors(this LECLibrary library, LECJob jobReference, LECBase objReference, VectorlistType listType, out float[] vectorList, out float[] displayList)
		{
			vectorList = null;
			displayList = null;
			return library.GetLECObjectVectors(jobReference, objReference, listType, ref vectorList, ref displayList);
		}

		internal static LECResponse GetLECObjectPixels(this LECLibrary library, LECJob jobReference, LECBase objReference, out byte[] pixelBytes, out Size arraySize)
		{
			pixelBytes = null;
			arraySize = Size.Empty;
			return library.GetLECObjectPixels(jobReference, objReference, ref pixelBytes, ref arraySize);
		}

		internal static LECResponse GetLECObjectIndex(this LECLibrary library, LECJob jobReference, LECBase objReference, out int objectIndex)
		{
			objectIndex = 0;
			return library.GetLECObjectIndex(jobReference, objReference, ref objectIndex);
		}
	}
}
