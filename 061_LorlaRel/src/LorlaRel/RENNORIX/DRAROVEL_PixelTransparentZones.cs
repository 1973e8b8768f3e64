namespace LorlaRel.RENNORIX
{
    using System;
    using Internal;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;
    using LorlaRel.RTL;
    using LorlaRel.XML;
    using static LorlaRel.RTL.__Global;

    /// <summary>
    ///   <para>
    ///     List of transparent color zones. All values within the color's zone are converted
    ///     into alpha 0-255.
    ///   </para>
    ///   <para>
    ///     Access via:<br />
    ///     DRAROVEL_LayerPixel.TransparentColors
    ///   </para>
    ///   <para>
    ///     Acceptable string representation:<br />
    ///     WKB_COLOR[,WKB_COLOR]
    ///   </para>
    ///   <para>
    ///     Notes:<br />
    ///     * WKB_COLOR - $aarrggbb | arrggbb - hexadecimal value<br />
    ///     * WKB_COLOR - $AABBGGRR | AABBGGRR - hexadecimal value for color with alpha
    ///     channel<br />
    ///     * WKB_COLOR - $BBGGRR | BBGGRR - hexadecimal value for color<br />
    ///     * WKB_COLOR - RGB(r,g,b) - RGB values for color<br />
    ///     * WKB_COLOR - #RRGGBB - base16 string value for color<br />
    ///     * WKB_COLOR - Color.Blue - some named color
    ///   </para>
    /// </summary>
    /// <example>
    ///   <para>
    ///     Sample Transparent Color Zone value
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.BitMap1.Open(@"data\torgb_50.tiff" )
    ///     as DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Clear();
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Add("$40000000, $40ffffff");
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample in LorlaRel Legend Editor (from Demo)
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Clear();
    ///   </para>
    ///   <para>
    ///     for k := 0 to lbColorZonesTransparent.Items.Count - 1 do
    ///   </para>
    ///   <para>
    ///     layer.TransparentColors.Add(lbColorZonesTransparent.Items[k]);
    ///   </para>
    /// </example>
    ///
    public class DRAROVEL_PixelTransparentZones : DRAROVEL_PixelZoneListAbstract
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_PixelTransparentZones(
        )
            : base()
        {
            // The list is created here and is released in doDestroy.
            zones = new TObjectList<DRAROVEL_PixelTransparentZone>() ;
        }

        #region private

        internal  TObjectList<DRAROVEL_PixelTransparentZone> zones ;

        protected internal override  void doDestroy(
            ) {
            // FreeObject takes a ref object, so the field goes through a local and is written back
            // as whatever FreeObject left.
            object obj = zones ;
            FreeObject( ref obj );
            zones = ( TObjectList<DRAROVEL_PixelTransparentZone> )obj ;
        }

        protected internal override int fget_Count(
            ) {
            return zones.Count;
        }

        protected internal override string fget_Strings(
            int _idx ) {
            // Each entry is rendered in the Default hex format.
            return zones[_idx].AsString() ;
        }


        protected internal DRAROVEL_PixelTransparentZone fget_Objects(
            int _idx ) {
            return zones[_idx];
        }
        #endregion private

        #region public methods

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_fromColorStart">
        ///   Start color for value/color conversion
        /// </param>
        /// <param name="_fromColorStop">
        ///   Stop color for value/color conversion
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public int Add(
           DRAROVEL_Color _fromColorStart,
           DRAROVEL_Color _fromColorStop
        )
        {
            var obj  = new DRAROVEL_PixelTransparentZone();
            obj.FromColorStart = _fromColorStart;
            obj.FromColorStop  = _fromColorStop;
            // The returned index is the position in the list. Listeners are told only after the
            // zone is stored.
            var val = zones.Add( obj );
            if (FOnChange != null )
        FOnChange(this) ;
            return val;
        }

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_text">
        ///   String representation.
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public override int Add(
            String _text
            )
        {
            // Starts as null so the catch block can free whatever was built before the failure.
            DRAROVEL_PixelTransparentZone elm = null ;
            int val ;
            try
            {
                elm = new DRAROVEL_PixelTransparentZone() ;
                // Text that fails to parse throws here, before anything is added to the list.
                elm.FromString( _text ) ;
                // Text with too few tokens does not throw. It still adds a zone with default
                // colors.
                val = zones.Add( elm );
                if (FOnChange != null )
            FOnChange(this) ;
            }
            catch
            { // on exception delete not fully initialized element
                // If a listener throws after the zone was added, the zone is freed while still in
                // the list.
                object obj = elm ;
                FreeObject( ref obj );
                // The original exception is rethrown after cleanup.
                throw ;
            }
            return val;
        }

        /// <summary>
        ///   Clear current list.
        /// </summary>
        public override void Clear()
        {
            // FOnChange fires even when the list was already empty.
            zones.Clear();
            if (FOnChange != null )
        FOnChange(this) ;
        }

        /// <summary>
        ///   Delete zone from the supplied index.
        /// </summary>
        /// <param name="_idx">
        ///   element index
        /// </param>
        public void Delete(
            int _idx
            )
        {
            // Index range checking is left to the list.
            zones.Delete( _idx );
            if (FOnChange != null )
        FOnChange(this) ;
        }

        #endregion public methods

        #region public properties
        /// <summary>
        ///   Return i-th DRAROVEL_PixelTransparentZone object properties.
        /// </summary>
        /// <param name="_idx">
        ///   element index
        /// </param>
        /// <returns>
        ///   Object properties.
        /// </returns>
        [IndexerName("Objects")]
        public DRAROVEL_PixelTransparentZone this[int _idx]
        {
            get
            {
                // Returns the live object, so editing its fields does not raise FOnChange.
                return fget_Objects( _idx ) ;
            }
        }
        #endregion public properties
    }
}
