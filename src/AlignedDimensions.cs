/*
 * Wraps an AutoCAD aligned dimension so that property writes reach the drawing database once the
 * entity is stored there. Each hidden property setter checks ObjectId. With no id, the value is
 * set on this in-memory object. With an id, a transaction from Tools.TransactionManager opens the
 * stored entity for write, sets the value and commits. The four geometry properties do this
 * inline, while the shared dimension properties hand this instance to the static Dimensions
 * helpers, which use the same two branches. Because the members use new rather than override, this
 * routing applies only through an AlignedDimensions reference.
 */
using System;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;
using Autodesk.AutoCAD.EditorInput;

namespace DOTNETARX
{
    /// <summary>
    /// Permite trabajar con las cotas alineadas.
    /// </summary>
    public class AlignedDimensions : Autodesk.AutoCAD.DatabaseServices.AlignedDimension
    {
        
        /// <summary>
        /// Constructor.
        /// </summary>
        public AlignedDimensions()
            {
            }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="line1Point">Punto 1</param>
        /// <param name="line2Point">Punto 2</param>
        /// <param name="dimensionLinePoint">Punto linea de cota</param>
        /// <param name="dimensionText">Texto</param>
        public AlignedDimensions(Point3d line1Point, Point3d line2Point, Point3d dimensionLinePoint, String dimensionText)
            : base(line1Point, line2Point, dimensionLinePoint, dimensionText, ObjectId.Null)
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="alignedDimension">Cota a trabajar</param>
        public AlignedDimensions(AlignedDimension alignedDimension)
        {
            // CopyFrom fills this newly constructed object with the data of the given dimension. A
            // new object is not yet in any database, so its ObjectId is ObjectId.Null and every
            // setter below takes the direct branch until the object is appended.
            this.CopyFrom(alignedDimension);
        }

        
        #region Propiedades que permite asignar la cota previamente creada.
        
        /// <summary>
        /// Punto de la linea de cota
        /// </summary>
        new public Point3d DimLinePoint
        {
            get
            {
                // Reads straight from this instance; only the setters go through a transaction.
                return base.DimLinePoint;
            }
            set
            {
                // ObjectId.Null marks an entity that has not been added to a database, as after
                // any of the constructors above. Such an entity can be changed in memory, so the
                // value is set on the base member and the method returns before any transaction is
                // started.
                if (this.ObjectId == ObjectId.Null)
                {
                    base.DimLinePoint = value;
                    return;
                }

                // The transaction manager comes from Tools. A stored entity may only be modified
                // while it is open for write, and this transaction provides that.
                TransactionManager TM = Tools.TransactionManager; 
                // The using block disposes the transaction even if opening or assigning throws. A
                // transaction disposed without Commit is aborted, so a failed write leaves the
                // stored entity as it was.
                using (Transaction Trans = TM.StartTransaction()) 
                { 
  
                    // Opens the stored entity by its id for write; the final true lets GetObject
                    // open it even when it is erased. The cast throws InvalidCastException if the
                    // id belongs to an entity that is not an AlignedDimension.
                    AlignedDimension obj = (AlignedDimension)TM.GetObject(this.ObjectId, OpenMode.ForWrite, true);
                    // The assignment goes through the reference returned by GetObject, the object
                    // the transaction has open.
                    obj.DimLinePoint = value;
 
                     
                    // Commit makes the write permanent; if it is not reached, disposal discards
                    // the change.
                    Trans.Commit(); 
                }
            }
        }
        
        /// <summary>
        /// Angulo de la linea de cota
        /// </summary>
        new public double Oblique
        {
            get
            {
                return base.Oblique;
            }
            set
            {
                // Oblique uses the same two branches as DimLinePoint: in memory while unstored,
                // through a committed transaction once stored.
                if (this.ObjectId == ObjectId.Null)
                {
                    base.Oblique = value;
                    return;
                }

                TransactionManager TM = Tools.TransactionManager; 
                using (Transaction Trans = TM.StartTransaction()) 
                { 
  
                    // As above, a non-aligned entity behind this id makes the cast throw before
                    // anything is written.
                    AlignedDimension obj = (AlignedDimension)TM.GetObject(this.ObjectId, OpenMode.ForWrite, true);
                    obj.Oblique = value;
 
                     
                    Trans.Commit(); 
                }
            }
        }
        

        /// <summary>
        /// Punto de la primera linea de extension
        /// </summary>
        new public Point3d XLine1Point
        {
            get
            {
                return base.XLine1Point;
            }
            set
            {
                // Same guard for the first extension line point; in the stored case the base
                // setter of this instance is not called.
                if (this.ObjectId == ObjectId.Null)
                {
                    base.XLine1Point = value;
                    return;
                }

                TransactionManager TM = Tools.TransactionManager; 
                using (Transaction Trans = TM.StartTransaction()) 
                { 
  
                    AlignedDimension obj = (AlignedDimension)TM.GetObject(this.ObjectId, OpenMode.ForWrite, true);
                    obj.XLine1Point = value;
 
                     
                    Trans.Commit(); 
                }
            }
        }
        
        /// <summary>
        /// Punto de la segunda linea de extension
        /// </summary>
        new public Point3d XLine2Point
        {
            get
            {
                return base.XLine2Point;
            }
            set
            {
                if (this.ObjectId == ObjectId.Null)
                {
                    // Unstored: the second extension line point is set in memory only.
                    base.XLine2Point = value;
                    return;
                }

                TransactionManager TM = Tools.TransactionManager; 
                using (Transaction Trans = TM.StartTransaction()) 
                { 
  
                    AlignedDimension obj = (AlignedDimension)TM.GetObject(this.ObjectId, OpenMode.ForWrite, true);
                    obj.XLine2Point = value;
 
                     
                    // Committing applies the new second extension line point to the stored
                    // dimension.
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
                // Shared property getters are plain reads of the base entity; only their setters
                // are routed elsewhere.
                return base.DimensionStyle;
            }
            set
            {
                // The shared properties delegate to the static Dimensions helpers, passing this as
                // a Dimension. Each helper repeats the ObjectId.Null check and opens its own
                // transaction, so the same logic serves the aligned and the diametric wrapper.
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
                // Text is written by Dimensions.PutDimenionText under the same rules; a dimension
                // already in a database gets one transaction per call.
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
                // As with the other shared properties, setting DimstyleData on a stored dimension
                // opens and commits a transaction inside the helper.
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
                // Normal goes through Dimensions.PutNormal; the vector is passed on unchanged,
                // with no normalisation in this class.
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
                // These members hide the base ones rather than override them. Code holding this
                // object as an AlignedDimension or Dimension therefore calls the base setter
                // directly and skips the helper.
                Dimensions.PutUsingDefaultTextPosition(this, value);
            }
        }
        
        #endregion
        
        #endregion
    }
}
