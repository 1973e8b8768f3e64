/*
 * Lets the user pick a bitmap file for a legend symbol and shows it in a preview panel. Execute
 * and the file button both load the file into a temporary bitmap and pass it to the Bitmap
 * property. The property's setter copies the image into the form's own inBmp, so the temporary can
 * be disposed straight away. A failed load or an empty path clears the selection, and the preview
 * then shows its "none" caption. inBmp belongs to the form and is released in doDestroy; the
 * MetaClass lets the framework create the form by type.
 */
namespace LorlaRel.RENNORIX.PVL
{
    using System ;

    using LorlaRel.RENNORIX ;

    /// <summary>
    ///   Form for defining GIS bitmap symbols.
    /// </summary>
    public class DRAROVEL_ControlLegendBMP : DRAROVEL_PvlModalForm
    {
        /// <summary>
        ///   Button for selecting external file.
        /// </summary>
        internal   DRAROVEL_PvlButton        btnFile      ;

        /// <summary>
        ///    Open file dialog.
        /// </summary>
        internal   DRAROVEL_PvlOpenDialog    dlgOpenFile  ;

        /// <summary>
        ///   Panel for displaying symbol's preview.
        /// </summary>
        internal   DRAROVEL_PvlPreviewPanel  pnlPreview   ;

        // Bitmap
        internal DRAROVEL_Bitmap inBmp;


        #region Private Events

        /// <summary>
        /// Runs for the file button. If the open dialog is confirmed, the chosen file replaces the
        /// current bitmap; if it is cancelled, the current bitmap is left unchanged.
        /// </summary>
        internal void fBtnFileClick(
          object _sender
        )
        {
          if ( dlgOpenFile.Execute() != DRAROVEL_PvlModalResult.OK )
            return ;

          // Temporary bitmap. fset_Bitmap copies its content with Assign, so disposing it in
          // finally leaves inBmp intact.
          var bmp = new DRAROVEL_Bitmap();
          try
          {
              bmp.Transparent = false;
              bmp.LoadFromFile(dlgOpenFile.FileName);
              this.Bitmap = bmp;
          }
          catch (Exception)
          {
                // Any exception from loading clears the selection instead of escaping the click
                // handler.
                this.Bitmap = null;
          }
            finally
          {
            bmp.Dispose();
          }
        }

        #endregion Private Events

        #region Overrieds

        /// <inheritdoc/>
        protected internal override void DoInitForm()
        {
            Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGBITMAP);

            ClientHeight = 212;
            ClientWidth = 260;

            Name = "DRAROVEL_ControlLegendBMP";

        }
        /// <inheritdoc/>
        protected internal override void DoInitControls()
        {
            int thght;

            DRAROVEL_PvlContext pvl = DRAROVEL_PvlContext.MetaClass.Instance.Initialize(FormInstance.Content, this);

            // thght holds the top coordinate for the next control; the button and the preview
            // share the same top margin, so they sit side by side.
            thght = pvl.VMargin;

            btnFile = pvl.TButton();
            btnFile.Place(75, 25, null, pvl.HMargin, null, thght);
            btnFile.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGSYMBOL_FILE);
            btnFile.OnClick = fBtnFileClick;
            btnFile.TabOrder = 0;
            thght = pvl.VMargin;

            pnlPreview = pvl.TPreviewPanel();
            // The preview starts one horizontal margin to the right of the button, so its position
            // follows the button's width.
            pnlPreview.Place(163, 153, null, btnFile.Left + btnFile.Width + pvl.HMargin, null, thght);
            pnlPreview.Border = true;
            pnlPreview.Caption = __Global._rsrc(__Global.GIS_RS_LEGEND_NONE);
            pnlPreview.TabOrder = 1;

            // The Help button is shown only when a help handler is set; Execute repeats this check
            // with the handler it receives.
            btnHelp.Visible = evnOnHelp != null;
            btnHelp.TabOrder = 2;
            btnCancel.TabOrder = 4;
            btnOK.TabOrder = 3;

            // Its Filter limits the files the button offers, and Execute presets its FileName.
            dlgOpenFile = pvl.TOpenDialog();
            dlgOpenFile.Filter = __Global._rsrc(__Global.GIS_RS_LEGEND_DLGBITMAP_FILTER);
        }

        #endregion Overrieds

        #region Private routines

        /// <summary>
        /// Passing null disposes the owned copy and puts the preview back to its empty caption. Any
        /// other bitmap is copied into inBmp, which is created once and reused. The copy is forced
        /// non-transparent and the preview is redrawn from it, so callers keep ownership of the
        /// bitmap they pass in.
        /// </summary>
        protected internal void fset_Bitmap(DRAROVEL_Bitmap _value)
        {
            if (_value == null)
            {
                if (inBmp != null)
                    inBmp.Dispose();
                inBmp = null;
                pnlPreview.Bitmap = null;
                pnlPreview.Caption = __Global.GIS_RS_LEGEND_NONE;
                return;
            }
            if (inBmp == null)
                inBmp = new DRAROVEL_Bitmap();
            inBmp.Assign(_value);
            inBmp.Transparent = false;
            pnlPreview.Bitmap = inBmp;
            pnlPreview.Caption = "";
            pnlPreview.Invalidate();
        }
        #endregion Private routines

        #region Public routines

        /// <summary>
        /// Exceute dialog.
        /// </summary>
        /// <param name="_path">
        /// path to the bitmap file
        /// </param>
        /// <param name="_onhelp">
        /// on help event
        /// </param>
        /// <param name="_proc">
        /// procedure performed when modal result
        /// </param>
        public void Execute(
           String _path,
           DRAROVEL_HelpEvent _onhelp,
           Action<DRAROVEL_PvlModalResult> _proc
           )
        {
            evnOnHelp = _onhelp;
            btnHelp.Visible = evnOnHelp != null;

            // Presetting FileName makes a later click on the file button start from the current
            // path.
            dlgOpenFile.FileName = _path;
            var bmp = new DRAROVEL_Bitmap();
            bmp.Transparent = false;
            try
             {
                 // A null or empty path means no bitmap, and a path that fails to load is handled
                 // the same way by the catch.
                 if (!String.IsNullOrEmpty(_path))
                     {
                         bmp.LoadFromFile(_path);
                         Bitmap = bmp;
                     }
                 else
                     Bitmap = null;
            }
            catch (Exception)
            {
                    this.Bitmap = null;
            }
            finally
            {
                bmp.Dispose();
            }
            // The modal result goes straight to _proc, and the chosen image is then read through
            // Bitmap.
            ShowModal(_proc);
        }

        /// <summary>
        /// Exceute dialog.
        /// </summary>
        /// <param name="_path">
        /// path to the bitmap file
        /// </param>
        /// <param name="_proc">
        /// procedure performed when modal result
        /// </param>
        public void Execute(String _path, Action<DRAROVEL_PvlModalResult> _proc)
        {
            // Same as the three-argument form with no help handler, so the Help button is hidden.
            Execute(_path, null, _proc);
        }
        #endregion

        #region Properties
        /// <inheritdoc cref="DRAROVEL_Bitmap"/>
        /// <remarks>
        /// Set null if no bitmap defined
        /// </remarks>
        public DRAROVEL_Bitmap Bitmap
        {
            // Returns the form's own copy, which is null when nothing is selected and is disposed
            // when the form is destroyed.
            get { return inBmp; }
            set { fset_Bitmap(value); }
        }
        #endregion Properties

        #region Constructors

        /// <inheritdoc/>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <summary>
        ///   Create the form.
        /// </summary>
        /// <param name="_owner">
        ///   owner of the form
        /// </param>
        public DRAROVEL_ControlLegendBMP( object _owner ) : base( _owner )
        {
        }

        /// <summary>
        ///   Create the form.
        /// </summary>
        /// <param name="_owner">
        ///   owner of the form
        /// </param>
        /// <param name="_self">
        ///   form instance
        /// </param>
        public DRAROVEL_ControlLegendBMP( object _owner, DRAROVEL_PvlModalForm _self ) : base( _owner, _self )
        {
        }

        #endregion Constructors

        #region Metaclass

        #region MetaClass

        /// <summary>
        /// <inheritdoc cref="dynamic" select="node()"/>
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlModalForm.MetaClass
        {
            /// <summary>
            /// Global MetaClass object.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass() ;

            /// <inheritdoc/>
            protected internal MetaClass() : base()
            {
            }

            /// <inheritdoc/>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_ControlLegendBMP);
            }

            /// <inheritdoc/>
            public override object @new(
               object _owner
            )
            {
               return new DRAROVEL_ControlLegendBMP( _owner ) ;
            }

            /// <inheritdoc/>
            public override object @new(
               object _owner,
               DRAROVEL_PvlModalForm _self
            )
            {
               return new DRAROVEL_ControlLegendBMP( _owner, _self ) ;
            }
        }
        #endregion MetaClass
        #endregion Metaclass

        #region Dispose

        /// <summary>
        ///   Class destructor.
        /// </summary>
        protected internal override void doDestroy()
        {
           // Releases the copy made in fset_Bitmap before the base form is torn down.
           if ( inBmp != null )
             inBmp.Dispose();
           inBmp = null;

           base.doDestroy();
        }

        #endregion Dispose
    }
}
