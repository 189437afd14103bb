/*
 * Gives single-line AutoCAD text the same write routing as the multiline wrapper. Getters read the
 * base DBText. Setters assign directly while the entity has ObjectId.Null; once it is in a
 * database, they open it for write in a fresh transaction from Tools.TransactionManager and
 * commit. The constructors only touch non-resident instances, and the rotated form chains from the
 * position-and-height form. Since every property is declared with new, a Texts held in a DBText or
 * Entity variable uses the plain base setters instead.
 */
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace DOTNETARX {
  public class Texts : DBText {

    public Texts() {}

    /// <summary>
    /// TextString, Position and Height are routed through the hidden setters; with no ObjectId yet,
    /// each value lands on the base property.
    /// </summary>
    public Texts(string textString, Point3d position, double height) {
      TextString = textString;
      Position   = position;
      Height     = height;
    }

    /// <summary>
    /// The three-argument form runs first and Rotation is set afterwards, so a rotated text is
    /// built in two steps on the same non-resident instance.
    /// </summary>
    public Texts(string textString, Point3d position, double height, double angle) 
    : this(textString, position, height) {
      Rotation = angle;
    }


    /// <summary>
    /// CopyFrom copies an existing DBText into this new wrapper, after which its setters follow the
    /// routing described above.
    /// </summary>
    public Texts(DBText text) {
      CopyFrom(text);
    }

    /// <summary>
    /// Each setter in this class has one shape. On a resident entity it opens this.ObjectId for
    /// write, with openErased set to true, inside its own transaction. It then assigns the single
    /// property and commits. An exception before Commit lets disposal abort the transaction,
    /// leaving the stored value unchanged.
    /// </summary>
    public new Point3d AlignmentPoint {
      get { return base.AlignmentPoint; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.AlignmentPoint = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.AlignmentPoint   = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Height is also written by the constructors, where the entity is non-resident and no
    /// transaction is used.
    /// </summary>
    public new double Height {
      get { return base.Height; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Height = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text   = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Height   = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// HorizontalMode and VerticalMode are routed separately, so changing justification on a
    /// resident entity takes two transactions that commit independently.
    /// </summary>
    public new TextHorizontalMode HorizontalMode {
      get { return base.HorizontalMode; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.HorizontalMode = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.HorizontalMode   = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// The X and Y mirroring flags are independent setters; mirroring in both directions on a
    /// resident entity costs two separate transactions.
    /// </summary>
    public new bool IsMirroredInX {
      get { return base.IsMirroredInX; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.IsMirroredInX  = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.IsMirroredInX    = value;
          transaction.Commit();
        }
      }
    }

    public new bool IsMirroredInY {
      get { return base.IsMirroredInY; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.IsMirroredInY  = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.IsMirroredInY    = value;
          transaction.Commit();
        }
      }
    }

    public new Vector3d Normal {
      get { return base.Normal; }
      set {
        if(ObjectId == ObjectId.Null) {
          base.Normal = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Normal           = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// The oblique value is passed on unchanged, with no range check or unit conversion before
    /// either branch.
    /// </summary>
    public new double Oblique {
      get { return base.Oblique; }
      set {
        if(ObjectId == ObjectId.Null) {
          base.Oblique = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Oblique          = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Position is the point the constructors set; on a resident entity a new value goes through
    /// the transaction like every other setter.
    /// </summary>
    public new Point3d Position {
      get { return base.Position; }
      set {
        if(ObjectId == ObjectId.Null) {
          base.Position = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Position         = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// The four-argument constructor supplies its angle argument here.
    /// </summary>
    public new double Rotation {
      get { return base.Rotation; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Rotation = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Rotation         = value;
          transaction.Commit();
        }
      }
    }

    public new string TextString {
      get { return base.TextString; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.TextString   = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.TextString       = value;
          transaction.Commit();
        }
      }
    }
      
    /// <summary>
    /// Takes the ObjectId of a text style and assigns it as given in both branches, without
    /// checking what it refers to.
    /// </summary>
    public new ObjectId TextStyle {
      get { return base.TextStyle; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.TextStyle    = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.TextStyle        = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Thickness is written unchanged; no sign or range check happens before either branch.
    /// </summary>
    public new double Thickness {
      get { return base.Thickness; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Thickness    = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction ()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Thickness        = value;
          transaction.Commit();
        }
      }
    }

    public new TextVerticalMode VerticalMode {
      get { return base.VerticalMode; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.VerticalMode = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          DBText text           = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.VerticalMode     = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// WidthFactor follows the same routing. A resident entity gets its own committed transaction
    /// even when this is set right after other properties.
    /// </summary>
    public new double WidthFactor {
      get { return base.WidthFactor; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.WidthFactor  = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction   = tm.StartTransaction()) {
          DBText text                   = (DBText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.WidthFactor               = value;
          transaction.Commit();
        }
      }
    }

  }

 }
