namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Chunks of the table of predefined projected systems, called by Init and InitFirstGroup.
  /// </summary>
  /// <remarks>
  /// The table's data (the systems and their parameters) is not in the tree; each chunk therefore
  /// registers nothing, and the list holds only the systems that Prepare and Add put in.
  /// </remarks>
  public partial class DRAROVEL_CSProjectedCoordinateSystemList
  {
    /// <summary>
    /// Both chunks take the list and the parameter block, but neither reads nor changes them.
    /// Calling them in any order, or not at all, leaves the list as it was.
    /// </summary>
    internal static void b56f( DRAROVEL_CSProjectedCoordinateSystemList _list, DRAROVEL_CSProjParameters _pp ) { }
    internal static void B56C( DRAROVEL_CSProjectedCoordinateSystemList _list, DRAROVEL_CSProjParameters _pp ) { }
    /// <summary>
    /// These take the shared XLw state by reference. With empty bodies they leave it untouched, so
    /// the order in which Init and InitFirstGroup call them changes nothing.
    /// </summary>
    internal static void R5Lk( ref XLw _state ) { }
    internal static void C5Lw( ref XLw _state ) { }
    internal static void p5L4( ref XLw _state ) { }
    internal static void H5Lj( ref XLw _state ) { }
    internal static void H5La( ref XLw _state ) { }
    internal static void d5L7( ref XLw _state ) { }
    internal static void r5LD( ref XLw _state ) { }
    internal static void D5L2( ref XLw _state ) { }
    internal static void e5LF( ref XLw _state ) { }
    internal static void k5Lv( ref XLw _state ) { }
    internal static void v5Ls( ref XLw _state ) { }
    internal static void o5Lg( ref XLw _state ) { }
    internal static void g5LU( ref XLw _state ) { }
    internal static void c5L0( ref XLw _state ) { }
    internal static void w5L3( ref XLw _state ) { }
    internal static void b5Lm( ref XLw _state ) { }
    internal static void f5L8( ref XLw _state ) { }
    internal static void h5LB( ref XLw _state ) { }
    internal static void C5Li( ref XLw _state ) { }
    internal static void i5Le( ref XLw _state ) { }
    internal static void I5LQ( ref XLw _state ) { }
    internal static void o5LK( ref XLw _state ) { }
    internal static void y5Lz( ref XLw _state ) { }
    internal static void p56b( ref XLw _state ) { }
    internal static void h565( ref XLw _state ) { }
    internal static void s56p( ref XLw _state ) { }
    internal static void H56V( ref XLw _state ) { }
    internal static void R56q( ref XLw _state ) { }
    internal static void b56N( ref XLw _state ) { }
    internal static void W56T( ref XLw _state ) { }
    internal static void D56c( ref XLw _state ) { }
    internal static void W561( ref XLw _state ) { }
    internal static void R56S( ref XLw _state ) { }
    internal static void F56O( ref XLw _state ) { }
    internal static void U56X( ref XLw _state ) { }
    internal static void q56R( ref XLw _state ) { }
    internal static void T56P( ref XLw _state ) { }
    internal static void D56t( ref XLw _state ) { }
    internal static void I56o( ref XLw _state ) { }
    internal static void j56r( ref XLw _state ) { }
    internal static void L56H( ref XLw _state ) { }
    internal static void j56A( ref XLw _state ) { }
    internal static void A56L( ref XLw _state ) { }
    internal static void j566( ref XLw _state ) { }
    internal static void m56u( ref XLw _state ) { }
    internal static void l56J( ref XLw _state ) { }
    internal static void V56d( ref XLw _state ) { }
    internal static void Q56y( ref XLw _state ) { }
    internal static void S56G( ref XLw _state ) { }
    internal static void H56W( ref XLw _state ) { }
    internal static void y56E( ref XLw _state ) { }
    internal static void p56Y( ref XLw _state ) { }
    internal static void a56I( ref XLw _state ) { }
  }
}
