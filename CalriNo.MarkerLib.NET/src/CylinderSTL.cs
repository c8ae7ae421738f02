using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using M3D;

namespace CalriNo.MarkerLib.NET
{
	/// <summary>
	/// CylinderSTL
	/// </summary>
	public sealed class CylinderSTL:BaseSTL
	{
		#region Data
		/// <summary>
		/// cylinderStartRadius
		/// </summary>
		private double cylinderStartRadius = 25000;
		/// <summary>
		/// cylinderEndRadius
		/// </summary>
		private double cylinderEndRadius = 25000;
		/// <summary>
		/// cylinderLength
		/// </summary>
		private double cylinderLength = 100000;
		/// <summary>
		/// cylinderArc
		/// </summary>
		private double cylinderArc = 360;
		#endregion

		#region Constructor
		/// <summary>
		/// Constructor
		/// </summary>
		/// <param name="parentModel"></param>
		public CylinderSTL(ProjectionModel parentModel) : base(parentModel)
		{
			// The stored geometry replaces the field defaults, so the model always follows the
			// parent model's settings.
			cylinderStartRadius = parentModel.CylinderStartRadius;
			cylinderEndRadius = parentModel.CylinderEndRadius;
			cylinderLength = parentModel.CylinderLength;
			cylinderArc = parentModel.CylinderArc;
		}
		#endregion

		#region Implementation
		/// <summary>
		/// ToString
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			
			return LocStr.GetLocStr(4227);
		}
		/// <summary>
		/// GetCStl
		/// </summary>
		/// <param name="stl"></param>
		/// <returns></returns>
		public override LECResponse GetCStl(ref STL.CStl stl)
		{
			// Create a simple 3D STL model of a cylinder
			stl = new STL.CStl(STL.CStl.Cone(new CVector(0,0,0),new CVector(0,0,0), cylinderStartRadius*2/1e3, cylinderEndRadius*2/1e3, cylinderLength/1e3));
			// Align the cylinder along the X axis
			CMatrix m = new CMatrix();
			// The order matters because each call applies after the previous one; swapping the two
			// rotations gives a different axis.
			m.rotx(90); m.rotz(90);
			// Inputs are scaled by 1/1000, so the default length of 100000 becomes 100 and the
			// cylinder runs from -50 to +50 along the axis; shifting by the start radius lowers
			// the model by one radius, which would put its surface on zero.
			m.tran(new CVector(-cylinderLength/2e3, 0, -cylinderStartRadius/1e3));
			// recalculate and reindex follow the transform so that the derived mesh data matches
			// the moved vertices.
			stl.transform(m);
			stl.recalculate();
			stl.reindex();
			return LECResponse.leSuccess;
		}
		#endregion
	}
}
