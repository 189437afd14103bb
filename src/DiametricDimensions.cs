/*
 * Wraps an AutoCAD diametric dimension so that property writes reach the drawing database once the
 * entity is stored there. Besides the chord-point constructor, one constructor derives both chord
 * points by calling Tools.GetPointAR with the given angle and with angle + Math.PI. The
 * ChordPoint, FarChordPoint and LeaderLength setters set the value directly while ObjectId is
 * ObjectId.Null. Otherwise they open the stored entity for write in a transaction from
 * Tools.TransactionManager and commit. The shared dimension properties delegate to the static
 * Dimensions helpers, which use the same pattern, and all members hide base members with new.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

namespace DOTNETARX
{
    /// <summary>
    /// Permite trabajar con las cotas diametricas.
    /// </summary>
    public class DiametricDimensions : Autodesk.AutoCAD.DatabaseServices.DiametricDimension
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public DiametricDimensions()
            {
            }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="chordPoint">Punto</param>
        /// <param name="farChordPoint">Punto detras (180 grados)</param>
        /// <param name="leaderLength">Longitud de la directriz</param>
        /// <param name="dimensionText">Texto</param>
        public DiametricDimensions(Point3d chordPoint, Point3d farChordPoint, double leaderLength, String dimensionText)
            : base(chordPoint, farChordPoint, leaderLength, dimensionText, ObjectId.Null)
        {
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="center">Centro del circulo</param>
        /// <param name="radius">Radio</param>
        /// <param name="angle">Angulo</param>
        /// <param name="leaderLength">Longitud de la directriz</param>
        /// <param name="dimensionText">Texto</param>
        public DiametricDimensions(Point3d center, double radius, double angle, double leaderLength, String dimensionText)
            : base(Tools.GetPointAR(center, angle, radius), Tools.GetPointAR(center, angle + Math.PI, radius), leaderLength, dimensionText, ObjectId.Null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="diametricDimension">Cota a trabajar</param>
        public DiametricDimensions(DiametricDimension diametricDimension)
        {
            // CopyFrom fills this new object from the given dimension. Being newly constructed, it
            // has no ObjectId yet, so its setters write in memory until it is appended to a
            // database.
            this.CopyFrom(diametricDimension);
        }


        #region Propiedades que permite asignar la cota previamente creada.

        /// <summary>
        /// Punto
        /// </summary>
        new public Point3d ChordPoint
        {
            get
            {
                // The getter reads this instance directly without opening a transaction.
                return base.ChordPoint;
            }
            set
            {
                // No id means the dimension is not in a database yet, as right after any
                // constructor here; the chord point is then set in memory and no transaction is
                // started.
                if (this.ObjectId == ObjectId.Null)
                {
                    base.ChordPoint = value;
                    return;
                }

                // Stored entity: a transaction from Tools.TransactionManager is needed because a
                // database-resident object may only be modified while open for write.
                TransactionManager TM = Tools.TransactionManager;
                // If anything inside throws, disposing the uncommitted transaction aborts it and
                // the stored dimension keeps its old chord point.
                using (Transaction Trans = TM.StartTransaction())
                {

                    // Opens the stored entity by id for write, including when it is erased (the
                    // final true). The cast throws InvalidCastException if the id is not a
                    // DiametricDimension.
                    DiametricDimension obj = (DiametricDimension)TM.GetObject(this.ObjectId, OpenMode.ForWrite, true);
                    obj.ChordPoint = value;


                    // Commit persists the new chord point.
                    Trans.Commit();
                }
            }
        }

        /// <summary>
        /// Punto detras (180 grados)
        /// </summary>
        new public Point3d FarChordPoint
        {
            get
            {
                return base.FarChordPoint;
            }
            set
            {
                // FarChordPoint uses the same split. The two chord points are set independently,
                // so moving one does not move the other in this class.
                if (this.ObjectId == ObjectId.Null)
                {
                    base.FarChordPoint = value;
                    return;
                }

                TransactionManager TM = Tools.TransactionManager;
                using (Transaction Trans = TM.StartTransaction())
                {

                    // Same open-for-write and cast as in ChordPoint.
                    DiametricDimension obj = (DiametricDimension)TM.GetObject(this.ObjectId, OpenMode.ForWrite, true);
                    obj.FarChordPoint = value;


                    Trans.Commit();
                }
            }
        }


        /// <summary>
        /// Longitud de la directriz
        /// </summary>
        new public double LeaderLength
        {
            get
            {
                return base.LeaderLength;
            }
            set
            {
                // Leader length follows the same pattern; the value is passed on as given, with no
                // range check here.
                if (this.ObjectId == ObjectId.Null)
                {
                    base.LeaderLength = value;
                    return;
                }

                TransactionManager TM = Tools.TransactionManager;
                using (Transaction Trans = TM.StartTransaction())
                {

                    DiametricDimension obj = (DiametricDimension)TM.GetObject(this.ObjectId, OpenMode.ForWrite, true);
                    // The new leader length is assigned to the entity the transaction has open.
                    obj.LeaderLength = value;


                    // Without this Commit, the disposal at the end of the using block would
                    // discard the new length.
                    Trans.Commit();
                }
            }
        }

        #region Propiedades compartidas por las cotas

        /// <summary>
        /// Estilo de cota
        /// </summary>
        new public ObjectId DimensionStyle
        {
            get
            {
                return base.DimensionStyle;
            }
            set
            {
                // Shared properties hand this instance, as a Dimension, to the static Dimensions
                // helpers, which repeat the null-id check and the transaction. The diametric and
                // aligned wrappers share this code.
                Dimensions.PutDimenionStyle(this, value);
            }
        }

        /// <summary>
        /// Texto de la cota
        /// </summary>
        new public String DimensionText
        {
            get
            {
                return base.DimensionText;
            }
            set
            {
                // Dimension text is written through the same helper as for aligned dimensions.
                Dimensions.PutDimenionText(this, value);
            }
        }

        /// <summary>
        /// Estilo de la cota
        /// </summary>
        new public DimStyleTableRecord DimstyleData
        {
            get
            {
                return base.DimstyleData;
            }
            set
            {
                Dimensions.PutDimstyleData(this, value);
            }
        }

        /// <summary>
        /// Cota elevacion
        /// </summary>
        new public double Elevation
        {
            get
            {
                return base.Elevation;
            }
            set
            {
                // Each shared setter call on a stored dimension starts and commits its own
                // transaction inside the helper.
                Dimensions.PutElevation(this, value);
            }
        }

        /// <summary>
        /// Rotacion horizontal de la cota
        /// </summary>
        new public double HorizontalRotation
        {
            get
            {
                return base.HorizontalRotation;
            }
            set
            {
                Dimensions.PutHorizontalRotation(this, value);
            }
        }

        /// <summary>
        /// Normal de la cota
        /// </summary>
        new public Vector3d Normal
        {
            get
            {
                return base.Normal;
            }
            set
            {
                Dimensions.PutNormal(this, value);
            }
        }

        /// <summary>
        /// Atachado del texto
        /// </summary>
        new public AttachmentPoint TextAttachment
        {
            get
            {
                return base.TextAttachment;
            }
            set
            {
                Dimensions.PutTextAttachment(this, value);
            }
        }

        /// <summary>
        /// Interlineado
        /// </summary>
        new public double TextLineSpacingFactor
        {
            get
            {
                return base.TextLineSpacingFactor;
            }
            set
            {
                Dimensions.PutTextLineSpacingFactor(this, value);
            }
        }

        /// <summary>
        /// Estilo de Interlineado
        /// </summary>
        new public LineSpacingStyle TextLineSpacingStyle
        {
            get
            {
                return base.TextLineSpacingStyle;
            }
            set
            {
                Dimensions.PutTextLineSpacingStyle(this, value);
            }
        }

        /// <summary>
        /// Posicion del texto
        /// </summary>
        new public Point3d TextPosition
        {
            get
            {
                return base.TextPosition;
            }
            set
            {
                Dimensions.PutTextPosition(this, value);
            }
        }

        /// <summary>
        /// Rotacion del texto
        /// </summary>
        new public double TextRotation
        {
            get
            {
                return base.TextRotation;
            }
            set
            {
                Dimensions.PutTextRotation(this, value);
            }
        }

        /// <summary>
        /// Posicion por defecto
        /// </summary>
        new public bool UsingDefaultTextPosition
        {
            get
            {
                return base.UsingDefaultTextPosition;
            }
            set
            {
                // These members use new, so callers holding a DiametricDimension or Dimension
                // reference reach the base setters directly and bypass this routing.
                Dimensions.PutUsingDefaultTextPosition(this, value);
            }
        }

        #endregion

        #endregion

    }
}
