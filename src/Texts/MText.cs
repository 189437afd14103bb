/*
 * Wraps an AutoCAD multiline text entity so that setting a property works the same way whether or
 * not the entity is already in a drawing database. Each hidden property reads straight from the
 * base MText. Its setter checks ObjectId: a non-resident instance (ObjectId.Null) is written in
 * place. A resident one is reopened for write by its id inside a short transaction from
 * Tools.TransactionManager, then committed. The constructors build non-resident instances, so
 * their assignments take the in-place branch, and because the properties use new rather than
 * override, this routing applies only to calls made through an MTexts-typed reference.
 */
using Autodesk.AutoCAD.Colors;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.Geometry;

namespace DOTNETARX {
  /// <summary>
  /// The transaction branch of the setters only runs once the entity has an ObjectId, that is,
  /// after it has been added to a database.
  /// </summary>
  public class MTexts : MText {

    public MTexts() {}

    /// <summary>
    /// Contents, Location and Width go through the hidden setters, but a freshly constructed entity
    /// has ObjectId.Null, so each value lands on the base property without a transaction.
    /// </summary>
    public MTexts(string contents, Point3d location, double width) {
      Contents  = contents;
      Location  = location;
      Width     = width;
    }

    /// <summary>
    /// The three-argument constructor runs first, so contents, location and width are in place
    /// before TextHeight and Rotation are applied; angle goes unchanged into Rotation.
    /// </summary>
    public MTexts(string contents, Point3d location, double width, double textHeight, double angle)
    : this(contents, location, width) {
      TextHeight  = textHeight;
      Rotation    = angle;
    }

    /// <summary>
    /// CopyFrom fills this new instance from an existing MText, which lets a plain MText obtained
    /// elsewhere be handled through the routed setters.
    /// </summary>
    public MTexts(MText mText) {
      CopyFrom(mText);
    }

    /// <summary>
    /// This is the pattern shared by every property below. The getter returns this instance's base
    /// value. For a database-resident entity, the setter opens the object behind this.ObjectId for
    /// write in its own transaction, assigns the value and commits. The true argument to GetObject
    /// lets an erased entity be opened as well. If the assignment throws, Commit is skipped and
    /// disposing the transaction aborts it, so the drawing keeps its previous value.
    /// </summary>
    public new AttachmentPoint Attachment {
      get { return base.Attachment; }
      set {
        // ObjectId.Null means the entity is not in a database yet, so there is nothing to open and
        // the value is stored on this instance directly.
        if(this.ObjectId == ObjectId.Null) {
          base.Attachment   = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          // Opening through the transaction manager puts the write under a transaction, and only
          // Commit makes it permanent.
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Attachment       = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// The background mask and its color, scale and transparency are separate setters, so
    /// configuring all four on a resident entity costs four transactions that commit one by one
    /// rather than together.
    /// </summary>
    public new bool BackgroundFill {
      get { return base.BackgroundFill; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.BackgroundFill = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.BackgroundFill   = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// Color is a reference type; the object passed in is assigned as given in either branch, with
    /// no null check here.
    /// </summary>
    public new Color BackgroundFillColor {
      get { return base.BackgroundFillColor; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.BackgroundFillColor = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text                  = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.BackgroundFillColor    = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// No range check is made; the factor goes unchanged to whichever branch applies.
    /// </summary>
    public new double BackgroundScaleFactor {
      get { return base.BackgroundScaleFactor; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.BackgroundScaleFactor  = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text                  = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.BackgroundScaleFactor  = value;
          transaction.Commit();
        }
      }
    }
        
    public new Transparency BackgroundTransparency {
      get { return base.BackgroundTransparency; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.BackgroundTransparency = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction   = tm.StartTransaction()) {
          MText text                    = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.BackgroundTransparency   = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// Replacing the text of a resident entity uses the same single-property transaction; the
    /// string is passed on unchanged.
    /// </summary>
    public new string Contents {
      get { return base.Contents; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Contents   = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Contents         = value;
          transaction.Commit();
        }
      }
    }
        
    public new Vector3d Direction {
      get { return base.Direction; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Direction  = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Direction        = value;
          transaction.Commit();
        }
      }
    }
        
    public new FlowDirection FlowDirection {
      get { return base.FlowDirection; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.FlowDirection  = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.FlowDirection    = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// LineSpacingFactor and LineSpacingStyle are independent setters. Changing both on a resident
    /// entity commits two separate transactions, so a failure in the second leaves the first change
    /// in place.
    /// </summary>
    public new double LineSpacingFactor {
      get { return base.LineSpacingFactor; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.LineSpacingFactor = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text                  = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.LineSpacingFactor      = value;
          transaction.Commit();
        }
      }
    }
        
    public new LineSpacingStyle LineSpacingStyle {
      get { return base.LineSpacingStyle; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.LineSpacingStyle = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text                  = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.LineSpacingStyle       = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Location is also set by the constructors, which take the in-place branch; later moves of a
    /// resident entity go through a transaction.
    /// </summary>
    public new Point3d Location {
      get { return base.Location; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Location = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Location         = value;
          transaction.Commit();
        }
      }
    }
        
    public new Vector3d Normal {
      get { return base.Normal; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Normal = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Normal           = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// The five-argument constructor feeds its angle argument here.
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
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Rotation         = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// The five-argument constructor sets this after the three-argument chain has run.
    /// </summary>
    public new double TextHeight {
      get { return base.TextHeight; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.TextHeight = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.TextHeight       = value;
          transaction.Commit();
        }
      }
    }
        
    /// <summary>
    /// Takes the ObjectId of a text style; the id is assigned as given in both branches, without
    /// checking what it refers to.
    /// </summary>
    public new ObjectId TextStyle {
      get { return base.TextStyle; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.TextStyle  = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.TextStyle        = value;
          transaction.Commit();
        }
      }
    }

    public new bool UseBackgroundColor {
      get { return base.UseBackgroundColor; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.UseBackgroundColor = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction   = tm.StartTransaction()) {
          MText text                    = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.UseBackgroundColor       = value;
          transaction.Commit();
        }
      }
    }

    /// <summary>
    /// Width is also assigned by the three-argument constructor, where the entity is not yet
    /// resident and no transaction is started.
    /// </summary>
    public new double Width {
      get { return base.Width; }
      set {
        if(this.ObjectId == ObjectId.Null) {
          base.Width = value;
          return;
        }
        TransactionManager tm = Tools.TransactionManager;
        using(Transaction transaction = tm.StartTransaction()) {
          MText text            = (MText)tm.GetObject(this.ObjectId, OpenMode.ForWrite, true);
          text.Width            = value;
          transaction.Commit();
        }
      }
    }

  }

 }
