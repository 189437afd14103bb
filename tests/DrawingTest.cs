using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

// AutoCAD has one working drawing per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DOTNETARX.Tests
{
    // Each test draws in a new working drawing, as a plug-in does in AutoCAD's.
    public abstract class DrawingTest
    {
        /// <summary>
        /// Each test gets a new drawing, so no entity from an earlier test is in it. This needs the
        /// tests to run one at a time.
        /// </summary>
        protected DrawingTest()
        {
            HostApplicationServices.WorkingDatabase = new Database(true, true);
        }

        // Reads the drawing's object back in a new transaction.
        protected static T Open<T>(ObjectId id) where T : DBObject
        {
            TransactionManager transMgr = Tools.TransactionManager;
            using (Transaction trans = transMgr.StartTransaction())
            {
                return (T)trans.GetObject(id, OpenMode.ForRead);
            }
        }

        protected static void AssertPoint(double x, double y, double z, Point3d actual)
        {
            // Points built with sin and cos are compared to 9 decimal places.
            Assert.Equal(x, actual.X, 9);
            Assert.Equal(y, actual.Y, 9);
            Assert.Equal(z, actual.Z, 9);
        }
    }
}
