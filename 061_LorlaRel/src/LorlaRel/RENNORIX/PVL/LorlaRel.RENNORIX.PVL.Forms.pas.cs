using System;
using LorlaRel.RTL;
using System.IO;
using LorlaRel.RENNORIX;
namespace LorlaRel.RENNORIX.PVL
{
  public abstract class DRAROVEL_PvlOpenSaveDialog :
    DRAROVEL_PvlSystemForm
  {

    /// <summary>
    /// Building from a context alone attaches the dialog to the context's native parent window.
    /// </summary>
    public DRAROVEL_PvlOpenSaveDialog( DRAROVEL_PvlContext _context )
      : base( _context )
    {
      // The overload that takes _self does not set oParent, so a dialog built that way keeps
      // whatever parent its base constructor gives it.
      oParent = _context.NativeParent ;
		}

    /// <summary>
    /// This overload builds a wrapper around the given _self form, and every call below is sent to
    /// oFormInstance.
    /// </summary>
    public DRAROVEL_PvlOpenSaveDialog( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      : base( _context, _self )
    {
    }

    /// <summary>
    /// Each accessor casts oFormInstance to this same class and reads or writes the same member
    /// there, so the platform form does the actual work.
    /// </summary>
    protected internal virtual String fget_Filter()
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenSaveDialog ).Filter ;
    }

    protected internal virtual void fset_Filter( String _value )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenSaveDialog ).Filter = _value ;
    }


    /// <summary>
    /// The file name is read from the platform form, so after Execute it holds the name the user
    /// picked.
    /// </summary>
    protected internal virtual String fget_FileName()
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenSaveDialog ).FileName ;
    }

    protected internal virtual void fset_FileName( String _value )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenSaveDialog ).FileName = _value ;
    }

    /// <summary>
    /// Filter string for files types (like "Shapefiles (*.shp)|*.shp").
    /// </summary>
    public String Filter
    {
      get
      {
        return fget_Filter();
      }
      set
      {
        fset_Filter(value);
      }
    }

    /// <summary>
    /// Filename will be save here after dialog closing.
    /// </summary>
    public String FileName
    {
      get
      {
        return fget_FileName();
      }
      set
      {
        fset_FileName(value);
      }
    }

    /// <summary>
    /// Execute file open/save dialog.
    /// </summary>
    /// <returns>
    /// ModalResult for dialog
    /// </returns>
    public virtual DRAROVEL_PvlModalResult Execute (
      )
    {
      // The modal result comes directly from the platform dialog, and this wrapper does not change
      // it.
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenSaveDialog ).Execute(
          );
    }


		#region MetaClass
		/// <summary>
		/// Each subclass returns its own MetaClass singleton, so code that creates forms through
		/// the metaclass builds the most derived type.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

    /// <summary>
    /// MetaClass class provides an interface between
    /// the non-visual object side and the platform side.It holds a
    /// constructors for the each control, list of all event method names,
    /// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlSystemForm.MetaClass
    {
      /// <summary>
      /// The singleton is created once in the static constructor and is readonly afterwards.
      /// </summary>
      public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenSaveDialog.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
      public override System.Type ActualType()
      {
        return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenSaveDialog ) ;
      }
      /// <summary>
      /// This class is abstract and cannot be created, so both factory overloads throw; create
      /// DRAROVEL_PvlOpenDialog or DRAROVEL_PvlSaveDialog through their own metaclasses instead.
      /// </summary>
      public override object @new( DRAROVEL_PvlContext _context )
      {
        throw new Exception("abstract method");
      }
      public override object @new( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      {
        throw new Exception("abstract method");
      }
		}
		#endregion // MetaClass
	}
}
//##ddoc##########################################################################################
namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  /// Open File Dialog.
  /// </summary>
  public class DRAROVEL_PvlOpenDialog :
    DRAROVEL_PvlOpenSaveDialog
  {
		#region MetaClass
		/// <summary>
		/// This returns the open-dialog metaclass rather than the shared open/save one, so the
		/// factory builds the concrete type.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

    public DRAROVEL_PvlOpenDialog( DRAROVEL_PvlContext _context )
      : base( _context )
    {
    }

    public DRAROVEL_PvlOpenDialog( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      : base( _context, _self )
    {
    }

    /// <summary>
    /// MetaClass class provides an interface between
    /// the non-visual object side and the platform side.It holds a
    /// constructors for the each control, list of all event method names,
    /// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlOpenSaveDialog.MetaClass
    {
      public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
      public override System.Type ActualType()
      {
        return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog ) ;
      }
      /// <summary>
      /// The factory overloads match the two constructors one for one: context only, or context
      /// plus the form to wrap.
      /// </summary>
      public override object @new( DRAROVEL_PvlContext _context )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog( _context );
      }
      public override object @new( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog( _context, _self );
      }
		}
		#endregion // MetaClass
	}
}
//##ddoc##########################################################################################
namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  /// Save File Dialog.
  /// </summary>
  public class DRAROVEL_PvlSaveDialog :
    DRAROVEL_PvlOpenSaveDialog
  {
		#region MetaClass
		/// <summary>
		/// This returns the save-dialog metaclass so the factory builds the concrete save type.
		/// </summary>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

    public DRAROVEL_PvlSaveDialog( DRAROVEL_PvlContext _context )
      : base( _context )
    {
    }

    public DRAROVEL_PvlSaveDialog( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      : base( _context, _self )
    {
    }

    /// <summary>
    /// MetaClass class provides an interface between
    /// the non-visual object side and the platform side.It holds a
    /// constructors for the each control, list of all event method names,
    /// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlOpenSaveDialog.MetaClass
    {
      public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSaveDialog.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
      public override System.Type ActualType()
      {
        return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSaveDialog ) ;
      }
      public override object @new( DRAROVEL_PvlContext _context )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSaveDialog( _context );
      }
      public override object @new( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSaveDialog( _context, _self );
      }
		}
		#endregion // MetaClass
	}
}
//##ddoc##########################################################################################
namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  /// Select Folder Dialog.
  /// </summary>
  public class DRAROVEL_PvlSelectFolderDialog :
    DRAROVEL_PvlSystemForm
  {
		#region MetaClass
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

    /// <summary>
    /// As with the file dialogs, only the context-only constructor attaches the dialog to the
    /// native parent.
    /// </summary>
    public DRAROVEL_PvlSelectFolderDialog( DRAROVEL_PvlContext _context )
      : base( _context )
    {
      oParent = _context.NativeParent ;
		}

    public DRAROVEL_PvlSelectFolderDialog( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      : base( _context, _self )
    {
    }

    /// <summary>
    /// The directory is read from the platform form, so after Execute it holds the folder the user
    /// chose.
    /// </summary>
    protected internal virtual String fget_Directory()
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog ).Directory ;
    }

    protected internal virtual void fset_Directory( String _value )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog ).Directory = _value ;
    }

    /// <summary>
    /// Directory that has been selected.
    /// </summary>
    public String Directory
    {
      get
      {
        return fget_Directory();
      }
      set
      {
        fset_Directory(value);
      }
    }

    /// <summary>
    /// Execute select folder dialog.
    /// </summary>
    /// <returns>
    /// ModalResult for dialog
    /// </returns>
    public virtual DRAROVEL_PvlModalResult Execute (
      )
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog ).Execute(
          );
    }


    /// <summary>
    /// MetaClass class provides an interface between
    /// the non-visual object side and the platform side.It holds a
    /// constructors for the each control, list of all event method names,
    /// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlSystemForm.MetaClass
    {
      public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
      public override System.Type ActualType()
      {
        return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog ) ;
      }
      public override object @new( DRAROVEL_PvlContext _context )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog( _context );
      }
      public override object @new( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog( _context, _self );
      }
		}
		#endregion // MetaClass
	}
}
//##ddoc##########################################################################################
namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  /// Simple print preview form.
  /// </summary>
  public class DRAROVEL_PvlControlPrintPreviewSimple :
    DRAROVEL_PvlSystemForm
  {
		#region MetaClass
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

    /// <summary>
    /// Only the context-only constructor sets oParent from the context's native parent.
    /// </summary>
    public DRAROVEL_PvlControlPrintPreviewSimple( DRAROVEL_PvlContext _context )
      : base( _context )
    {
      oParent = _context.NativeParent ;
		}

    public DRAROVEL_PvlControlPrintPreviewSimple( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      : base( _context, _self )
    {
    }

    /// <summary>
    /// The viewer is stored on the platform form, not in this wrapper.
    /// </summary>
    protected internal virtual LorlaRel.RENNORIX.IGIS_Viewer fget_GIS_Viewer()
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ).fget_GIS_Viewer() ;
    }

    protected internal virtual void fset_GIS_Viewer( LorlaRel.RENNORIX.IGIS_Viewer _GIS )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ).fset_GIS_Viewer( _GIS ) ;
    }

    /// <summary>
    /// Get GIS_Viewer assigned
    /// </summary>
    public LorlaRel.RENNORIX.IGIS_Viewer GIS_Viewer
    {
      get
      {
        return fget_GIS_Viewer();
      }
      set
      {
        fset_GIS_Viewer(value);
      }
    }

    /// <summary>
    /// Preview control.
    /// </summary>
    public virtual void Preview (
    )
    {
      // The scale starts at 0, which the documented convention treats as "original scale"; this
      // overload discards the zoom that comes back.
      var _scale = default( Double ) ;
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ).Preview(
          null ,
          "" ,
        ref _scale );
    }

    /// <summary>
    /// Preview control.
    /// </summary>
    /// <param name="_scale">
    /// "as is" zoom reference (set to 0 for "original scale"); contain
    /// zoom applied
    /// </param>
		public virtual void Preview (
        ref Double _scale
    )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ).Preview(
          null ,
          "" ,
        ref _scale );
    }

    /// <summary>
    /// Preview control.
    /// </summary>
    /// <param name="_printManager">
    /// print manager to be used (null for default)
    /// </param>
		public virtual void Preview (
      LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _printManager
    )
    {
      // The null print manager is replaced here by the caller's manager, but the page name stays
      // "" for the default page, and the returned scale is discarded.
      var _scale = default( Double ) ;
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ).Preview(
          _printManager ,
          "" ,
        ref _scale );
    }

    /// <summary>
    /// Preview control.
    /// </summary>
    /// <param name="_printManager">
    /// print manager to be used (null for default)
    /// </param>
    /// <param name="_scale">
    /// "as is" zoom reference (set to 0 for "original scale"); contain
    /// zoom applied
    /// </param>
		public virtual void Preview (
        LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _printManager ,
        ref Double _scale
    )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ).Preview(
          _printManager ,
          "" ,
        ref _scale );
    }

    /// <summary>
    /// Preview control.
    /// </summary>
    /// <param name="_printManager">
    /// print manager to be used (null for default)
    /// </param>
    /// <param name="_customPage">
    /// customized printPage name; empty string means default for current
    /// DPI settings
    /// </param>
    /// <param name="_scale">
    /// "as is" zoom reference (set to 0 for "original scale"); contain
    /// zoom applied
    /// </param>
		public virtual void Preview (
        LorlaRel.RENNORIX.DRAROVEL_PrintManagerAbstract _printManager ,
        string _customPage ,
        ref Double _scale
    )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ).Preview(
          _printManager ,
          _customPage ,
        ref _scale );
    }


    /// <summary>
    /// MetaClass class provides an interface between
    /// the non-visual object side and the platform side.It holds a
    /// constructors for the each control, list of all event method names,
    /// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlSystemForm.MetaClass
    {
      public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
      public override System.Type ActualType()
      {
        return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple ) ;
      }
      public override object @new( DRAROVEL_PvlContext _context )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple( _context );
      }
      public override object @new( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple( _context, _self );
      }
		}
		#endregion // MetaClass
	}
}
//##ddoc##########################################################################################
namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  /// LineSymbolEditor dialog form.
  /// </summary>
  public class DRAROVEL_PvlLineSymbolEditor :
    DRAROVEL_PvlSystemForm
  {
		#region MetaClass
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

    /// <summary>
    /// Only the context-only constructor sets oParent from the context's native parent.
    /// </summary>
    public DRAROVEL_PvlLineSymbolEditor( DRAROVEL_PvlContext _context )
      : base( _context )
    {
      oParent = _context.NativeParent ;
		}

    public DRAROVEL_PvlLineSymbolEditor( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      : base( _context, _self )
    {
    }

    /// <summary>
    /// The symbol definition lives on the platform form; per the Execute docs, _path is used only
    /// while this is empty.
    /// </summary>
    protected internal virtual string fget_Symbol()
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor ).fget_Symbol() ;
    }

    protected internal virtual void fset_Symbol( string _symbol )
    {
      ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor ).fset_Symbol( _symbol ) ;
    }

    /// <summary>
    /// Shows LineSymbolEditor in Modal mode.
    /// </summary>
    /// <param name="_path">
    /// selected shape path; used only when Symbol is empty
    /// </param>
    /// <param name="_proc">
    /// This anonymous procedure will be called after performing as main procedure
    /// </param>
    /// <returns>
    /// ModalResult for form
    /// </returns>
    public virtual DRAROVEL_PvlModalResult Execute (
        string _path ,
        System.Action<DRAROVEL_PvlModalResult> _proc
    )
    {
      // The callback _proc is passed through untouched, and the platform form decides when to call
      // it.
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor ).Execute(
          _path ,
        _proc );
    }

    /// <summary>
    /// Shows LineSymbolEditor in Modal mode.
    /// </summary>
    /// <param name="_path">
    /// Selected shape path; used only when Symbol is empty
    /// </param>
    /// <param name="_onhelp">
    /// handle when help is called
    /// </param>
    /// <param name="_proc">
    /// This anonymous procedure will be called after performing as main procedure
    /// </param>
    /// <returns>
    /// ModalResult for form
    /// </returns>
    public virtual DRAROVEL_PvlModalResult Execute (
        string _path ,
        global::LorlaRel.RENNORIX.DRAROVEL_HelpEvent _onhelp ,
        System.Action<DRAROVEL_PvlModalResult> _proc
    )
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor ).Execute(
          _path ,
          _onhelp ,
        _proc );
    }

    /// <summary>
    /// Get current Symbol definition.
    /// </summary>
    public String Symbol
    {
      get
      {
        return fget_Symbol();
      }
      set
      {
        fset_Symbol(value);
      }
    }


    /// <summary>
    /// MetaClass class provides an interface between
    /// the non-visual object side and the platform side.It holds a
    /// constructors for the each control, list of all event method names,
    /// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlSystemForm.MetaClass
    {
      public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
      public override System.Type ActualType()
      {
        return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor ) ;
      }
      public override object @new( DRAROVEL_PvlContext _context )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor( _context );
      }
      public override object @new( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor( _context, _self );
      }
		}
		#endregion // MetaClass
	}
}
//##ddoc##########################################################################################
namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  /// Coordinate System details.
  /// </summary>
  public class DRAROVEL_PvlControlCSSystem :
    DRAROVEL_PvlSystemForm
  {
		#region MetaClass
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance ;
		}

    /// <summary>
    /// Only the context-only constructor sets oParent from the context's native parent.
    /// </summary>
    public DRAROVEL_PvlControlCSSystem( DRAROVEL_PvlContext _context )
      : base( _context )
    {
      oParent = _context.NativeParent ;
		}

    public DRAROVEL_PvlControlCSSystem( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      : base( _context, _self )
    {
    }

    /// <summary>
    /// CS has only a getter, so the coordinate system can be set only by passing it to Execute.
    /// </summary>
    protected internal virtual LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem fget_CS()
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem ).CS ;
    }

    /// <summary>
    /// Shows form with coordinate system details in Modal mode.
    /// </summary>
    /// <param name="_cs">
    /// Coordinate System object.
    /// </param>
    /// <param name="_proc">
    /// This anonymous procedure will be called after performing as main procedure
    /// </param>
    /// <returns>
    /// Dialog result.
    /// </returns>
    public virtual DRAROVEL_PvlModalResult Execute (
        LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _cs ,
        System.Action<DRAROVEL_PvlModalResult> _proc
    )
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem ).Execute(
          _cs ,
        _proc );
    }

    /// <summary>
    /// Shows form with coordinate system details in Modal mode.
    /// </summary>
    /// <param name="_cs">
    /// Coordinate System object.
    /// </param>
    /// <param name="_onhelp">
    /// Handle when help is called.
    /// </param>
    /// <param name="_proc">
    /// This anonymous procedure will be called after performing as main procedure
    /// </param>
    public virtual DRAROVEL_PvlModalResult Execute (
        LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _cs ,
        global::LorlaRel.RENNORIX.DRAROVEL_HelpEvent _onhelp ,
        System.Action<DRAROVEL_PvlModalResult> _proc
    )
    {
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem ).Execute(
          _cs ,
          _onhelp ,
        _proc );
    }

    /// <summary>
    /// Shows form with coordinate system details in Modal mode.
    /// </summary>
    /// <param name="_cs">
    /// Coordinate System object.
    /// </param>
    /// <param name="_area_epsg">
    /// Area epsg.
    /// </param>
    /// <param name="_area_extent">
    /// Area extent.
    /// </param>
    /// <param name="_onhelp">
    /// Handle when help is called.
    /// </param>
    /// <param name="_proc">
    /// This anonymous procedure will be called after performing as main procedure
    /// </param>
    public virtual DRAROVEL_PvlModalResult Execute (
        LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem _cs ,
        int _area_epsg ,
        global::LorlaRel.RENNORIX.DRAROVEL_Extent _area_extent ,
        global::LorlaRel.RENNORIX.DRAROVEL_HelpEvent _onhelp ,
        System.Action<DRAROVEL_PvlModalResult> _proc
    )
    {
      // This overload adds an area given as an EPSG code and an extent, and passes both to the
      // platform form as they are.
      return ( oFormInstance as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem ).Execute(
          _cs ,
          _area_epsg ,
          _area_extent ,
          _onhelp ,
        _proc );
    }

    /// <summary>
    /// Get coordinate system.
    /// </summary>
    public LorlaRel.RENNORIX.DRAROVEL_CSCoordinateSystem CS
    {
      get
      {
        return fget_CS();
      }
    }


    /// <summary>
    /// MetaClass class provides an interface between
    /// the non-visual object side and the platform side.It holds a
    /// constructors for the each control, list of all event method names,
    /// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
    /// </summary>
    public new class MetaClass : DRAROVEL_PvlSystemForm.MetaClass
    {
      public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
      public override System.Type ActualType()
      {
        return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem ) ;
      }
      public override object @new( DRAROVEL_PvlContext _context )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem( _context );
      }
      public override object @new( DRAROVEL_PvlContext _context, DRAROVEL_PvlSystemForm _self )
      {
        return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem( _context, _self );
      }
		}
    #endregion // MetaClass
	}
}
//##ddoc##########################################################################################
namespace LorlaRel.RENNORIX.PVL
{
  /// <summary>
  /// DRAROVEL_PvlContextBase is an base class for DRAROVEL_PvlContext.
  /// </summary>
  public class DRAROVEL_PvlContextBase :
    LorlaRel.RTL.DRAROVEL_ObjectDisposable
  {
		#region MetaClass
		/// <summary>
		/// Test if a given GIS_Viewer object is supported.
		/// </summary>
		/// <param name="_parent">
    /// Native parent
		/// </param>
    /// <returns>
    /// True if supported.
    /// </returns>
    public static bool Support (
        object _parent
      )
		{
			// This checks support through the base context metaclass singleton.
			return doSupport( MetaClass.Instance, _parent );
		}

    public DRAROVEL_PvlContextBase(
        object _parent ,
        int _ppi ,
        float _ppifix ,
        float _canvasscale ,
        bool _righttoleft ,
        DRAROVEL_PvlContext _context
      )
    {
    }

    public DRAROVEL_PvlContextBase(
        object _parent ,
        DRAROVEL_PvlContext _context
      )
    {
    }

    public DRAROVEL_PvlContextBase(
        object _parent ,
        DRAROVEL_PvlContext _context ,
        DRAROVEL_PvlContext _refcontext
      )
    {
    }

    /// <summary>
    /// Each static Create method passes the base MetaClass.Instance as the class argument to its
    /// matching do method.
    /// </summary>
    public static DRAROVEL_PvlOpenDialog CreateOpenDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog _self
      )
    {
      return doCreateOpenDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlSaveDialog CreateSaveDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSaveDialog _self
      )
    {
      return doCreateSaveDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlSelectFolderDialog CreateSelectFolderDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog _self
      )
    {
      return doCreateSelectFolderDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlOptionDialog CreateOptionDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOptionDialog _self
      )
    {
      return doCreateOptionDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlInfoDialog CreateInfoDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInfoDialog _self
      )
    {
      return doCreateInfoDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlWarningDialog CreateWarningDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlWarningDialog _self
      )
    {
      return doCreateWarningDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlErrorDialog CreateErrorDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlErrorDialog _self
      )
    {
      return doCreateErrorDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlControlCSSystem CreateCSDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem _self
      )
    {
      return doCreateCSDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlLineSymbolEditor CreateLineSymbologyDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor _self
      )
    {
      return doCreateLineSymbologyDialog( MetaClass.Instance, _context, _self );
    }

    public static DRAROVEL_PvlControlPrintPreviewSimple CreatePrintPreviewSimpleDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple _self
      )
    {
      return doCreatePrintPreviewSimpleDialog( MetaClass.Instance, _context, _self );
    }

    /// <summary>
    /// Derived context classes hide MetaClass with their own, so this returns the base singleton
    /// unless it is overridden.
    /// </summary>
    public virtual MetaClass GetMetaClass()
    {
      return MetaClass.Instance ;
    }

    public static bool doSupport (
        MetaClass _class ,
        object _parent
      )
    {
      return false ;
    }

    public static DRAROVEL_PvlOpenDialog doCreateOpenDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlSaveDialog doCreateSaveDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSaveDialog _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlSelectFolderDialog doCreateSelectFolderDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlOptionDialog doCreateOptionDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOptionDialog _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlInfoDialog doCreateInfoDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInfoDialog _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlWarningDialog doCreateWarningDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlWarningDialog _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlErrorDialog doCreateErrorDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlErrorDialog _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlControlCSSystem doCreateCSDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlLineSymbolEditor doCreateLineSymbologyDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor _self
      )
    {
      return null ;
    }

    public static DRAROVEL_PvlControlPrintPreviewSimple doCreatePrintPreviewSimpleDialog (
        MetaClass _class ,
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple _self
      )
    {
      return null ;
    }

		/// <summary>
		/// MetaClass class provides an interface between
		/// the non-visual object side and the platform side.It holds a
		/// constructors for the each control, list of all event method names,
		/// event proxy method. To each Interface or class LorlaRel.RTL.DRAROVEL_Utils.GisCreateMetaClass should be called.
		/// </summary>
		public new class MetaClass
		{
			/// <summary>
			/// This is the base context metaclass singleton, created once by the static
			/// constructor.
			/// </summary>
			public static readonly LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.MetaClass Instance;
      protected internal MetaClass() { }

			static MetaClass()
			{
				Instance = new MetaClass();
			}
			public virtual System.Type ActualType()
			{
				return typeof( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase ) ;
			}
			/// <summary>
			/// This conversion lets a metaclass be used wherever a System.Type is expected; for
			/// example, MetaClass.Instance converts to typeof(DRAROVEL_PvlContextBase). It calls
			/// ActualType on the argument, so a null metaclass throws.
			/// </summary>
			public static implicit operator System.Type( MetaClass aInst )
			{
				return aInst.ActualType() ;
			}
      /// <summary>
      /// Unlike the static Support, this passes the metaclass itself as the class argument.
      /// </summary>
      public virtual bool Support(
          object _parent
        )
      {
        return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doSupport(
            this ,
            _parent
          );
      }
		/// <summary>
		/// The three factory overloads match the three constructors one for one and always create
		/// the base context type.
		/// </summary>
		public virtual object @new (
				object _parent ,
				int _ppi ,
				float _ppifix ,
				float _canvasscale ,
 			bool _righttoleft ,
				DRAROVEL_PvlContext _context
		)
		{
			return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase( _parent, _ppi, _ppifix, _canvasscale, _righttoleft, _context );
		}
    public virtual object @new (
				object _parent ,
				DRAROVEL_PvlContext _context
		)
		{
			return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase( _parent, _context );
		}
    public virtual object @new (
				object _parent ,
				DRAROVEL_PvlContext _context ,
				DRAROVEL_PvlContext _refcontext
		)
		{
			return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase( _parent, _context, _refcontext );
		}
		/// <summary>
		/// Each Create method here passes the metaclass itself, not the base singleton, as the
		/// class argument to the static do method.
		/// </summary>
		public virtual DRAROVEL_PvlOpenDialog CreateOpenDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOpenDialog _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateOpenDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlSaveDialog CreateSaveDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSaveDialog _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateSaveDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlSelectFolderDialog CreateSelectFolderDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSelectFolderDialog _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateSelectFolderDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlOptionDialog CreateOptionDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlOptionDialog _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateOptionDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlInfoDialog CreateInfoDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInfoDialog _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateInfoDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlWarningDialog CreateWarningDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlWarningDialog _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateWarningDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlErrorDialog CreateErrorDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlErrorDialog _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateErrorDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlControlCSSystem CreateCSDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlCSSystem _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateCSDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlLineSymbolEditor CreateLineSymbologyDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlLineSymbolEditor _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreateLineSymbologyDialog(
          this ,
          _context ,
          _self
        );
		}
		public virtual DRAROVEL_PvlControlPrintPreviewSimple CreatePrintPreviewSimpleDialog (
        DRAROVEL_PvlContext _context ,
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlPrintPreviewSimple _self
      )
		{
			return LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.doCreatePrintPreviewSimpleDialog(
          this ,
          _context ,
          _self
        );
		}
		}
    #endregion // MetaClass
	}
}
