/*
 * BaseSTL ties a mesh source to its ProjectionModel and answers AL_ERROR_NOT_IMPLEMENTED unless a
 * subclass overrides GetCStl. SphereSTL takes its radius from the model at construction and builds
 * a new sphere mesh on each GetCStl call.
 */
using STL;
using CalriNo.LECDefinitions;
using CalriNo.LocalizedStrings;
using System.ComponentModel;

namespace CalriNo.MarkerLib.NET
{
    public abstract class BaseSTL : GlobalizedObject
    {
        protected BaseSTL(ProjectionModel parentModel)
        { 
            this.parentModel = parentModel;
            instanceProperties = TypeDescriptor.GetProperties(this);
        }

        private PropertyDescriptorCollection instanceProperties;
        internal double yMirrorToTarget = 0;

        private ProjectionModel parentModel;
        [Browsable(false)]
        public ProjectionModel ParentModel 
        { 
            get { return parentModel; }
            set { parentModel = value; }
        }

        public virtual LECResponse GetCStl(ref CStl stl)
        {
            return LECResponse.AL_ERROR_NOT_IMPLEMENTED;
        }
    }

    public sealed class SphereSTL : BaseSTL
    {
        private double sphereRadius = 25000;
        private double triangleResolution = 5;

        public SphereSTL(ProjectionModel parentModel)
            : base(parentModel)
        {
            // The 25000 default is replaced here, so a later change to the model's SphereRadius
            // does not reach this object.
            this.sphereRadius = parentModel.SphereRadius;
        }

        public override string ToString()
        {
            return LocStr.GetLocStr(4233);
        }

        public override LECResponse GetCStl(ref CStl stl)
        {
            // The radius is divided by 1000 for the mesh, so 25000 becomes 25, and the new mesh
            // replaces whatever stl held.
            stl = new CStl(CStl.Sphere(sphereRadius / 1000.0f, triangleResolution));

            M3D.CMatrix mat = new M3D.CMatrix();
            // Moves the mesh down the z axis by that same scaled radius, which is -25 for a radius
            // of 25000.
            M3D.CVector trans = new M3D.CVector(0, 0, -(sphereRadius / 1000.0));
            mat.tran(trans);

             stl.transform(mat);
            stl.recalculate();
            stl.reindex();

            return LECResponse.AL_OK;
        }
    }
}
