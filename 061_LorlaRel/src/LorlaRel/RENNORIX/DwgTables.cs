using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Read CAD DWG images.
    /// </summary>
    internal partial class DwgTableEntry
    {
        #region public

        #region properties

        /// <summary>
        ///   Structural information about the CAD image.
        /// </summary>
        public DWG_TTYPE tableType;
        /// <summary>
        ///   Random (actually fairly purpose-driven) numero.
        /// </summary>
        public uint handle;

        /// <summary>
        ///   Handle of the parent.
        /// </summary>
        public int parentHandle;

        /// <summary>
        ///   Name of element.
        /// </summary>
        public String name;
        /// <summary>
        ///   Flags on visibility.
        /// </summary>
        public int flag;

        #endregion

        #endregion //public

        #region internal

        #region properties

        /// <summary>
        ///   Object type.
        /// </summary>
        protected internal Int16 oType;
        /// <summary>
        ///   Flag on dictionary.
        /// </summary>
        protected internal byte xDictFlag;
        /// <summary>
        ///   Number of objects/entities that have a relationship with this
        ///   one.
        /// </summary>
        protected internal int numReactors;
        /// <summary>
        ///   Size of the object data in bits.
        /// </summary>
        protected internal uint objSize;

        #endregion

        #region methods

        /// <summary>
        ///   Parse (or read) meaningful bits.
        /// </summary>
        /// <param name="_version">
        ///   Data structure version.
        /// </param>
        /// <param name="_buf">
        ///   Data with meaningful bits.
        /// </param>
        /// <returns>
        ///   true  if all good;<br></br>
        ///   false if the sky is falling...
        /// </returns>
        internal virtual bool parseDwg( DWG_Version _version,
                                        DwgBuffer   _buf,
                                        uint        _bs = 0
                                      )
        {
            // The base entry has no data of its own, so it reports failure; each table type
            // overrides this to read its own fields.
            bool result = false ;
            return result ;
        } //parseDwg

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal virtual void reset()
        {
            // Only flag is cleared here. Derived resets set their own defaults first and call this
            // last, so they must not rely on flag after calling it.
            flag = 0 ;
        } //reset

        #endregion //methods

        #endregion internal

        #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgTableEntry()
        {
            // Derived constructors run after this and call their own reset, which replaces
            // tableType. Types that never call reset keep UNKNOWNT.
            tableType    = DWG_TTYPE.UNKNOWNT ;
            flag         = 0 ;
            numReactors  = 0 ;
            xDictFlag    = 0 ;
            parentHandle = 0 ;
        } //constructor

        #endregion //constructors
    } //end class DwtTableEntry

    /// <summary>
    /// Control object: reads the list of entry handles it holds into handlesList.
    /// </summary>
    internal class DwgObjControl : DwgTableEntry
    {
        /// <summary>
        /// Filled by parseDwg with nonzero handle references only. Duplicates are kept, and reset
        /// leaves the list alone, so a second parse appends to the first.
        /// </summary>
        public TList<uint> handlesList ;

        #region internal
        internal override bool parseDwg( DWG_Version _version,
                                        DwgBuffer   _buf,
                                        uint        _bs = 0
                                      )
        {
            int i1;
            int num3 = 0 ;
            int ii ;
            int count ;
            DwgHandle handle2 ;
            DwgHandle handle3 ;

            // The common object header is read first. If it fails, nothing below is read and false
            // is returned at once.
            bool result = parseDwgEx( _version,
                                      _buf,
                                      null,
                                      _bs
                                    ) ;
            if ( !result ) {
                return result;
            }

            // Number of entry handles that follow the header handles.
            count = _buf. getBitLong() ;
            // For oType 68 after AC1014, one raw byte gives a count of extra trailing handles, so
            // at most 255. For every other case num3 stays 0.
            if ( ( oType == 68 ) && __Global.dwgVersionHigher(_version, DWG_Version.AC1014) )
            {
                num3 = _buf.getRawChar8() ;
            }
            // After AC1018 one bit sits here. It must be consumed even though it is unused, or
            // every handle after it is misread.
            if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018) ) {
                i1 = _buf.getBit() ;
            }

            // The first handle is read only to move past it; handle2 is overwritten inside the
            // loop.
            handle2 = _buf.getHandle() ;
            // A value of 1 in xDictFlag means no dictionary handle is stored, so it is read only
            // otherwise.
            if ( xDictFlag != 1 ) {
                handle3 = _buf.getHandle() ;
            }

            // For oType 48 and 56, two more handles follow the counted ones and go into the same
            // list. A stored count of 5 reads 7 handles.
            if ( ( oType == 48 ) || ( oType == 56 ) ) {
                count += 2 ;
            }

            // The loop stops as soon as the buffer goes bad, so truncated data leaves a partial
            // list and the method returns false.
            for( ii = 0; ii < count && _buf.isGood(); ii++ )
            {
                // Each handle is resolved against this object's own handle. A reference of 0 is
                // skipped rather than stored.
                handle2 = _buf.getOffsetHandle(this.handle) ;
                if (handle2.@ref != 0)
                {
                    handlesList.Add( handle2.@ref ) ;
                }
            }

            // Trailing handles counted by num3 are read only to advance the stream; none are kept.
            for( ii = 0; ii < num3; ii++ )
            {
                handle2 = _buf.getOffsetHandle(this.handle) ;
            }

            // The buffer state after all reads decides the result, so an overrun anywhere above
            // shows up here.
            result = _buf.isGood() ;
            return result ;
        } //parseDwg

        /// <summary>
        /// Nothing is reset here; handlesList and tableType keep their current values.
        /// </summary>
        internal override void reset()
        {
        } //reset
        #endregion

        #region Constructors
        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgObjControl()
        {
            handlesList = new TList<uint>() ;

            reset() ;
        } //constructor
        #endregion

    } //end class DwgObjControl

    /// <summary>
    /// Line type entry. path holds the dash/dot elements, and update derives size and length from
    /// it.
    /// </summary>
    internal class DwgLType :DwgTableEntry
    {

        internal int pathIdx ;
        /// <summary>
        ///   Description of ltype.
        /// </summary>
        public String desc ;
        /// <summary>
        ///   Number of dash/dot elements.
        /// </summary>
        public int size ;
        /// <summary>
        ///   Distance in drawing units for line type.
        /// </summary>
        public double length ;
        /// <summary>
        ///   Array of dash/dot elements.
        /// </summary>
        public TList<double> path ;

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal override void reset()
        {
            // path is not cleared here, so its elements survive a reset until the caller replaces
            // them.
            tableType = DWG_TTYPE.LTYPE ;
            desc      = "" ;
            size      = 0 ;
            length    = 0 ;
            pathIdx = 0;

            base.reset() ;
        } //reset



        /// <summary>
        ///   Calculate line length.
        /// </summary>
        internal void update()
        {
            // Signs are dropped, so a negative element adds its magnitude. For path {0.5, -0.25,
            // 0}, size is 3 and length is 0.75.
            double tmpLen = 0 ;

            // size is always overwritten from path.Count. An empty path gives size 0 and length 0.
            size = path.Count ;
            for ( int ii = 0 ; ii < size ; ii ++ ) {
                tmpLen += LorlaRel.RTL.__Global.Abs( path[ii] ) ;
            }
            length = tmpLen ;
        }

      #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgLType() 
        {
            // path must exist before reset and update run, because neither of them creates it.
            path = new TList<double>() ;
            reset() ;
        } //constructor

        #endregion //constructors

    } //end class DwgLType

    /// <summary>
    ///   Layer structure.
    /// </summary>
    internal class DwgLayer : DwgTableEntry
    {

        /// <summary>
        ///   Line type name.
        /// </summary>
        public String lineType;
        /// <summary>
        ///   Layer color.
        /// </summary>
        public DwgColor color ;

        /// <summary>
        ///   Plot on/off.
        /// </summary>
        public bool    plotF ;
        /// <summary>
        ///   Lineweight.
        /// </summary>
        public int     lWeight ;
        /// <summary>
        ///   Object handle for plotting style name.
        /// </summary>
        public String handlePlotS ;
        /// <summary>
        ///   Object handle for material.
        /// </summary>
        public String handleMaterialS ;
        /// <summary>
        ///   Object handle for linetype of a layer.
        /// </summary>
        public DwgHandle lTypeH ;

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal override void reset()
        {
            // Defaults that hold until parsed data replaces them.
            tableType = DWG_TTYPE.LAYER ;
            lineType  = "CONTINUOUS" ;
            color     = new DwgColor( DwgColorType.ByLayer, 256);
            plotF     = true ;
            lWeight   = 31 ;
            base.reset() ;
        } //reset

      #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgLayer() 
        {
            reset() ;
        } //constructor

        #endregion //constructors

    } //end class DwgLayer

    /// <summary>
    ///   Text style structure.
    /// </summary>
    internal class DwgTextstyle : DwgTableEntry
    {

        /// <summary>
        ///   Fixed text height, default to 0.
        /// </summary>
        public double height ;
        /// <summary>
        ///   Width factor, default to 1.0.
        /// </summary>
        public double width ;
        /// <summary>
        ///   Oblique angle, default to 0.
        /// </summary>
        public double oblique ;
        /// <summary>
        ///   Generation flags, default to zero.
        /// </summary>
        public int    genFlag ;
        /// <summary>
        ///   Last height used, defaults to 1.0.
        /// </summary>
        public double lastHeight ;
        /// <summary>
        ///   Primary font.
        /// </summary>
        public String font ;
        /// <summary>
        ///   Big font.
        /// </summary>
        public String bigFont ;
        /// <summary>
        ///   Font family.
        /// </summary>
        public int    fontFamily ;

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal override void reset()
        {
            // width and lastHeight default to 1, the other numbers to 0, and font to "txt".
            // bigFont is not touched here.
            tableType  = DWG_TTYPE.STYLE ;

            height     = 0 ;
            oblique    = 0 ;
            width      = 1 ;
            lastHeight = 1 ;
            font       = "txt" ;
            genFlag    = 0 ;
            fontFamily = 0 ;
            base.reset() ;
        } //reset

      #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgTextstyle() 
        {
            reset() ;
        } //constructor

        #endregion //constructors

    } //end class DwgTextstyle

    /// <summary>
    ///   Dim style structure.
    /// </summary>
    internal class DwgDimstyle : DwgTableEntry
    {

        #region internal

        /// <summary>
        /// From AC1018 onward, strings are read from a separate copy of the buffer (coreBuf), while
        /// all other data still comes from _buf. Earlier versions read everything from _buf.
        /// </summary>
        internal override bool parseDwg( DWG_Version _version,
                                      DwgBuffer _buf,
                                      uint      _bs = 0
                                    )
        {
            bool result ;

            // The copy is always made, and the finally block releases it on every path, including
            // the early return.
            DwgBuffer newBuf = new DwgBuffer( _buf ) ;
            try {
                DwgBuffer coreBuf ;
                coreBuf = (DwgBuffer)_buf;
                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018)) {
                    coreBuf = (DwgBuffer)newBuf;
                }

                    // Both buffers go to the common header read. The text reads after this must
                    // use coreBuf so they match the version.
                    result = parseDwgEx ( _version,
                                          _buf,
                                          coreBuf,
                                          _bs
                                        ) ;
                    if ( ! result ) {
                        return result ;
                    }

                // The name is the only field read here beyond the common header.
                name = coreBuf. getVariableText(_version,false);

                result = _buf.isGood() ;
            }
            finally {
                // FreeObject takes an Object by ref, so the copy is passed through a local of that
                // type.
                Object tmpBuf = newBuf ;
                LorlaRel.RTL.__Global.FreeObject( ref tmpBuf ) ;
            }

            return result ;
        } //parseDwg

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal override void reset()
        {
            tableType = DWG_TTYPE.DIMSTYLE ;

            base.reset() ;
        } //reset

        #endregion

        #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgDimstyle() 
        {
            reset() ;
        } //constructor
        #endregion

    } //end class DwgDimstyle

    /// <summary>
    ///   Vport structure.
    /// </summary>
    internal class DwgVport : DwgTableEntry
    {
        /// <summary>
        ///   The coordinates of the lower-left corner.
        /// </summary>
        public DwgCoord lowerLeft;
        /// <summary>
        ///   The coordinates of the upper-right corner.
        /// </summary>
        public DwgCoord UpperRight;
        /// <summary>
        ///   View center.
        /// </summary>
        public DwgCoord center;

        /// <summary>
        ///   Snap base.
        /// </summary>
        public DwgCoord snapBase;
        /// <summary>
        ///   Snap spacing.
        /// </summary>
        public DwgCoord snapSpacing;
        /// <summary>
        ///   Grid spacing.
        /// </summary>
        public DwgCoord gridSpacing;
        /// <summary>
        ///   View direction.
        /// </summary>
        public DwgCoord viewDir;
        /// <summary>
        ///   View target.
        /// </summary>
        public DwgCoord viewTarget;

        /// <summary>
        ///   View height.
        /// </summary>
        public double height;
        /// <summary>
        ///   Aspect ratio.
        /// </summary>
        public double ratio;
        /// <summary>
        ///   This is the perspective value entered in the Lens Length edit box of the Preview/Adjust Distance dialog.
        /// </summary>
        public double lensHeight;
        /// <summary>
        ///   Front clip.
        /// </summary>
        public double frontClip;
        /// <summary>
        ///   Back clip.
        /// </summary>
        public double backClip;
        /// <summary>
        ///   Snap rotation angle.
        /// </summary>
        public double snapAngle;
        /// <summary>
        ///   View twist angle.
        /// </summary>
        public double twistAngle;

        /// <summary>
        ///   3D user view mode.
        /// </summary>
        public int viewMode;
        /// <summary>
        ///   Circle zoom.
        /// </summary>
        public int circleZoom;
        /// <summary>
        ///   Fast zoom.
        /// </summary>
        public int fastZoom;
        /// <summary>
        ///   Icon UCS visibility.
        /// </summary>
        public int ucsIcon;
        /// <summary>
        ///   Snap On/Off Controlled by Toolbar Toggle.
        /// </summary>
        public int snap;
        /// <summary>
        ///   Grid On/Off Controlled by Toolbar Toggle.
        /// </summary>
        public int grid;
        /// <summary>
        ///   Snap style.
        /// </summary>
        public int snapStyle;
        /// <summary>
        ///   Snap isopair.
        /// </summary>
        public int snapIsopair;
        /// <summary>
        ///   Grid behavior flags.
        /// </summary>
        public int gridBehavior;

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal override void reset()
        {
            // Defaults for a viewport that has not been parsed. lowerLeft, snapBase and viewTarget
            // are not set here.
            tableType = DWG_TTYPE.VPORT ;

            UpperRight.x = 1;
            UpperRight.y = 1;
            snapSpacing.x = 10;
            snapSpacing.y = 10;
            // Grid spacing starts equal to the 10 x 10 snap spacing.
            gridSpacing = snapSpacing;
            center.x = 0.651828;
            center.y = -0.160000;
            viewDir.z = 1.0;
            height = 5.13732;
            ratio = 2.4426877;
            lensHeight = 50.000000;
            frontClip = 0.0;
            backClip = 0.0;
            snapAngle = 0.0;
            twistAngle = 0.0;
            viewMode = 0;
            snap = 0;
            grid = 0;
            snapStyle = 0;
            snapIsopair = 0;
            fastZoom = 1;
            circleZoom = 100;
            ucsIcon = 3;
            gridBehavior = 7;

            base.reset() ;
        } //reset

        #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgVport() 
        {
            reset() ;
        } //constructor
        #endregion

    } //end class DwgVport

    /// <summary>
    ///   Blockrecord structure.
    /// </summary>
    internal class DwgBlockRecord : DwgTableEntry
    {

      #region internal

        /// <summary>
        ///   Header entity
        /// </summary>
        internal uint blockEnt ;
        /// <summary>
        ///   end entity
        /// </summary>
        internal uint endBlock ;
        /// <summary>
        ///   first entity
        /// </summary>
        internal uint firstEH ;
        /// <summary>
        ///   last entity
        /// </summary>
        internal uint lastEH ;
        /// <summary>
        /// Created by the constructor after reset has run; reset never touches it.
        /// </summary>
        internal TList<uint> entMap ;

        /// <summary>
        ///   Insertion Units
        /// </summary>
        public int insUnits ;
        /// <summary>
        ///   Insertion base point.
        /// </summary>
        public DwgCoord basePoint ;
      #endregion internal

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal override void reset()
        {
            tableType = DWG_TTYPE.BLOCK_RECORD ;
            flag = 0 ;
            firstEH = 0 ;
            lastEH = 0 ;
            base.reset() ;
        } //reset
      #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgBlockRecord() 
        {
            // reset runs before entMap exists, so an override of reset must not use entMap.
            reset();
            entMap = new TList<uint>() ;
        } //constructor
      #endregion

    } //end class DwgBlockRecord

    /// <summary>
    /// Database colour object: reads a colour plus the usual owner, reactor and dictionary handles.
    /// </summary>
    internal class DwgDbColor : DwgTableEntry
    {
        /// <summary>
        ///   Color.
        /// </summary>
        internal DwgColor  color ;

        /// <summary>
        ///   Parse (or read) data stream for DatabaseColor.
        /// </summary>
        /// <param name="_version">
        ///   Data structure version
        /// </param>
        /// <param name="_buf">
        ///   Data with meaningful bits.
        /// </param>
        /// <returns>
        ///   true  if all good;<br></br>
        ///   false if the sky is falling...
        /// </returns>
        internal override bool parseDwg( DWG_Version _version,
                                    DwgBuffer   _buf,
                                              uint _bs = 0
                                           )
        {
            int ii ;
            DwgHandle tmp ;
            DwgHandle tmp2 ;
            DwgHandle tmp3 ;
            bool result = parseDwgEx(_version, _buf, null, _bs);
            if ( !result ) {
                return( result ) ;
            }

            // The colour reader takes the version because its layout depends on it.
            color = _buf.getCmColor(_version);
            // After AC1018 the handles start at bit objSize, so the stream jumps there: byte
            // objSize >> 3, bit objSize & 7. For objSize 1234 that is byte 154, bit 2.
            if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018) )
            {
                _buf.setPosition(this.objSize >> 3);
                _buf.setBitPos((byte)(this.objSize & 7uL));
            }
            // The owner handle is resolved against this object's own handle. The cast to int turns
            // references above int.MaxValue negative.
            tmp = _buf.getOffsetHandle(this.handle);

            this.parentHandle = (int)tmp.@ref ;

            // Reactor handles are read only to reach the handles after them. The loop stops early
            // if the buffer goes bad.
            for ( ii = 0 ; ii < this.numReactors && _buf.isGood() ; ++ii ) {
                tmp2 = _buf.getHandle() ;
            }

            // The dictionary handle is present only when xDictFlag is not 1.
            if ( this.xDictFlag != 1 ) {
                tmp3 = _buf.getHandle();
            }
            return( _buf.isGood() );
        } //parseDwg
        /// <summary>
        /// There is no reset override, so tableType stays as the base constructor set it.
        /// </summary>
        public DwgDbColor(){}
    }

    /// <summary>
    /// Page layout object: plot settings, paper space geometry and the handles linking it to its
    /// block and viewports.
    /// </summary>
    internal class DwgLayout : DwgTableEntry
    {
        /// <summary>
        ///   Page setup name.
        /// </summary>
        internal String page_setup_name;
        /// <summary>
        ///   Printer config file or system printer.
        /// </summary>
        internal String printer_or_config;
        /// <summary>
        ///   Various flags.
        /// </summary>
        internal uint plot_layout_flags;
        /// <summary>
        ///   X1 in mm.
        /// </summary>
        internal double left_margin;
        /// <summary>
        ///   Y1 in mm.
        /// </summary>
        internal double bottom_margin;
        /// <summary>
        ///   X2 in mm.
        /// </summary>
        internal double right_margin;
        /// <summary>
        ///   Y2 in mm.
        /// </summary>
        internal double top_margin;
        /// <summary>
        ///   Width in mm.
        /// </summary>
        internal double paper_width;
        /// <summary>
        ///   Height in mm.
        /// </summary>
        internal double paper_height;
        /// <summary>
        ///   Paper size.
        /// </summary>
        internal String paper_size;
        /// <summary>
        ///   X-offset.
        /// </summary>
        internal DwgCoord plot_origin;
        /// <summary>
        ///   0 = mm, 1 = inches, 2 = pixels.
        /// </summary>
        internal uint paper_units;
        /// <summary>
        ///   0 = 0deg, 1 = 90deg, etc.
        /// </summary>
        internal uint plot_rotation;
        /// <summary>
        ///   Plot type.
        /// </summary>
        internal uint plot_type;
        /// <summary>
        ///   Plot window lower left.
        /// </summary>
        internal DwgCoord window_min;
        /// <summary>
        ///   Plot window upper right.
        /// </summary>
        internal DwgCoord window_max;
        /// <summary>
        ///   Copy of page_setup_name.
        /// </summary>
        internal String plot_view_name;
        /// <summary>
        ///   units.
        /// </summary>
        internal double real_world_units;
        /// <summary>
        ///   units.
        /// </summary>
        internal double drawing_units;
        /// <summary>
        ///   Previously plotted using style sheet.
        /// </summary>
        internal String current_style_sheet;
        /// <summary>
        ///   Scaled/Fit or optional particular scale.
        /// </summary>
        internal uint scale_type;
        /// <summary>
        ///   Custom scale denominator.
        /// </summary>
        internal double scale_factor;
        /// <summary>
        ///   X-offset image.
        /// </summary>
        internal DwgCoord paper_image_origin;

        /// <summary>
        ///   Option.
        /// </summary>
        internal uint shade_plot_mode;
        /// <summary>
        ///   Option.
        /// </summary>
        internal uint shade_plot_res_level;
        /// <summary>
        ///   Option.
        /// </summary>
        internal uint shade_plot_custom_dpi;

        /// <summary>
        ///   Paper Space.
        /// </summary>
        internal String layout_name;
        /// <summary>
        ///   The tab order.
        /// </summary>
        internal uint tab_order;
        /// <summary>
        ///   Layout flags.
        /// </summary>
        internal uint flags ;

        /// <summary>
        ///   Current ucs origin.
        /// </summary>
        internal DwgCoord ucs_origin ;
        /// <summary>
        ///   Minimum x1 and x2 values
        /// </summary>
        internal DwgCoord minimum_limits ;
        /// <summary>
        ///   Maximum x1 and x2 values
        /// </summary>
        internal DwgCoord maximum_limits ;
        /// <summary>
        ///   Insertion base point for this paper space.
        /// </summary>
        internal DwgCoord ins_point ;
        /// <summary>
        ///   UCS x_axis direction.
        /// </summary>
        internal DwgCoord ucs_x_axis ;
        /// <summary>
        ///   UCS y_axis direction.
        /// </summary>
        internal DwgCoord ucs_y_axis ;
        /// <summary>
        ///   Elevation.
        /// </summary>
        internal double elevation ;
        /// <summary>
        ///   code for UCS orthographic type.
        /// </summary>
        internal uint orthoview_type ;
        /// <summary>
        ///   min extent
        /// </summary>
        internal DwgCoord extent_min ;
        /// <summary>
        ///   max extent
        /// </summary>
        internal DwgCoord extent_max ;
        /// <summary>
        ///   VPORTS in this layout.
        /// </summary>
        internal uint viewport_count ;

        internal DwgHandle plot_view_handle ;

        internal DwgHandle visual_style_handle ;

        /// <summary>
        ///   paperspace block record.
        /// </summary>
        internal DwgHandle assoc_paperspace_block_hdl ;
        internal DwgHandle last_active_viewport_handle ;
        /// <summary>
        ///   basePoint ucs object.
        /// </summary>
        internal DwgHandle base_ucs_handle ;
        internal DwgHandle named_ucs_handle ;
        internal TList<DwgHandle> viewport_handles ;

        /// <summary>
        ///   Parse (or read) meaningful bits.
        /// </summary>
        /// <param name="_version">
        ///   Data structure version.
        /// </param>
        /// <param name="_buf">
        ///   Data with meaningful bits.
        /// </param>
        /// <returns>
        ///   true  if all good;<br></br>
        ///   false if the sky is falling...
        /// </returns>
        internal override bool parseDwg( DWG_Version _version,
                                      DwgBuffer   _buf,
                                      uint        _bs = 0
                                    )
        {
            int  ii ;
            DwgHandle tmp ;
            DwgHandle tmp2 ;
            bool result ;

            // Same two-buffer scheme as DwgDimstyle: strings come from coreBuf, numbers from _buf.
            DwgBuffer newBuf = new DwgBuffer( _buf ) ;
            try {
                DwgBuffer coreBuf ;
                coreBuf = (DwgBuffer)_buf;
                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018)) {
                    coreBuf = (DwgBuffer)newBuf;
                }

                result = parseDwgEx ( _version,
                                      _buf,
                                      coreBuf,
                                      _bs
                                    ) ;
                if ( !result ) {
                    return result;
                }

                // These reads follow the stream order exactly. Moving, adding or dropping one
                // shifts every field after it.
                page_setup_name   = coreBuf.getVariableText(_version, false);
                printer_or_config = coreBuf.getVariableText(_version, false);
                // Signed shorts are cast to uint, so -1 becomes 4294967295.
                plot_layout_flags = (uint)_buf.getSBitShort();
                left_margin       = _buf.getBitDouble();
                bottom_margin     = _buf.getBitDouble();
                right_margin      = _buf.getBitDouble();
                top_margin        = _buf.getBitDouble();
                paper_width       = _buf.getBitDouble();
                paper_height      = _buf.getBitDouble();
                paper_size        = coreBuf.getVariableText(_version, false);
                plot_origin.x     = _buf.getBitDouble();
                plot_origin.y     = _buf.getBitDouble();
                paper_units       = (uint)_buf.getSBitShort();
                plot_rotation     = (uint)_buf.getSBitShort();
                plot_type         = (uint)_buf.getSBitShort();
                window_min.x      = _buf.getBitDouble();
                window_min.y      = _buf.getBitDouble();
                window_max.x      = _buf.getBitDouble();
                window_max.y      = _buf.getBitDouble();

                // The view name is stored only before AC1018. In later versions plot_view_name
                // keeps its previous value.
                if ( __Global.dwgVersionLower(_version, DWG_Version.AC1018) )
                {
                    plot_view_name = coreBuf.getVariableText(_version, false);
                }

                real_world_units  = _buf.getBitDouble();
                drawing_units     = _buf.getBitDouble();
                current_style_sheet = coreBuf.getVariableText(_version, false);
                scale_type          = (uint)_buf.getSBitShort();
                scale_factor        = _buf.getBitDouble();
                paper_image_origin.x = _buf.getBitDouble();
                paper_image_origin.y = _buf.getBitDouble();

                // The three shade plot values exist only after AC1015.
                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1015) )
                {
                    shade_plot_mode       = (uint)_buf.getSBitShort();
                    shade_plot_res_level  = (uint)_buf.getSBitShort();
                    shade_plot_custom_dpi = (uint)_buf.getSBitShort();
                }

                layout_name           = coreBuf.getVariableText(_version, false);
                tab_order             = (uint)_buf.getSBitShort();
                flags                 = (uint)_buf.getSBitShort();
                ucs_origin.x          = _buf.getBitDouble();
                ucs_origin.y          = _buf.getBitDouble();
                ucs_origin.z          = _buf.getBitDouble();
                // The limits are stored as raw doubles, not bit doubles. Using the other reader
                // would misalign every later field.
                minimum_limits.x      = _buf.getRawDouble();
                minimum_limits.y      = _buf.getRawDouble();
                maximum_limits.x      = _buf.getRawDouble();
                maximum_limits.y      = _buf.getRawDouble();
                ins_point.x           = _buf.getBitDouble();
                ins_point.y           = _buf.getBitDouble();
                ins_point.z           = _buf.getBitDouble();
                ucs_x_axis.x          = _buf.getBitDouble();
                ucs_x_axis.y          = _buf.getBitDouble();
                ucs_x_axis.z          = _buf.getBitDouble();
                ucs_y_axis.x          = _buf.getBitDouble();
                ucs_y_axis.y          = _buf.getBitDouble();
                ucs_y_axis.z          = _buf.getBitDouble();
                elevation             = _buf.getBitDouble();
                orthoview_type        = (uint)_buf.getSBitShort();
                extent_min.x          = _buf.getBitDouble();
                extent_min.y          = _buf.getBitDouble();
                extent_min.z          = _buf.getBitDouble();
                extent_max.x          = _buf.getBitDouble();
                extent_max.y          = _buf.getBitDouble();
                extent_max.z          = _buf.getBitDouble();

                // The viewport count exists only after AC1015. The handle loop below has the same
                // condition.
                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1015) )
                {
                    viewport_count    = (uint)_buf.getBitLong();
                }

                // Jump to the handle section at bit objSize, as in DwgDbColor.
                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018) )
                {
                    _buf.setPosition( this.objSize >> 3 ) ;
                    _buf.setBitPos(  (byte)( this.objSize & 7 ) ) ;
                }

                // The owner handle is read as a plain handle here, not resolved against this
                // object's handle.
                tmp = _buf.getHandle() ;
                this.parentHandle = (int)tmp.@ref ;

                for( ii = 0 ; ii < this.numReactors && _buf.isGood() ; ++ii ) {
                    _buf.getHandle() ;
                }

                if ( xDictFlag != 1 ) {
                    tmp2 = _buf.getHandle();
                }

                // Each optional handle appears only in the versions checked, and must be read in
                // this order.
                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1015) )
                {
                    plot_view_handle = _buf.getHandle() ;
                }

                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018) )
                {
                    visual_style_handle = _buf.getHandle() ;
                }

                assoc_paperspace_block_hdl = _buf.getHandle() ;
                last_active_viewport_handle = _buf.getHandle() ;
                base_ucs_handle = _buf.getHandle() ;
                named_ucs_handle = _buf.getHandle() ;

                // Handles are appended and reset does not clear the list, so parsing again adds to
                // the previous entries.
                if( __Global.dwgVersionHigher(_version, DWG_Version.AC1015) ) {
                    for (ii = 0; ii < viewport_count && _buf.isGood(); ++ii) {
                        viewport_handles.Add( _buf.getHandle() );
                    }
                }
                result = _buf.isGood() ;
            }
            finally {
                Object tmpBuf = newBuf ;
                LorlaRel.RTL.__Global.FreeObject( ref tmpBuf ) ;
            }

           return result ;
        } //parseDwg

        internal override void reset()
        {
            tableType = DWG_TTYPE.LAYOUT ;

            base.reset();
        }
    #region Constructors

            /// <summary>
            /// Constructor
            /// </summary>
            public DwgLayout() 
            {
                // reset runs before viewport_handles is created, so it must not use that list.
                reset();
                viewport_handles = new TList<DwgHandle>();
            } //constructor
    #endregion
    } //end class DwgLayout

    /// <summary>
    ///   Appid structure.
    ///   
    /// </summary>
    internal class DwgAppId : DwgTableEntry
    {

        /// <summary>
        ///   Reset data structures.
        /// </summary>
        internal override void reset()
        {
            // Only the base fields are cleared. The constructor does not call this, so tableType
            // stays UNKNOWNT.
            base.reset() ;
        } //reset

#region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DwgAppId() 
        {
        } //constructor
#endregion

    } //end class DwgAppId
}
