// A stand-in for AutoCAD's .NET API (Autodesk.AutoCAD.DatabaseServices), written for DOTNETARX's callers; it is not AutoCAD.
// The entities hold their data as plain properties: no geometry engine and no drawing on screen.
using System;
using System.Collections.Generic;
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.Geometry;

namespace Autodesk.AutoCAD.DatabaseServices
{
    public enum FlowDirection
    {
        TopToBottom,
        BottomToTop
    }

    public enum AttachmentPoint
    {
        TopLeft = 1,
        TopCenter,
        TopRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        BottomLeft,
        BottomCenter,
        BottomRight
    }

    public enum LineSpacingStyle
    {
        AtLeast = 1,
        Exactly
    }

    public enum TextHorizontalMode
    {
        TextLeft,
        TextCenter,
        TextRight
    }

    public enum TextVerticalMode
    {
        TextBase,
        TextBottom,
        TextVerticalMid,
        TextTop
    }

    public enum HatchPatternType
    {
        UserDefined,
        PreDefined,
        CustomDefined
    }

    public enum HatchLoopTypes
    {
        External = 1
    }

    public enum HatchStyle
    {
        Normal,
        Outer,
        Ignore
    }

    public enum HatchObjectType
    {
        HatchObject,
        GradientObject
    }

    public class Ellipse : Entity
    {
        public Ellipse()
        {
        }

        public Ellipse(Point3d center, Vector3d unitNormal, Vector3d majorAxis, double radiusRatio, double startAngle, double endAngle)
        {
            Set(center, unitNormal, majorAxis, radiusRatio, startAngle, endAngle);
        }

        public Point3d Center { get; set; }
        public Vector3d MajorAxis { get; private set; }
        public double RadiusRatio { get; set; }
        public double StartAngle { get; set; }
        public double EndAngle { get; set; }

        /// <summary>
        /// unitNormal is dropped and radiusRatio goes unchecked, unlike AutoCAD, which keeps the
        /// normal and throws for a ratio that is not above 0 and at most 1.
        /// </summary>
        public void Set(Point3d center, Vector3d unitNormal, Vector3d majorAxis, double radiusRatio, double startAngle, double endAngle)
        {
            Center = center;
            MajorAxis = majorAxis;
            RadiusRatio = radiusRatio;
            StartAngle = startAngle;
            EndAngle = endAngle;
        }
    }

    public class FitData
    {
        private readonly Point3d[] fitPoints;

        internal FitData(Point3dCollection fitPoints, Vector3d startTangent, Vector3d endTangent, int degree)
        {
            this.fitPoints = fitPoints.ToArray();
            StartTangent = startTangent;
            EndTangent = endTangent;
            Degree = degree;
        }

        public Vector3d StartTangent { get; private set; }
        public Vector3d EndTangent { get; private set; }
        public int Degree { get; private set; }

        public Point3dCollection GetFitPoints()
        {
            Point3dCollection points = new Point3dCollection();
            points.AddRange(fitPoints);
            return points;
        }
    }

    public class NurbsData
    {
    }

    public class Spline : Entity
    {
        public Spline()
        {
        }

        // A spline of order k has degree k - 1.
        public Spline(Point3dCollection fitPoints, Vector3d startTangent, Vector3d endTangent, int order, double fitTolerance)
        {
            FitData = new FitData(fitPoints, startTangent, endTangent, order - 1);
            FitTol = fitTolerance;
        }

        public FitData FitData { get; set; }
        public double FitTol { get; set; }
        /// <summary>
        /// This stays null for a spline built from fit points, whereas AutoCAD computes the control
        /// points and knots for it.
        /// </summary>
        public NurbsData NurbsData { get; set; }
    }

    public class Polyline : Entity
    {
        private Point2d[] vertices = new Point2d[0];

        public bool Closed { get; set; }

        public int NumberOfVertices
        {
            get { return vertices.Length; }
        }

        /// <summary>
        /// Only the point is kept, and bulge and both widths are dropped, unlike AutoCAD, which
        /// stores them for each vertex.
        /// </summary>
        public void AddVertexAt(int index, Point2d pt, double bulge, double startWidth, double endWidth)
        {
            List<Point2d> points = new List<Point2d>(vertices);
            points.Insert(index, pt);
            vertices = points.ToArray();
        }

        public Point2d GetPoint2dAt(int index)
        {
            return vertices[index];
        }
    }

    public class Hatch : Entity
    {
        private ObjectId[] associatedIds = new ObjectId[0];

        public bool Associative { get; set; }
        public double Elevation { get; set; }
        public double GradientAngle { get; set; }
        public bool GradientOneColorMode { get; set; }
        public float GradientShift { get; set; }
        public HatchObjectType HatchObjectType { get; set; }
        public HatchStyle HatchStyle { get; set; }
        public Vector3d Normal { get; set; }
        public int NumberOfLoops { get; private set; }
        public double PatternAngle { get; set; }
        public bool PatternDouble { get; set; }
        public string PatternName { get; private set; }
        public double PatternScale { get; set; }
        public double PatternSpace { get; set; }
        public HatchPatternType PatternType { get; private set; }
        public float ShadeTintValue { get; set; }

        public void SetHatchPattern(HatchPatternType patType, string patName)
        {
            PatternType = patType;
            PatternName = patName;
        }

        // Each boundary is opened in the drawing, as AutoCAD does: one that is not there throws.
        public void AppendLoop(int loopType, ObjectIdCollection dbObjIds)
        {
            // loopType is ignored, unlike AutoCAD, which records a type for each loop.
            foreach (ObjectId id in dbObjIds)
                HostApplicationServices.WorkingDatabase.Get(id);
            List<ObjectId> ids = new List<ObjectId>(associatedIds);
            ids.AddRange(dbObjIds);
            associatedIds = ids.ToArray();
            NumberOfLoops++;
        }

        // No geometry engine: there are no pattern lines to compute.
        public void EvaluateHatch(bool underEstimateNumLines)
        {
        }

        public ObjectIdCollection GetAssociatedObjectIds()
        {
            ObjectIdCollection ids = new ObjectIdCollection();
            ids.AddRange(associatedIds);
            return ids;
        }
    }

    public class TableRegion
    {
    }

    public class Table : Entity
    {
        public Point3d Position { get; set; }
        public virtual Vector3d Direction { get; set; }
        public virtual FlowDirection FlowDirection { get; set; }
        public virtual double Height { get; set; }
        public virtual double HorizontalCellMargin { get; set; }
        public virtual bool IsHeaderSuppressed { get; set; }
        public virtual bool IsTitleSuppressed { get; set; }
        public virtual int NumColumns { get; set; }
        public virtual int NumRows { get; set; }
        public virtual TableRegion SubSelection { get; set; }
        public virtual ObjectId TableStyle { get; set; }
        public virtual double VerticalCellMargin { get; set; }
        public virtual double Width { get; set; }
    }

    public class MText : Entity
    {
        public AttachmentPoint Attachment { get; set; }
        public bool BackgroundFill { get; set; }
        public Color BackgroundFillColor { get; set; }
        public double BackgroundScaleFactor { get; set; }
        public Transparency BackgroundTransparency { get; set; }
        public string Contents { get; set; }
        public Vector3d Direction { get; set; }
        public FlowDirection FlowDirection { get; set; }
        /// <summary>
        /// Any value is kept, unlike AutoCAD, which rejects a line spacing factor outside 0.25 to
        /// 4.0.
        /// </summary>
        public double LineSpacingFactor { get; set; }
        public LineSpacingStyle LineSpacingStyle { get; set; }
        public Point3d Location { get; set; }
        public Vector3d Normal { get; set; }
        public double Rotation { get; set; }
        public double TextHeight { get; set; }
        public ObjectId TextStyle { get; set; }
        public bool UseBackgroundColor { get; set; }
        public double Width { get; set; }
    }

    public class DBText : Entity
    {
        /// <summary>
        /// Nothing links this to Position, unlike AutoCAD, where Position follows from
        /// AlignmentPoint, once the alignment is adjusted, for text that is not left- and
        /// base-aligned.
        /// </summary>
        public Point3d AlignmentPoint { get; set; }
        public double Height { get; set; }
        public TextHorizontalMode HorizontalMode { get; set; }
        public bool IsMirroredInX { get; set; }
        public bool IsMirroredInY { get; set; }
        public Vector3d Normal { get; set; }
        public double Oblique { get; set; }
        public Point3d Position { get; set; }
        public double Rotation { get; set; }
        public string TextString { get; set; }
        public ObjectId TextStyle { get; set; }
        public double Thickness { get; set; }
        public TextVerticalMode VerticalMode { get; set; }
        public double WidthFactor { get; set; }
    }
}
