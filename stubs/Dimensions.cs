// A stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices), written for DOTNETARX's callers; it is not AutoCAD.
// The dimensions hold their points and settings as plain properties: nothing is measured or drawn.
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public class DimStyleTableRecord
    {
    }

    public abstract class Dimension : Entity
    {
        protected Dimension()
        {
        }

        protected Dimension(string dimensionText, ObjectId dimensionStyle)
        {
            DimensionText = dimensionText;
            DimensionStyle = dimensionStyle;
        }

        public ObjectId DimensionStyle { get; set; }
        public string DimensionText { get; set; }
        public DimStyleTableRecord DimstyleData { get; set; }
        public double Elevation { get; set; }
        public double HorizontalRotation { get; set; }
        /// <summary>
        /// This starts as the default Vector3d value rather than the Z axis that a new AutoCAD
        /// dimension has.
        /// </summary>
        public Vector3d Normal { get; set; }
        public AttachmentPoint TextAttachment { get; set; }
        public double TextLineSpacingFactor { get; set; }
        public LineSpacingStyle TextLineSpacingStyle { get; set; }
        public Point3d TextPosition { get; set; }
        public double TextRotation { get; set; }
        public bool UsingDefaultTextPosition { get; set; }
    }

    public class AlignedDimension : Dimension
    {
        public AlignedDimension()
        {
        }

        public AlignedDimension(Point3d line1Point, Point3d line2Point, Point3d dimensionLinePoint, string dimensionText, ObjectId dimensionStyle)
            : base(dimensionText, dimensionStyle)
        {
            XLine1Point = line1Point;
            XLine2Point = line2Point;
            DimLinePoint = dimensionLinePoint;
        }

        public Point3d DimLinePoint { get; set; }
        public double Oblique { get; set; }
        public Point3d XLine1Point { get; set; }
        public Point3d XLine2Point { get; set; }
    }

    public class RotatedDimension : Dimension
    {
        public RotatedDimension()
        {
        }

        public RotatedDimension(double rotation, Point3d line1Point, Point3d line2Point, Point3d dimensionLinePoint, string dimensionText, ObjectId dimensionStyle)
            : base(dimensionText, dimensionStyle)
        {
            Rotation = rotation;
            XLine1Point = line1Point;
            XLine2Point = line2Point;
            DimLinePoint = dimensionLinePoint;
        }

        public Point3d DimLinePoint { get; set; }
        public double Oblique { get; set; }
        public double Rotation { get; set; }
        public Point3d XLine1Point { get; set; }
        public Point3d XLine2Point { get; set; }
    }

    public class LineAngularDimension2 : Dimension
    {
        public LineAngularDimension2()
        {
        }

        public LineAngularDimension2(Point3d line1Start, Point3d line1End, Point3d line2Start, Point3d line2End, Point3d arcPoint, string dimensionText, ObjectId dimensionStyle)
            : base(dimensionText, dimensionStyle)
        {
            XLine1Start = line1Start;
            XLine1End = line1End;
            XLine2Start = line2Start;
            XLine2End = line2End;
            ArcPoint = arcPoint;
        }

        public Point3d ArcPoint { get; set; }
        public Point3d XLine1End { get; set; }
        public Point3d XLine1Start { get; set; }
        public Point3d XLine2End { get; set; }
        public Point3d XLine2Start { get; set; }
    }

    public class RadialDimension : Dimension
    {
        public RadialDimension()
        {
        }

        public RadialDimension(Point3d center, Point3d chordPoint, double leaderLength, string dimensionText, ObjectId dimensionStyle)
            : base(dimensionText, dimensionStyle)
        {
            Center = center;
            ChordPoint = chordPoint;
            LeaderLength = leaderLength;
        }

        public Point3d Center { get; set; }
        public Point3d ChordPoint { get; set; }
        public double LeaderLength { get; set; }
    }

    public class DiametricDimension : Dimension
    {
        public DiametricDimension()
        {
        }

        public DiametricDimension(Point3d chordPoint, Point3d farChordPoint, double leaderLength, string dimensionText, ObjectId dimensionStyle)
            : base(dimensionText, dimensionStyle)
        {
            ChordPoint = chordPoint;
            FarChordPoint = farChordPoint;
            LeaderLength = leaderLength;
        }

        public Point3d ChordPoint { get; set; }
        public Point3d FarChordPoint { get; set; }
        public double LeaderLength { get; set; }
    }
}
