/*
 * Builds AutoCAD splines from fit points with end tangents, or by copying an existing spline.
 * Setters for the fit definition, the fit tolerance and the NURBS definition either write directly
 * while the spline has no ObjectId, or reopen the stored spline for write in a transaction and
 * commit. Because these properties use new, the routing applies only through a Splines reference.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace DOTNETARX
{
    public class Splines : Spline
    {
        public Splines()
        {
        }

        /// <summary>
        /// Order 4 gives a cubic curve, and a fit tolerance of 0.0 makes it pass through each fit
        /// point with the given start and end tangents.
        /// </summary>
        public Splines(Point3dCollection ptArr, Vector3d startTangent, Vector3d endTangent)
            : base(ptArr, startTangent, endTangent, 4, 0.0)
        {
        }

        public Splines(Spline spline)
        {
            // CopyFrom fills this unstored instance, so its setters write directly until it is
            // stored.
            CopyFrom(spline);
        }


        public new FitData FitData
        {
            get { return base.FitData; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.FitData = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // Passing true to GetObject also opens an erased spline. The fit data is
                    // assigned to the reopened entity and committed, since a transaction disposed
                    // without commit is rolled back.
                    Spline ent = (Spline)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    ent.FitData = value;
                    trans.Commit();
                }
            }
        }

        public new double FitTol
        {
            get { return base.FitTol; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.FitTol = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // The tolerance goes only to the stored entity here. Reading it through this
                    // instance afterwards returns this instance's own base value.
                    Spline ent = (Spline)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    ent.FitTol = value;
                    trans.Commit();
                }
            }
        }

        public new NurbsData NurbsData
        {
            get { return base.NurbsData; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.NurbsData = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // On a stored spline, the NURBS definition is replaced through the reopened
                    // entity within a single committed transaction.
                    Spline ent = (Spline)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    ent.NurbsData = value;
                    trans.Commit();
                }
            }
        }
    }
}
