namespace LorlaRel.RENNORIX {
    using System ;

    /// <summary>
    /// Esri File Geodatabase layers. Lost: only the file access (DRAROVEL_FileFGDB) stands in the
    /// kernel, so a layer of this kind can't be built.
    /// </summary>
    public class DRAROVEL_LayerFGDB : DRAROVEL_LayerVector
    {
        /// <inheritdoc/>
        public override void Build(
            string              _path,
            DRAROVEL_Extent         _extent,
            DRAROVEL_ShapeType      _type,
            DRAROVEL_DimensionType  _dim
        )
        {
            throw new NotSupportedException( "DRAROVEL_LayerFGDB.Build is lost: no File Geodatabase layer stands in the kernel." ) ;
        }
    }
}
