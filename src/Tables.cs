/*
 * Builds AutoCAD tables from an insertion point, row and column counts and overall width and
 * height, or by copying an existing table. Each setter first checks ObjectId: an unstored table is
 * written to directly, and a stored one is reopened for write in a transaction, changed and
 * committed. Position hides its base member with new, but the other properties are overrides. A
 * Table-typed reference to a Tables object therefore also goes through these setters for every
 * property except Position.
 */
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Runtime;

namespace DOTNETARX
{
    public class Tables : Table
    {
        public Tables()
        {
        }

        /// <summary>
        /// Rows and columns are set before position and size, and none of this adds the table to a
        /// database.
        /// </summary>
        public Tables(Point3d position, int numRows, int numColumns, double width, double height)
        {
            // NumRows, NumColumns, Width and Height are virtual overrides, so these constructor
            // assignments dispatch to this class's setters. With ObjectId still null, they take
            // the direct branch.
            NumRows = numRows;
            NumColumns = numColumns;
            Position = position;
            Width = width;
            Height = height;
        }

        public Tables(Table table)
        {
            // CopyFrom fills this unstored instance from the given table, so its setters write
            // directly until it is stored.
            CopyFrom(table);
        }

        /// <summary>
        /// Position uses new, unlike the overrides below, so assigning it through a Table-typed
        /// reference skips this routing and goes straight to the base setter.
        /// </summary>
        public new Point3d Position
        {
            get { return base.Position; }
            set
            {
                // для нового объекта нельзя начать транзакцию, если ещё нет базы. иначе исключение
                if (ObjectId == ObjectId.Null)
                {
                    base.Position = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // Passing true to GetObject opens even an erased table. The value is written
                    // to the reopened entity, and Commit is what keeps it.
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.Position = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Being an override, this setter also runs when Direction is assigned through a Table
        /// reference, and it takes the transaction path once the table is stored.
        /// </summary>
        public override Vector3d Direction
        {
            get { return base.Direction; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.Direction = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.Direction = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Flow direction is passed through unchanged, so no check is made against the table's
        /// current content.
        /// </summary>
        public override FlowDirection FlowDirection
        {
            get { return base.FlowDirection; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.FlowDirection = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.FlowDirection = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Height is also set by the sizing constructor, where it is assigned after the row count
        /// and therefore takes the direct branch.
        /// </summary>
        public override double Height
        {
            get { return base.Height; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.Height = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.Height = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// On a stored table, each margin change opens and commits its own transaction, so setting
        /// both margins means two commits.
        /// </summary>
        public override double HorizontalCellMargin
        {
            get { return base.HorizontalCellMargin; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.HorizontalCellMargin = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.HorizontalCellMargin = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Header and title suppression flags are copied as given, and the getters read this
        /// instance's base value without a transaction.
        /// </summary>
        public override bool IsHeaderSuppressed
        {
            get { return base.IsHeaderSuppressed; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.IsHeaderSuppressed = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.IsHeaderSuppressed = value;
                    trans.Commit();
                }
            }
        }

        public override bool IsTitleSuppressed
        {
            get { return base.IsTitleSuppressed; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.IsTitleSuppressed = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.IsTitleSuppressed = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Column and row counts set on a stored table are applied to the reopened entity. Reading
        /// them back through this instance returns its own base value.
        /// </summary>
        public override int NumColumns
        {
            get { return base.NumColumns; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.NumColumns = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.NumColumns = value;
                    trans.Commit();
                }
            }
        }

        public override int NumRows
        {
            get { return base.NumRows; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.NumRows = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.NumRows = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// The sub-selection region is assigned to the reopened table as given and committed in its
        /// own transaction.
        /// </summary>
        public override TableRegion SubSelection
        {
            get { return base.SubSelection; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.SubSelection = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.SubSelection = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// The value is an ObjectId of a table style. The setter assigns it without checking it, so
        /// its validity is left to the base entity.
        /// </summary>
        public override ObjectId TableStyle
        {
            get { return base.TableStyle; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.TableStyle = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.TableStyle = value;
                    trans.Commit();
                }
            }
        }

        public override double VerticalCellMargin
        {
            get { return base.VerticalCellMargin; }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.VerticalCellMargin = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.VerticalCellMargin = value;
                    trans.Commit();
                }
            }
        }

        /// <summary>
        /// Width is an override like Height, so both the sizing constructor and Table-typed callers
        /// reach this setter.
        /// </summary>
        public override double Width
        {
            get
            {
                return base.Width;
            }
            set
            {
                if (ObjectId == ObjectId.Null)
                {
                    base.Width = value;
                    return;
                }

                TransactionManager transMgr = Tools.TransactionManager;
                using (Transaction trans = transMgr.StartTransaction())
                {
                    // As with every setter here, the stored table is reopened even if erased, and
                    // the width change is kept only by Commit.
                    Table table = (Table)transMgr.GetObject(ObjectId, OpenMode.ForWrite, true);
                    table.Width = value;
                    trans.Commit();
                }
            }
        }
    }
}
