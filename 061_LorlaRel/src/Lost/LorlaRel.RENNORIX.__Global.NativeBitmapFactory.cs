namespace LorlaRel.RENNORIX
{
  public static partial class __Global
  {
    /// <summary>
    /// The platform's bitmap factory that new bitmaps use; DRAROVEL_Bitmap creates it on first
    /// use (DRAROVEL_Utils.GisBitmapFactoryUniversal) and the renderers compare theirs with it.
    /// </summary>
    public static DRAROVEL_BitmapFactory NativeBitmapFactory ;
  }
}
