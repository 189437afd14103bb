/*
 * Holds the static setters that the dimension wrapper classes delegate their shared properties to,
 * each taking any Dimension. Every method follows one pattern. When the dimension's ObjectId is
 * ObjectId.Null, the entity is not in a database and the value is assigned directly on the passed
 * object. Otherwise a transaction is started from Tools.TransactionManager, the stored entity is
 * opened for write by its id, the value is assigned there and the transaction is committed. No
 * method returns or reads back a value, and each call uses its own transaction.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;

namespace DOTNETARX
{
    /// <summary>
    /// Funciones comunes a todas las cotas asociativas
    /// </summary>
    public class Dimensions
    {

        /// <summary>
        ///Estilo de cota
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="dimensionStyle">Estilo de cota</param>
        public static void PutDimenionStyle(Dimension dim, ObjectId dimensionStyle)
        {
            // dim is dereferenced first, so a null dim throws NullReferenceException before any
            // transaction starts. ObjectId.Null means the dimension is not in a database.
            if (dim.ObjectId == ObjectId.Null)
            {
                // An unstored entity can be changed directly on the passed object; returning here
                // also avoids starting a transaction with nothing to open.
                dim.DimensionStyle = dimensionStyle;
                return;
            }

            // Every helper takes its transaction manager from Tools.TransactionManager; a stored
            // object may only be modified while open for write inside such a transaction.
            TransactionManager TM = Tools.TransactionManager;
            // The using block disposes the transaction on every exit. Disposal without Commit
            // aborts it, so an exception from GetObject or the assignment leaves the database
            // unchanged.
            using (Transaction Trans = TM.StartTransaction())
            {

                // Opens the stored entity by its id for write; true lets an erased entity be
                // opened as well. The cast to Dimension accepts any dimension type, so this helper
                // serves both the aligned and the diametric wrappers.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                // The assignment is made through the reference returned by GetObject.
                obj.DimensionStyle = dimensionStyle;


                // Commit makes the change persist. Each helper call commits separately, so
                // changing three properties on a stored dimension means three transactions.
                Trans.Commit();
            }
        }

        /// <summary>
        /// Texto de la cota
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="dimensionText">Texto de la cota</param>
        public static void PutDimenionText(Dimension dim, string dimensionText)
        {
            // Same null-id guard as in PutDimenionStyle; text for an unstored dimension is set in
            // memory.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.DimensionText = dimensionText;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // Stored case: open for write by id, erased entities included, then assign the
                // text.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.DimensionText = dimensionText;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Estilo de la cota
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="dimstyleData">Estilo de la cota</param>
        public static void PutDimstyleData(Dimension dim, DimStyleTableRecord dimstyleData)
        {
            // Unstored dimensions receive the style record object directly.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.DimstyleData = dimstyleData;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                // The style record is assigned to the open stored entity as given.
                obj.DimstyleData = dimstyleData;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Cota elevacion
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="elevation">Altura de la cota</param>
        public static void PutElevation(Dimension dim, double elevation)
        {
            // Elevation follows the same two branches; the value is not range-checked here.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.Elevation = elevation;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // The stored dimension gets the new elevation only once the transaction below
                // commits.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.Elevation = elevation;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Rotacion horizontal de la cota
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="horizontalRotation">Rotacion</param>
        public static void PutHorizontalRotation(Dimension dim, double horizontalRotation)
        {
            // Horizontal rotation: direct assignment while unstored, transaction otherwise.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.HorizontalRotation = horizontalRotation;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // The angle value is passed through unchanged; no normalisation happens in this
                // helper.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.HorizontalRotation = horizontalRotation;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Normal de la cota
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="normal">Normal</param>
        public static void PutNormal(Dimension dim, Vector3d normal)
        {
            // Normal is assigned in memory when the dimension has no id.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.Normal = normal;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // The normal vector reaches the stored entity exactly as given; this helper does
                // not normalise it.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.Normal = normal;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Atachado del texto
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="textAttachment">Atachado texto</param>
        public static void PutTextAttachment(Dimension dim, AttachmentPoint textAttachment)
        {
            // Text attachment uses the same guard; the enum value is passed on as received.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.TextAttachment = textAttachment;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // Assigned to the open stored entity; the change is discarded if Commit is not
                // reached.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.TextAttachment = textAttachment;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Interlineado
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="textLineSpacingFactor">Interlineado</param>
        public static void PutTextLineSpacingFactor(Dimension dim, double textLineSpacingFactor)
        {
            // Line spacing factor: in-memory assignment for an unstored dimension.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.TextLineSpacingFactor = textLineSpacingFactor;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // The factor is written as given to the open stored entity; if the assignment
                // throws, the transaction is aborted on disposal.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.TextLineSpacingFactor = textLineSpacingFactor;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Estilo de Interlineado
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="textLineSpacingStyle">Estilo de interlineado</param>
        public static void PutTextLineSpacingStyle(Dimension dim, LineSpacingStyle textLineSpacingStyle)
        {
            // Line spacing style follows the same two branches.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.TextLineSpacingStyle = textLineSpacingStyle;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // The enum value is assigned to the open stored entity.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.TextLineSpacingStyle = textLineSpacingStyle;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Posicion del texto
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="textPosition">Posicion del texto</param>
        public static void PutTextPosition(Dimension dim, Point3d textPosition)
        {
            // Text position is set in memory while the dimension has no id.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.TextPosition = textPosition;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // Stored case: the new position is assigned to the entity opened for write.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.TextPosition = textPosition;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Rotacion del texto
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="textRotation">Rotacion del texto</param>
        public static void PutTextRotation(Dimension dim, double textRotation)
        {
            // Text rotation uses the same null-id guard as every other helper in this class.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.TextRotation = textRotation;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // The rotation is passed through unchanged to the open stored entity.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.TextRotation = textRotation;


                Trans.Commit();
            }
        }

        /// <summary>
        /// Posicion por defecto
        /// </summary>
        /// <param name="dim">Cota a evaluar</param>
        /// <param name="usingDefaultTextPosition">Usa posicion por defecto del texto?</param>
        public static void PutUsingDefaultTextPosition(Dimension dim, bool usingDefaultTextPosition)
        {
            // The default-text-position flag is set in memory for an unstored dimension.
            if (dim.ObjectId == ObjectId.Null)
            {
                dim.UsingDefaultTextPosition = usingDefaultTextPosition;
                return;
            }

            TransactionManager TM = Tools.TransactionManager;
            using (Transaction Trans = TM.StartTransaction())
            {

                // The flag is written to the stored entity opened for write.
                Dimension obj = (Dimension)TM.GetObject(dim.ObjectId, OpenMode.ForWrite, true);
                obj.UsingDefaultTextPosition = usingDefaultTextPosition;


                // As in every helper, Commit is the step that keeps the change.
                Trans.Commit();
            }
        }
    }
}
