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
    ///     List of gray scale color zones. Values within zone are converted into color.
    ///   </para>
    ///   <para>
    ///     Access via:<br />
    ///     DRAROVEL_LayerPixel.PixelGrayColors<br />
    ///     DRAROVEL_LayerPixel.PixelGrayZones
    ///   </para>
    /// </summary>
    /// <example>
    ///   <para>
    ///     Sample Gray Scale Color Zone values
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayZones.Add( "0, 127, $ff0000, $ffff00" );
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayZones.Add( "127, 1e+38, $00ff00, $0000ff" );
    ///   </para>
    /// </example>
    /// <example>
    ///   <para>
    ///     Sample Gray Scale Color Zone values
    ///   </para>
    ///   <para>
    ///     DRAROVEL_LayerPixel layer = MyForm.GIS.Open(@"data\world.tiff") as
    ///     DRAROVEL_LayerPixel;
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayColors.Add( "0, 127, $ff0000, $ffff00" );
    ///   </para>
    ///   <para>
    ///     layer.PixelGrayColors.Add( "127, 1e+38, $00ff00, $0000ff" );
    ///   </para>
    /// </example>
    public class DRAROVEL_PixelGrayZones : DRAROVEL_PixelZoneListAbstract
    {
        /// <summary>
        ///   Constructor.
        /// </summary>
        public DRAROVEL_PixelGrayZones(
        )
            : base()
        {
            // The list is created here and freed in doDestroy.
            zones = new TObjectList<DRAROVEL_PixelGrayZone>() ;
        }

        #region protected

        internal  TObjectList<DRAROVEL_PixelGrayZone> zones ;

        protected internal override  void doDestroy(
            ) {
            // The field goes through a local because FreeObject takes a ref object, and the result
            // is written back.
            object obj = zones ;
            FreeObject( ref obj );
            zones = ( TObjectList<DRAROVEL_PixelGrayZone> )obj ;
        }

        protected internal override int fget_Count(
            ) {
            return zones.Count;
        }

        protected internal override string fget_Strings(
            int _idx ) {
            // Gives the Default hex text.
            return zones[_idx].AsString() ;
        }


        protected internal DRAROVEL_PixelGrayZone fget_Objects(
            int _idx ) {
            return zones[_idx];
        }
        #endregion protected

        #region public methods

        /// <summary>
        ///   Add new zone.
        /// </summary>
        /// <param name="_fromValueStart">
        ///   start value
        /// </param>
        /// <param name="_fromValueStop">
        ///   stop value
        /// </param>
        /// <param name="_toColorStart">
        ///   start color
        /// </param>
        /// <param name="_toColorStop">
        ///   stop color
        /// </param>
        /// <returns>
        ///   Index of newly added element.
        /// </returns>
        public int Add(
           uint _fromValueStart,
           uint _fromValueStop,
           DRAROVEL_Color _toColorStart,
           DRAROVEL_Color _toColorStop
        )
        {
            var obj  = new DRAROVEL_PixelGrayZone();
            obj.FromValueStart = _fromValueStart;
            obj.FromValueStop  = _fromValueStop;
            obj.ToColorStart   = _toColorStart;
            obj.ToColorStop    = _toColorStop;
            // The zone is stored first and then announced.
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
            DRAROVEL_PixelGrayZone elm = null ;
            int val ;
            try
            {
                elm = new DRAROVEL_PixelGrayZone() ;
                // A parse failure throws before the list is touched. If the handler fails later,
                // the zone is freed after it was added.
                elm.FromString( _text ) ;
                val = zones.Add( elm );
                if (FOnChange != null )
            FOnChange(this) ;
            }
            catch
            { // on exception delete not fully initialized element
                object obj = elm ;
                FreeObject( ref obj );
                // The exception is rethrown once the element is freed.
                throw ;
            }
            return val;
        }

        /// <summary>
        ///   Clear current list.
        /// </summary>
        public override void Clear()
        {
            // Notifies even when the list was already empty.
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
            // The list handles index checking.
            zones.Delete( _idx );
            if (FOnChange != null )
        FOnChange(this) ;
        }

        #endregion public methods

        #region public properties
        /// <summary>
        ///   Return i-th DRAROVEL_PixelGrayZone object properties.
        /// </summary>
        /// <param name="_idx">
        ///   element index
        /// </param>
        /// <returns>
        ///   Object properties.
        /// </returns>
        [IndexerName("Objects")]
        public DRAROVEL_PixelGrayZone this[int _idx]
        {
            get
            {
                // Returns the live zone. Edits to it do not raise FOnChange.
                return fget_Objects( _idx ) ;
            }
        }
        #endregion public properties
    }
}
