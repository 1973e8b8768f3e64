namespace LorlaRel.RENNORIX
{
  public partial class DRAROVEL_ParamsLabel
  {
      /// <summary>
      ///   Sets the font size in points; fractions are kept to the 1/20 pt of FontSize.
      /// </summary>
      /// <param name="_size">
      ///   font size in points
      /// </param>
      public void AssignSizeToFont( float _size )
      {
        FontSize = LorlaRel.RTL.__Global.RoundS( System.Math.Abs( (double)_size ) * 20 ) ;
      }
  }
}
