/*
 * Checks each dimension wrapper in two steps. First, its constructors must put the given or
 * derived points on the matching properties. Second, a property set before Tools.AddEntity and
 * another set after it must both be found when the entity is opened again from the drawing. Every
 * test runs in a new working drawing set up by DrawingTest, and DrawingTest.Open reads the object
 * back in its own transaction. A passing assertion on the later value therefore shows that the
 * wrapper's setter reached the stored object.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Xunit;

namespace DOTNETARX.Tests
{
    public class DimensionTests : DrawingTest
    {
        /// <summary>
        /// Four fixed points shared by the tests. D differs from C, so a change to DimLinePoint or
        /// TextPosition after adding can be seen.
        /// </summary>
        private static readonly Point3d A = new Point3d(0, 0, 0);
        private static readonly Point3d B = new Point3d(10, 0, 0);
        private static readonly Point3d C = new Point3d(5, 5, 0);
        private static readonly Point3d D = new Point3d(0, 10, 0);

        [Fact]
        public void AlignedDimensionFromPointsThenDimLinePointSetInTheDrawing()
        {
            AlignedDimensions dimension = new AlignedDimensions(A, B, C, "10");
            Assert.Equal(A, dimension.XLine1Point);
            Assert.Equal(B, dimension.XLine2Point);
            Assert.Equal(C, dimension.DimLinePoint);
            Assert.Equal("10", dimension.DimensionText);

            dimension.Oblique = 0.5;
            ObjectId id = Tools.AddEntity(dimension);
            dimension.DimLinePoint = D;

            AlignedDimension stored = Open<AlignedDimension>(id);
            Assert.Equal(0.5, stored.Oblique);
            Assert.Equal(D, stored.DimLinePoint);
        }

        [Fact]
        public void RotatedDimensionFromPointsThenDimLinePointSetInTheDrawing()
        {
            RotatedDimensions dimension = new RotatedDimensions(0.5, A, B, C, "10");
            Assert.Equal(0.5, dimension.Rotation);
            Assert.Equal(A, dimension.XLine1Point);
            Assert.Equal(B, dimension.XLine2Point);
            Assert.Equal(C, dimension.DimLinePoint);
            Assert.Equal("10", dimension.DimensionText);

            dimension.Oblique = 0.25;
            ObjectId id = Tools.AddEntity(dimension);
            dimension.DimLinePoint = D;

            RotatedDimension stored = Open<RotatedDimension>(id);
            Assert.Equal(0.25, stored.Oblique);
            Assert.Equal(D, stored.DimLinePoint);
        }

        [Fact]
        public void DiametricDimensionFromChordPointsOrFromCenterRadiusAndAngle()
        {
            DiametricDimensions fromPoints = new DiametricDimensions(B, D, 2, "D");
            Assert.Equal(B, fromPoints.ChordPoint);
            Assert.Equal(D, fromPoints.FarChordPoint);
            Assert.Equal(2, fromPoints.LeaderLength);

            // Centre (10,10), radius 5, angle π/2: the chord point is centre + 5·(cos, sin) =
            // (10,15), and the far chord point is the opposite end, (10,5). AssertPoint compares
            // to 9 decimals because cos(π/2) comes out near 6e-17, not 0.
            DiametricDimensions dimension = new DiametricDimensions(new Point3d(10, 10, 0), 5, Math.PI / 2, 2, "D10");
            AssertPoint(10, 15, 0, dimension.ChordPoint);
            AssertPoint(10, 5, 0, dimension.FarChordPoint);
            Assert.Equal("D10", dimension.DimensionText);

            dimension.TextRotation = 0.5;
            ObjectId id = Tools.AddEntity(dimension);
            dimension.LeaderLength = 4;

            DiametricDimension stored = Open<DiametricDimension>(id);
            Assert.Equal(0.5, stored.TextRotation);
            Assert.Equal(4, stored.LeaderLength);
        }

        [Fact]
        public void RadialDimensionFromChordPointOrFromCenterRadiusAndAngle()
        {
            RadialDimensions fromPoints = new RadialDimensions(A, B, 2, "R");
            Assert.Equal(A, fromPoints.Center);
            Assert.Equal(B, fromPoints.ChordPoint);
            Assert.Equal(2, fromPoints.LeaderLength);

            // Same centre, radius and angle as the diametric case: Center stays (10,10), and only
            // the one chord point, (10,15), is derived.
            RadialDimensions dimension = new RadialDimensions(new Point3d(10, 10, 0), 5, Math.PI / 2, 2, "R5");
            Assert.Equal(new Point3d(10, 10, 0), dimension.Center);
            AssertPoint(10, 15, 0, dimension.ChordPoint);
            Assert.Equal("R5", dimension.DimensionText);

            dimension.TextRotation = 0.5;
            ObjectId id = Tools.AddEntity(dimension);
            dimension.LeaderLength = 4;

            RadialDimension stored = Open<RadialDimension>(id);
            Assert.Equal(0.5, stored.TextRotation);
            Assert.Equal(4, stored.LeaderLength);
        }

        [Fact]
        public void LineAngularDimensionFromTwoLinesOrFromAVertex()
        {
            // Six-point form: two lines, each given by its start and end, plus the point the
            // dimension arc passes through.
            LineAngularDimension2s fromLines = new LineAngularDimension2s(A, B, C, D, new Point3d(3, 1, 0), "a");
            Assert.Equal(A, fromLines.XLine1Start);
            Assert.Equal(B, fromLines.XLine1End);
            Assert.Equal(C, fromLines.XLine2Start);
            Assert.Equal(D, fromLines.XLine2End);
            Assert.Equal(new Point3d(3, 1, 0), fromLines.ArcPoint);

            // Five-point form: the first point is the shared vertex, so it becomes both
            // XLine1Start and XLine2Start. B and D end the two lines, and C is the arc point.
            LineAngularDimension2s dimension = new LineAngularDimension2s(A, B, D, C, "90");
            Assert.Equal(A, dimension.XLine1Start);
            Assert.Equal(B, dimension.XLine1End);
            Assert.Equal(A, dimension.XLine2Start);
            Assert.Equal(D, dimension.XLine2End);
            Assert.Equal(C, dimension.ArcPoint);

            dimension.TextRotation = 0.5;
            ObjectId id = Tools.AddEntity(dimension);
            dimension.ArcPoint = new Point3d(2, 2, 0);

            LineAngularDimension2 stored = Open<LineAngularDimension2>(id);
            Assert.Equal(0.5, stored.TextRotation);
            Assert.Equal(new Point3d(2, 2, 0), stored.ArcPoint);
        }

        [Fact]
        public void SharedPropertiesSetOnANewDimensionAndInTheDrawing()
        {
            // Every dimension type has DimensionText and TextPosition, so one aligned dimension
            // covers them. Open<Dimension> reads them back through the common base type.
            AlignedDimensions dimension = new AlignedDimensions(A, B, C, "10");
            dimension.DimensionText = "new";
            dimension.TextPosition = C;
            Assert.Equal("new", dimension.DimensionText);
            Assert.Equal(C, dimension.TextPosition);

            ObjectId id = Tools.AddEntity(dimension);
            dimension.DimensionText = "drawn";
            dimension.TextPosition = D;

            Dimension stored = Open<Dimension>(id);
            Assert.Equal("drawn", stored.DimensionText);
            Assert.Equal(D, stored.TextPosition);
        }
    }
}
