// Stand-in for OglCtrl, the OpenGL render control of the outside 3D projection suite. This is a renderer:
// a plain control that takes the calls FThetaDeflectionSystemLib (CFThetaDeflectionSystem.render) and
// DeflectionSystemLib make and draws nothing. Of what the calls set, only the view matrix is read back,
// so only it is kept.
using System;
using System.Windows.Forms;
using M3D;
using STL;

namespace OglCtrl
{
    public enum oglTextAlign
    {
        bottomleft,
        bottomright,
    }

    public class OGLControl : UserControl
    {
        private CMatrix viewMatrix = new CMatrix();

        public CMatrix oglGetViewMatrix()
        {
            return new CMatrix(viewMatrix);
        }

        public void oglSetViewMatrix(CMatrix m)
        {
            viewMatrix = new CMatrix(m);
        }

        public void oglColor3d(double r, double g, double b)
        {
            oglColor5d(r, g, b, 1, 1);
        }

        /// <summary>Red, green, blue, alpha and a fifth (shading) component.</summary>
        public void oglColor5d(double r, double g, double b, double a, double s)
        {
        }

        public void oglLineWidth(double w)
        {
        }

        public void oglBeginLines()
        {
        }

        public void oglBeginLineStrip()
        {
        }

        public void oglEnd()
        {
        }

        public void oglVertex3d(double x, double y, double z)
        {
        }

        public void oglVertex3d(CVector v)
        {
            oglVertex3d(v.x, v.y, v.z);
        }

        public void oglRenderStl(CStl stl, bool showNormals)
        {
        }

        public void oglRenderStlTranslucent(CStl stl, bool showNormals)
        {
        }

        public void oglText(string text, CVector position, oglTextAlign align)
        {
        }

        public void oglBalloon(string text, CVector position, int dx, int dy)
        {
        }
    }
}
