using System;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// MapInfo TAB vector layer. Its reader is lost as a whole (this build holds no layer class that
    /// reads the .MAP/.ID/.DAT triple), so this is a plain class: opening raises "format not
    /// available". The project importer and the seamless-table loader name it only to open such
    /// files; the TAB writer (DRAROVEL_FileTAB.Write) takes its data file path from it.
    /// </summary>
    public class DRAROVEL_LayerTAB : DRAROVEL_LayerVector
    {
        /// <summary>
        /// Path of the attribute (.dat) file beside the .tab file.
        /// </summary>
        public String PathDAT
        {
            get
            {
                return LorlaRel.RTL.__Global.GetPathNoExt( Path ) + ".dat";
            }
        }

        /// <summary>
        /// Releases the files of the layer; this class opens none.
        /// </summary>
        public void CloseFiles()
        {
        }

        /// <inheritdoc/>
        protected internal override void setUp()
        {
            throw new EGIS_Exception( "MapInfo TAB format not available", Path, 0 );
        }
    }
}
