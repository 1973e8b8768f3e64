/*
 * Reads the common data of a drawing entity from a DWG object stream, plus a point entity built on
 * it. DwgPoint.parseDwg calls parseDwgEx and stops if it returns false. It then reads the point's
 * own values from the same buffer and finishes with parseDwgEntHandle, which reads the trailing
 * handle references. parseDwgEntHandle picks which handles to read from fields such as objSize,
 * ownerHandle, numReactors, xDictFlag, the *Flags bytes and color, so these must be set before it
 * is called. The base parseDwg always returns false; a subclass must override it to parse
 * anything.
 */
using System;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Read CAD DWG images.
    /// </summary>
    internal partial class DwgEntity
    {
        #region internal
        /// <summary>
        /// Zero makes parseDwgEntHandle read explicit previous and next entity links for versions
        /// lower than AC1018; any other value derives them from handle instead.
        /// </summary>
        internal byte haveNextLinks ;
        /// <summary>
        /// When 3 and the version is higher than AC1014, parseDwgEntHandle reads one more handle
        /// after the layer handle.
        /// </summary>
        internal byte plotFlags ;
        /// <summary>
        /// When 3, a linetype handle follows the layer handle and is stored in lTypeH.
        /// </summary>
        internal byte ltFlags ;
        /// <summary>
        /// When 3 and the version is higher than AC1018, parseDwgEntHandle reads one handle;
        /// shadowFlag works the same way.
        /// </summary>
        internal byte materialFlag ;
        internal byte shadowFlag ;
        internal DwgHandle lTypeH ;
        internal DwgHandle layerH ;

        /// <summary>
        ///   Meaningless in DWG file.
        /// </summary>
        internal uint nextEntLink ;
        /// <summary>
        ///   Meaningless in DWG file.
        /// </summary>
        internal uint prevEntLink ;

        /// <summary>
        /// When true, parseDwgEntHandle reads an owner handle relative to handle and stores its ref
        /// in parentHandle.
        /// </summary>
        internal bool ownerHandle ;
        /// <summary>
        /// Any value other than 1 makes parseDwgEntHandle consume one extended-dictionary handle.
        /// </summary>
        internal byte xDictFlag ;
        /// <summary>
        /// Count of reactor handles that parseDwgEntHandle skips over.
        /// </summary>
        internal int numReactors ;
        /// <summary>
        /// Bit offset where the handle data starts; it is used for versions higher than AC1018.
        /// </summary>
        internal uint objSize ;
        internal short oType ;
        internal DwgCoord extAxisX ;
        internal DwgCoord extAxisY ;

        internal Object curr ;
        #endregion

        #region public
        public DWG_ETYPE eType ;
        public uint handle ;
        public uint parentHandle ;

        public DwgColor color ;
        public DwgSpace space ;
        public int lWeight ;
        public double     ltypeScale ;
        public String layer ;
        public String lineType ;
        public bool    visible ;
        public uint    material ;
        public int     numProxyGraph ;
        public String  proxyGraphics ;
        public String  colorName ;
        /// <summary>
        ///   0 = bylayer; 0x1F=byblock; val.
        /// </summary>
        public int     transparency ;
        public int     plotStyle ;
        public int     shadow ;
        public TStringList extData ;
        #endregion //public

        #region methods

        /// <summary>
        ///   Parse (or read) data stream for Common Entity Data.
        /// </summary>
        /// <param name="_version">
        ///   Data structure version.
        /// </param>
        /// <param name="_buf">
        ///   Data stream.
        /// </param>
        /// <returns>
        ///   true  if all good;<br></br>
        ///   false if the sky is falling...
        /// </returns>
        internal virtual bool parseDwg( DWG_Version _version,
                                      DwgBuffer _buf,
                                              uint _bs = 0
                                    )
                                    {
             // The base version reports failure, so an entity type without an override cannot be
             // parsed.
             bool result = false ;
            return( result );
        } //parseDwg

        /// <summary>
        ///   Parse (or read) handle for Common Entity Data.
        /// </summary>
        /// <param name="_version">
        ///   Data structure version.
        /// </param>
        /// <param name="_buf">
        ///   Data stream.
        /// </param>
        /// <returns>
        ///   true  if all good;<br></br>
        ///   false if the sky is falling...
        /// </returns>
        internal bool parseDwgEntHandle( DWG_Version _version,
                                     DwgBuffer _buf
                                   )
        {
            // objSize is a bit count split into a byte position and a bit within that byte, e.g.
            // 1234 gives byte 154 and bit 2 (154*8 + 2 = 1234).
            if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018) )
            {
                _buf.setPosition( objSize >> 3 ) ;
                _buf.setBitPos( (byte)( objSize & 7 ) ) ;
            }

            DwgHandle tmp ;
            // Offset handles are read relative to this entity's handle, so handle must already
            // hold its final value.
            if ( this.ownerHandle ) {
                tmp = _buf.getOffsetHandle(handle);
                this.parentHandle = (uint)tmp.@ref ;
            } 

        int ii;
            // The loop stops early once the buffer reports an error, so a large numReactors cannot
            // read far past a broken stream.
            for ( ii = 0 ; ii < this.numReactors && _buf.isGood() ; ++ii )
            {
              _buf.getHandle() ;
            }

            DwgHandle tmp2, tmp3, tmp4, tmp5, tmp6, tmp7;

        if ( this.xDictFlag != 1 ) {
                tmp2 = _buf.getHandle();
            }

            // The layer and linetype handles come either before the entity links (versions lower
            // than AC1015) or after the links and the color handle (versions higher than AC1014).
            // The order of reads must match the stream.
            if ( __Global.dwgVersionLower(_version, DWG_Version.AC1015) )
            {
                this.layerH = _buf.getOffsetHandle(this.handle);
                if ( (int)this.ltFlags == 3 ) {
                    this.lTypeH = _buf.getOffsetHandle(this.handle);
                }
           }

            if ( __Global.dwgVersionLower(_version, DWG_Version.AC1018) )
            {
                // For example, with links not stored and handle 0x50, prevEntLink becomes 0x4F and
                // nextEntLink 0x51.
                if ( (int)this.haveNextLinks == 0 )
                {
                    tmp3 = _buf.getOffsetHandle(this.handle);
                    this.prevEntLink = (uint)tmp3.@ref ;
                    tmp3 = _buf.getOffsetHandle(this.handle);
                    this.nextEntLink = (uint)tmp3.@ref ;
                } else {
                    this.nextEntLink = this.handle + 1 ;
                    this.prevEntLink = this.handle - 1 ;
                }
            }

            // For a color of type 4, the color's value is replaced by the ref of a handle read
            // from the stream.
            if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1015) &&
                 (int)this.color.CType == 4 )
            {
                tmp6 = _buf.getOffsetHandle(this.handle) ;
                this.color.Value = (uint)tmp6.@ref ;
            }

            if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1014) )
            {
                this.layerH = _buf.getOffsetHandle(this.handle) ;
                if ( this.ltFlags == 3 ) {
                    this.lTypeH = _buf.getOffsetHandle(this.handle) ;
                }
            }

            // Material and shadow handles exist only for versions higher than AC1018. The plot
            // style handle exists for versions higher than AC1014 and is read after them.
            if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1014) )
            {
                if ( __Global.dwgVersionHigher(_version, DWG_Version.AC1018) )
                {
                    if ( (int)this.materialFlag == 3 )
                    {
                        tmp4 = _buf.getOffsetHandle(this.handle);
                    }

                    if ( (int)this.shadowFlag == 3 )
                    {
                        tmp5 = _buf.getOffsetHandle(this.handle);
                    }
                }

                if ( (int)this.plotFlags == 3 )
                {
                    tmp7 = _buf.getOffsetHandle(this.handle) ;
                }
            }

            // The result reflects only the buffer state after every read above, not whether any
            // handle ref was nonzero.
            bool result = _buf.isGood() ;
            return result ;
        } //parseDwgEntHandle

        #endregion //methods

        #region constructors

        /// <summary>
        ///   Constructor
        /// </summary>
        public DwgEntity()
        {
            // These defaults are what an entity keeps for any field that parsing does not set:
            // layer "0", linetype BYLAYER, a ByLayer color with value 256, scale 1 and visible.
            eType = DWG_ETYPE.UNKNOWN ;
            handle = 0 ;
            parentHandle = 0 ;
            space = DwgSpace.ModelSpace ;
            layer = "0" ;
            lineType =  "BYLAYER" ;
            material = 0 ;
            color = new DwgColor (DwgColorType.ByLayer, 256 );
            lWeight = 0 ;
            ltypeScale = 1.0 ;
            visible = true ;
            numProxyGraph = 0 ;
            proxyGraphics = "" ;
            transparency = 0 ;
            plotStyle = 0 ;
            shadow = 0 ;
            nextEntLink = 0 ;
            prevEntLink = 0 ;
            ownerHandle = false ;
            xDictFlag = 0 ;
            numReactors = 0 ;
        } //constructor
        #endregion //constructors

    } //end class DwgEntity

    /// <summary>
    ///   Point entity.
    /// </summary>
    internal class DwgPoint : DwgEntity
    {

        /// <summary>
        ///   Location of point in 3D space.
        /// </summary>
        public DwgCoord basePoint ;
        /// <summary>
        ///   Thickness of point.
        /// </summary>
        public double thickness ;
        /// <summary>
        ///   Normal vector representing "up" direction of point.
        /// </summary>
        public DwgCoord extPoint ;

        /// <summary>
        ///   Parse (or read) data stream for DwgPoint.
        /// </summary>
        /// <param name="_version">
        ///   Data structure version.
        /// </param>
        /// <param name="_buf">
        ///   Data stream.
        /// </param>
        /// <returns>
        ///   true  if all good;<br></br>
        ///   false if the sky is falling...
        /// </returns>
        internal override bool parseDwg( DWG_Version _version,
                                      DwgBuffer _buf,
                                       uint _bs = 0
                                    )
        {
            double xAxisAng;
            // Passing null as the third argument differs from table entries, which may pass a
            // separate text buffer.
            bool result = parseDwgEx ( _version,
                                      _buf,
                                      null,
                                      _bs
                                    ) ;
            if ( !result ) {
                return( result ) ;
            }

            // The coordinates are read as three bit-coded doubles in x, y, z order, directly after
            // the common data.
            basePoint.x = _buf.getBitDouble() ;
            basePoint.y = _buf.getBitDouble() ;
            basePoint.z = _buf.getBitDouble() ;
            // Both readers get true for versions higher than AC1014, which changes how thickness
            // and extrusion are coded in the stream.
            this.thickness = _buf.getThickness( __Global.dwgVersionHigher(_version, DWG_Version.AC1014) ) ;
            extPoint = _buf.getExtrusion( __Global.dwgVersionHigher(_version, DWG_Version.AC1014) ) ;
            xAxisAng = _buf.getBitDouble() ;
            // The handle section is read last. For versions up to AC1018 it must directly follow
            // the values above; later versions seek to objSize first.
            result = parseDwgEntHandle( _version,
                                     _buf
                                   ) ;
            if ( !result ) {
                return( result ) ;
            }
            result = _buf.isGood();
          return result ;
        } //parseDwg

#region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public DwgPoint() 
        {
            eType = DWG_ETYPE.POINT ;

            // The extrusion defaults to (0, 0, 1) and thickness to 0, so a point that is not
            // parsed still has a valid up direction.
            basePoint.z = 0 ;
            extPoint.x = 0 ;
            extPoint.y = 0 ;
            extPoint.z = 1 ;
            thickness = 0.0;
        } //constructor
#endregion
    } //end class DwgPoint
}
