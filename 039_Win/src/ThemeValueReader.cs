using System;
using System.Reflection;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

/// <summary>
/// Provides helper methods for reading theme definitions.
/// </summary>
internal class ThemeValueReader
{
  #region Fields

  private object _ci2;
  private Version _formatVersion;

  private System.Reflection.MethodInfo m_hasValue;
  private System.Reflection.MethodInfo m_getBool;
  private System.Reflection.MethodInfo m_getInt;
  private System.Reflection.MethodInfo m_getDouble;
  private System.Reflection.MethodInfo m_getColor;
  private System.Reflection.MethodInfo m_getFont;
  private System.Reflection.MethodInfo m_getFontWithDefault;
  private System.Reflection.MethodInfo m_getMergedFont;
  private System.Reflection.MethodInfo m_getImage;
  private System.Reflection.MethodInfo m_getC1Icon;
  private System.Reflection.MethodInfo m_getEnumStr;
  private System.Reflection.MethodInfo m_getBlend;
  private System.Reflection.MethodInfo m_getColorBlend;
  private System.Reflection.MethodInfo m_getString;
  private System.Reflection.MethodInfo m_getPoint;
  private System.Reflection.MethodInfo m_getBackgroundBrushStr;
  private System.Reflection.MethodInfo m_applyThemeToObject;
  private System.Reflection.MethodInfo m_applyThemeToControlTree;
  private System.Reflection.MethodInfo m_isEmpty;
  private System.Reflection.MethodInfo m_isTreeEmpty;
  private System.Reflection.MethodInfo m_getThickness;
  private System.Reflection.MethodInfo m_getCorners;
  private System.Reflection.MethodInfo m_isHidden;

  private static Type[] _pathArgs = new Type[] { typeof(string) };

  #endregion

  #region Object model

  /// <summary>
  /// Initializes a new instance of the ThemeValueReader class.
  /// </summary>
  /// <param name="reader">The object that provides the theme values.</param>
  public ThemeValueReader(object reader)
  {
    // The wrapped reader is reached only through reflection, so any object exposing methods with
    // the looked-up names and parameter types can serve; no interface or base type is required.
    this._ci2 = reader;
    // Each lookup below matches public and non-public instance methods by exact parameter types; a
    // method missing from the reader type leaves its field null.
    Type type = _ci2.GetType();

    // Most lookups take a single string path, shared through the static argument-type array.
    m_hasValue = type.GetMethod("HasValue", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getBool = type.GetMethod("GetBool", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getInt = type.GetMethod("GetInt", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getDouble = type.GetMethod("GetDouble", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getColor = type.GetMethod("GetColor", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getFont = type.GetMethod("GetFont", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getMergedFont = type.GetMethod("GetMergedFont", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(System.Drawing.Font) }, null);
    // Same name as the single-argument GetFont lookup, told apart only by the added Font
    // parameter; the two-argument overload is the one that takes a default.
    m_getFontWithDefault = type.GetMethod("GetFont", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[] { typeof(string), typeof(System.Drawing.Font) }, null);
    m_getImage = type.GetMethod("GetImage", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getC1Icon = type.GetMethod("GetC1Icon", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getEnumStr = type.GetMethod("GetEnumStr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getBlend = type.GetMethod("GetBlend", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getString = type.GetMethod("GetString", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getPoint = type.GetMethod("GetPoint", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getColorBlend = type.GetMethod("GetColorBlend", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getBackgroundBrushStr = type.GetMethod("GetBackgroundBrushStr", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    // ApplyThemeToObject, ApplyThemeToControlTree and GetBackgroundBrushStr are null-checked
    // before use, so reader types without them still work; every other field is invoked without a
    // check.
    m_applyThemeToObject = type.GetMethod("ApplyThemeToObject", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[]{ typeof(object) }, null);
    m_applyThemeToControlTree = type.GetMethod("ApplyThemeToControlTree", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, new Type[]{ typeof(Control), typeof(Predicate<Control>) }, null);
    m_isEmpty = type.GetMethod("IsEmpty", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_isTreeEmpty = type.GetMethod("IsTreeEmpty", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getThickness = type.GetMethod("GetThickness", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_getCorners = type.GetMethod("GetCorners", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);
    m_isHidden = type.GetMethod("IsHidden", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, _pathArgs, null);

    // FormatVersion is read as a public static property of the reader type, not from the instance,
    // so it is the same for every reader of that type.
    PropertyInfo pi = type.GetProperty("FormatVersion", BindingFlags.Static | BindingFlags.Public);
    if (pi != null)
    {
      _formatVersion = (Version)pi.GetValue(null, null);
    }
    else
    {
      // Reader types without a FormatVersion property are treated as the oldest known format.
      _formatVersion = ThemeVersions.FormatVersion10;
    }
  }

  /// <summary>
  /// Gets a value indicating whether all settings belonging to the specified path are not set.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried item.</param>
  public bool IsEmpty(string path)
  {
    // Invoke returns object, so results are unboxed with a direct cast; a result of another type
    // throws InvalidCastException rather than converting.
    return (bool)m_isEmpty.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Gets a value indicating whether all settings belonging to the specified path or any of its descendants are not set.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried item.</param>
  public bool IsTreeEmpty(string path)
  {
    return (bool)m_isTreeEmpty.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Gets a value indicating whether the specified setting is set.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public bool HasValue(string path)
  {
    return (bool)m_hasValue.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the corners value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public object GetCorners(string path)
  {
    return m_getCorners.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the corners value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public object GetCornersWithDefault(string path, object defaultValue)
  {
    // Default overloads call HasValue first, so each defaulted read costs two reflective calls
    // when the value is set.
    if (this.HasValue(path))
      return m_getCorners.Invoke(_ci2, new object[] { path });
    // Returned as given: the default is not copied or validated.
    return (object)defaultValue;
  }

  /// <summary>
  /// Retrieves the thickness value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public System.Windows.Forms.Padding GetThickness(string path)
  {
    return (System.Windows.Forms.Padding)m_getThickness.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the thickness value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public System.Windows.Forms.Padding GetThickness(string path, System.Windows.Forms.Padding defaultValue)
  {
    if (this.HasValue(path))
      return (System.Windows.Forms.Padding)m_getThickness.Invoke(_ci2, new object[] { path });
    // The cast is redundant here, since the parameter is already a Padding.
    return (System.Windows.Forms.Padding)defaultValue;
  }

  /// <summary>
  /// Retrieves the Boolean value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public bool GetBool(string path)
  {
    return (bool)m_getBool.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the Boolean value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public bool GetBool(string path, bool defaultValue)
  {
    // Only an unset path falls back; a set value that the reader cannot convert still raises from
    // the inner call.
    if (this.HasValue(path))
      return GetBool(path);
    return (bool)defaultValue;
  }

  /// <summary>
  /// Retrieves the integer value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public int GetInt(string path)
  {
    return (int)m_getInt.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the integer value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public int GetInt(string path, int defaultValue)
  {
    if (this.HasValue(path))
      return GetInt(path);
    return (int)defaultValue;
  }

  /// <summary>
  /// Retrieves the floating-point value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public double GetDouble(string path)
  {
    return (double)m_getDouble.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the floating-point value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public double GetDouble(string path, double defaultValue)
  {
    if (this.HasValue(path))
      return GetDouble(path);
    return (double)defaultValue;
  }

  /// <summary>
  /// Retrieves the color value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public Color GetColor(string path)
  {
    return (Color)m_getColor.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the color value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public Color GetColor(string path, Color defaultValue)
  {
    if (this.HasValue(path))
      return GetColor(path);
    return (Color)defaultValue;
  }

  /// <summary>
  /// Retrieves the color value at the specified path or the specified default value if there is none or the
  /// setting is transparent.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set or transparent.</param>
  public Color GetVisibleColor(string path, Color defaultValue)
  {
    // Both an unset path and a colour that cannot be seen return the caller's default, so the
    // result is usable for painting without further checks.
    if (!this.HasValue(path))
      return (Color)defaultValue;

    Color c = GetColor(path);

    // Color.Empty and Color.Transparent are separate values under Color equality, so both are
    // checked.
    if (c == Color.Transparent || c == Color.Empty)
      return defaultValue;

    return c;
  }

  /// <summary>
  /// Retrieves the enum value at the specified path as a string.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public string GetEnumString(string path)
  {
    return (string)m_getEnumStr.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the enum value at the specified path as a string or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public string GetEnumStringWithDefault(string path, string defaultValue)
  {
    if (this.HasValue(path))
      return GetEnumString(path);
    return (string)defaultValue;
  }

  /// <summary>
  /// Retrieves the enum value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public T GetEnum<T>(string path, T defaultValue)
  {
    // Unlike the other defaulted readers, this one also falls back when the stored name does not
    // parse as a member of T.
    if (!this.HasValue(path))
      return defaultValue;

    // Any failure, including an exception raised through Invoke or a null string, is swallowed and
    // yields the default.
    try
    {
      string str = (string)m_getEnumStr.Invoke(_ci2, new object[] { path });
      // Enum.Parse is case-sensitive here and also accepts numeric strings and comma-separated
      // flag names.
      return (T)Enum.Parse(typeof(T), str);
    }
    catch
    {
      return defaultValue;
    }
  }

  /// <summary>
  /// Retrieves the font value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public System.Drawing.Font GetFont(string path)
  {
    return (System.Drawing.Font)m_getFont.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the font value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public System.Drawing.Font GetFont(string path, System.Drawing.Font defaultValue)
  {
    // The default is forwarded to the reader's two-argument GetFont instead of being chosen here
    // with HasValue, so how a missing or partial font falls back is decided by the reader.
    return (System.Drawing.Font)m_getFontWithDefault.Invoke(_ci2, new object[] { path, defaultValue });
  }

  /// <summary>
  /// Retrieves the font value at the specified path merged with the specified default font.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings values that is merged into the resulting font.</param>
  public System.Drawing.Font GetMergedFont(string path, System.Drawing.Font defaultValue)
  {
    // Merging is done by the reader; this wrapper only forwards the base font.
    return (System.Drawing.Font)m_getMergedFont.Invoke(_ci2, new object[] { path, defaultValue });
  }

  /// <summary>
  /// Retrieves the image value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public Image GetImage(string path)
  {
    return (Image)m_getImage.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the image value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public Image GetImage(string path, Image defaultValue)
  {
    if (this.HasValue(path))
      return GetImage(path);
    return (Image)defaultValue;
  }

  /// <summary>
  /// Retrieves the image from the C1Icon value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public object GetC1Icon(string path)
  {
    // Returned as object so this class does not depend on the icon type.
    return m_getC1Icon.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the image from the C1Icon value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public object GetC1Icon(string path, object defaultValue)
  {
    if (this.HasValue(path))
      return GetC1Icon(path);
    return (object)defaultValue;
  }

  /// <summary>
  /// Retrieves the Blend settings at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public System.Drawing.Drawing2D.Blend GetBlend(string path)
  {
    return (System.Drawing.Drawing2D.Blend)m_getBlend.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the Blend value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public System.Drawing.Drawing2D.Blend GetBlend(string path, System.Drawing.Drawing2D.Blend defaultValue)
  { 
    if (this.HasValue(path))
      return (System.Drawing.Drawing2D.Blend)m_getBlend.Invoke(_ci2, new object[] { path });
    return defaultValue;
  }

  /// <summary>
  /// Retrieves the ColorBlend value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public ColorBlend GetColorBlend(string path)
  {
    return (ColorBlend)m_getColorBlend.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the ColorBlend value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public ColorBlend GetColorBlend(string path, ColorBlend defaultValue)
  {
    if (this.HasValue(path))
      return (ColorBlend)m_getColorBlend.Invoke(_ci2, new object[] { path });
    return defaultValue;
  }

  /// <summary>
  /// Retrieves the string value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public string GetString(string path)
  {
    return (string)m_getString.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the string value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public string GetString(string path, string defaultValue)
  {
    if (this.HasValue(path))
      return GetString(path);
    return (string)defaultValue;
  }

  /// <summary>
  /// Retrieves the point value at the specified path.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public System.Drawing.Point GetPoint(string path)
  {
    return (System.Drawing.Point)m_getPoint.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Retrieves the point value at the specified path or the specified default value if there is none.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public System.Drawing.Point GetPoint(string path, System.Drawing.Point defaultValue)
  {
    if (this.HasValue(path))
      return GetPoint(path);
    return (System.Drawing.Point)defaultValue;
  }

  /// <summary>
  /// Retrieves the background brush value at the specified path
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  /// <param name="defaultValue">The settings value if not set.</param>
  public ThemeBrush GetBackgroundBrush(string path, ThemeBrush defaultValue)
  {
    // Reader types without GetBackgroundBrushStr always yield the default brush.
    if (m_getBackgroundBrushStr == null)
      return (ThemeBrush)defaultValue;
    
    // The reader returns the brush as serialized text, which is parsed here; no HasValue check is
    // made, so an unset path is expected to come back null or empty.
    string str = (string)m_getBackgroundBrushStr.Invoke(_ci2, new object[] { path });
    if (string.IsNullOrEmpty(str))
      return defaultValue;

    ThemeBrush brush;
    // Text in an unknown or malformed brush format falls back to the default instead of throwing.
    if (!ThemeBrush.TryParse(str, out brush))
      return defaultValue;
 
    return brush;
  }

  /// <summary>
  /// Gets a value indicating whether the specified setting node has been explicitly marked as hidden.
  /// </summary>
  /// <param name="path">A colon-separated path to the queried setting.</param>
  public bool IsHidden(string path)
  {
    return (bool)m_isHidden.Invoke(_ci2, new object[] { path });
  }

  /// <summary>
  /// Applies the theme's color, font, and image values to the specified object. 
  /// </summary>
  public bool ApplyThemeToObject(object obj)
  {
    // False means the reader has no such method; otherwise the reader's own result is passed back.
    if (m_applyThemeToObject == null)
      return false;
    return (bool)m_applyThemeToObject.Invoke(_ci2, new object[] { obj });
  }

  /// <summary>
  /// Applies the theme's color, font, and image values to all controls in the tree of the specified root control. 
  /// </summary>
  public void ApplyThemeToControlTree(Control root)
  {
    // A null predicate is passed on to the reader as is.
    this.ApplyThemeToControlTree(root, null);
  }

  /// <summary>
  /// Applies the theme's color, font, and image values to all controls in the tree of the specified root control,
  /// given the specified predicate method.
  /// </summary>
  public void ApplyThemeToControlTree(Control root, Predicate<Control> applyThemeToSubTree)
  {
    // Silently does nothing when the reader type has no matching method.
    if (m_applyThemeToControlTree == null)
      return;

    this.m_applyThemeToControlTree.Invoke(_ci2, new object[] { root, applyThemeToSubTree });
  }

  /// <summary>
  /// Gets the format version of the reader.
  /// </summary>
  public Version FormatVersion
  {
    get { return _formatVersion; }
  }

  #endregion
}
