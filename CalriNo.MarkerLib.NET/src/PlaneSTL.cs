using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using M3D;
using STL;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// Generic-STL class that handles marking a plane over the entire work area.
	/// This can be useful if a mask doesn't cover more than one surface, you want to simplify
	/// the 3D STL profile (no need to have a huge file), etc.
	/// </summary>
	public sealed class PlaneSTL : BaseSTL
	{
		#region Construction
		private double planeLength = 300000.0;
		private double planeWidth = 300000.0;
		private double planeHeight = 1.0;

		/// <summary>
		/// The plane will be big enough to mark an entire marking area without extraordinary movements.
		/// </summary>
		public PlaneSTL(ProjectionModel parentModel)
			: base(parentModel)
		{
			// The field defaults are replaced at once by the model's sizes, which are in
			// micrometres like the defaults.
			planeLength = parentModel.PlaneLength;
			planeWidth = parentModel.PlaneWidth;
			planeHeight = parentModel.PlaneHeight;
		}
		#endregion

		#region Overrides
		public override string ToString()
		{
			return LocStr.GetLocStr(4228);
		}

		public override LECResponse GetCStl(ref CStl stl)
		{
			// create the box (in mm)
			stl = new STL.CStl(CStl.box(planeLength / 1000.0, planeWidth / 1000.0, planeHeight / 1000.0));

			// move the plane to be centered at the origin and centered at the marking area.
			CMatrix tm = new CMatrix();
			// Dividing by 1000 gives millimetres; a 300000 by 300000 by 1 plane becomes 300 by 300
			// by 0.001 mm, shifted by -150, -150, -0.001.
			tm.tran(new CVector(-planeLength * 0.5 / 1000.0, -planeWidth * 0.5 / 1000.0, -planeHeight / 1000.0));
			stl.transform(tm);

			// Run after the transform so derived data matches the moved vertices.
			stl.recalculate();
			stl.reindex();

			return LECResponse.Ok;
		}
		#endregion
	}
}
