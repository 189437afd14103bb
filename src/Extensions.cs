/*
 * Wraps three AutoCAD dimension entity types (rotated, two-line angular and radial) so that
 * assigning a property works both before and after the entity is added to a drawing. Each wrapper
 * hides the base properties with `new` members. For the geometry properties it owns, a setter
 * checks whether the instance has an ObjectId. With no id it writes the value straight onto
 * itself; with an id it opens the stored entity for write in a transaction and commits there.
 * Style and text properties shared by all dimensions are handed to `Dimensions.Put*` helpers
 * instead. Because the members are hidden rather than overridden, this routing applies only when
 * the object is accessed through the wrapper type.
 */
using Autodesk.AutoCAD.Runtime;
using Autodesk.AutoCAD.Interop;
using Autodesk.AutoCAD.Interop.Common;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace DOTNETARX
{
    #region Dimensions
    /// <summary>
    /// Rotated (linear) dimension whose settable properties route through the database when the
    /// entity is stored; a reference typed as RotatedDimension calls the base setters and skips
    /// this routing.
    /// </summary>
    public class RotatedDimensions : RotatedDimension
    {
        /// <summary>
        /// Defaults are rotation 0, all three points at the origin, a null dimension text and
        /// ObjectId.Null as the dimension style id.
        /// </summary>
        public RotatedDimensions() : base(0, new Point3d(0, 0, 0), new Point3d(0, 0, 0), new Point3d(0, 0, 0), null, ObjectId.Null) { }
        /// <summary>
        /// Same as the base constructor except the style id is fixed to ObjectId.Null, so callers
        /// cannot choose a style here.
        /// </summary>
        public RotatedDimensions(double rotation, Point3d line1Point, Point3d line2Point, Point3d dimensionLinePoint, string dimensionText) : base(rotation, line1Point, line2Point, dimensionLinePoint, dimensionText, ObjectId.Null) { }
        /// <summary>
        /// Builds an empty base object with the parameterless base constructor, then copies the
        /// given dimension's data into it with CopyFrom.
        /// </summary>
        public RotatedDimensions(RotatedDimension rotatedDimension) { base.CopyFrom(rotatedDimension); }

        /// <summary>
        /// The getter reads this instance's own value without opening a transaction; only the
        /// setter distinguishes stored from unstored entities.
        /// </summary>
        public new Point3d DimLinePoint
        {
            get { return base.DimLinePoint; }
            set
            {
                // ObjectId.Null means the entity is not in a database yet, so no transaction is
                // possible and the value is set in memory only.
                if (base.ObjectId == ObjectId.Null) { base.DimLinePoint = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    // The third argument of GetObject is openErased, so an erased entity is still
                    // opened; the cast throws if the id refers to something other than a
                    // RotatedDimension.
                    RotatedDimension rotatedDimension = (RotatedDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    rotatedDimension.DimLinePoint = value;
                    // Without Commit, disposing the transaction at the end of the using block
                    // aborts it and the new value is discarded; an exception thrown before this
                    // line has the same effect.
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter as DimLinePoint, applied to the oblique angle of the extension
        /// lines.
        /// </summary>
        public new double Oblique
        {
            get { return base.Oblique; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.Oblique = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    RotatedDimension rotatedDimension = (RotatedDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    rotatedDimension.Oblique = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter, applied to the rotation of the dimension line.
        /// </summary>
        public new double Rotation
        {
            get { return base.Rotation; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.Rotation = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    RotatedDimension rotatedDimension = (RotatedDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    rotatedDimension.Rotation = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the first extension line's origin; each assignment starts and
        /// commits its own transaction, so setting several properties costs one transaction each.
        /// </summary>
        public new Point3d XLine1Point
        {
            get { return base.XLine1Point; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.XLine1Point = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    RotatedDimension rotatedDimension = (RotatedDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    rotatedDimension.XLine1Point = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the second extension line's origin.
        /// </summary>
        public new Point3d XLine2Point
        {
            get { return base.XLine2Point; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.XLine2Point = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    RotatedDimension rotatedDimension = (RotatedDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    rotatedDimension.XLine2Point = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// The remaining properties are common to every dimension type, so their setters pass this
        /// instance and the value to shared `Dimensions` helpers; the getters still read the base
        /// value directly.
        /// </summary>
        public new ObjectId DimensionStyle { get { return base.DimensionStyle; } set { Dimensions.PutDimenionStyle(this, value); } }
        public new string DimensionText { get { return base.DimensionText; } set { Dimensions.PutDimenionText(this, value); } }
        public new DimStyleTableRecord DimstyleData { get { return base.DimstyleData; } set { Dimensions.PutDimstyleData(this, value); } }
        public new double Elevation { get { return base.Elevation; } set { Dimensions.PutElevation(this, value); } }
        public new double HorizontalRotation { get { return base.HorizontalRotation; } set { Dimensions.PutHorizontalRotation(this, value); } }
        public new Vector3d Normal { get { return base.Normal; } set { Dimensions.PutNormal(this, value); } }
        public new AttachmentPoint TextAttachment { get { return base.TextAttachment; } set { Dimensions.PutTextAttachment(this, value); } }
        public new double TextLineSpacingFactor { get { return base.TextLineSpacingFactor; } set { Dimensions.PutTextLineSpacingFactor(this, value); } }
        public new LineSpacingStyle TextLineSpacingStyle { get { return base.TextLineSpacingStyle; } set { Dimensions.PutTextLineSpacingStyle(this, value); } }
        public new Point3d TextPosition { get { return base.TextPosition; } set { Dimensions.PutTextPosition(this, value); } }
        public new double TextRotation { get { return base.TextRotation; } set { Dimensions.PutTextRotation(this, value); } }
        public new bool UsingDefaultTextPosition { get { return base.UsingDefaultTextPosition; } set { Dimensions.PutUsingDefaultTextPosition(this, value); } }
    }

    /// <summary>
    /// Angular dimension measured between two lines, with the same stored-or-unstored setter
    /// routing as RotatedDimensions.
    /// </summary>
    public class LineAngularDimension2s : LineAngularDimension2
    {
        /// <summary>
        /// Leaves every point at the base class's defaults.
        /// </summary>
        public LineAngularDimension2s() { }
        /// <summary>
        /// Four explicit line endpoints plus the arc point; the style id is fixed to ObjectId.Null.
        /// </summary>
        public LineAngularDimension2s(Point3d line1Start, Point3d line1End, Point3d line2Start, Point3d line2End, Point3d arcPoint, string dimensionText) : base(line1Start, line1End, line2Start, line2End, arcPoint, dimensionText, ObjectId.Null) { }
        /// <summary>
        /// Vertex form: vertexPoint is passed as both line1Start and line2Start, so both lines
        /// start at the shared vertex. For example, vertex (0,0,0), line1End (10,0,0) and line2End
        /// (0,10,0) give two lines from the origin along X and Y.
        /// </summary>
        public LineAngularDimension2s(Point3d vertexPoint, Point3d line1End, Point3d line2End, Point3d arcPoint, string dimensionText) : base(vertexPoint, line1End, vertexPoint, line2End, arcPoint, dimensionText, ObjectId.Null) { }
        /// <summary>
        /// Copies another angular dimension's data into a newly built base object with CopyFrom.
        /// </summary>
        public LineAngularDimension2s(LineAngularDimension2 lineAngularDimension2) { base.CopyFrom(lineAngularDimension2); }

        /// <summary>
        /// The arc point sets where the dimension arc is placed; it uses the same null-id check and
        /// write transaction as the other point setters.
        /// </summary>
        public new Point3d ArcPoint
        {
            get { return base.ArcPoint; }
            set
            {
                // Without an ObjectId there is no stored entity to open, so the value goes
                // straight onto this instance.
                if (base.ObjectId == ObjectId.Null) { base.ArcPoint = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    LineAngularDimension2 lineAngularDimension2 = (LineAngularDimension2)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    lineAngularDimension2.ArcPoint = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the end of the first line.
        /// </summary>
        public new Point3d XLine1End
        {
            get { return base.XLine1End; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.XLine1End = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    LineAngularDimension2 lineAngularDimension2 = (LineAngularDimension2)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    lineAngularDimension2.XLine1End = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the start of the first line; with the vertex constructor this
        /// is also the vertex, so changing it alone moves only the first line's start.
        /// </summary>
        public new Point3d XLine1Start
        {
            get { return base.XLine1Start; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.XLine1Start = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    LineAngularDimension2 lineAngularDimension2 = (LineAngularDimension2)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    lineAngularDimension2.XLine1Start = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the end of the second line.
        /// </summary>
        public new Point3d XLine2End
        {
            get { return base.XLine2End; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.XLine2End = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    LineAngularDimension2 lineAngularDimension2 = (LineAngularDimension2)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    lineAngularDimension2.XLine2End = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the start of the second line, which equals XLine1Start when the
        /// vertex constructor is used.
        /// </summary>
        public new Point3d XLine2Start
        {
            get { return base.XLine2Start; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.XLine2Start = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    LineAngularDimension2 lineAngularDimension2 = (LineAngularDimension2)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    lineAngularDimension2.XLine2Start = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Shared dimension properties are delegated to the `Dimensions` helpers, the same as in
        /// RotatedDimensions.
        /// </summary>
        public new ObjectId DimensionStyle { get { return base.DimensionStyle; } set { Dimensions.PutDimenionStyle(this, value); } }
        public new string DimensionText { get { return base.DimensionText; } set { Dimensions.PutDimenionText(this, value); } }
        public new DimStyleTableRecord DimstyleData { get { return base.DimstyleData; } set { Dimensions.PutDimstyleData(this, value); } }
        public new double Elevation { get { return base.Elevation; } set { Dimensions.PutElevation(this, value); } }
        public new double HorizontalRotation { get { return base.HorizontalRotation; } set { Dimensions.PutHorizontalRotation(this, value); } }
        public new Vector3d Normal { get { return base.Normal; } set { Dimensions.PutNormal(this, value); } }
        public new AttachmentPoint TextAttachment { get { return base.TextAttachment; } set { Dimensions.PutTextAttachment(this, value); } }
        public new double TextLineSpacingFactor { get { return base.TextLineSpacingFactor; } set { Dimensions.PutTextLineSpacingFactor(this, value); } }
        public new LineSpacingStyle TextLineSpacingStyle { get { return base.TextLineSpacingStyle; } set { Dimensions.PutTextLineSpacingStyle(this, value); } }
        public new Point3d TextPosition { get { return base.TextPosition; } set { Dimensions.PutTextPosition(this, value); } }
        public new double TextRotation { get { return base.TextRotation; } set { Dimensions.PutTextRotation(this, value); } }
        public new bool UsingDefaultTextPosition { get { return base.UsingDefaultTextPosition; } set { Dimensions.PutUsingDefaultTextPosition(this, value); } }
    }

    /// <summary>
    /// Radial dimension wrapper with the same stored-or-unstored setter routing as the other two
    /// wrappers.
    /// </summary>
    public class RadialDimensions : RadialDimension
    {
        /// <summary>
        /// Leaves center, chord point and leader length at the base class's defaults.
        /// </summary>
        public RadialDimensions() { }
        /// <summary>
        /// Chord point form: the radius is implied by the distance from center to chordPoint; the
        /// style id is fixed to ObjectId.Null.
        /// </summary>
        public RadialDimensions(Point3d center, Point3d chordPoint, double leaderLength, string dimensionText) : base(center, chordPoint, leaderLength, dimensionText, ObjectId.Null) { }
        /// <summary>
        /// Polar form: the chord point passed to the base constructor is computed by
        /// Tools.GetPointAR from center, angle and radius, so this overload differs from the
        /// previous one only in how that point is supplied.
        /// </summary>
        public RadialDimensions(Point3d center, double radius, double angle, double leaderLength, string dimensionText) : base(center, Tools.GetPointAR(center, angle, radius), leaderLength, dimensionText, ObjectId.Null) { }
        /// <summary>
        /// Copies another radial dimension's data into a newly built base object with CopyFrom.
        /// </summary>
        public RadialDimensions(RadialDimension radialDimension) { base.CopyFrom(radialDimension); }

        /// <summary>
        /// Moving the center through this setter does not move ChordPoint, so the measured radius
        /// changes unless both are set.
        /// </summary>
        public new Point3d Center
        {
            get { return base.Center; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.Center = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    RadialDimension radialDimension = (RadialDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    radialDimension.Center = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the point on the circle or arc that the dimension measures to.
        /// </summary>
        public new Point3d ChordPoint
        {
            get { return base.ChordPoint; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.ChordPoint = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    RadialDimension radialDimension = (RadialDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    radialDimension.ChordPoint = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// Same two-path setter for the leader length.
        /// </summary>
        public new double LeaderLength
        {
            get { return base.LeaderLength; }
            set
            {
                if (base.ObjectId == ObjectId.Null) { base.LeaderLength = value; return; }
                TransactionManager tm = Tools.TransactionManager;
                using (Transaction t = tm.StartTransaction())
                {
                    RadialDimension radialDimension = (RadialDimension)tm.GetObject(base.ObjectId, OpenMode.ForWrite, true);
                    radialDimension.LeaderLength = value;
                    t.Commit();
                }
            }
        }
        /// <summary>
        /// As in the other wrappers, shared properties go through the `Dimensions` helpers with
        /// this instance, and each getter returns the base value unchanged.
        /// </summary>
        public new ObjectId DimensionStyle { get { return base.DimensionStyle; } set { Dimensions.PutDimenionStyle(this, value); } }
        public new string DimensionText { get { return base.DimensionText; } set { Dimensions.PutDimenionText(this, value); } }
        public new DimStyleTableRecord DimstyleData { get { return base.DimstyleData; } set { Dimensions.PutDimstyleData(this, value); } }
        public new double Elevation { get { return base.Elevation; } set { Dimensions.PutElevation(this, value); } }
        public new double HorizontalRotation { get { return base.HorizontalRotation; } set { Dimensions.PutHorizontalRotation(this, value); } }
        public new Vector3d Normal { get { return base.Normal; } set { Dimensions.PutNormal(this, value); } }
        public new AttachmentPoint TextAttachment { get { return base.TextAttachment; } set { Dimensions.PutTextAttachment(this, value); } }
        public new double TextLineSpacingFactor { get { return base.TextLineSpacingFactor; } set { Dimensions.PutTextLineSpacingFactor(this, value); } }
        public new LineSpacingStyle TextLineSpacingStyle { get { return base.TextLineSpacingStyle; } set { Dimensions.PutTextLineSpacingStyle(this, value); } }
        public new Point3d TextPosition { get { return base.TextPosition; } set { Dimensions.PutTextPosition(this, value); } }
        public new double TextRotation { get { return base.TextRotation; } set { Dimensions.PutTextRotation(this, value); } }
        public new bool UsingDefaultTextPosition { get { return base.UsingDefaultTextPosition; } set { Dimensions.PutUsingDefaultTextPosition(this, value); } }
    }
    #endregion
}
