using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Warehouse of global elements.
  /// </summary>
  public static partial class __Global
  {
    // Local state records that the helper routines of __Global.RegistrationHelpers.cs and
    // __Global.SqlTokenHelpers.cs receive by reference from the routine that owns them
    // (GisCreateLayer, GisSupportedFiles, RegisterLayer and the date and colour parsers).

    /// <summary>State of the ISO date parser.</summary>
    internal struct Mp
    {
      public string _str ;
      public int i ;
      public int j ;
      public int last ;
      public System.Text.StringBuilder sb ;
      public int stt ;
      public int v ;
    }

    /// <summary>Value compared by name.</summary>
    internal struct Dd
    {
      public string _value ;
    }

    /// <summary>Value matched against a pattern.</summary>
    internal struct DetectValueTypeState
    {
      public string _value ;
    }

    /// <summary>Colour components being parsed.</summary>
    internal struct Rl
    {
      public byte red ;
      public byte green ;
      public byte blue ;
      public byte alpha ;
    }

    /// <summary>Text joined with ':'.</summary>
    internal struct LabelPositionParamText
    {
      public string res ;
    }

    /// <summary>Text joined with ':'.</summary>
    internal struct FontStyleParamText
    {
      public string res ;
    }

    /// <summary>State of GisCreateLayer: extension and file name of the path.</summary>
    internal struct CreateLayerState
    {
      public string ext ;
      public string fname ;
    }

    /// <summary>State of GisSupportedFiles: the mask lists being collected.</summary>
    internal struct SupportedFilesState
    {
      public string stmplt_lng ;
      public LorlaRel.RTL.TStringList lst_project ;
      public LorlaRel.RTL.TStringList lst_vector ;
      public LorlaRel.RTL.TStringList lst_vector3D ;
      public LorlaRel.RTL.TStringList lst_pixel ;
      public LorlaRel.RTL.TStringList lst_grid ;
      public LorlaRel.RTL.TStringList lst_all ;
      public LorlaRel.RTL.TStringList lst_common ;
      public LorlaRel.RTL.TStringList lst_files ;
      public LorlaRel.RTL.TStringList lst_names ;
      public LorlaRel.RTL.TStringList lst_unique ;
      public DRAROVEL_RegistredLayer rl ;
    }

    /// <summary>State of RegisterLayer: the operations of the driver.</summary>
    internal struct TV
    {
      public DRAROVEL_RegisteredOperationType _operations ;
    }

    /// <summary>State of the chart drawing (pie slices and bars).</summary>
    internal struct MN
    {
      public DRAROVEL_RendererAbstract _canvas ;
      public double[] _values ;
      public int _size ;
      public System.Drawing.Point _center ;
      public System.Drawing.Point pt_start ;
      public System.Drawing.Point pt_last ;
      public double angle_last ;
      public double total ;
      public double minmax ;
      public int cnt ;
      public int bar_width ;
      public int bar_gap ;
    }

    /// <summary>State of the chart drawing (pie slices and bars), with the current value index.</summary>
    internal struct IndexedChartDrawState
    {
      public DRAROVEL_RendererAbstract _canvas ;
      public double[] _values ;
      public int _size ;
      public System.Drawing.Point _center ;
      public System.Drawing.Point pt_start ;
      public System.Drawing.Point pt_last ;
      public double angle_last ;
      public double total ;
      public double minmax ;
      public int cnt ;
      public int bar_width ;
      public int bar_gap ;
      public int i ;
    }

    /// <summary>State of the token replacer of an SQL command.</summary>
    internal struct SqlTokenReplaceState
    {
      public string _command ;
      public int query_pos ;
      public char c ;
      public System.Text.StringBuilder res ;
      public string _token_src ;
      public string _token_dst ;
    }

    /// <summary>State of the macro expander of an SQL command ($date, $time, $datetime).</summary>
    internal struct R8
    {
      public string _command ;
      public int query_pos ;
      public char c ;
      public System.Text.StringBuilder res ;
      public LorlaRel.RTL.TStrings _lst ;
      public int year ;
      public int month ;
      public int day ;
      public int hour ;
      public int minutes ;
      public int seconds ;
      public int miliseconds ;
    }

    /// <summary>State of the token search in an SQL command.</summary>
    internal struct SqlTokenSearchState
    {
      public string _command ;
      public int query_pos ;
      public char c ;
      public bool res ;
      public LorlaRel.RTL.TStrings lst ;
    }

    /// <summary>State of the field name check.</summary>
    internal struct Su
    {
      public char c ;
      public string tmp ;
      public string tmpname ;
    }

    /// <summary>Extension compared by name.</summary>
    internal struct SqlPathExtension
    {
      public string ext ;
    }

    /// <summary>SQL dialect compared by name.</summary>
    internal struct T9
    {
      public string _dialect ;
    }

    /// <summary>Content searched for a text.</summary>
    internal struct Vn
    {
      public string _content ;
    }

    /// <summary>Text being built.</summary>
    internal struct QA
    {
      public System.Text.StringBuilder sb ;
    }
  }
}
