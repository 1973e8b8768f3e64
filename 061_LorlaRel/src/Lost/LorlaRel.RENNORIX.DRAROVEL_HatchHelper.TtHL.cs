using System;
using Internal;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Lost part of DRAROVEL_HatchHelper, written from its caller (calcHatchLineDrawingParams) and
  /// from drawLoop beside it.
  /// </summary>
  public partial class DRAROVEL_HatchHelper
  {
    /// <summary>
    /// Adds the hatch lines of a vertical (_xy = 0) or horizontal (_xy = 1) family, the case in
    /// which drawLoop cannot divide by the slope. The lines cross the box from the _from corner to
    /// the _to corner along the other axis; they are stepped along axis _xy by the offset vector
    /// vD, first forward from the base point bPt, then backward from one offset before it, and
    /// each walk stops when it passes its side of the box or when addLine reaches its cap. Lines
    /// outside the box are not added.
    /// </summary>
    /// <param name="VarData">hatch state (box, base point, line ends)</param>
    /// <param name="Pointers">line family state (offset vector vD)</param>
    /// <param name="_xy">axis along which the lines are stepped: 0 for x, 1 for y</param>
    /// <param name="_from">corner of the box where each line starts</param>
    /// <param name="_to">corner of the box where each line ends</param>
    internal static void TtHL( ref HatchState VarData,
                               ref HatchLineState Pointers,
                               int _xy,
                               HatchPoint _from,
                               HatchPoint _to
                             )
    {
      int    ln   = 1 - _xy ;
      double step = Pointers.vD.rtpb( _xy ) ;

      // The caller has already left out a family whose offset does not move across the lines.
      if ( step == 0 )
        return ;

      double lo  = Math.Min( _from.rtpb( _xy ), _to.rtpb( _xy ) ) ;
      double hi  = Math.Max( _from.rtpb( _xy ), _to.rtpb( _xy ) ) ;
      double sgn = step > 0 ? 1 : -1 ;
      // Side of the box that the forward walk reaches last, and the side it starts from.
      double far  = step > 0 ? hi : lo ;
      double near = step > 0 ? lo : hi ;

      VarData.newBPt = VarData.bPt ;
      for ( ; ; )
      {
        double c = VarData.newBPt.rtpb( _xy ) ;
        if ( sgn * ( c - far ) > 0 )
          break ;

        if ( sgn * ( c - near ) >= 0 )
        {
          setAxisLine( ref VarData, _xy, ln, c, _from, _to ) ;
          if ( !addLine( ref VarData, ref Pointers ) )
            break ;
        }

        VarData.newBPt.Xtpe += Pointers.vD.Xtpe ;
        VarData.newBPt.PtpX += Pointers.vD.PtpX ;
      }

      // The backward walk starts one step before the base point, so the base line is not added
      // twice.
      VarData.newBPt = VarData.bPt ;
      VarData.newBPt.Xtpe -= Pointers.vD.Xtpe ;
      VarData.newBPt.PtpX -= Pointers.vD.PtpX ;
      for ( ; ; )
      {
        double c = VarData.newBPt.rtpb( _xy ) ;
        if ( sgn * ( c - near ) < 0 )
          break ;

        if ( sgn * ( c - far ) <= 0 )
        {
          setAxisLine( ref VarData, _xy, ln, c, _from, _to ) ;
          if ( !addLine( ref VarData, ref Pointers ) )
            break ;
        }

        VarData.newBPt.Xtpe -= Pointers.vD.Xtpe ;
        VarData.newBPt.PtpX -= Pointers.vD.PtpX ;
      }
    }

    /// <summary>
    /// Sets the line ends gPt1 and gPt2 of an axis-parallel line at coordinate _c of axis _xy,
    /// running from the _from corner to the _to corner along axis _ln.
    /// </summary>
    internal static void setAxisLine( ref HatchState VarData,
                                      int _xy,
                                      int _ln,
                                      double _c,
                                      HatchPoint _from,
                                      HatchPoint _to
                                    )
    {
      VarData.gPt1.qtpV( _xy, _c ) ;
      VarData.gPt1.qtpV( _ln, _from.rtpb( _ln ) ) ;
      VarData.gPt2.qtpV( _xy, _c ) ;
      VarData.gPt2.qtpV( _ln, _to.rtpb( _ln ) ) ;
    }
  }
}
