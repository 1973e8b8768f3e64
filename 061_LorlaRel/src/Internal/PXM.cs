/*
 * Implements the WinForms side of the PVL context: it stores the layout values a caller passes in
 * (_ppi, _ppifix, _canvasscale, right-to-left) plus adjustable margins, and serves them through
 * IGIS_PvlContext, whose explicit members all forward to protected internal getters and setters
 * over the same fields. Named control wrappers are built on demand from the registry in
 * oControlDict. Forms and dialogs come from static do* factories that both the static Create*
 * methods and the nested MetaClass overrides call, so either route yields the same object. Each
 * instance also creates an nX7 holder whose Destroy frees this context and its layer context
 * together with the objects it holds.
 */
namespace Internal
{
    using System ;
    using System.Windows.Forms ;
    using System.Drawing ;
    using System.Drawing.Text ;
    using LorlaRel.RENNORIX ;
    using LorlaRel.RENNORIX.PVL ;
    using LorlaRel.RTL ;

    /// <summary>
    /// WinForms context for the Presentation Visualization Layer.
    /// </summary>
    internal partial class PXM : DRAROVEL_PvlContextBase, IGIS_PvlContext
    {
        /// <summary>
        /// Layer context this native context serves; it is passed to every wrapper CreateObject
        /// builds and handed to the nX7 holder.
        /// </summary>
        protected internal DRAROVEL_PvlContext  _context ;
        /// <summary>
        /// Native parent, expected to be a WinForms Control, because both ClientWidth and the nX7
        /// holder cast it to Control.
        /// </summary>
        protected internal Object           _parent  ;
        /// <summary>
        /// Kept exactly as given; the two-argument constructor supplies 96.
        /// </summary>
        protected internal int              _ppi ;
        protected internal int              _hmargin ;
        protected internal int              _vmargin ;
        /// <summary>
        /// Divisor that ClientWidth applies to the native client width; 1.0 leaves the width
        /// unchanged.
        /// </summary>
        protected internal float            _ppifix ;
        protected internal float            _canvasscale ;
        protected internal bool             _righttoleft ;

        /// <summary>
        /// Holder created in the constructor; its Destroy frees the held objects, then this PXM,
        /// then _context, in that order.
        /// </summary>
        protected internal nX7              _delayedDispose ;

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">
        /// WindowForms parent
        /// </param>
        /// <param name="_ppi">
        /// control ppi
        /// </param>
        /// <param name="_ppifix">
        /// fix offset
        /// </param>
        /// <param name="_canvasscale">
        /// canvasscale
        /// </param>
        /// <param name="_righttoleft">
        /// _righttoleft
        /// </param>
        /// <param name="_context">
        /// context for these parameters
        /// </param>
        public PXM ( object           _parent          ,
                    int              _ppi             , float _ppifix       ,
                    float            _canvasscale     , bool _righttoleft   ,
                    DRAROVEL_PvlContext _context
                  )
                  : base ( _parent, _ppi, _ppifix, _canvasscale, _righttoleft, _context )
        {
            // These fields copy the arguments that are also passed to the base constructor; the
            // getters below read these fields, not base state.
            this._context    = _context   ;
            this._parent     = _parent    ;
            this._ppi        = _ppi       ;
            this._ppifix     = _ppifix    ;
            this._canvasscale= _canvasscale;
            this._righttoleft= _righttoleft;

            // Both margins start at 8 whatever _ppi or _canvasscale is, and change only through
            // the setters.
            _hmargin    = 8          ;
            _vmargin    = 8          ;

            // The parent is cast with as, so a parent that is not a Control gives null here rather
            // than throwing.
            _delayedDispose = new nX7( this._parent as System.Windows.Forms.Control);
            // Linking the holder to both contexts lets nX7.Destroy release them together with any
            // objects added through nX7.Add.
            _delayedDispose._parent = this._context ;
            _delayedDispose._parentCtx  = this ;
        }
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_parent">
        /// WindowsForms parent
        /// </param>
        /// <param name="_context">
        /// context for these parameters
        /// </param>
        public PXM ( Object _parent, DRAROVEL_PvlContext _context )
                 : this ( _parent, 96, 1.0f, 1.0f, false, _context )
        {
        }

        /// <inheritdoc/>
        protected internal int fget_HMargin(
        )
        {
            return _hmargin ;
        }

        /// <summary>
        /// Explicit interface members like this one only forward, so callers through
        /// IGIS_PvlContext and callers of the protected internal method see the same field.
        /// </summary>
        int IGIS_PvlContext.fget_HMargin()
        {
            return this.fget_HMargin() ;
        }

        /// <inheritdoc/>
        protected internal void fset_HMargin (
           int _value
        )
        {
            // There is no range check: any int, including zero or a negative value, is stored as
            // given.
            _hmargin = _value ;
        }

        void IGIS_PvlContext.fset_HMargin( int _value )
        {
            this.fset_HMargin( _value ) ;
        }

        /// <inheritdoc/>
        protected internal int fget_VMargin(
        )
        {
            return _vmargin ;
        }

        int IGIS_PvlContext.fget_VMargin()
        {
            return this.fget_VMargin() ;
        }

        /// <inheritdoc/>
        protected internal void fset_VMargin (
           int _value
        )
        {
            // As with the horizontal setter, the value is stored without checks.
            _vmargin = _value ;
        }

        void IGIS_PvlContext.fset_VMargin( int _value )
        {
            this.fset_VMargin( _value ) ;
        }

        /// <inheritdoc/>
        protected internal int fget_HSpace(
        )
        {
            // A fixed value that ignores _ppi, _ppifix and _canvasscale, so this spacing does not
            // follow the scaling fields.
            return ( int ) ( 5 ) ;
        }

        int IGIS_PvlContext.fget_HSpace()
        {
            return this.fget_HSpace() ;
        }

        /// <inheritdoc/>
        protected internal int fget_VSpace(
        )
        {
            // The same fixed 5 as the horizontal spacing.
            return ( int ) ( 5 ) ;
        }

        int IGIS_PvlContext.fget_VSpace()
        {
            return this.fget_VSpace() ;
        }

        /// <inheritdoc/>
        protected internal int fget_LSpace(
        )
        {
            // Fixed, smaller than the other two spacings, and equally unscaled.
            return ( int ) ( 2 ) ;
        }

        int IGIS_PvlContext.fget_LSpace()
        {
            return this.fget_LSpace() ;
        }

        /// <inheritdoc/>
        protected internal float fget_CanvasScale(
        )
        {
            // Returned exactly as passed to the constructor; it is 1.0 when built with the
            // two-argument constructor.
            return _canvasscale ;
        }

        float IGIS_PvlContext.fget_CanvasScale()
        {
            return this.fget_CanvasScale() ;
        }

        /// <inheritdoc/>
        protected internal float fget_PPIFix(
        )
        {
            // The same factor ClientWidth divides by; it is 1.0 when built with the two-argument
            // constructor.
            return _ppifix ;
        }

        float IGIS_PvlContext.fget_PPIFix()
        {
            return this.fget_PPIFix() ;
        }

        /// <inheritdoc/>
        protected internal int fget_PPI(
        )
        {
            // Within this class the value is only stored and returned; no computation here reads
            // it.
            return _ppi ;
        }

        int IGIS_PvlContext.fget_PPI()
        {
            return this.fget_PPI() ;
        }

        /// <inheritdoc/>
        protected internal IGIS_PvlBase CreateObject(
           DRAROVEL_PvlBase _parent  ,
           String        _name
        )
        {
            {
                // Receives the registry entry for _name and stays null when the name is not
                // registered.
                Object oTmpObj = null;

                // An unknown name returns null instead of throwing.
                if ( LorlaRel.RENNORIX.PVL.__Global.oControlDict.TryGetValue( _name, out oTmpObj ) )
                {
                    // The entry is treated as an sXL metaclass, so a derived metaclass that
                    // overrides @new decides the concrete wrapper type; that wrapper is bound to
                    // this context's _context.
                    Internal.sXL tmp_0 = ( oTmpObj as Internal.sXL.MetaClass ).@new( _context ) as Internal.sXL ;
                    // The parent is assigned after construction because the sXL constructor takes
                    // only the context.
                    tmp_0._parent = _parent;
                    return tmp_0 as IGIS_PvlBase;
                }
                else
                {
                    return null ;
                }
            }
        }

        IGIS_PvlBase IGIS_PvlContext.CreateObject( DRAROVEL_PvlBase _parent, String _name )
        {
            return this.CreateObject( _parent, _name ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlModalForm CreateModalForm( object _parent, DRAROVEL_PvlModalForm _self )
        {
            // Static entry points like this one pass PXM.MetaClass.Instance into the shared do*
            // factory, while the MetaClass overrides pass themselves, so both routes end in the
            // same construction.
            return doCreateModalForm( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlModalWizard CreateModalWizard( object _parent, DRAROVEL_PvlModalWizard _self )
        {
            return doCreateModalWizard( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlForm CreateForm( object _parent, DRAROVEL_PvlForm _self )
        {
            // Goes through doCreateForm, which casts _self to a generic form.
            return doCreateForm( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlOpenDialog CreateOpenDialog( object _parent, DRAROVEL_PvlOpenDialog _self )
        {
            return doCreateOpenDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlSaveDialog CreateSaveDialog( object _parent, DRAROVEL_PvlSaveDialog _self )
        {
            return doCreateSaveDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlOptionDialog CreateOptionDialog( object _parent, DRAROVEL_PvlOptionDialog _self )
        {
            return doCreateOptionDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlInfoDialog CreateInfoDialog( object _parent, DRAROVEL_PvlInfoDialog _self )
        {
            return doCreateInfoDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlWarningDialog CreateWarningDialog( object _parent, DRAROVEL_PvlWarningDialog _self )
        {
            return doCreateWarningDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlErrorDialog CreateErrorDialog( object _parent, DRAROVEL_PvlErrorDialog _self )
        {
            return doCreateErrorDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlControlCSSystem CreateCSDialog( object _parent, DRAROVEL_PvlControlCSSystem _self )
        {
            return doCreateCSDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlLineSymbolEditor CreateLineSymbologyDialog( object _parent, DRAROVEL_PvlLineSymbolEditor _self )
        {
            return doCreateLineSymbologyDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static DRAROVEL_PvlControlPrintPreviewSimple CreatePrintPreviewSimpleDialog( object _parent, DRAROVEL_PvlControlPrintPreviewSimple _self )
        {
            return doCreatePrintPreviewSimpleDialog( MetaClass.Instance, _parent, _self ) ;
        }

        /// <inheritdoc/>
        public static bool Support( object _parent )
        {
            // Static counterpart of MetaClass.Support; both end in doSupport.
            return doSupport( MetaClass.Instance, _parent ) ;
        }

        public LorlaRel.RTL.TStringList GetAllFonts()
        {
            // An empty list is returned if the system reports no font families.
            TStringList	result		= new TStringList() ;
            // Created outside the try, so if this constructor throws there is nothing to dispose.
            FontCollection _fonts	= new InstalledFontCollection() ;

            try
            {
                // Names are added in the order Families returns them, with no sorting or duplicate
                // removal in this method.
                FontFamily[] _families	= _fonts.Families ;
                if ( _families != null )
                    for (  int _i = 0 ; _i < _families.Length ; _i++ )
                    {
                        FontFamily _f	= _families[ (int)( _i ) ] ;
                        result.Add( _f.Name ) ;
                    }
            }
            finally
            {
                // Disposed in finally so the collection is released even if Add throws part way
                // through.
                IDisposable dsp = _fonts as IDisposable ;
                if ( dsp != null ) dsp.Dispose();
            }

            return result ;
        }

        /// <inheritdoc/>
        public int ClientWidth()
        {
            // Divides the native client width by _ppifix and rounds with RoundS; for example, 300
            // pixels with _ppifix 1.5 gives 200, and with the default 1.0 the width comes back
            // unchanged. _parent must be a Control here.
            return (int)LorlaRel.RTL.__Global.RoundS( ( _parent as System.Windows.Forms.Control) .ClientSize.Width / (double)_ppifix );
        }

        /// <inheritdoc/>
        public override DRAROVEL_PvlContextBase.MetaClass GetMetaClass()
        {
            // Overrides the base accessor so callers receive this class's metaclass and its
            // factory overrides.
            return PXM.MetaClass.Instance ;
        }

        public static DRAROVEL_PvlModalForm doCreateModalForm( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlModalForm _self )
        {
            // Each do* factory passes _parent and _self straight to the constructor of the
            // matching class and returns the new object.
            return new LorlaRel.RENNORIX.PVL.DRAROVEL_ModalForm( _parent, _self ) ;
        }

        public static DRAROVEL_PvlModalWizard doCreateModalWizard( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlModalWizard _self )
        {
            return new LorlaRel.RENNORIX.PVL.DRAROVEL_ModalWizard( _parent, _self ) ;
        }

        public static DRAROVEL_PvlForm doCreateForm( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlForm _self )
        {
            // The form factory casts its argument to DRAROVEL_PvlGenericFormAbstract, so a form of any
            // other type throws InvalidCastException here.
            return new LorlaRel.RENNORIX.PVL.DRAROVEL_Form( _parent, ( DRAROVEL_PvlGenericFormAbstract ) _self ) ;
        }

        public static DRAROVEL_PvlOpenDialog doCreateOpenDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlOpenDialog _self )
        {
            // The remaining dialog factories follow the same one-line pattern and differ only in
            // the class they construct.
            return new lorlarel.rennorix.pvl.DRAROVEL_OpenDialog( _parent, _self ) ;
        }

        public static DRAROVEL_PvlSaveDialog doCreateSaveDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlSaveDialog _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_SaveDialog( _parent, _self ) ;
        }

        public static DRAROVEL_PvlOptionDialog doCreateOptionDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlOptionDialog _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_OptionDialog( _parent, _self ) ;
        }

        public static DRAROVEL_PvlInfoDialog doCreateInfoDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlInfoDialog _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_InfoDialog( _parent, _self ) ;
        }

        public static DRAROVEL_PvlWarningDialog doCreateWarningDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlWarningDialog _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_WarningDialog( _parent, _self ) ;
        }

        public static DRAROVEL_PvlErrorDialog doCreateErrorDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlErrorDialog _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_ErrorDialog( _parent, _self ) ;
        }

        public static DRAROVEL_PvlControlCSSystem doCreateCSDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlControlCSSystem _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_ControlCSSystem( _parent, _self ) ;
        }

        public static DRAROVEL_PvlLineSymbolEditor doCreateLineSymbologyDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlLineSymbolEditor _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_LineSymbolEditor( _parent, _self ) ;
        }

        public static DRAROVEL_PvlControlPrintPreviewSimple doCreatePrintPreviewSimpleDialog( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent, DRAROVEL_PvlControlPrintPreviewSimple _self )
        {
            return new lorlarel.rennorix.pvl.DRAROVEL_ControlPrintPreviewSimple( _parent, _self ) ;
        }

        public static bool doSupport( DRAROVEL_PvlContextBase.MetaClass _meta, object _parent )
        {
            object native ;

            // Unwraps the parent: a PVL control yields its NativeControl, a PVL context yields its
            // NativeParent, and anything else is tested as it is.
            if ( _parent is DRAROVEL_PvlControl )
                native = ( _parent as DRAROVEL_PvlControl ).NativeControl ;
            else
            if ( _parent is DRAROVEL_PvlContext )
                native = ( _parent as DRAROVEL_PvlContext ).NativeParent ;
            else
                native = _parent ;

            // A null parent, or one whose unwrapped native object is null, gives false because is
            // fails on null; a PvlControl whose NativeControl is a Panel gives true.
            return ( native is System.Windows.Forms.Control ) ||
                   ( native is DRAROVEL_PvlGenericFormAbstract ) ;
        }

        /// <inheritdoc/>
        public new class MetaClass
             : DRAROVEL_PvlContextBase.MetaClass
        {
            /// <summary>
            /// Metaclass instance.
            /// </summary>
            static public readonly new MetaClass Instance ;

            /// <summary>
            /// Protected internal so that instances come from the static Instance, which the static
            /// constructor creates once.
            /// </summary>
            protected internal MetaClass( ) : base( )
            {
                // just overwrite access to constructor
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            /// <inheritdoc/>
            public override Type ActualType(
            )
            {
                // Reports PXM as the type this metaclass stands for.
                return typeof( Internal.PXM );
            }

            /// <inheritdoc/>
            public override Object @new(
               Object            _parent          ,
               int               _ppi         ,
               float             _ppifix      ,
               float             _canvasscale ,
               bool              _righttoleft ,
               DRAROVEL_PvlContext  _context
            )
            {
                // Each @new overload forwards its arguments unchanged to the PXM constructor with
                // the matching signature.
                return new Internal.PXM( _parent, _ppi, _ppifix, _canvasscale, _righttoleft, _context );
            }

            /// <inheritdoc/>
            public override Object @new(
               Object           _parent  ,
               DRAROVEL_PvlGenericFormAbstract _form    ,
               DRAROVEL_PvlContext _context
            )
            {
                return new Internal.PXM( _parent, _form, _context );
            }

            /// <inheritdoc/>
            public override Object @new(
               Object           _parent  ,
               DRAROVEL_PvlContext _context
            )
            {
                return new Internal.PXM( _parent, _context );
            }

            /// <inheritdoc/>
            public override Object @new(
               Object           _parent   ,
               DRAROVEL_PvlContext _context  ,
               DRAROVEL_PvlContext _refcontext
            )
            {
                return new Internal.PXM( _parent, _context, _refcontext );
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlModalForm CreateModalForm( object _parent, DRAROVEL_PvlModalForm _self )
            {
                // Instance-side counterpart of the static CreateModalForm; passing this as _meta
                // keeps both routes on the same factory.
                return PXM.doCreateModalForm( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlModalWizard CreateModalWizard( object _parent, DRAROVEL_PvlModalWizard _self )
            {
                return PXM.doCreateModalWizard( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlForm CreateForm( object _parent, DRAROVEL_PvlForm _self )
            {
                return PXM.doCreateForm( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlOpenDialog CreateOpenDialog( object _parent, DRAROVEL_PvlOpenDialog _self )
            {
                return PXM.doCreateOpenDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlSaveDialog CreateSaveDialog( object _parent, DRAROVEL_PvlSaveDialog _self )
            {
                return PXM.doCreateSaveDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlOptionDialog CreateOptionDialog( object _parent, DRAROVEL_PvlOptionDialog _self )
            {
                return PXM.doCreateOptionDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlInfoDialog CreateInfoDialog( object _parent, DRAROVEL_PvlInfoDialog _self )
            {
                return PXM.doCreateInfoDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlWarningDialog CreateWarningDialog( object _parent, DRAROVEL_PvlWarningDialog _self )
            {
                return PXM.doCreateWarningDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlErrorDialog CreateErrorDialog( object _parent, DRAROVEL_PvlErrorDialog _self )
            {
                return PXM.doCreateErrorDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlControlCSSystem CreateCSDialog( object _parent, DRAROVEL_PvlControlCSSystem _self )
            {
                return PXM.doCreateCSDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlLineSymbolEditor CreateLineSymbologyDialog( object _parent, DRAROVEL_PvlLineSymbolEditor _self )
            {
                return PXM.doCreateLineSymbologyDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override DRAROVEL_PvlControlPrintPreviewSimple CreatePrintPreviewSimpleDialog( object _parent, DRAROVEL_PvlControlPrintPreviewSimple _self )
            {
                return PXM.doCreatePrintPreviewSimpleDialog( this, _parent, _self ) ;
            }

            /// <inheritdoc/>
            public override bool Support( object _parent )
            {
                // Lets the metaclass answer whether a parent can host this context before any PXM
                // instance exists.
                return PXM.doSupport( this, _parent ) ;
            }
        }
    }
}
