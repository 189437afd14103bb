/*
 * Checks the ellipse, spline, hatch, table, multiline text and text wrappers. Each constructor
 * must derive the expected geometry. Most tests set one property before Tools.AddEntity and
 * another after it, then reopen the entity with DrawingTest.Open to find both in the drawing. The
 * last test passes entities read back from the drawing to each wrapper's copy constructor, the
 * five dimension types included. The copy must keep the data and have no ObjectId yet. Stored adds
 * an entity and reopens it in one call.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace DOTNETARX.Tests
{
    public class EntityTests : DrawingTest
    {
        [Fact]
        public void EllipseFromCenterAxisPointAndRatio()
        {
            // The arguments are centre, major axis and radius ratio. The second argument is taken
            // as the axis vector itself, not as a point relative to the centre, so (3,0,0) gives
            // MajorAxis (3,0,0) although the centre is (1,2). EndAngle defaults to 2π, a full
            // ellipse.
            Ellipses ellipse = new Ellipses(new Point3d(1, 2, 0), new Point3d(3, 0, 0), 0.5);

            Assert.Equal(new Point3d(1, 2, 0), ellipse.Center);
            Assert.Equal(new Vector3d(3, 0, 0), ellipse.MajorAxis);
            Assert.Equal(0.5, ellipse.RadiusRatio);
            Assert.Equal(2 * Math.PI, ellipse.EndAngle);
        }

        [Theory]
        [InlineData(0, 0, 10, 4, 5, 2, 5, 0)]
        [InlineData(4, 10, 0, 0, 2, 5, 0, 5)]
        public void EllipseFromTwoCornersFitsTheBox(double x1, double y1, double x2, double y2, double cx, double cy, double ax, double ay)
        {
            // The two points are opposite corners. Row one, (0,0) and (10,4): centre (5,2); the
            // box is wider than tall, so the major axis is half the width, (5,0), and the ratio is
            // 4/10. Row two, (4,10) and (0,0): centre (2,5); the box is taller than wide, so the
            // axis is (0,5) and the ratio is again 4/10. The ratio is compared to 9 decimals.
            Ellipses ellipse = new Ellipses(new Point3d(x1, y1, 0), new Point3d(x2, y2, 0));

            Assert.Equal(new Point3d(cx, cy, 0), ellipse.Center);
            Assert.Equal(new Vector3d(ax, ay, 0), ellipse.MajorAxis);
            Assert.Equal(0.4, ellipse.RadiusRatio, 9);
        }

        [Fact]
        public void EllipseCenterAndEndAngleSetInTheDrawing()
        {
            Ellipses ellipse = new Ellipses(new Point3d(0, 0, 0), new Point3d(10, 4, 0));
            // StartAngle is set before adding and EndAngle after. The reopened ellipse shows that
            // both the value set before adding and the setters called after it end up in the
            // drawing.
            ellipse.StartAngle = 0.5;
            ObjectId id = Tools.AddEntity(ellipse);

            ellipse.Center = new Point3d(7, 8, 0);
            ellipse.EndAngle = Math.PI;

            Ellipse stored = Open<Ellipse>(id);
            Assert.Equal(0.5, stored.StartAngle);
            Assert.Equal(new Point3d(7, 8, 0), stored.Center);
            Assert.Equal(Math.PI, stored.EndAngle);
        }

        [Fact]
        public void SplineFromFitPointsAndTangentsThenFitTolSetInTheDrawing()
        {
            Point3dCollection points = new Point3dCollection { new Point3d(0, 0, 0), new Point3d(5, 5, 0), new Point3d(10, 0, 0) };
            // Fit points with start and end tangents. The resulting fit data has degree 3, and
            // FitTol starts at 0.
            Splines spline = new Splines(points, new Vector3d(1, 0, 0), new Vector3d(0, -1, 0));

            Assert.Equal(points, spline.FitData.GetFitPoints());
            Assert.Equal(new Vector3d(1, 0, 0), spline.FitData.StartTangent);
            Assert.Equal(new Vector3d(0, -1, 0), spline.FitData.EndTangent);
            Assert.Equal(3, spline.FitData.Degree);
            Assert.Equal(0.0, spline.FitTol);

            spline.FitTol = 0.25;
            ObjectId id = Tools.AddEntity(spline);
            Assert.Equal(0.25, Open<Spline>(id).FitTol);

            // A second change after adding, read back again, shows that each setter call reaches
            // the drawing, not only the first one after adding.
            spline.FitTol = 0.5;
            Assert.Equal(0.5, Open<Spline>(id).FitTol);
        }

        [Fact]
        public void HatchFromBoundaryIds()
        {
            Point2dCollection points = new Point2dCollection { new Point2d(0, 0), new Point2d(1, 0), new Point2d(0, 1) };
            // This constructor takes its boundaries as ObjectIds, so a three-vertex polyline is
            // added first to get one.
            ObjectId boundaryId = Tools.AddEntity(new Polylines(points, 0));

            Hatches hatch = new Hatches(new ObjectIdCollection { boundaryId }, HatchPatternType.PreDefined, "ANSI31", true);

            Assert.Equal(HatchPatternType.PreDefined, hatch.PatternType);
            Assert.Equal("ANSI31", hatch.PatternName);
            Assert.True(hatch.Associative);
            // Besides what the arguments set, the constructor leaves the hatch style Normal, the
            // normal along +Z, and one loop for the single boundary.
            Assert.Equal(HatchStyle.Normal, hatch.HatchStyle);
            Assert.Equal(new Vector3d(0, 0, 1), hatch.Normal);
            Assert.Equal(1, hatch.NumberOfLoops);
            Assert.Equal(new[] { boundaryId }, hatch.GetAssociatedObjectIds());
        }

        [Fact]
        public void HatchFromPointsPutsItsClosedBoundaryInTheDrawing()
        {
            Point2dCollection points = new Point2dCollection { new Point2d(0, 0), new Point2d(4, 0), new Point2d(4, 3), new Point2d(0, 3) };

            // Associative is false here, yet GetAssociatedObjectIds still gives exactly one id:
            // the polyline the constructor added. Assert.Single fails on zero ids or on several.
            Hatches hatch = new Hatches(points, HatchPatternType.PreDefined, "ANSI31", false);

            Assert.Equal(1, hatch.NumberOfLoops);
            Polyline boundary = Open<Polyline>(Assert.Single(hatch.GetAssociatedObjectIds()));
            Assert.True(boundary.Closed);
            Assert.Equal(4, boundary.NumberOfVertices);
            // The vertices must come back in the given order, index for index.
            for (int i = 0; i < points.Count; i++)
                Assert.Equal(points[i], boundary.GetPoint2dAt(i));
        }

        [Fact]
        public void HatchPatternScaleSetInTheDrawing()
        {
            Point2dCollection points = new Point2dCollection { new Point2d(0, 0), new Point2d(4, 0), new Point2d(4, 3) };
            Hatches hatch = new Hatches(points, HatchPatternType.PreDefined, "ANSI31", false);
            hatch.PatternAngle = 0.5;
            ObjectId id = Tools.AddEntity(hatch);

            hatch.PatternScale = 3;

            Hatch stored = Open<Hatch>(id);
            Assert.Equal(0.5, stored.PatternAngle);
            Assert.Equal(3, stored.PatternScale);
        }

        [Fact]
        public void TableFromSizeThenWidthAndNumRowsSetInTheDrawing()
        {
            Tables table = new Tables(new Point3d(1, 2, 0), 3, 2, 40, 15);

            Assert.Equal(new Point3d(1, 2, 0), table.Position);
            Assert.Equal(3, table.NumRows);
            Assert.Equal(2, table.NumColumns);
            Assert.Equal(40, table.Width);
            Assert.Equal(15, table.Height);

            table.IsTitleSuppressed = true;
            ObjectId id = Tools.AddEntity(table);
            table.Width = 60;
            // The rows grow from 3 to 5 in the drawing, while the column count must stay at 2.
            table.NumRows = 5;

            Table stored = Open<Table>(id);
            Assert.True(stored.IsTitleSuppressed);
            Assert.Equal(60, stored.Width);
            Assert.Equal(5, stored.NumRows);
            Assert.Equal(2, stored.NumColumns);
        }

        [Fact]
        public void MTextFromBothConstructorsThenContentsSetInTheDrawing()
        {
            // The three-argument form sets contents, location and width. The five-argument form
            // adds text height and rotation.
            MTexts plain = new MTexts("one", new Point3d(1, 2, 0), 30);
            Assert.Equal("one", plain.Contents);
            Assert.Equal(new Point3d(1, 2, 0), plain.Location);
            Assert.Equal(30, plain.Width);

            MTexts mText = new MTexts("two", new Point3d(3, 4, 0), 20, 2.5, 0.5);
            Assert.Equal("two", mText.Contents);
            Assert.Equal(new Point3d(3, 4, 0), mText.Location);
            Assert.Equal(20, mText.Width);
            Assert.Equal(2.5, mText.TextHeight);
            Assert.Equal(0.5, mText.Rotation);

            mText.Attachment = AttachmentPoint.MiddleCenter;
            ObjectId id = Tools.AddEntity(mText);
            mText.Contents = "three";

            MText stored = Open<MText>(id);
            Assert.Equal(AttachmentPoint.MiddleCenter, stored.Attachment);
            Assert.Equal("three", stored.Contents);
        }

        [Fact]
        public void TextFromBothConstructorsThenTextStringSetInTheDrawing()
        {
            // For single-line text, the three-argument form sets text, position and height. The
            // four-argument form adds rotation.
            Texts plain = new Texts("one", new Point3d(1, 2, 0), 2.5);
            Assert.Equal("one", plain.TextString);
            Assert.Equal(new Point3d(1, 2, 0), plain.Position);
            Assert.Equal(2.5, plain.Height);

            Texts text = new Texts("two", new Point3d(3, 4, 0), 3.5, 0.5);
            Assert.Equal("two", text.TextString);
            Assert.Equal(new Point3d(3, 4, 0), text.Position);
            Assert.Equal(3.5, text.Height);
            Assert.Equal(0.5, text.Rotation);

            text.WidthFactor = 0.8;
            ObjectId id = Tools.AddEntity(text);
            text.TextString = "three";

            DBText stored = Open<DBText>(id);
            Assert.Equal(0.8, stored.WidthFactor);
            Assert.Equal("three", stored.TextString);
        }

        [Fact]
        public void CopyConstructorsHoldTheDataAsNewEntities()
        {
            Point3dCollection points = new Point3dCollection { new Point3d(0, 0, 0), new Point3d(5, 5, 0) };
            Point2dCollection corners = new Point2dCollection { new Point2d(0, 0), new Point2d(4, 0), new Point2d(4, 3) };
            Point3d a = new Point3d(1, 2, 0);
            Point3d b = new Point3d(3, 4, 0);
            Point3d c = new Point3d(5, 6, 0);

            // Each original is first added and reopened through Stored. The copy constructor
            // therefore receives an object read from the drawing, not the wrapper itself.
            Ellipses ellipse = new Ellipses(Stored<Ellipse>(new Ellipses(a, b, 0.5)));
            Splines spline = new Splines(Stored<Spline>(new Splines(points, new Vector3d(1, 0, 0), new Vector3d(1, 0, 0))));
            Hatches hatch = new Hatches(Stored<Hatch>(new Hatches(corners, HatchPatternType.PreDefined, "ANSI31", false)));
            Tables table = new Tables(Stored<Table>(new Tables(a, 3, 2, 40, 15)));
            MTexts mText = new MTexts(Stored<MText>(new MTexts("mtext", a, 30)));
            Texts text = new Texts(Stored<DBText>(new Texts("text", a, 2.5)));
            AlignedDimensions aligned = new AlignedDimensions(Stored<AlignedDimension>(new AlignedDimensions(a, b, c, "aligned")));
            RotatedDimensions rotated = new RotatedDimensions(Stored<RotatedDimension>(new RotatedDimensions(0.5, a, b, c, "rotated")));
            // Vertex a, line ends b and c, arc point b, as in the five-point form, so XLine2End is
            // c.
            LineAngularDimension2s angular = new LineAngularDimension2s(Stored<LineAngularDimension2>(new LineAngularDimension2s(a, b, c, b, "angular")));
            RadialDimensions radial = new RadialDimensions(Stored<RadialDimension>(new RadialDimensions(a, b, 2, "radial")));
            DiametricDimensions diametric = new DiametricDimensions(Stored<DiametricDimension>(new DiametricDimensions(a, b, 2, "diametric")));

            Assert.Equal(b.GetAsVector(), ellipse.MajorAxis);
            Assert.Equal(points, spline.FitData.GetFitPoints());
            Assert.Equal("ANSI31", hatch.PatternName);
            Assert.Equal(3, table.NumRows);
            Assert.Equal("mtext", mText.Contents);
            Assert.Equal("text", text.TextString);
            Assert.Equal(c, aligned.DimLinePoint);
            Assert.Equal(0.5, rotated.Rotation);
            Assert.Equal(c, angular.XLine2End);
            Assert.Equal(b, radial.ChordPoint);
            Assert.Equal(b, diametric.FarChordPoint);
            // Every copy has ObjectId.Null: it holds the data but is a new entity that is not yet
            // in any drawing.
            Assert.All(new Entity[] { ellipse, spline, hatch, table, mText, text, aligned, rotated, angular, radial, diametric },
                entity => Assert.Equal(ObjectId.Null, entity.ObjectId));
        }

        /// <summary>
        /// Adds the entity to the working drawing and reopens it as T through its new ObjectId. T
        /// must match the stored type, or the cast in Open throws InvalidCastException.
        /// </summary>
        private static T Stored<T>(Entity entity) where T : DBObject
        {
            return Open<T>(Tools.AddEntity(entity));
        }
    }
}
