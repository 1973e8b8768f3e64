/*
 * Read-only description of a slave module: identity, names and audit data, set once through the
 * constructor or by derived classes through protected setters. The Category, Description and
 * ReadOnly attributes group and lock the properties when they are shown in a property grid.
 * Equality, shared by the object, typed and interface overloads and the operators, rests on ID
 * plus Name and TTKLayerName ignoring case.
 */
using System;
using System.ComponentModel;
using DALRINOR.Common.Extensions.PCL;
using ReadOnlyAttribute = System.ComponentModel.ReadOnlyAttribute;

namespace VELVATEC.Roadsoft.Core;

[ImmutableObject(true)]
[Serializable]
public class SlaveModuleInfo : ISlaveModuleInfo
{
  protected const string CATEGORY_AUDIT = "Auditing";
  protected const string CATEGORY_IDENTITY = "Identity";
  protected const string CATEGORY_MANAGEMENT = "Management";

  #region Constructors

  public SlaveModuleInfo(int id, Guid guid, string name, string ttkLayerName, string definedBy, DateTime definedDate,
    DateTime lastModified)
  {
    // Values are stored as given, with no argument validated.
    ID = id;
    GUID = guid;
    Name = name;
    TTKLayerName = ttkLayerName;
    DefinedBy = definedBy;
    DefinedDate = definedDate;
    LastModified = lastModified;
  }

  #endregion Constructors

  #region Properties

  [Category(CATEGORY_AUDIT)]
  [Description("User who defined this module.")]
  [ReadOnly(true)]
  public string DefinedBy { get; protected set; }

  [Category(CATEGORY_AUDIT)]
  [Description("Date this module was originally defined.")]
  [ReadOnly(true)]
  public DateTime DefinedDate { get; protected set; }

  [Category(CATEGORY_MANAGEMENT)]
  [Description("Internal DB-Unique ID")]
  [ReadOnly(true)]
  public int ID { get; protected set; }

  /// <summary>
  /// RefreshProperties.Repaint makes a property grid repaint all its values when this one changes.
  /// </summary>
  [Category(CATEGORY_MANAGEMENT)]
  [Description("Internal Globally-Unique ID")]
  [ReadOnly(true)]
  [RefreshProperties(RefreshProperties.Repaint)]
  public Guid GUID { get; protected set; }

  [Category(CATEGORY_AUDIT)]
  [Description("Date this module definition was last modified.")]
  [ReadOnly(true)]
  public DateTime LastModified { get; protected set; }

  [Category(CATEGORY_IDENTITY)]
  [Description("The name of this module.")]
  [ReadOnly(true)]
  public string Name { get; protected set; }

  [Category(CATEGORY_IDENTITY)]
  [Description("Shape layer name")]
  [ReadOnly(true)]
  public string TTKLayerName { get; protected set; }

  #endregion Properties

  #region Operator Overrides

  #region Object

  public override bool Equals(object obj)
  {
    return Equals(obj as SlaveModuleInfo);
  }

  public bool Equals(SlaveModuleInfo other)
  {
    // This routes to the interface overload, so the typed and interface comparisons give the same
    // answer.
    return other is not null && Equals((ISlaveModuleInfo) other);
  }

  #endregion

  #region ISlaveModuleInfo

  /// <summary>
  /// GUID, DefinedBy and both dates are not compared: (3, "Signs", "SGN") equals (3, "SIGNS",
  /// "sgn") even when the GUIDs differ.
  /// </summary>
  public bool Equals(ISlaveModuleInfo other)
  {
    if (other is not null)
      return ID.Equals(other.ID) && Name.EqualsIgnoreCase(other.Name) &&
        TTKLayerName.EqualsIgnoreCase(other.TTKLayerName);
    return false;
  }

  #endregion

  public static bool operator ==(SlaveModuleInfo lhs, SlaveModuleInfo rhs)
  {
    // A null left side equals only a null right side.
    if (lhs is null)
      return rhs is null;

    return lhs.Equals(rhs);
  }

  public static bool operator !=(SlaveModuleInfo lhs, SlaveModuleInfo rhs)
  {
    return !(lhs == rhs);
  }

  #endregion Operator Overrides

  #region Overrides of object

  /// <summary>
  /// Hashes the names ignoring case, as Equals compares them; Name or TTKLayerName null throws here.
  /// </summary>
  public override int GetHashCode() =>
    ID.GetHashCode() ^ StringComparer.OrdinalIgnoreCase.GetHashCode(Name) ^ StringComparer.OrdinalIgnoreCase.GetHashCode(TTKLayerName);

  public override string ToString()
  {
    // Formats as "(ID GUID) Name - TTKLayerName", for example "(3 <GUID>) Signs - SGN".
    return $"({ID} {GUID}) {Name} - {TTKLayerName}";
  }

  #endregion
}
