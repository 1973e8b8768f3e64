/*
 * Holds one layer's default drawing settings in get-only properties that a constructor sets once;
 * ModuleID is the only property here that can change later. The constructors form a chain that
 * ends in the one taking an int ID and an int view membership, which assigns every property. The
 * overload taking a short shape type and an object label converts them to DRAROVELShapeType and a
 * string. The overloads that take a DefaultViewMember convert it to int, and the overloads without
 * an ID pass -1. LayerDefaultLookup.Retrieve builds values from database rows, and its Create
 * methods read the properties back as insert parameters.
 */
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
   /// <summary>
   /// Lookup value for layer default lookup
   /// </summary>
   public class LayerDefaultLookupValue : LookupValue
   {
      #region Constructor(s)

      /// <summary>
      /// Leaves every get-only property at its type default (null strings, zeros, false) and
      /// ModuleID at -1, since none of these can be set afterwards.
      /// </summary>
      public LayerDefaultLookupValue() : base() { }

      /// <summary>
      /// Chosen when the label arrives as an object, as it does when Retrieve passes a raw column.
      /// Any short is cast to DRAROVELShapeType without a range check, and ToSafeString turns the
      /// label into a string.
      /// </summary>
      public LayerDefaultLookupValue(int id, string name, string descriptiveName,
         string shapeTable, string legacyName, short shapeType, int color,
         short pattern, short style, int width, int outlineColor, short outlinePattern,
         short outlineStyle, int outlineWidth, int transparency, object labelField,
         short sortOrder, bool hidden, bool jurisdiction, short legacyShapeType, int defaultViewMembership)
         : this(id, name, descriptiveName,
         shapeTable, legacyName, (DRAROVELShapeType)shapeType, color,
         pattern, style, width, outlineColor, outlinePattern,
         outlineStyle, outlineWidth, transparency, labelField.ToSafeString(),
         sortOrder, hidden, jurisdiction, legacyShapeType, defaultViewMembership)
      { }

      public LayerDefaultLookupValue(int id, string name, string descriptiveName,
         string shapeTable, string legacyName, DRAROVELShapeType shapeType, int color,
         short pattern, short style, int width, int outlineColor, short outlinePattern,
         short outlineStyle, int outlineWidth, int transparency, string labelField,
         short sortOrder, bool hidden, bool jurisdiction, short legacyShapeType, 
         DefaultViewMember defaultViewMembership)
         : this(id, name, descriptiveName,
         shapeTable, legacyName, shapeType, color, 
         pattern, style, width, outlineColor, outlinePattern,
         outlineStyle, outlineWidth, transparency, labelField,
         sortOrder, hidden, jurisdiction, legacyShapeType, 
         (int)defaultViewMembership)
      { }

      // Used for adding new default, not updating
      /// <summary>
      /// A layer of the given shape and colour, with no pattern, style, outline, label or sort
      /// order of its own.
      /// </summary>
      public LayerDefaultLookupValue(string name, string descriptiveName,
         string shapeTable, string legacyName, DRAROVELShapeType shapeType, int color)
         : this(name, descriptiveName, shapeTable, legacyName, shapeType, color,
         0, 0, 0, 0, 0, 0, 0, 0, null, 0, false, false, 0, default(DefaultViewMember))
      { }

      /// <summary>
      /// -1 stands for an ID not yet assigned. For such a value, CreateWithIdentity lets the
      /// database choose the ID, while Create writes the given ID as it is.
      /// </summary>
      public LayerDefaultLookupValue(string name, string descriptiveName,
         string shapeTable, string legacyName, DRAROVELShapeType shapeType, int color,
         short pattern, short style, int width, int outlineColor, short outlinePattern,
         short outlineStyle, int outlineWidth, int transparency, string labelField,
         short sortOrder, bool hidden, bool jurisdiction, short legacyShapeType, 
         DefaultViewMember defaultViewMembership)
         : this(-1, name, descriptiveName,
         shapeTable, legacyName, shapeType, color,
         pattern, style, width, outlineColor, outlinePattern,
         outlineStyle, outlineWidth, transparency, labelField,
         sortOrder, hidden, jurisdiction, legacyShapeType, (int)defaultViewMembership)
      { }

      /// <summary>
      /// Every other overload except the parameterless one ends here; the short arguments for
      /// pattern, style, outline settings and sort order widen into int properties.
      /// </summary>
      public LayerDefaultLookupValue(int id, string name, string descriptiveName,
         string shapeTable, string legacyName, DRAROVELShapeType shapeType, int color,
         short pattern, short style, int width, int outlineColor, short outlinePattern,
         short outlineStyle, int outlineWidth, int transparency, string labelField,
         short sortOrder, bool hidden, bool jurisdiction, short legacyShapeType, int defaultViewMembership)
         : base()
      {
         ID = id;
         Name = name;
         DescriptiveName = descriptiveName;
         ShapeTable = shapeTable;
         LegacyName = legacyName;
         ShapeType = shapeType;
         Color = color;
         Pattern = pattern;
         Style = style;
         Width = width;
         OutlineColor = outlineColor;
         OutlinePattern = outlinePattern;
         OutlineStyle = outlineStyle;
         OutlineWidth = outlineWidth;
         Transparency = transparency;
         LabelField = labelField;
         SortOrder = sortOrder;
         Hidden = hidden;
         Jurisdiction = jurisdiction;
         LegacyShapeType = legacyShapeType;
         // Any int is cast to DefaultViewMember as it is, so a number with no named member is kept
         // unchanged; Retrieve supplies it from a short column.
         DefaultViewMembership = (DefaultViewMember)defaultViewMembership;
      }

      #endregion

      #region Public Properties

      /// <summary>
      /// Starts at -1 and no constructor sets it, so it stays -1 until a caller assigns it.
      /// </summary>
      public int ModuleID { get; set; } = -1;

      public int Color { get; }

      public string DescriptiveName { get; }
      
      public bool Hidden { get; }

      public bool Jurisdiction { get; }

      public string LabelField { get;  }

      public string LegacyName { get; }

      /// <summary>
      /// Stored as an int, but every constructor takes it as a short, so the value read back always
      /// fits in a short.
      /// </summary>
      public int LegacyShapeType { get; }

      public string Name { get; }

      public int OutlineColor { get; }

      public int OutlinePattern { get;  }

      public int OutlineStyle { get; }

      public int OutlineWidth { get; }

      public int Pattern { get; }

      public string ShapeTable { get; }

      public DRAROVELShapeType ShapeType { get; }

      public int SortOrder { get; }

      public int Style { get; }

      public int Transparency { get; }

      public int Width { get; }

      public DefaultViewMember DefaultViewMembership { get; }

      #endregion
   }
}
