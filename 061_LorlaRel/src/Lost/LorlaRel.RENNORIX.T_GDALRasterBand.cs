namespace LorlaRel.RENNORIX
{
  partial class T_GDALRasterBand
  {
    /// <summary>
    /// Band _id (1-based) of _dataset, with its properties read, as T_GDALDataset.Open creates
    /// one per band; a dataset that is not valid gives a band with a zero handle.
    /// </summary>
    public T_GDALRasterBand(
      T_GDALDataset _dataset,
      int _id
    ) : base( _dataset.Lib )
    {
      FId = _id ;
      if ( IsLibrary && _dataset.IsValid )
        Handle = T_GDALLib.GDALGetRasterBand( _dataset.Handle, _id ) ;
      else
        Handle = System.IntPtr.Zero ;

      readProperties() ;
    }
  }
}
