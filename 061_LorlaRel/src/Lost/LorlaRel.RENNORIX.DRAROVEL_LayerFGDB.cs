namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   File Geodatabase (.gdb) vector layer, which callers build and import into. The kernel's
    ///   File Geodatabase driver (DRAROVEL_FileFGDB) does not build here, so building such a
    ///   layer raises as lost.
    /// </summary>
    public class DRAROVEL_LayerFGDB : DRAROVEL_LayerVector
    {
        /// <inheritdoc/>
        public override void Build(
                                   string _path,
                                   DRAROVEL_Extent _extent,
                                   DRAROVEL_ShapeType _type,
                                   DRAROVEL_DimensionType _dim
                                  )
        {
            throw new EGIS_Exception( "DRAROVEL_LayerFGDB.Build is lost: the File Geodatabase driver is not in this build", _path, 0 );
        }
    }
}
