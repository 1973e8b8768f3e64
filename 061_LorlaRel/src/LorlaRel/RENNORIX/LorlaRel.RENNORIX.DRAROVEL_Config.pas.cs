#region Related units

namespace LorlaRel.RENNORIX
{
  using System;
  using LorlaRel.RTL;
  using System.Linq;
  using System.Security;
  using System.Windows.Forms ;
  using System.Resources;
  using System.Drawing ;
  using System.Drawing.Drawing2D ;
  
#endregion

#pragma warning disable 1591

  /// <summary>
  ///   Component for storing layer parameters.<br />
  ///   Base class for configuration files support.
  /// </summary>
  public abstract class DRAROVEL_Config : DRAROVEL_ConfigAbstract 
  {
    internal String FSection ;
    internal bool   FUseRelativePath ;
    internal bool   FWriteFull ;
    protected internal int               FVersion ;
    protected internal bool              FMustSave ;
    protected internal String            FConfigPath ;
    protected internal DRAROVEL_ConfigFormat FConfigFormat ;

    /// <summary>
    ///   Meta information about class.
    /// </summary>
    public new class MetaClass
    {
      /// <summary>
      ///   Create new class instance (constructor wrapper).
      /// </summary>
      /// <param name="_layer">
      ///   master object for configuration (DRAROVEL_LayerAbstract or
      ///   DRAROVEL_ViewerAbstract)
      /// </param>
      /// <param name="_path">
      ///   path for configuration
      /// </param>
      /// <returns>
      ///   ConfigXXX object (depending on configure object type)
      /// </returns>
      public virtual object @new( object _layer,
                              string _path
                              )
      {
        // The base meta-class cannot create instances and always throws here.
        throw new Exception( "abstract method" ) ;
      }

      public virtual System.Type ActualType(
      )
      {
        return typeof( DRAROVEL_Config ) ;
      }

      public static implicit operator System.Type (
        MetaClass aInst
      )
      {
        return aInst.ActualType() ;
      }

      /// <summary>
      /// Default constructor (internal use only).
      /// </summary>
      protected internal MetaClass(
      )
      {
      }

      public static readonly MetaClass Instance = new MetaClass();
    }

    /// <summary>
    ///   Build from strings specially prepared for project configuration.
    /// </summary>
    /// <param name="_viewer">
    ///   owner viewer
    /// </param>
    public virtual void BuildProject(
         IGIS_Viewer _viewer
    )
    {
    }

    /// <summary>
    ///   Read hierarchical groups information.
    /// </summary>
    /// <returns>
    ///   Root of hierarchical groups.
    /// </returns>
    public virtual Object ReadHierarchyGroups(
    )
    {
      return null ;
    }

    /// <summary>
    ///   Write hierarchical groups information.
    /// </summary>
    /// <param name="_viewer">
    ///   owner viewer
    /// </param>
    public virtual void WriteHierarchyGroups(
      IGIS_Viewer _viewer
    )
    {
    }

    /// <summary>
    ///   Prepare semicolon delimited string representing configuration.
    /// </summary>
    /// <param name="_list">
    ///   TStrings object to hold string
    /// </param>
    public virtual void SetStrings(
      TStrings _list
    )
    {
    }

    /// <summary>
    ///   Read semicolon delimited string representing configuration.
    /// </summary>
    /// <param name="_list">
    ///   TStrings object to feed
    /// </param>
    public virtual void GetStrings(
      TStrings _list
    )
    {
    }

    /// <summary>
    ///   Clear MustSave flag.
    /// </summary>
    public void ClearSave(
    )
    {
      FMustSave = false ;
    }

    /// <summary>
    ///   Return relative path.
    /// </summary>
    /// <param name="_path">
    ///   path to be relativized
    /// </param>
    /// <returns>
    ///   relative path (if possible) or absolute path (if the same drive)
    /// </returns>
    public string RelativePath(
      String _path
    )
    {
      String s ;

      // When UseRelativePath is off, the path is stored exactly as given. Relative paths are
      // resolved against the folder of the configuration file.
      if( UseRelativePath )
        s = __Global.GetPathRelative( __Global.GetFilePath( FConfigPath ),
                                    _path
                                  )  ;
      else
        s = _path;
      return s ;
    }

    /// <summary>
    ///   Return absolute path
    /// </summary>
    /// <param name="_path">
    ///   path to be absolutized
    /// </param>
    /// <returns>
    ///   Absolute path or original if path is not valid
    /// </returns>
    public string AbsolutePath(
      String _path
    )
    {
      String result ;
      String file   ;
      Int32  p     ;

      try
      {
        // The literal "nil" passes through unchanged, because ReadString treats it as a marker for
        // the default.
        if( _path == "nil" )
          return _path ;

        result = __Global.GetPathAbsolute( __Global.GetFilePath( FConfigPath ),
                                         _path
                                       ) ;

        // Anything after the first "?" is dropped before the existence test, so a path with a
        // query suffix is still checked against the file part only. The returned value keeps the
        // suffix.
        p = LorlaRel.RTL.__Global.Pos( "?", result ) ;
        if( p >= 0 )
          file = LorlaRel.RTL.__Global.Copy( result, 0, p ) ;
        else
          file = result ;

        // If the resolved target is neither an existing file nor a directory, the caller gets the
        // stored text back as is. Any exception is handled the same way.
        if( !( __Global.SafeFileExists( file ) || LorlaRel.RTL.__Global.DirectoryExists( file ) ) )
           result = _path ;
      }
      catch( Exception )
      {
        result = _path ;
      }
      return result ;
    }

    protected internal virtual int fget_PrjLayersCount(
    )
    {
      // -1 is the base result for a configuration that has no project layers.
      int result = -1 ;
      return result ;
    }

    protected internal virtual String fget_PrjLayerName(
      int _index
    )
    {
      String result = "" ;
      return result ;
    }

    protected internal virtual String fget_PrjLayerPath(
      int _index
    )
    {
      String result = "" ;
      return result ;
    }

    protected internal virtual String fget_PrjLayerConfig(
      int _index
    )
    {
      String result = "" ;
      return result ;
    }

    protected internal virtual String fget_FileName(
    )
    {
      String result = "" ;
      return result ;
    }

    protected internal virtual bool fget_IsProject(
    )
    {
      bool result = false ;
      return result ;
    }

    protected internal virtual bool fget_IsShapeStyle(
    )
    {
      bool result = false ;
      return result ;
    }

    protected internal DRAROVEL_ConfigFormat fget_ConfigFormat(
    )
    {
      DRAROVEL_ConfigFormat result = FConfigFormat;
      return result ;
    }

    protected internal virtual void fset_Section(
      String _section
    )
    {
      FSection = _section ;
    }

    protected internal override void doDestroy(
    )
    {
      base.doDestroy();
    }

    /// <summary>
    ///   Create new configuration.
    ///   Depending on reader its should be a file name
    /// </summary>
    /// <param name="_layer">
    ///   Master object for configuration (DRAROVEL_LayerAbstract or DRAROVEL_ViewerAbstract)
    /// </param>
    /// <param name="_path">
    ///   Path for configuration
    /// </param>
    public DRAROVEL_Config( object _layer,
                        String _path
                      )
    {
      FVersion         = 0;
      // By default, paths are written relative to the configuration file.
      FUseRelativePath = true;
      FWriteFull       = false;
      // The configuration path is made absolute once, here, so that relative and absolute
      // conversion always start from the same base folder.
      FConfigPath      = __Global.GetPathAbsolute( "", _path );
      FSection         = "" ;
      FConfigFormat    = DRAROVEL_ConfigFormat.Unknown;
    }

    #region Partial definitions

    /// <summary>
    ///   Void method - reserved for future use
    /// </summary>
    /// <param name="_name">
    ///   value name
    /// </param>
    protected internal abstract String readParam(
      String _name
    ) // should be overridden
    ;

    /// <summary>
    ///   Void method - reserved for future use
    /// </summary>
    /// <param name="_name">
    ///   value name
    /// </param>
    /// <param name="_list">
    ///   list physically stored
    /// </param>
    protected internal abstract void readCustomParam(
      String    _name ,
      TStrings _list
    ) // should be overridden
    ;

    /// <summary>
    ///   Void method - reserved for future use
    /// </summary>
    /// <param name="_name">
    ///   value name
    /// </param>
    /// <param name="_value">
    ///   value physically stored
    /// </param>
    /// <param name="_default">
    ///   value to be distinct
    /// </param>
    protected internal abstract void writeParam(
      String _name    ,
      String _value  ,
      String _default
    ) // should be overridden
    ;

    /// <summary>
    ///   Void method - reserved for future use
    /// </summary>
    /// <param name="_name">
    ///   value name
    /// </param>
    /// <param name="_list">
    ///   list
    /// </param>
    protected internal abstract void writeCustomParam(
      String    _name ,
      TStrings _list
    ) // should be overridden
    ;

    /// <summary>
    ///   Void method - reserved for future use
    /// </summary>
    /// <param name="_name">
    ///   value name
    /// </param>
    protected internal abstract void clearZones(
      String _name
    ) // should be overridden
    ;

    /// <summary>
    ///   Void method - reserved for future use
    /// </summary>
    /// <param name="_name">
    ///   value name
    /// </param>
    /// <param name="_list">
    ///   list physically stored
    /// </param>
    protected internal abstract void readZones(
      String        _name ,
      TStringList _list
    ) // should be overridden
    ;

    /// <summary>
    ///   Void method - reserved for future use
    /// </summary>
    /// <param name="_name">
    ///   value name
    /// </param>
    /// <param name="_list">
    ///   list physically stored
    /// </param>
    /// <param name="_default">
    ///   value to be distinct
    /// </param>
    protected internal abstract void writeZones(
      String        _name ,
      TStringList _list ,
      TStringList _default
    ) // should be overridden
    ;

    /// <summary>
    ///   Reload the configuration.
    /// </summary>
    public abstract void Reread(
    ) // should be overridden
    ;

    /// <summary>
    ///   Save the configuration.
    /// </summary>
    public abstract void Save(
    ) // should be overridden
    ;

    /// <summary>
    ///   Lock the configuration access.<br />
    ///   Ex. during configuration read, it makes sure other process or thread would not interrupt.
    /// </summary>
    public abstract void Lock(
    ) // should be overridden
    ;

    /// <summary>
    ///   Unlock the configuration access.
    /// </summary>
    public abstract void Unlock(
    ) // should be overridden
    ;


    #endregion Partial definitions




    /// <summary>
    ///   Write configuration into a file.
    /// </summary>
    /// <param name="_layer">
    ///   master object for configuration (DRAROVEL_LayerAbstract or DRAROVEL_ViewerAbstract)
    /// </param>
    public abstract void SetLayer(
      Object _layer
    ) ;

    /// <summary>
    ///   Write configuration into a file.
    /// </summary>
    /// <param name="_layer">
    ///   master object for configuration (DRAROVEL_LayerAbstract or DRAROVEL_ViewerAbstract)
    /// </param>
    public abstract void SetSubLayer(
      Object _layer
    ) ;

    /// <summary>
    ///   Add sub layer configuration into a file.
    /// </summary>
    /// <param name="_layer">
    ///   master object for configuration (DRAROVEL_LayerAbstract or DRAROVEL_ViewerAbstract)
    /// </param>
    /// <param name="_layerno">
    ///   layer number
    /// </param>
    /// <param name="_sublayer">
    ///   layer number
    /// </param>
    public abstract void AddSubLayer(
      Object _layer    , int _layerno, 
      int _sublayer
    ) ;

    /// <summary>
    ///   Write configuration into a file.
    /// </summary>
    /// <param name="_layer">
    ///   master object for configuration (DRAROVEL_LayerAbstract or DRAROVEL_ViewerAbstract)
    /// </param>
    public abstract void SetGroup(
      Object _layer
    ) ;

    /// <summary>
    ///   Move to the section.
    /// </summary>
    /// <param name="_index">
    ///   index of the section;
    /// </param>
    /// <param name="_force">
    ///   if true force section move even is not exists
    /// </param>
    /// <returns>
    ///   true if section found, false otherwise
    /// </returns>
    public abstract bool SetSection(
      int _index, bool _force = false
    )  ;

    /// <summary>
    ///   Move to the section.
    /// </summary>
    /// <param name="_index">
    ///   index of the section;
    /// </param>
    /// <param name="_force">
    ///   if true force section move even is not exists
    /// </param>
    /// <returns>
    ///   true if section found, false otherwise
    /// </returns>
    public abstract bool SetSubSection(
      int _index, bool _force = false
    )  ;

    /// <summary>
    ///   Move to the section (layer group properties).
    /// </summary>
    /// <param name="_index">
    ///   index of the section;
    /// </param>
    /// <returns>
    ///   true if section found, false otherwise
    /// </returns>
    public abstract bool SetGroupSection(
      int _index
    )  ;

    /// <summary>
    ///   Clear main layer section.
    /// </summary>
    public abstract void ClearSections(
    ) ;

    /// <summary>
    ///   Clear sub layer sections.
    /// </summary>
    public abstract void ClearSubSections(
    ) ;

    /// <summary>
    ///   Clear group layer sections.
    /// </summary>
    public abstract void ClearGroups(
    ) ;

    /// <summary>
    ///   Clear active section (opposite to Set methods)
    /// </summary>
    public abstract void ClearActiveSection(
    ) ;

    /// <summary>
    ///   Return all values from active section
    /// </summary>
    /// <param name="_name">
    ///   name of the section values to be read
    /// </param>
    /// <param name="_list">
    ///   values in a form of name = value
    /// </param>
    public abstract void ReadSectionValues(
      String    _name ,
      TStrings _list
    ) ;

    /// <summary>
    ///   Read alignment.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_LabelAlignment ReadAlignment(
      String                _name     ,
      DRAROVEL_LabelAlignment _default
    )
    {
      DRAROVEL_LabelAlignment result =
        __Global.ParamAlignment( readParam( _name ),
                               _default
                             );
      return result ;
    }

    /// <summary>
    ///   Write alignment.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteAlignment(
      String              _name     ,
      DRAROVEL_LabelAlignment _value   ,
      DRAROVEL_LabelAlignment _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamAlignment( _value),
                  __Global.ConstructParamAlignment( _default)
                ) ;

    }

    /// <summary>
    ///   Read file bitmap.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   file bitmap
    /// </returns>
    public DRAROVEL_Bitmap ReadBitmap(
      String    _name   ,
      DRAROVEL_Bitmap _default
    )
    {
      // The stored path is resolved against the configuration folder before the bitmap is loaded.
      // If it cannot be found, the stored text is passed on unchanged.
      DRAROVEL_Config config = this;

      DRAROVEL_Bitmap result =
        __Global.ParamBitmap( config.AbsolutePath( readParam( _name ) ),
                            _default
                          );
      return result ;
    }

    /// <summary>
    ///   Write file bitmap.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to bo constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteBitmap(
      String    _name    ,
      DRAROVEL_Bitmap _value  ,
      DRAROVEL_Bitmap _default
    )
    {
      DRAROVEL_Config config = this;

      // A null bitmap, or one with an empty Path, is written as an empty string. The value and the
      // default go through the same conversion, so that writeParam compares like with like.
      if( _value!= null && !LorlaRel.RTL.__Global.IsStringEmpty( _value.Path ) )
      {
        if( _default != null && !LorlaRel.RTL.__Global.IsStringEmpty( _default.Path ) )
        {
          writeParam( _name,
                      config.RelativePath( _value.Path),
                      config.RelativePath( _default.Path )
                    ) ;
        }
        else
        {
          writeParam( _name,
                      config.RelativePath( _value.Path),
                    ""
                    ) ;
        }
      }
      else
      {
        if( _default != null && !LorlaRel.RTL.__Global.IsStringEmpty( _default.Path ) )
        {
          writeParam( _name,
                      "",
                      config.RelativePath( _default.Path )
                    ) ;
        }
        else
        {
          writeParam( _name,
                      "",
                    ""
                    ) ;
        }
      }
    }

    /// <summary>
    ///   Read boolean.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public bool ReadBoolean(
      String _name   ,
      bool _default
    )
    {
      bool result = __Global.ParamBoolean( readParam( _name ),
                                         _default
                                       ) ;
      return result ;
    }

    /// <summary>
    ///   Write boolean.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteBoolean(
      String    _name    ,
      bool _value  ,
      bool _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamBoolean( _value),
                  __Global.ConstructParamBoolean( _default)
                ) ;
    }
    /// <summary>
    ///   Read color.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_Color ReadColor(
      String     _name   ,
      DRAROVEL_Color _default
    )
    {
      DRAROVEL_Color result = __Global.ParamColor( readParam( _name ),
                                             _default
                                           ) ;
      // Undoes what WriteColor does: pure opaque black is stored as 0xFF010101, so reading that
      // value back gives 0xFF000000 again. A colour that really was 0xFF010101 therefore also
      // reads back as black.
      if( result.ARGB == 0xFF010101 )
        result.ARGB = 0xFF000000 ;

      return result;
    }

    /// <summary>
    ///   Write color.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteColor(
      String     _name    ,
      DRAROVEL_Color _value  ,
      DRAROVEL_Color _default
    )
    {
      DRAROVEL_Color value = _value ;
      DRAROVEL_Color def   = _default ;

      // Opaque black is shifted to 0xFF010101 before it is written, for both the value and the
      // default. ReadColor reverses this, so the two methods must stay in step.
      if( value.ARGB == ( uint )( 0xFF000000 ))
        value.ARGB = 0xFF010101 ;
      if( def  .ARGB == ( uint )( 0xFF000000 ))
        def.ARGB   = 0xFF010101 ;
      writeParam( _name,
                  __Global.ConstructParamColor( value),
                  __Global.ConstructParamColor( def)
                ) ;
    }

    /// <summary>
    ///   Read dormant mode.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_LayerDormantMode ReadDormant(
      String                _name   ,
      DRAROVEL_LayerDormantMode _default
    )
    {
      DRAROVEL_LayerDormantMode result =
        __Global.ParamDormant( readParam( _name ),
                             _default
                           );
      return result ;
    }

    /// <summary>
    ///   Write dormant mode.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteDormant(
      String              _name    ,
      DRAROVEL_LayerDormantMode _value  ,
      DRAROVEL_LayerDormantMode _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamDormant( _value),
                  __Global.ConstructParamDormant( _default)
                ) ;
    }

    /// <summary>
    ///   Read font style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_FontStyle ReadFontStyle(
      String             _name   ,
      DRAROVEL_FontStyle _default
    )
    {
      DRAROVEL_FontStyle result =
        __Global.ParamFontStyle( readParam( _name ),
                               _default
                             );
      return result ;
    }

    /// <summary>
    ///   Write font style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteFontStyle(
      String           _name    ,
      DRAROVEL_FontStyle _value  ,
      DRAROVEL_FontStyle _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamFontStyle( _value),
                  __Global.ConstructParamFontStyle( _default)
                ) ;
    }


    /// <summary>
    ///   Read integer.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public int ReadInteger(
      String _name   ,
      int    _default
    )
    {
      int result = __Global.ParamInteger( readParam( _name ),
                                        _default
                                      ) ;
      return result;
    }

    /// <summary>
    ///   Write integer.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteInteger(
      String    _name    ,
      int _value  ,
      int _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamInteger( _value),
                  __Global.ConstructParamInteger( _default)
                ) ;
    }

    /// <summary>
    ///   Read marker style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_MarkerStyle ReadMarker(
      String             _name   ,
      DRAROVEL_MarkerStyle _default
    )
    {
      DRAROVEL_MarkerStyle result =
        __Global.ParamMarker( readParam( _name ),
                            _default
                          ) ;
      return result;
    }

    /// <summary>
    ///   Write marker style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteMarker(
      String           _name    ,
      DRAROVEL_MarkerStyle _value  ,
      DRAROVEL_MarkerStyle _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamMarker( _value),
                  __Global.ConstructParamMarker( _default)
                ) ;
    }

    /// <summary>
    ///   Read pattern style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_BrushStyle ReadPattern(
      String             _name   ,
      DRAROVEL_BrushStyle _default
    )
    {
      DRAROVEL_BrushStyle result =
        __Global.ParamPattern( readParam( _name ),
                             _default
                           );
      return result;
    }

    /// <summary>
    ///   Write pattern style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WritePattern(
      String           _name    ,
      DRAROVEL_BrushStyle _value  ,
      DRAROVEL_BrushStyle _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamPattern( _value),
                  __Global.ConstructParamPattern( _default)
                ) ;
    }

    /// <summary>
    ///   Read symbol.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_SymbolAbstract ReadSymbol(
      String                _name   ,
      DRAROVEL_SymbolAbstract _default
    )
    {
      DRAROVEL_Config config = this;

      String name = readParam( _name );
      // Only names that carry a file extension are treated as paths and resolved. Other symbol
      // names are passed to ParamSymbol as stored.
      if( !LorlaRel.RTL.__Global.IsStringEmpty( __Global.GetFileExt( name ) ) )
        name = config.AbsolutePath( name );
      DRAROVEL_SymbolAbstract result =
        __Global.ParamSymbol( name,
                            _default
                            );


      return result ;
    }

    /// <summary>
    ///   Write symbol.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to bo constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteSymbol(
      String                _name    ,
      DRAROVEL_SymbolAbstract _value  ,
      DRAROVEL_SymbolAbstract _default
    )
    {
      DRAROVEL_Config config = this;

      if( _value != null)
      {
        // Only file-based symbols have their names made relative. Other symbols are stored by
        // plain name. A null value or a null default becomes an empty string.
        if( _value.IsFileBased )
        {
          if( _default != null )
          {
              writeParam( _name,
                          config.RelativePath( _value.Name),
                          config.RelativePath( _default.Name)
                        ) ;
          }
          else
          {
            writeParam( _name,
                          config.RelativePath( _value.Name),
                        ""
                      );
          }
        }
        else
        {
          if( _default != null)
          {
              writeParam( _name,
                          _value.Name,
                          _default.Name
                        ) ;
          }
          else
          {
            writeParam( _name,
                        _value.Name,
                      ""
                      ) ;
          }
        }
      }
      else
      {
        if( _default != null )
        {
            writeParam( _name,
                        "",
                        _default.Name
                      ) ;
        }
        else
        {
            writeParam( _name,
                        "",
                      ""
                      ) ;
        }
      }
    }

    /// <summary>
    ///   Read pen style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_PenStyle ReadPen(
      String          _name   ,
      DRAROVEL_PenStyle _default
    )
    {
      DRAROVEL_PenStyle result = __Global.ParamPen( readParam( _name ),
                                              _default
                                            ) ;
      return result ;
    }

    /// <summary>
    ///   Write pen style.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WritePen(
      String        _name    ,
      DRAROVEL_PenStyle _value  ,
      DRAROVEL_PenStyle _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamPen( _value),
                  __Global.ConstructParamPen( _default)
                ) ;
    }

    /// <summary>
    ///   Read chart style.   
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_ChartStyle ReadChart(
      String            _name   ,
      DRAROVEL_ChartStyle _default
    )
    {
      DRAROVEL_ChartStyle result =
        __Global.ParamChart( readParam( _name ),
                           _default
                           );
      return result;
    }

    /// <summary>
    ///   Write chart style.   
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteChart(
      String          _name    ,
      DRAROVEL_ChartStyle _value  ,
      DRAROVEL_ChartStyle _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamChart( _value),
                  __Global.ConstructParamChart( _default)
                ) ;
    }


    /// <summary>
    ///   Read label position.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_LabelPosition ReadPosition(
      String             _name   ,
      DRAROVEL_LabelPosition _default
    )
    {
      DRAROVEL_LabelPosition result = __Global.ParamPosition( readParam( _name ),
                                                        _default
                                                      ) ;
      return result ;
    }

    /// <summary>
    ///   Write label position.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to bo constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WritePosition(
      String           _name    ,
      DRAROVEL_LabelPosition _value  ,
      DRAROVEL_LabelPosition _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamPosition( _value),
                  __Global.ConstructParamPosition( _default)
                ) ;
    }

    /// <summary>
    ///   Read float.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public double ReadFloat(
      String _name   ,
      double _default
    )
    {
      double result = __Global.ParamFloat( readParam( _name ),
                                         _default
                                       ) ;
      return result ;
    }

    /// <summary>
    ///   Write float.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteFloat(
      String    _name    ,
      double _value  ,
      double _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamFloat( _value),
                  __Global.ConstructParamFloat( _default)
                ) ;
    }

    /// <summary>
    ///   Read string.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public String ReadString(
      String _name  ,
      String _default
    )
    {
      String result = readParam( _name );
      // A stored "nil" is read as the default. Any other text, an empty string included, is
      // returned as stored.
      if( result == "nil"
        ) // Condition added for backward compatibility
        result = _default ;
      return result ;
    }

    /// <summary>
    ///   Read color inperpolation mode.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_ColorInterpolationMode ReadColorInterpolationMode(
      String                      _name   ,
      DRAROVEL_ColorInterpolationMode _default
    )
    {
      String s = readParam( _name );
      DRAROVEL_ColorInterpolationMode result ;

      // The match is exact and case-sensitive. Any other text, an empty string included, gives the
      // default.
      if( s == "RGB"
        )
        result = DRAROVEL_ColorInterpolationMode.RGB ;
      else
      if( s == "HSL"
        )
        result = DRAROVEL_ColorInterpolationMode.HSL ;
      else
      if( s == "HSL360"
        )
        result = DRAROVEL_ColorInterpolationMode.HSL360 ;
      else
        result = _default;
      return result ;
    }

    /// <summary>
    ///   Write color inperpolation mode.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteColorInterpolationMode(
      String                      _name    ,
      DRAROVEL_ColorInterpolationMode _value  ,
      DRAROVEL_ColorInterpolationMode _default
    )
    {
      string val, def ;

      switch( _value )
      {
        case DRAROVEL_ColorInterpolationMode.RGB   : val = "RGB";   break ;
        case DRAROVEL_ColorInterpolationMode.HSL   : val = "HSL";   break ;
        case DRAROVEL_ColorInterpolationMode.HSL360: val = "HSL360";break ;
        // A value outside the three known modes writes nothing at all and leaves the existing
        // entry as it was. An unknown default is written as "RGB".
        default: return ;
      }
      switch( _default )
      {
        case DRAROVEL_ColorInterpolationMode.RGB   : def = "RGB";   break ;
        case DRAROVEL_ColorInterpolationMode.HSL   : def = "HSL";   break ;
        case DRAROVEL_ColorInterpolationMode.HSL360: def = "HSL360";break ;
        default: def ="RGB" ;                  break ;
      }
      writeParam( _name, val, def ) ;
    }

    /// <summary>
    ///   Read custom data.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_list">
    ///   list physically stored
    /// </param>
    public void ReadCustomData(
      String    _name,
      TStrings _list
    )
    {
      readCustomParam( _name, _list ) ;
    }

    /// <summary>
    ///   Write string.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteString(
      String _name,
      String _value,
      String _default
    )
    {
      writeParam( _name, _value, _default ) ;
    }

    /// <summary>
    ///   Write string representing configuration.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteStyle(
      String _name   ,
      String _value  ,
      String _default
    )
    {
      DRAROVEL_Config config = this ;

      int    p;
      String s1, s2, _Value;
      s1      = "";
      s2      = "";
      // Splits the value at the first colon. If the part after the colon is an existing file, it
      // is written relative to the configuration. The part before the colon is upper-cased. A
      // value with no colon is written as given. The tail is limited to 4096 characters.
      p = LorlaRel.RTL.__Global.Pos( ":", _value ) ;
      if( p < 0 )
        _Value = _value ;
      else
      {
        s1 = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.Copy( _value, 0, p ) ) ;
        s2 = LorlaRel.RTL.__Global.Copy( _value, p + 1, 4096 ) ;
        // The path is made relative only when the file exists, so any other text after the colon
        // is kept exactly as given.
        if( __Global.SafeFileExists( s2 ) )
          s2 = config.RelativePath( s2 ) ;
        _Value = s1 + ":" + s2 ;
      }
      writeParam( _name, _Value, _default ) ;
    }

    /// <summary>
    ///   Write custom data.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_list">
    ///   list
    /// </param>
    public void WriteCustomData(
      String    _name,
      TStrings _list
    )
    {
      writeCustomParam( _name, _list ) ;
    }
    /// <summary>
    ///   Read zone.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_list">
    ///   list physically stored
    /// </param>
    public void ReadZone(
      String        _name,
      TStringList _list
    )
    {
      readZones( _name, _list );
    }

    /// <summary>
    ///   Write zone.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_list">
    ///   list physically stored
    /// </param>
    /// <param name="_default">
    ///   value to be distinct
    /// </param>
    public void WriteZone(
      String        _name,
      TStringList _list,
      TStringList _default
    )
    {
      // Clearing first means a shorter list fully replaces a longer one that was stored before.
      clearZones( _name ) ;
      writeZones( _name, _list, _default ) ;
    }

    /// <summary>
    ///   Read Color ramp.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_ColorMap[] ReadColorRamp(
      String           _name   ,
      DRAROVEL_ColorMap[] _default
    )
    {
      // Each stored zone line must have the form "index,colour". A line that does not split into
      // exactly two tokens is skipped and the array is shrunk at the end. If no lines are stored
      // at all, the default array is returned unchanged.
      TStringList strings ;
      int count, old ;
      String      s;
      int         i;
      DRAROVEL_ColorMap color_map ;
      DRAROVEL_Tokenizer ln ;
      Object obj ;
      DRAROVEL_ColorMap[] result = _default;

      count = -1;
      old   = -1;
      strings = new TStringList();
      try
      {
        readZones( _name, strings);


        count = strings.Count;
        if( count == 0)
        {
          return result ;
        }

        old = count;
        System.Array.Resize( ref result, count ) ;

        for( int i__1 = 0; i__1 <= count - 1; i__1++ )
        {
          i = i__1 ;

          s = strings[ i ];
          ln = new DRAROVEL_Tokenizer();
          try
          {
            ln.ExecuteEx( s, ',');
            if( ln.Result.Count != 2)
            {
              // old counts down once for each skipped line, so old - count + i places every kept
              // entry right after the previous kept one. For example, with count=3 and line 1
              // skipped, old becomes 2 and line 2 goes into slot 2-3+2=1.
              --old;
              continue;
            }

            color_map.Index = LorlaRel.RTL.__Global.DotStrToFloat( ln.Result[ 0]);
            color_map.RGB = __Global.ParamColor( ln.Result[ 1], DRAROVEL_Color.None);
          }
          finally
          {
            obj = ln ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
          }
          // This is reached only when the line had two tokens, because the skip path uses
          // continue, which still runs the finally block that frees the tokenizer.
          result[ old - count + i ] = color_map ;
        }
      }
      finally
      {
        obj = strings ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }

      //  remove not used array of colors
      if( old < count)
      {
        // Trims the slots left unused by skipped lines. If every line was skipped, the result is
        // an empty array, not the default.
        System.Array.Resize( ref result, old ) ;
      }
      return result ;
    }

    /// <summary>
    ///   Write Color ramp.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_ramp">
    ///   color ramp value
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteColorRamp(
      String            _name   ,
      DRAROVEL_ColorMap[] _ramp   ,
      DRAROVEL_ColorMap[] _default
    )
    {
      TStringList strings, strings_def ;
      Object obj ;

      // Old zones are cleared before writing, so entries from a longer earlier ramp cannot
      // survive. WriteZone does the same.
      clearZones( _name);
      strings            = new TStringList();
      strings_def        = new TStringList();
      try
      {
        // A null ramp or a null default simply produces an empty list.
        ConstructParamColorRamp( _ramp, strings);

        ConstructParamColorRamp( _default, strings_def);

        writeZones( _name, strings, strings_def);
      }
      finally
      {
        obj = strings ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = strings_def ;
        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
    }

    /// <summary>
    ///   Read 3D ground type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_3DGroundType ReadGround(
      String              _name   ,
      DRAROVEL_3DGroundType _default
    )
    {
      DRAROVEL_3DGroundType result =
        __Global.ParamGround( readParam( _name ),
                            _default
                          );
      return result ;
    }

    /// <summary>
    ///   Write 3D ground type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteGround(
      String            _name    ,
      DRAROVEL_3DGroundType _value  ,
      DRAROVEL_3DGroundType _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamGround( _value),
                  __Global.ConstructParamGround( _default)
                ) ;
    }

    /// <summary>
    ///   Read 3D normalization type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_3DNormalizationType ReadNormalized(
      String                    _name   ,
      DRAROVEL_3DNormalizationType _default
    )
    {
      DRAROVEL_3DNormalizationType result =
        __Global.ParamNormalized( readParam( _name ),
                                _default
                              ) ;
      return result ;
    }

    /// <summary>
    ///   Write 3D normalization type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteNormalized(
      String                    _name    ,
      DRAROVEL_3DNormalizationType _value  ,
      DRAROVEL_3DNormalizationType _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamNormalized( _value),
                  __Global.ConstructParamNormalized( _default)
                ) ;
    }

    /// <summary>
    ///   Read 3D basement type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_3DBasementType ReadBasement(
      String                  _name   ,
      DRAROVEL_3DBasementType _default
    )
    {
      DRAROVEL_3DBasementType result =
        __Global.ParamBasement( readParam( _name ),
                              _default
                            );
      return result;
    }

    /// <summary>
    ///   Write 3D basement type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteBasement(
      String                  _name    ,
      DRAROVEL_3DBasementType _value  ,
      DRAROVEL_3DBasementType _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamBasement( _value),
                  __Global.ConstructParamBasement( _default)
                ) ;
    }

    /// <summary>
    ///   Read 3D layer type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_3DLayerType Read3DLayerType(
      String             _name   ,
      DRAROVEL_3DLayerType _default
    )
    {
      DRAROVEL_3DLayerType result =
        __Global.Param3DLayerType( readParam( _name ),
                                 _default
                               ) ;
      return result ;
    }

    /// <summary>
    ///   Write 3D layer type.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void Write3DLayerType(
      String           _name    ,
      DRAROVEL_3DLayerType _value  ,
      DRAROVEL_3DLayerType _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParam3DLayerType( _value),
                  __Global.ConstructParam3DLayerType( _default)
                ) ;
    }

    /// <summary>
    ///   Read layer interpretation.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_LayerPixelInterpretation ReadInterpretation(
      String                       _name   ,
      DRAROVEL_LayerPixelInterpretation _default
    )
    {
      DRAROVEL_LayerPixelInterpretation result =
        __Global.ParamInterpretation( readParam( _name ),
                                    _default
                                    ) ;
      return result ;
    }

    /// <summary>
    ///   Write layer interpretation.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteInterpretation(
      String                       _name    ,
      DRAROVEL_LayerPixelInterpretation _value  ,
      DRAROVEL_LayerPixelInterpretation _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamInterpretation( _value),
                  __Global.ConstructParamInterpretation( _default)
                ) ;
    }

    /// <summary>
    ///   Read offset position.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    /// <returns>
    ///   property value
    /// </returns>
    public DRAROVEL_OffsetPosition ReadOffsetPosition(
      String                _name   ,
      DRAROVEL_OffsetPosition _default
    )
    {
      DRAROVEL_OffsetPosition result =
        __Global.ParamOffsetPosition( readParam( _name ),
                                    _default
                                  );
      return result ;
    }

    /// <summary>
    ///   Write offset position.
    /// </summary>
    /// <param name="_name">
    ///   name of the property
    /// </param>
    /// <param name="_value">
    ///   value to be constant
    /// </param>
    /// <param name="_default">
    ///   default value
    /// </param>
    public void WriteOffsetPosition(
      String                _name    ,
      DRAROVEL_OffsetPosition _value  ,
      DRAROVEL_OffsetPosition _default
    )
    {
      writeParam( _name,
                  __Global.ConstructParamOffsetPosition( _value),
                  __Global.ConstructParamOffsetPosition( _default)
                ) ;
    }

    internal static void ConstructParamColorRamp(
      DRAROVEL_ColorMap[]             _ramp    ,
      LorlaRel.RTL.TStringList _result
    )
    {
      DRAROVEL_ColorMap[] coltab = _ramp ;
      int slen ;
      // A null ramp is treated as empty. Each entry becomes "index,colour", which is the two-token
      // form ReadColorRamp expects.
      slen = coltab == null ? 0 : coltab.Length ;

      DRAROVEL_ColorMap cm ; string tstr ;

      for( int i__1 = 0; i__1 <= slen - 1; i__1++ )
      {
        int i = i__1 ;

        cm = _ramp[ i];
        tstr = String.Format("{0}{1}{2}",__Global.ConstructParamFloat( cm.Index),','
                                         ,__Global.ConstructParamColor( cm.RGB));
        _result.Add( tstr);
      }
    }

    /// <summary>
    ///   Move to the file.<br />
    ///   Note: Must be implemented separately for every type
    ///   of configuration
    /// </summary>
    /// <param name="_index">
    ///   index of the file
    /// </param>
    /// <returns>
    ///    layer name
    /// </returns>
    [System.Runtime.CompilerServices.IndexerName( "PrjLayerName" )]
    public String this[ int _index ]
    {
      // The index is passed straight to the format-specific getter. The base getter returns an
      // empty string for any index.
      get{ return fget_PrjLayerName( _index );}
    }

    /// <summary>
    ///   Version of loaded file.
    /// </summary>
    public int Version
    {
      get{ return FVersion;}
    }

    /// <summary>
    ///   True if save methods should be called.
    /// </summary>
    public bool MustSave
    {
      get{ return FMustSave;}
    }

    /// <summary>
    ///   Make section alive
    /// </summary>
    public String Section
    {
      get{ return FSection;}
      set
      {
        fset_Section( value ) ;
      }
    }

    /// <inheritdoc/>
    public bool UseRelativePath
    {
      get{ return FUseRelativePath;}
      set
      {
        FUseRelativePath = value;
      }
    }

    /// <inheritdoc/>
    public bool WriteFull
    {
      get{ return FWriteFull;}
      set
      {
        FWriteFull = value;
      }
    }


    /// <summary>
    ///   File count for project.
    /// </summary>
    public int PrjLayersCount
    {
      get{ return fget_PrjLayersCount();}
    }

    /// <summary>
    ///   File path for project.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public String get_PrjLayerPath(
      int _index
    )
    {
      return fget_PrjLayerPath( _index );
    }

    /// <summary>
    ///   File config for project.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public String get_PrjLayerConfig(
      int _index
    )
    {
      return fget_PrjLayerConfig( _index );
    }

    /// <summary>
    ///   Configuration file name.
    /// </summary>
    public String FileName
    {
      get{ return fget_FileName();}
    }

    /// <summary>
    ///   True if project configuration loaded.
    /// </summary>
    public bool IsProject
    {
      get{ return fget_IsProject();}
    }

    /// <summary>
    ///   True if reading shape's configuration.
    /// </summary>
    public bool IsShapeStyle
    {
      get{ return fget_IsShapeStyle();}
    }

    /// <summary>
    ///   Current config format.
    /// </summary>
    public DRAROVEL_ConfigFormat ConfigFormat
    {
      get
      {
        DRAROVEL_Config config = this ;

        // This returns the stored format, which is Unknown unless the format-specific class sets
        // it.
        return config.fget_ConfigFormat();
      }
    }

    public virtual DRAROVEL_Config.MetaClass GetMetaClass(
    )
    {
      return DRAROVEL_Config.MetaClass.Instance;
    }

  }

#pragma warning restore 1591
}
