/*
 * Static helpers for plane geometry on 3D points and for putting a new entity into the working
 * database's current space, each call using its own committed transaction.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;

namespace DOTNETARX
{
    public class Tools
    {
        public static TransactionManager TransactionManager
        {
            get { return HostApplicationServices.WorkingDatabase.TransactionManager; }
        }

        /// <summary>
        /// The angle is in radians from the X axis in the XY plane, and Z stays the center's; for
        /// example center (1, 2, 0), angle π/2 and radius 3 give (1, 5, 0), up to rounding.
        /// </summary>
        public static Point3d GetPointAR(Point3d center, double angle, double radius)
        {
            return new Point3d(center.X + radius * Math.Cos(angle), center.Y + radius * Math.Sin(angle), center.Z);
        }

        public static Point3d GetMidPoint(Point3d pt1, Point3d pt2)
        {
            return new Point3d((pt1.X + pt2.X) / 2, (pt1.Y + pt2.Y) / 2, (pt1.Z + pt2.Z) / 2);
        }

        public static ObjectId AddEntity(Entity ent)
        {
            TransactionManager transMgr = Tools.TransactionManager;
            using (Transaction trans = transMgr.StartTransaction())
            {
                // The current space is opened for write, because appending changes it.
                BlockTableRecord space = (BlockTableRecord)trans.GetObject(HostApplicationServices.WorkingDatabase.CurrentSpaceId, OpenMode.ForWrite);
                ObjectId id = space.AppendEntity(ent);
                trans.AddNewlyCreatedDBObject(ent, true);
                trans.Commit();
                return id;
            }
        }
    }
}
