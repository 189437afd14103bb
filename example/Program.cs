/*
 * Builds a new working drawing, adds an ellipse, a table, a single-line text, a hatch and a radial
 * dimension through the DOTNETARX wrappers, then reads all five back in one read-only transaction
 * and writes their main properties to the console. Tools.AddEntity returns each entity's ObjectId,
 * and that ObjectId is the only handle used later for reading.
 */
using System;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;

namespace DOTNETARX
{
    // Draws five entities through DOTNETARX, changes one property of each once it is in the drawing,
    // and prints each as read back from the drawing. Once AddEntity has closed an entity, its wrapper's
    // setter opens it for write in a new transaction, so the changes below never touch a closed object.
    public class Program
    {
        public static void Main()
        {
            // AutoCAD's part: the working drawing.
            HostApplicationServices.WorkingDatabase = new Database(true, true);

            // Two opposite corners of the bounding box: (0,0) and (10,4) give centre (5,2). The
            // box is wider than tall, so the major axis is (5,0) and the radius ratio is 4/10 =
            // 0.4.
            Ellipses ellipse = new Ellipses(new Point3d(0, 0, 0), new Point3d(10, 4, 0));
            ObjectId ellipseId = Tools.AddEntity(ellipse);
            ellipse.Center = new Point3d(20, 20, 0);

            // The arguments are the insertion point, 3 rows, 2 columns, width 40 and height 15.
            // Raising NumRows after adding leaves the column count at 2.
            Tables table = new Tables(new Point3d(0, 0, 0), 3, 2, 40, 15);
            ObjectId tableId = Tools.AddEntity(table);
            table.NumRows = 5;

            Texts text = new Texts("DOTNETARX", new Point3d(0, 30, 0), 2.5);
            ObjectId textId = Tools.AddEntity(text);
            text.TextString = "Hello from DOTNETARX";

            Point2dCollection points = new Point2dCollection();
            points.Add(new Point2d(0, 0));
            points.Add(new Point2d(4, 0));
            points.Add(new Point2d(4, 3));
            points.Add(new Point2d(0, 3));
            // Building a hatch from points also puts a closed polyline through these four corners
            // into the drawing as its one boundary loop, so the drawing holds an extra entity.
            Hatches hatch = new Hatches(points, HatchPatternType.PreDefined, "ANSI31", true);
            ObjectId hatchId = Tools.AddEntity(hatch);
            hatch.PatternScale = 2;

            // The arguments are centre, radius, angle, leader length and text. The chord point is
            // the centre plus the radius along the angle: (10,10) + 5·(cos π/2, sin π/2) ≈
            // (10,15).
            RadialDimensions dimension = new RadialDimensions(new Point3d(10, 10, 0), 5, Math.PI / 2, 3, "R5");
            ObjectId dimensionId = Tools.AddEntity(dimension);
            dimension.LeaderLength = 6;

            TransactionManager transMgr = Tools.TransactionManager;
            // One transaction opens all five objects for read. Commit ends it without changing the
            // drawing, since nothing is opened for write.
            using (Transaction trans = transMgr.StartTransaction())
            {
                Ellipse e = (Ellipse)trans.GetObject(ellipseId, OpenMode.ForRead);
                Console.WriteLine("Ellipse: center " + e.Center + ", major axis " + e.MajorAxis + ", radius ratio " + e.RadiusRatio);
                Table t = (Table)trans.GetObject(tableId, OpenMode.ForRead);
                Console.WriteLine("Table: " + t.NumRows + " rows, " + t.NumColumns + " columns, " + t.Width + " x " + t.Height + " at " + t.Position);
                DBText dbText = (DBText)trans.GetObject(textId, OpenMode.ForRead);
                Console.WriteLine("Text: \"" + dbText.TextString + "\" at " + dbText.Position + ", height " + dbText.Height);
                Hatch h = (Hatch)trans.GetObject(hatchId, OpenMode.ForRead);
                Console.WriteLine("Hatch: " + h.PatternName + ", scale " + h.PatternScale + ", " + h.NumberOfLoops + " loop");
                RadialDimension r = (RadialDimension)trans.GetObject(dimensionId, OpenMode.ForRead);
                Console.WriteLine("Radial dimension: \"" + r.DimensionText + "\", center " + r.Center + ", chord point " + r.ChordPoint + ", leader length " + r.LeaderLength);
                trans.Commit();
            }
        }
    }
}
