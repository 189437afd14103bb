/*
 * Builds full AutoCAD ellipses in three ways: from a center and a major half-axis, from two
 * opposite corners of a bounding box, or by copying an existing ellipse. The Center, StartAngle,
 * EndAngle and RadiusRatio setters choose a path by ObjectId. An instance that is not yet in a
 * database is written to directly. A stored one is reopened for write in a transaction from
 * Tools.TransactionManager, changed and committed. These properties are declared with new, so this
 * routing only runs when the object is reached through an Ellipses reference.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace DOTNETARX
{
    public class Ellipses : Ellipse
    {
        public Ellipses()
        {
        }

        /// <summary>
        /// The major-axis point is turned into a vector from the origin, so it gives the half-axis
        /// direction and length relative to the center rather than an absolute position. The normal
        /// is fixed to +Z, and parameters 0 to 2π make a closed ellipse.
        /// </summary>
        public Ellipses(Point3d center, Point3d pointMajorAxis, double radiusRatio)
            : base(center, new Vector3d(0, 0, 1), pointMajorAxis.GetAsVector(), radiusRatio, 0, 2 * Math.PI)
        {
        }

        public Ellipses(Point3d pt1, Point3d pt2)
        {
            // т.к. у эллипса нет углов (если не задавать start-end параметр, где
            // можно указывать вершинный угол), то чтобы он выглядел как прямоугольник,
            // т.е. его высота \ ширина была в позиционированном направлении
            // высчитаем из сторон - оное.
            double dx = Math.Abs(pt1.X - pt2.X);
            // Only the X and Y differences are measured, so a Z difference between the corners
            // does not change the axes.
            double dy = Math.Abs(pt1.Y - pt2.Y);

            Point3d pointMajorAxis;
            // For corners (0,0) and (10,4), dx is 10 and dy is 4, and the ratio 0.4 is below 1.
            // The major half-axis becomes (5,0,0), and the ellipse spans 10 by 4 around the
            // midpoint.
            double radiusRatio = dy / dx;
            if (radiusRatio < 1)
                pointMajorAxis = new Point3d(dx / 2, 0, 0);
            else
            {
                // For corners (0,0) and (2,6), the ratio 3 is not below 1, so the major half-axis
                // turns vertical as (0,3,0) and the ratio is inverted to 1/3. A zero dx with a
                // positive dy gives an infinite ratio that also lands here and becomes 0.
                pointMajorAxis = new Point3d(0, dy / 2, 0);
                radiusRatio = 1 / radiusRatio;
            }

            // соответственно, центр = средней точке между отсчётными точками
            Point3d center = Tools.GetMidPoint(pt1, pt2);
            // The parameterless base constructor has already run, so Set supplies the whole
            // geometry at once from the computed center, +Z normal, axis vector and ratio.
            Set(center, new Vector3d(0, 0, 1), pointMajorAxis.GetAsVector(), radiusRatio, 0, 2 * Math.PI);
        }

        public Ellipses(Ellipse ellipse)
        {
            // CopyFrom fills this new, unstored instance from the given ellipse, so later setters
            // on it take the direct branch.
            CopyFrom(ellipse);
        }

        public new Point3d Center
        {
            get { return base.Center; }
            set
            {
                // для нового объекта нельзя начать транзакцию, если ещё нет базы. иначе исключение
                if (ObjectId == ObjectId.Null)
                {
                    base.Center = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // Passing true lets GetObject open the entity even if it is erased. The new
                    // center is written to the object the transaction returns, and Commit keeps
                    // it, because a transaction disposed without commit is rolled back.
                    Ellipse ellipse = (Ellipse)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    ellipse.Center = value;
                    trans.Commit();
                }
            }
        }

        public new double EndAngle
        {
            get { return base.EndAngle; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.EndAngle = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Ellipse ellipse = (Ellipse)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    ellipse.EndAngle = value;
                    trans.Commit();
                }
            }
        }

        public new double RadiusRatio
        {
            get { return base.RadiusRatio; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.RadiusRatio = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Ellipse ellipse = (Ellipse)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    ellipse.RadiusRatio = value;
                    trans.Commit();
                }
            }
        }

        public new double StartAngle
        {
            get { return base.StartAngle; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.StartAngle = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Ellipse ellipse = (Ellipse)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    ellipse.StartAngle = value;
                    trans.Commit();
                }
            }
        }
    }
}
