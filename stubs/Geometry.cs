// A stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.Geometry), written for DOTNETARX's callers; it is not AutoCAD.
using System.Collections.Generic;

namespace Autodesk.AutoCAD.Geometry
{
    public readonly record struct Point3d(double X, double Y, double Z)
    {
        public Vector3d GetAsVector()
        {
            return new Vector3d(X, Y, Z);
        }

        public override string ToString()
        {
            return "(" + X + "," + Y + "," + Z + ")";
        }
    }

    public readonly record struct Vector3d(double X, double Y, double Z)
    {
        public override string ToString()
        {
            return "(" + X + "," + Y + "," + Z + ")";
        }
    }

    public readonly record struct Point2d(double X, double Y);

    public class Point2dCollection : List<Point2d>
    {
    }

    public class Point3dCollection : List<Point3d>
    {
    }
}
