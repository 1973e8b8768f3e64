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
    ///     List of bands color zones. All values within the list of color's zone are
    ///     converted into color. Order of color zones have no meaning.
    ///   </para>
    ///   <para>
    ///     Access via:<br />
    ///     DRAROVEL_LayerPixel.PixelColorZones
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.PixelColorZones.Add( "$ff0000, $00ff00, $00ffff" );
    ///   </para>
    ///   <para>
    ///     NOTES: 1) first three color from PixelBandsOrder are used to initialize color
    ///     zone - in this case layer shows Red as R, Green as G, Blue as B; So zone is
    ///     adjusted to R value. Colors sequence within zone definition is just ignored. 2)
    ///     colors are expressed in LorlaRel Scanline Notation (tsn) - bbggrr color
    ///     representation;
    ///   </para>
    /// </summary>
    /// <example>
    ///   <para>
    ///     Sample Color Zone value
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("$ff0000, $00ff00, RGB");
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample Color Zone value
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("0, 0, 255");
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("0, 255, 0");
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add("255, 0, 0");
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample in LorlaRel Legend Editor (from Demo)
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Clear();
    ///   </para>
    ///   <para>
    ///     for k := 0 to lbColorZonesOutSelect.Items.Count - 1 do
    ///   </para>
    ///   <para>
    ///     layer.SelectColors.Add(lbColorZonesOutSelect.Items[k]);
    ///   </para>
    /// </example>
    ///
    public class DRAROVEL_PixelColorZones : DRAROVEL_PixelZoneListAbstract
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_PixelColorZones(
        )
            : base()
        {
            // Owns the zone list, which is released in doDestroy.
            zones = new TObjectList<DRAROVEL_PixelColorZone>() ;
        }

        #region private

        internal  TObjectList<DRAROVEL_PixelColorZone> zones ;

        protected internal override  void doDestroy(
            ) {
            // Frees through a ref object local, then writes the result back to the field.
            object obj = zones ;
            FreeObject( ref obj );
            zones = ( TObjectList<DRAROVEL_PixelColorZone> )obj ;
        }

        protected internal override int fget_Count(
            ) {
            return zones.Count;
        }

        protected internal override string fget_Strings(
            int _idx ) {
            // Gives Default hex text with three colors.
            return zones[_idx].AsString() ;
        }


        protected internal DRAROVEL_PixelColorZone fget_Objects(
            int _idx ) {
            return zones[_idx];
        }
        #endregion private

        #region public methods

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_fromColorStart">
        ///   start value for value/color conversion
        /// </param>
        /// <param name="_fromColorStop">
        ///   stop value for value/color conversion
        /// </param>
        /// <param name="_toColor">
        ///   destination color
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public int Add(
           DRAROVEL_Color _fromColorStart,
           DRAROVEL_Color _fromColorStop,
           DRAROVEL_Color _toColor
        )
        {
            var obj  = new DRAROVEL_PixelColorZone();
            obj.FromColorStart = _fromColorStart;
            obj.FromColorStop  = _fromColorStop;
            obj.ToColor        = _toColor;
            // The zone is added before listeners run.
            var val = zones.Add( obj );
            if (FOnChange != null )
        FOnChange(this) ;
            return val;
        }

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_text">
        ///   Text value.
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public override int Add(
            String _text
            )
        {
            // Starts as null so the catch block can free it.
            DRAROVEL_PixelColorZone elm = null ;
            int val ;
            try
            {
                elm = new DRAROVEL_PixelColorZone() ;
                elm.FromString( _text ) ;
                // Text with too few colors still adds a zone with its default colors.
                val = zones.Add( elm );
                if (FOnChange != null )
            FOnChange(this) ;
            }
            catch
            { // on exception delete not fully initialized element
                // This also frees a zone that was already added if the handler throws.
                object obj = elm ;
                FreeObject( ref obj );
                // The exception is passed on after cleanup.
                throw ;
            }
            return val;
        }

        /// <summary>
        ///   Clear current list.
        /// </summary>
        public override void Clear()
        {
            // Fires even when the list is already empty.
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
            // An invalid index fails inside the list before anyone is notified.
            zones.Delete( _idx );
            if (FOnChange != null )
        FOnChange(this) ;
        }

        #endregion public methods

        #region public properties
        /// <summary>
        ///   Return i-th DRAROVEL_PixelColorZone object properties.
        /// </summary>
        /// <param name="_idx">
        ///   index of element
        /// </param>
        /// <returns>
        ///   Object properties.
        /// </returns>
        [IndexerName("Objects")]
        public DRAROVEL_PixelColorZone this[int _idx]
        {
            get
            {
                // The live object is returned, and edits to it are not announced.
                return fget_Objects( _idx ) ;
            }
        }
        #endregion public properties
    }
}
