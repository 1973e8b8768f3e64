using System;

namespace LorlaRel.RENNORIX.WinForms
{
    public partial class DRAROVEL_ViewerWnd
    {
        /// <summary>
        /// Exports the map within an extent to an image file of the given size; the file's extension gives
        /// the pixel layer that is written.
        /// </summary>
        /// <param name="_path">image file</param>
        /// <param name="_extent">extent to export</param>
        /// <param name="_width">image width in pixels</param>
        /// <param name="_height">image height in pixels; 0 follows the extent's aspect</param>
        /// <param name="_compression">compression quality (100: best)</param>
        /// <param name="_subFormat">pixel sub-format (0: none)</param>
        /// <param name="_dpi">resolution the map is drawn at</param>
        public void ExportToImage( string _path, DRAROVEL_Extent _extent, int _width, int _height, int _compression, int _subFormat, int _dpi )
        {
            DRAROVEL_LayerPixel lp = DRAROVEL_Utils.GisCreateLayer( "", _path ) as DRAROVEL_LayerPixel;
            if ( lp == null )
                throw new EGIS_Exception( "ExportToImage: no image layer writes this file", _path, 0 );
            DRAROVEL_PixelExportManager exporter = null;
            DRAROVEL_ViewerBmp drawer = null;
            try {
                DRAROVEL_LayerPixelSubFormat subFormat = new DRAROVEL_LayerPixelSubFormat(
                    DRAROVEL_PixelFormat.RGB, false, (DRAROVEL_PixelSubFormat)_subFormat,
                    DRAROVEL_CompressionType.None, _compression );
                lp.Build( _path, false, CS, _extent, Math.Max( 1, _width ), Math.Max( 0, _height ), subFormat );
                exporter = new DRAROVEL_PixelExportManager( lp );
                drawer = new DRAROVEL_ViewerBmp();
                exporter.ExportFrom( this, drawer as IGIS_ViewerBmp, _extent, _dpi );
                lp.SaveAll();
            } finally {
                object obj = drawer;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                obj = exporter;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
                obj = lp;
                LorlaRel.RTL.__Global.FreeObject( ref obj );
            }
        }
    }
}
