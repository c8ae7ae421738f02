using System;
using System.IO;
using System.Xml.Serialization;
using FThetaDeflectionSystemLib;
using M3D;
using MarkLib;
using Xunit;

namespace Program.Tests
{
    /// <summary>
    /// FThetaDeflectionSystemLib: the F-theta scan-head model.
    /// </summary>
    public class FThetaDeflectionSystemTests
    {
        private static double Deg(double a, double b)
        {
            return Math.Atan2(a, b) * 180 / Math.PI;
        }

        [Fact]
        public void MoveToAPointInTheFieldGivesMirrorAnglesWithinTheLimits()
        {
            CFThetaDeflectionSystem ds = new CFThetaDeflectionSystem();
            CMark p = new CMark(new CVector(10, 5, -1));

            Assert.Equal(1, ds.MoveTo(p));

            // The beam turns about pivotX (height 120) in x and pivotY (height 110) in y, and each mirror
            // by half the beam's angle; the focus shift is the height.
            Assert.Equal(Deg(10, 120) / 2, p.mirror_x, 9);
            Assert.Equal(Deg(5, 110) / 2, p.mirror_y, 9);
            Assert.Equal(-1, p.z_shift, 9);
            Assert.InRange(p.mirror_x, ds.mirror_x_Min, ds.mirror_x_Max);
            Assert.InRange(p.mirror_y, ds.mirror_y_Min, ds.mirror_y_Max);
            Assert.Equal(0, p.error);
            // The beam ends on the target and p.beam points back up from it.
            Assert.Equal(10, ds.Beam[5].x, 9);
            Assert.True(p.beam.z > 0);
        }

        [Fact]
        public void MoveToAPointBeyondTheMirrorRangeIsFlaggedAsAnError()
        {
            CFThetaDeflectionSystem ds = new CFThetaDeflectionSystem();
            CMark p = new CMark(new CVector(60, 0, -1));

            Assert.Equal(1, ds.MoveTo(p));

            // The angle is still stored; only the error flag tells that it is beyond mirror_x_Max.
            Assert.Equal(Deg(60, 120) / 2, p.mirror_x, 9);
            Assert.True(p.mirror_x > ds.mirror_x_Max);
            Assert.Equal(1, p.error);
        }

        [Fact]
        public void ADeflectionSystemFileReplacesTheDefaultGeometry()
        {
            string fln = Path.Combine(Path.GetTempPath(), "ftheta_" + Guid.NewGuid().ToString("N") + ".xml");
            try
            {
                CFThetaDeflectionSystem saved = new CFThetaDeflectionSystem();
                saved.yRadius = 300;
                saved.mirror_x_Max = 30;
                using (FileStream fs = File.Create(fln))
                    new XmlSerializer(typeof(CFThetaDeflectionSystem)).Serialize(fs, saved);

                CFThetaDeflectionSystem ds = new CFThetaDeflectionSystem(fln);

                Assert.Equal(300, ds.yRadius);
                Assert.Equal(30, ds.mirror_x_Max);
                // The model is rebuilt from the loaded values: lens position for the new optical path.
                double d = 300 + ds.mirrorDistance + ds.lensMirrorDistance;
                Assert.Equal(ds.focalLength * d / (d - ds.focalLength), ds.lensShift0, 9);
                CMark p = new CMark(new CVector(60, 0, -1));
                ds.MoveTo(p);
                Assert.Equal(0, p.error);
            }
            finally
            {
                File.Delete(fln);
            }
        }
    }
}
