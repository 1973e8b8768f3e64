/*
 * Wraps a single DRAROVEL_FileGDAL reference in a struct of one field.
 */
#pragma warning disable 1591
namespace Internal
{
  internal struct GdalFileHolder
  {
    internal LorlaRel.RENNORIX.DRAROVEL_FileGDAL  File;
  }
}
