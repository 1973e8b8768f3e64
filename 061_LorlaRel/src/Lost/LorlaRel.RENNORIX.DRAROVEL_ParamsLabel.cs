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

      /// <summary>
      ///   Sets the font style from a WinForms font style.
      /// </summary>
      /// <param name="_style">
      ///   font style
      /// </param>
      public void AssignStyleToFont( System.Drawing.FontStyle _style )
      {
        FontStyle = LorlaRel.RTL.__Global.GISFontStyle( _style ) ;
      }
  }
}
