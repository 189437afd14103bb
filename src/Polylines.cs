/*
 * Builds a closed polyline of straight segments through the given 2D points in their order, each
 * segment with one constant width.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;

namespace DOTNETARX
{
    public class Polylines : Polyline
    {
        public Polylines(Point2dCollection ptArr, double width)
        {
            for (int i = 0; i < ptArr.Count; i++)
            {
                AddVertexAt(i, ptArr[i], 0, width, width);
            }
            Closed = true;
        }
    }
}
