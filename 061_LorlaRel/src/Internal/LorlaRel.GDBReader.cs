/*
 * Holds the state of a map file written on top of a buffered file stream. This includes the
 * header, id and spatial indexes, tool definitions, block manager and output stream, the integer
 * and converted extents, and the current object and coordinate blocks with the last prepared
 * object.
 */
using LorlaRel.RENNORIX;

namespace Internal {
	internal partial class TabMapFile : LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream {
		internal int FileVersion;
		internal string MapPath;
		internal nrF Header;
		internal ard IdIndex;
		internal Urj SpatialIndex;
		internal Mra ToolDefs;
		internal CrM BlockManager;
		internal LorlaRel.RENNORIX.DRAROVEL_BufferedFileStream OutputStream;
		internal int MinX;
		internal int MinY;
		internal int MaxX;
		internal int MaxY;
		internal LorlaRel.RENNORIX.DRAROVEL_Point ExtentMin;
		internal LorlaRel.RENNORIX.DRAROVEL_Point ExtentMax;
		internal srX ObjectBlock;
		internal wES CoordBlock;
		internal int ObjectOffset;
		internal int ObjectType;
		internal int ObjectId;
		internal YE1 AccessMode;

	    /// <summary>
	    /// Frees the id index, block manager and header before the base stream's own teardown.
	    /// </summary>
	    protected internal override void doDestroy()
	    {
	        LorlaRel.RTL.__Global.FreeObject( ref IdIndex ) ;
	        LorlaRel.RTL.__Global.FreeObject( ref BlockManager ) ;
	        LorlaRel.RTL.__Global.FreeObject( ref Header ) ;
	        base.doDestroy();
	    }
	}
}
