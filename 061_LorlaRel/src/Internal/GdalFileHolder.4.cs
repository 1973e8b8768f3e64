/*
 * Wraps a single GDAL file reference inside a value type.
 */
namespace Internal {
    internal struct GdalFileHolder {
        public LorlaRel.RENNORIX.DRAROVEL_FileGDAL File ;
    }
} // namespace
