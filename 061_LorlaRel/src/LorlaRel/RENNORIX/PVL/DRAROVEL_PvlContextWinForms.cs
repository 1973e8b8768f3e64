using System;
using System.Collections.Generic;

using System.IO.Compression;

using System.Windows.Forms;
using System.Windows;
using System.Media;
using System.Runtime.CompilerServices;
using System.Drawing.Drawing2D;

using System.Data.SqlClient;


using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    /// Windows Forms dedicated context.
    /// </summary>
    public partial class DRAROVEL_PvlContextWinForms : DRAROVEL_PvlContextBase, IGIS_PvlContext
    {
        #region internals
        /// <summary>
        /// Master context (which own this context).
        /// </summary>
        protected internal DRAROVEL_PvlContext oMaster;

        /// <summary>
        /// Parent object.
        /// </summary>
        protected internal Object oParent ;

        /// <summary>
        /// Horizontal margin (8 default).
        /// </summary>
        protected internal int iHMargin ;

        /// <summary>
        /// Vertical margin (8 default).
        /// </summary>
        protected internal int iVMargin ;

        /// <summary>
        /// BiDi status.
        /// </summary>
        protected internal bool bBiDi;

        /// <summary>
        /// Currentc context owner.
        /// </summary>
        protected internal DRAROVEL_WinFormsControl oOwner ;

        #endregion

        /// <summary>
        /// Constructor, initialize context.
        /// </summary>
        /// <param name="_parent">context parent</param>
        /// <param name="_ppi">point Per Inch</param>
        /// <param name="_ppifix">point Per Inch Fix</param>
        /// <param name="_canvasscale">scale on canvas; only used internally in PVL</param>
        /// <param name="_righttoleft">RightToLeft</param>
        /// <param name="_context">current assigned canvas</param>
        public DRAROVEL_PvlContextWinForms( object _parent,
                                    int    _ppi,
                                    float  _ppifix,
                                    float  _canvasscale,
                                    bool   _righttoleft,
                                    DRAROVEL_PvlContext _context
                                    )
        : base ( _parent, _ppi, _ppifix, _canvasscale, _righttoleft, _context ) {
            // The master context is kept first because the owner control and the PPI and
            // right-to-left updates below all read it; a null _context makes this constructor
            // throw.
            oMaster = _context  ;
            // The parent is stored as a plain object, because Support accepts any value whose
            // resolved native parent is a Windows Forms Control.
            oParent = _parent   ;

            bBiDi = _righttoleft ;

            // Margins start at 8 pixels each and can be changed later through fset_HMargin and
            // fset_VMargin; the spacing getters below are fixed and have no setters.
            iHMargin = 8;
            iVMargin = 8;

            // create owner for all context controls
            oOwner = new DRAROVEL_WinFormsControl( oParent as Control ) ;

            // inform owner that it is part of context
            oOwner.oMaster = oMaster ;
            // The owner gets links back to both the master and this context, so it can reach them
            // in Destroy.
            oOwner.oOwner  = this    ;

            // PPI, PPI fix and canvas scale are stored on the master, not here. The getters below
            // read them back from the master, so this call must stay in the constructor.
            oMaster.UpdatePPI           ( _ppi, _ppifix, _canvasscale ) ;
            // Right-to-left is also pushed to the master; bBiDi keeps a local copy that is not
            // refreshed if the master changes later.
            oMaster.UpdateRightToLeft   ( _righttoleft                ) ;
        }

        /// <summary>
        /// Constructor, initialize context with the PPI, scale and direction of its master.
        /// </summary>
        /// <param name="_parent">context parent</param>
        /// <param name="_context">master context</param>
        public DRAROVEL_PvlContextWinForms( object _parent, DRAROVEL_PvlContext _context )
        : this ( _parent, _context.PPI, _context.PPIFix, _context.CanvasScale, _context.RightToLeft, _context ) {
        }

        /// <summary>
        /// Constructor, initialize context of a master created from another context; the master
        /// already holds the settings copied from that context.
        /// </summary>
        /// <param name="_parent">context parent</param>
        /// <param name="_context">master context</param>
        /// <param name="_refcontext">context the master was created from</param>
        public DRAROVEL_PvlContextWinForms( object _parent, DRAROVEL_PvlContext _context, DRAROVEL_PvlContext _refcontext )
        : this ( _parent, _context ) {
        }
        #region IGIS_PvlContext

        #region public properties

        /// <summary>
        /// Horizontal margins (default 8).
        /// </summary>
        protected internal int fget_HMargin()
        {
            // The current horizontal margin in pixels; 8 unless fset_HMargin has changed it.
            return iHMargin ;
        }

        /// <summary>
        /// Explicit interface members forward to the protected internal methods, so callers through
        /// IGIS_PvlContext and subclasses see the same value.
        /// </summary>
        int IGIS_PvlContext.fget_HMargin()
        {
            return fget_HMargin();
        }


        /// <summary>
        /// Horizontal margins (default 8).
        /// </summary>
        protected internal void fset_HMargin( int _value )
        {
            // Stored as given, with no range check; negative values are accepted.
            iHMargin = _value ;
        }

        void IGIS_PvlContext.fset_HMargin( int _value )
        {
            fset_HMargin(_value);
        }

        /// <summary>
        /// Vertical margins (default 8).
        /// </summary>
        protected internal int fget_VMargin()
        {
            return iVMargin ;
        }

        int IGIS_PvlContext.fget_VMargin()
        {
            return fget_VMargin();
        }

        /// <summary>
        /// Vertical margins (default 8).
        /// </summary>
        protected internal void fset_VMargin( int _value )
        {
            // Stored as given, with no range check, like the horizontal margin.
            iVMargin = _value ;
        }

        void IGIS_PvlContext.fset_VMargin( int _value )
        {
            fset_VMargin(_value);
        }

        /// <summary>
        /// Horizontal space (default 5).
        /// </summary>
        protected internal int fget_HSpace()
        {
            // Fixed horizontal spacing of 5 pixels; nothing can override it without a subclass.
            return 5 ;
        }

        int IGIS_PvlContext.fget_HSpace()
        {
            return fget_HSpace();
        }

        /// <summary>
        /// Vertical space (default 5).
        /// </summary>
        protected internal int fget_VSpace()
        {
            // Fixed vertical spacing of 5 pixels.
            return 5 ;
        }

        int IGIS_PvlContext.fget_VSpace()
        {
            return fget_VSpace();
        }

        /// <summary>
        /// Label space (default 2)
        /// </summary>
        protected internal int fget_LSpace()
        {
            // Fixed gap of 2 pixels between a label and its control.
            return 2 ;
        }

        int IGIS_PvlContext.fget_LSpace()
        {
            return fget_LSpace();
        }

        /// <summary>
        /// Canvas scale; only used internally in PVL.
        /// </summary>
        protected internal float fget_CanvasScale()
        {
            // Read from the master on every call, so a later UpdatePPI on the master shows up
            // here.
            return oMaster.CanvasScale;
        }

        float IGIS_PvlContext.fget_CanvasScale()
        {
            return fget_CanvasScale();
        }

        /// <summary>
        /// pixels per inch fix
        ///
        /// _ppifix = _ppi / 96.0
        /// </summary>
        protected internal float fget_PPIFix()
        {
            // Read from the master; per the summary, this is _ppi / 96.0, so 144 PPI gives 1.5.
            return oMaster.PPIFix;
        }

        float IGIS_PvlContext.fget_PPIFix()
        {
            return fget_PPIFix();
        }

        /// <summary>
        /// pixels per inch
        /// </summary>
        protected internal int fget_PPI()
        {
            // Read from the master, like the PPI fix.
            return oMaster.PPI;
        }

        int IGIS_PvlContext.fget_PPI()
        {
            return fget_PPI();
        }

        #endregion // public properties

        #region public properties metod

        /// <summary>
        /// Create a class instance by name.
        /// </summary>
        /// <param name="_parent">parent object</param>
        /// <param name="_name">CLR class name</param>
        /// <returns>Returned object.</returns>
        protected internal IGIS_PvlBase CreateObject( 
                                                   DRAROVEL_PvlBase _parent,
                                                   String _name
                                                   )
        {
            Object CLRClass ;

            // The name is looked up in a registry dictionary. An unknown name returns null rather
            // than throwing, so callers must check the result.
            if (__Global.platformControls.TryGetValue(_name, out CLRClass))
            {
                // The registered entry must be a DRAROVEL_PvlBaseWinForms.MetaClass. Any other type
                // makes "as" yield null, and the following call then throws.
                return (CLRClass as DRAROVEL_PvlBaseWinForms.MetaClass)
                .@new(oMaster, _parent as IGIS_PvlBase) as DRAROVEL_PvlBaseWinForms as IGIS_PvlBase;
            }
            else
                return null;
        }

        IGIS_PvlBase IGIS_PvlContext.CreateObject( DRAROVEL_PvlBase _parent, String _name)
        {
            return CreateObject(_parent, _name);
        }
        #endregion // public properties metod

        #region public
        /// <summary>
        /// Create dedicated OpenDialog class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of IGIS_PvlOpenDialog
        /// </returns>
        public static new DRAROVEL_PvlOpenDialog CreateOpenDialog( DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlOpenDialog _self
                                                              )
        {
            // All static factories below delegate to the singleton MetaClass, so a subclass that
            // replaces the MetaClass changes which native dialogs are built.
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateOpenDialog(_context, _self );
        }

        /// <summary>
        /// Create dedicated SavedDialog class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of IGIS_PvlSaveDialog
        /// </returns>
        public static new DRAROVEL_PvlSaveDialog CreateSaveDialog( DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlSaveDialog _self
                                                              )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateSaveDialog(_context, _self );
        }

        /// <summary>
        /// Create dedicated SelectFolderDialog class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of IGIS_PvlSelectFolderDialog
        /// </returns>
        public static new DRAROVEL_PvlSelectFolderDialog CreateSelectFolderDialog( DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlSelectFolderDialog _self
                                                              )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateSelectFolderDialog(_context, _self );
        }

        /// <summary>
        /// Create dedicated option class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of IGIS_PvlOptionDialog
        /// </returns>
        public static new DRAROVEL_PvlOptionDialog CreateOptionDialog( DRAROVEL_PvlContext _context,
                                                                    DRAROVEL_PvlOptionDialog _self
                                                              )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateOptionDialog(_context, _self );
        }

        /// <summary>
        /// Create dedicated info class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of IGIS_PvlInfoDialog
        /// </returns>
        public static new DRAROVEL_PvlInfoDialog CreateInfoDialog( DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlInfoDialog _self
                                                              )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateInfoDialog(_context, _self );
        }

        /// <summary>
        /// Create dedicated warning class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of IGIS_PvlWarningDialog
        /// </returns>
        public static new DRAROVEL_PvlWarningDialog CreateWarningDialog( DRAROVEL_PvlContext _context,
                                                                    DRAROVEL_PvlWarningDialog _self
                                                                  )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateWarningDialog( _context, _self) ;
        }

        /// <summary>
        /// Create dedicated error class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of IGIS_PvlErrorDialog
        /// </returns>
        public static new DRAROVEL_PvlErrorDialog CreateErrorDialog( DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlErrorDialog _self
                                                              )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateErrorDialog( _context, _self) ;
        }

        /// <summary>
        /// Create dedicated control class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of DRAROVEL_PvlControlCSSystem
        /// </returns>
        public static new DRAROVEL_PvlControlCSSystem CreateCSDialog( DRAROVEL_PvlContext _context,
                                                                  DRAROVEL_PvlControlCSSystem _self
                                                                )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateCSDialog( _context, _self) ;
        }

        /// <summary>
        /// Create dedicated control class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of DRAROVEL_PvlLineSymbolEditor
        /// </returns>
        public static new DRAROVEL_PvlLineSymbolEditor CreateLineSymbologyDialog( DRAROVEL_PvlContext _context,
                                                                  DRAROVEL_PvlLineSymbolEditor _self
                                                                )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreateLineSymbologyDialog( _context, _self) ;
        }

        /// <summary>
        /// Create dedicated control class.
        /// </summary>
        /// <param name="_context">context that will contain generated object</param>
        /// <param name="_self">base class to be overwritted (can be null)</param>
        /// <returns>
        /// either _self if not null or new instance of DRAROVEL_PvlControlPrintPreviewSimple
        /// </returns>
        public static new DRAROVEL_PvlControlPrintPreviewSimple CreatePrintPreviewSimpleDialog( DRAROVEL_PvlContext _context,
                                                                  DRAROVEL_PvlControlPrintPreviewSimple _self
                                                                )
        {
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.CreatePrintPreviewSimpleDialog( _context, _self) ;
        }

        /// <summary>
        /// Returns true if Context is accepted by current implementation.
        /// </summary>
        /// <param name="_parent">parent object</param>
        /// <returns>
        /// True if accepted.
        /// </returns>
        public static new bool Support( object _parent )
        {
            // True only when the parent, after unwrapping a PVL object or context, is a Windows
            // Forms Control; see StaticCtr11.
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance.Support(_parent) ;
        }

        /// <summary>
        /// Free all inside (useful for garbage collector). Must be last
        /// call.
        /// </summary>
        public void FreeContext()
        {
        }

        /// <summary>
        /// Get all fonts from a system
        /// </summary>
        /// <returns>
        /// List of strings with names of fonts
        /// </returns>
        public TStringList GetAllFonts()
        {
            // One entry is added per installed font family, in the order the collection returns
            // them. Duplicates are not filtered.
            TStringList res = new TStringList() ;

            // InstalledFontCollection holds native resources, so it is disposed in the finally
            // block even if reading the families throws.
            System.Drawing.Text.InstalledFontCollection fonts = new System.Drawing.Text.InstalledFontCollection() ;

            try
            {
                foreach ( System.Drawing.FontFamily font in fonts.Families)
                {
                    res.Add( font.Name ) ;
                }
            }
            finally
            {
                (fonts as IDisposable)?.Dispose() ;
            }
            return res ;
        }

        /// <summary>
        /// Get form width. Used to track window width changed.
        /// </summary>
        /// <returns>
        /// client width or control width if not DRAROVEL_FormPvl
        /// </returns>
        public int ClientWidth()
        {
            // A PVL form reports its client width. Any other parent is treated as a PVL control
            // and reports its full width.
            if      ( oParent is IGIS_PvlForm) {
                // The parent must be an IGIS_PvlForm or an IGIS_PvlControl; for anything else the
                // cast yields null and the call throws.
                return (oParent as IGIS_PvlForm).fget_ClientWidth() ;
            }
            else
                return (oParent as IGIS_PvlControl).fget_Width() ;
        }

        #endregion // public
        #endregion // IGIS_PvlContext


        /// <inheritdoc/>
        public override DRAROVEL_PvlContextBase.MetaClass GetMetaClass()
        {
            // The singleton is returned, so every instance of this context shares one MetaClass.
            return DRAROVEL_PvlContextWinForms.MetaClass.Instance ;
        }

        #region nested class - MetaClass

        /// <summary>
        /// Meta implementation.
        /// </summary>
        new public class MetaClass : DRAROVEL_PvlContextBase.MetaClass
        {
            /// <summary>
            /// Instance.
            /// </summary>
            public static readonly DRAROVEL_PvlContextWinForms.MetaClass Instance
                                   = new DRAROVEL_PvlContextWinForms.MetaClass() ;
              /// <summary>
              /// Protected constructor.
              /// </summary>
              protected internal MetaClass() {}

              /// <inheritdoc/>
              public override System.Type ActualType()
              {
                  // Reports the concrete context type, so code that resolves types through the
                  // MetaClass gets the Windows Forms class.
                  return typeof( DRAROVEL_PvlContextWinForms ) ;
              }

              /// <inheritdoc/>
              public override object @new( object _parent,
                                          int    _ppi,
                                          float  _ppifix,
                                          float  _canvasscale,
                                          bool   _righttoleft,
                                          DRAROVEL_PvlContext _context
                                         )
              {
                // Forwards all scaling and direction arguments to the full constructor, which also
                // pushes them to the master context.
                return new DRAROVEL_PvlContextWinForms( _parent,
                                           _ppi,
                                           _ppifix,
                                           _canvasscale,
                                           _righttoleft,
                                           _context
                                         ) ;
              }

              /// <inheritdoc/>
              public override object @new( object _parent,
                                              DRAROVEL_PvlContext _context
                                         )
              {
                return new DRAROVEL_PvlContextWinForms( _parent,
                                                     _context
                                         ) ;
              }

              /// <inheritdoc/>
              public override object @new( object _parent,
                                            DRAROVEL_PvlContext _context,
                                            DRAROVEL_PvlContext _refcontext
                                         )
              {
                return new DRAROVEL_PvlContextWinForms(      _parent,
                                                         _context,
                                                         _refcontext
                                            ) ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlOpenDialog CreateOpenDialog( DRAROVEL_PvlContext _context,
                                                                  DRAROVEL_PvlOpenDialog _self
                                                                )
              {
                  // Each override delegates to a private static helper that receives the MetaClass
                  // as its first argument; the helpers do not use that argument.
                  return StaticCtr1( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlOpenDialog StaticCtr1( DRAROVEL_PvlContextBase.MetaClass a, DRAROVEL_PvlContext _context , DRAROVEL_PvlOpenDialog _self  )
              {
                  // The native dialog is built around the passed context and the optional _self.
                  DRAROVEL_PvlOpenDialog result = new DRAROVEL_OpenDialog( _context,
                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlSaveDialog CreateSaveDialog( DRAROVEL_PvlContext _context,
                                                                  DRAROVEL_PvlSaveDialog _self
                                                              )
              {
                  return StaticCtr2( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlSaveDialog StaticCtr2( DRAROVEL_PvlContextBase.MetaClass a, DRAROVEL_PvlContext _context , DRAROVEL_PvlSaveDialog _self  )
              {
                  DRAROVEL_PvlSaveDialog result = new DRAROVEL_SaveDialog( _context,
                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlSelectFolderDialog CreateSelectFolderDialog( DRAROVEL_PvlContext _context,
                                                                                  DRAROVEL_PvlSelectFolderDialog _self
                                                                                )
              {
                  return StaticCtr3( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlSelectFolderDialog StaticCtr3( DRAROVEL_PvlContextBase.MetaClass a, DRAROVEL_PvlContext _context , DRAROVEL_PvlSelectFolderDialog _self  )
              {
                  DRAROVEL_PvlSelectFolderDialog result = new DRAROVEL_SelectFolderDialog( _context,
                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlOptionDialog CreateOptionDialog( DRAROVEL_PvlContext _context,
                                                                      DRAROVEL_PvlOptionDialog _self
                                                                )
              {
                  return StaticCtr4( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlOptionDialog StaticCtr4( DRAROVEL_PvlContextBase.MetaClass a, DRAROVEL_PvlContext _context , DRAROVEL_PvlOptionDialog _self  )
              {
                  DRAROVEL_PvlOptionDialog result = new DRAROVEL_OptionDialog( _context,
                                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlInfoDialog CreateInfoDialog( DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlInfoDialog _self
                                                          )
              {
                  return StaticCtr5( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlInfoDialog StaticCtr5( DRAROVEL_PvlContextBase.MetaClass a, DRAROVEL_PvlContext _context , DRAROVEL_PvlInfoDialog _self  )
              {
                  DRAROVEL_PvlInfoDialog result = new DRAROVEL_InfoDialog( _context,
                                                                     _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlWarningDialog CreateWarningDialog( DRAROVEL_PvlContext _context,
                                                                        DRAROVEL_PvlWarningDialog _self
                                                                      )
              {
                    return StaticCtr6( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlWarningDialog StaticCtr6( DRAROVEL_PvlContextBase.MetaClass a, DRAROVEL_PvlContext _context,
                                                                    DRAROVEL_PvlWarningDialog _self
                                                           )
              {
                  DRAROVEL_PvlWarningDialog result = new DRAROVEL_WarningDialog( _context,
                                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlErrorDialog CreateErrorDialog( DRAROVEL_PvlContext _context,
                                                                      DRAROVEL_PvlErrorDialog _self
                                                                    )
              {
                    return StaticCtr7( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlErrorDialog StaticCtr7( DRAROVEL_PvlContextBase.MetaClass a,
                                                             DRAROVEL_PvlContext _context,
                                                             DRAROVEL_PvlErrorDialog _self
                                                           )
              {
                  DRAROVEL_PvlErrorDialog result = new DRAROVEL_ErrorDialog( _context,
                                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlControlCSSystem CreateCSDialog( DRAROVEL_PvlContext _context,
                                                                      DRAROVEL_PvlControlCSSystem _self
                                                                    )
              {
                    return StaticCtr8( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlControlCSSystem StaticCtr8( DRAROVEL_PvlContextBase.MetaClass a,
                                                             DRAROVEL_PvlContext _context,
                                                             DRAROVEL_PvlControlCSSystem _self
                                                           )
              {
                  DRAROVEL_PvlControlCSSystem result = new DRAROVEL_ControlCSSystem( _context,
                                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlLineSymbolEditor CreateLineSymbologyDialog( DRAROVEL_PvlContext _context,
                                                                      DRAROVEL_PvlLineSymbolEditor _self
                                                                    )
              {
                    return StaticCtr9( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlLineSymbolEditor StaticCtr9( DRAROVEL_PvlContextBase.MetaClass a,
                                                             DRAROVEL_PvlContext _context,
                                                             DRAROVEL_PvlLineSymbolEditor _self
                                                           )
              {
                  DRAROVEL_PvlLineSymbolEditor result = new DRAROVEL_LineSymbolEditor( _context,
                                                                         _self
                                     ) ;
                  return result ;
              }

              /// <inheritdoc/>
              public override DRAROVEL_PvlControlPrintPreviewSimple
                                CreatePrintPreviewSimpleDialog( DRAROVEL_PvlContext _context,
                                                                DRAROVEL_PvlControlPrintPreviewSimple _self
                                                              )
              {
                  return StaticCtr10( this, _context, _self ) ;
              }

              private static DRAROVEL_PvlControlPrintPreviewSimple StaticCtr10( DRAROVEL_PvlContextBase.MetaClass a,
                                                                            DRAROVEL_PvlContext _context,
                                                                            DRAROVEL_PvlControlPrintPreviewSimple _self
                                                                          )
              {
                    DRAROVEL_PvlControlPrintPreviewSimple result = new DRAROVEL_ControlPrintPreviewSimple( _context,
                                                                                                   _self
                                                                                                 ) ;
                    return result ;
              }

              /// <inheritdoc/>
              public override bool Support( Object _parent )
              {
                  return StaticCtr11( this, _parent ) ;
              }

              private static bool StaticCtr11( DRAROVEL_PvlContextBase.MetaClass a, Object _parent )
              {
                  Object   obj ;

                  // A PVL object is resolved to its native control, and a PVL context to its
                  // native parent. Any other value is tested as it is, so a raw Control is
                  // accepted directly.
                  if ( _parent is DRAROVEL_PvlBase )
                      obj = (_parent as DRAROVEL_PvlBase).NativeControl ;
                  else
                  if ( _parent is DRAROVEL_PvlContext )
                      obj = (_parent as DRAROVEL_PvlContext).NativeParent ;
                  else
                      obj = _parent ;

                  // Null, or any value that does not resolve to a Control, gives false.
                  return  obj is Control ;
              }
        }
        #endregion // nested class - MetaClass
    }
}
