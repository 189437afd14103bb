/*
 * Builds AutoCAD hatches either from boundary entities that already have ObjectIds, or from 2D
 * points that are first turned into a boundary polyline and added to the drawing. A third
 * constructor copies an existing hatch. Every property setter follows one routing rule: while the
 * hatch has no ObjectId it writes to the base entity, and afterwards it opens the stored hatch for
 * write in a transaction, sets the value and commits. The constructors assign through these same
 * hidden properties before the hatch is stored, so they always take the direct branch. The
 * properties use new, so the routing applies only through a Hatches reference.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace DOTNETARX
{
    public class Hatches : Hatch
    {
        public Hatches()
        {
        }

        /// <summary>
        /// The steps run in a fixed order: plane and elevation, associativity, pattern, style, the
        /// outer loop, and finally EvaluateHatch(false). Evaluation comes last so that the loop and
        /// pattern are already in place. The hatch itself is not added to any database here, so its
        /// ObjectId stays null afterwards.
        /// </summary>
        public Hatches(ObjectIdCollection objIds, HatchPatternType patType, string patName, bool associativity)
        {
            // Each assignment here resolves to this class's own new property, and with no ObjectId
            // yet it sets the base value without starting a transaction.
            Normal = new Vector3d(0, 0, 1);
            Elevation = 0;
            Associative = associativity;
            SetHatchPattern(patType, patName);
            HatchStyle = HatchStyle.Normal;
            // The given entities are appended as a single external loop, and no inner loops are
            // added.
            AppendLoop((int)HatchLoopTypes.External, objIds);
            EvaluateHatch(false);
        }

        public Hatches(Point2dCollection ptArr, HatchPatternType patType, string patName, bool associativity)
        {
            // AppendLoop takes ObjectIds, so the polyline built from the points is added to the
            // drawing first through Tools.AddEntity. That boundary stays in the drawing as its own
            // entity, and when associativity is on the hatch is tied to it.
            Polylines boundary = new Polylines(ptArr, 0);
            ObjectIdCollection objIds = new ObjectIdCollection();
            objIds.Add(Tools.AddEntity(boundary));

            Normal = new Vector3d(0, 0, 1);
            Elevation = 0;
            Associative = associativity;
            SetHatchPattern(patType, patName);
            HatchStyle = HatchStyle.Normal;
            AppendLoop((int)HatchLoopTypes.External, objIds);
            EvaluateHatch(false);
        }

        /// <summary>
        /// CopyFrom fills this unstored instance from the given hatch, so its setters keep writing
        /// directly until it is added to a database.
        /// </summary>
        public Hatches(Hatch hatch)
        {
            CopyFrom(hatch);
        }


        public new bool Associative
        {
            // Each getter reads this instance's base value and never opens a transaction.
            get { return base.Associative; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.Associative = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // Passing true to GetObject also opens an erased hatch. The value goes to the
                    // object the transaction returns, and only Commit keeps it, because an
                    // uncommitted transaction is rolled back on dispose.
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.Associative = value;
                    trans.Commit();
                }
            }
        }

        public new double Elevation
        {
            get { return base.Elevation; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    // Both constructors set elevation to 0 alongside the +Z normal.
                    base.Elevation = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.Elevation = value;
                    trans.Commit();
                }
            }
        }

        public new double GradientAngle
        {
            get { return base.GradientAngle; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    // The gradient values are passed through without any range check, so whatever
                    // the base entity accepts or rejects decides the outcome.
                    base.GradientAngle = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.GradientAngle = value;
                    trans.Commit();
                }
            }
        }

        public new bool GradientOneColorMode
        {
            get { return base.GradientOneColorMode; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.GradientOneColorMode = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.GradientOneColorMode = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// GradientShift and ShadeTintValue are float, so double values need an explicit cast at
        /// the call site.
        /// </summary>
        public new float GradientShift
        {
            get { return base.GradientShift; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.GradientShift = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.GradientShift = value;
                    trans.Commit();
                }
            }
        }

        public new HatchObjectType HatchObjectType
        {
            get { return base.HatchObjectType; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.HatchObjectType = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // On a stored hatch, every property change opens and commits its own
                    // transaction, so setting several properties means several separate commits.
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.HatchObjectType = value;
                    trans.Commit();
                }
            }
        }

        public new HatchStyle HatchStyle
        {
            get { return base.HatchStyle; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    // Both constructors choose the Normal style before the loop is appended and
                    // the hatch is evaluated.
                    base.HatchStyle = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.HatchStyle = value;
                    trans.Commit();
                }
            }
        }

        public new Vector3d Normal
        {
            get { return base.Normal; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    // Both constructors fix the normal to +Z, so the hatch lies in a plane
                    // parallel to XY.
                    base.Normal = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.Normal = value;
                    trans.Commit();
                }
            }
        }

        public new double PatternAngle
        {
            get { return base.PatternAngle; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.PatternAngle = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // Pattern angle, double, scale and space each reopen the stored hatch
                    // separately. The value is written to the reopened object, not to base.
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.PatternAngle = value;
                    trans.Commit();
                }
            }
        }

        public new bool PatternDouble
        {
            get { return base.PatternDouble; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.PatternDouble = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.PatternDouble = value;
                    trans.Commit();
                }
            }
        }

        public new double PatternScale
        {
            get { return base.PatternScale; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.PatternScale = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.PatternScale = value;
                    trans.Commit();
                }
            }
        }

        public new double PatternSpace
        {
            get { return base.PatternSpace; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.PatternSpace = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.PatternSpace = value;
                    trans.Commit();
                }
            }
        }

        public new float ShadeTintValue
        {
            get { return base.ShadeTintValue; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.ShadeTintValue = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // Like the gradient setters, this passes the float through unchanged, and for
                    // a stored hatch it commits it in its own transaction.
                    Hatch hatch = (Hatch)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    hatch.ShadeTintValue = value;
                    trans.Commit();
                }
            }
        }
    }
}
