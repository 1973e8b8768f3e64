#if !standalone
#if COMPACT_FRAMEWORK
  using sys = LorlaRel.RTL;
  using RTL = LorlaRel.RTL;
#else
  using sys = System;
  using RTL = LorlaRel.RTL;
#endif

using System ;
using System.Drawing ;
using System.Drawing.Imaging ;

using LorlaRel.RTL ;

namespace Internal {
  internal partial class cWL : LorlaRel.RTL.DRAROVEL_ObjectDisposable  {
    internal struct SW5 {
      public byte[] in_buff ;
      public int in_buff_pos ;
      public ushort hf_w ;
    }
    internal VWe Nl8a ;
    internal int rl8Z ;
    internal IWl nl85  ;
    protected internal int  xl8w  ;
    protected internal int  Cl8u ;
    protected internal int  Ul82 ;
    protected internal int  Dl8o ;
    protected internal bool Gl8H ;
    protected internal int [] Jl81;
    protected internal int [] ol8T ;
    protected internal int [][] Rl8L;
    protected internal byte [] ll8b;
    protected internal int vl8O ;
    protected internal int tl8h ;
    protected internal int [] Jl8I;
    protected internal int Nl8E ;
    protected internal int Sl8j ;
    protected internal short [] hl8z;
    protected internal int SlD6 ;
    protected internal int RlD9;
    protected internal int alDl ;
    protected internal int flDR ;
    protected internal uint [] TlD0 ;
    protected internal int [][] blDK ;
    protected internal uint [] ElDy ;
    protected internal int [] VlD7 ;
    protected internal int [] XlDt ;
    protected internal DRAROVEL_BaseStream dlDr ;
    protected internal int ElDs ;
    protected internal int vlDY ;
    protected internal int xlDn ;
    protected internal bool PlDg ;
    protected internal int WlDC ;
    protected internal LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode olD4 ;
    protected internal bool flDG ;

    protected internal void el3e( int scale ) {
      if ( Jl8I == null )
      Tl8N () ;
      if ( PlDg && ( Jl8I[ 0] == 0 ) ) {
        xl8w = 1 ;
        nl85 =new IWl ( Ol8n ) ;
        Nl8a.gl3K = Nl8a.Bl3y[0];
        return ;
      }
      int step ;
      if ( scale  > 8) 
        step = 8 ;
      else {
        step = (scale / 2) * 2 ;
        if (step < 1) 
          step = 1 ;
      }

      int scaleCase ;
      if ( step == 8 )
        scaleCase = 0 ;
      else
      if ( step == 4 )
        scaleCase = 1 ;
      else
      if ( step == 2 )
        scaleCase = 2 ;
      else
        scaleCase = 999 ;
      switch ( scaleCase ) {
        case 0 : {
          xl8w = 8 ;
          if ( (Nl8a.nlVE == 3))
            nl85 =new IWl ( Il84 ) ;
          else    
            nl85 =new IWl ( yl8C ) ;
          Nl8a.gl3K = Nl8a.Bl3y[3];
          break ;
        }
        case 1 : {
          xl8w = 4 ;
          if ( (Nl8a.nlVE == 3))
            nl85 =new IWl ( yl8C ) ;
          else    
            nl85 =new IWl ( Ll8g ) ;
          Nl8a.gl3K = Nl8a.Bl3y[2];
          break ;
        }
        case 2 : {
          xl8w = 2 ;
          if ( (Nl8a.nlVE == 3))
            nl85 =new IWl ( Ll8g ) ;
          else    
            nl85 =new IWl ( Ol8n ) ;
          Nl8a.gl3K = Nl8a.Bl3y[1];
          break ;
        }
        default: {
          xl8w = 1 ;
          nl85 =new IWl ( Ol8n ) ;
          Nl8a.gl3K = Nl8a.Bl3y[0];
          break ;
        }
      }
    }
    protected internal void Gl3v( bool  value ) { 
      Gl8H = value ;
    }
    protected internal bool Al3q(  ) { 
      bool result  ;
      result  = false ;
      if ( ( ( ( Nl8a != null) && !( ( TlD0 == null) ) ) && ( TlD0[ 0 ] != 0 ) ) )
      result  = true ;
      return result ;
    }
    protected internal int vl3U( bool  readStart ) {
      int result ;
      int status ;
      int marker ;
      result  = 87 ;
      if ( readStart )
      El3f(  ) ;
      while ( true ) {
        status = ql3M(  ) ;
        if ( status != 0)  {
          result  = status ;
          break ;
        }
        marker = Nl8a.clV2;
        switch ( marker ) {
          case 192 :  case 193 :  case 194 : result  = jl3c(  ) ; break ;
          case 195 : result  = 27 ; break ;
          case 197 : result  = 28 ; break ;
          case 198 : result  = 29 ; break ;
          case 199 : result  = 30 ; break ;
          case 200 : result  = 31 ; break ;
          case 201 : result  = 32 ; break ;
          case 202 : result  = 33 ; break ;
          case 203 : result  = 34 ; break ;
          case 205 : result  = 35 ; break ;
          case 206 : result  = 36 ; break ;
          case 207 : result  = 37 ; break ;
          case 196 :
            status = ll3S(  ) ;
            if ( status != 0) { result  = status ; break ; }
            flDG = true;
            continue ;
          case 204 : result  = 38 ; break ;
          case 208 : result  = 74 ; break ;
          case 209 : result  = 75 ; break ;
          case 210 : result  = 76 ; break ;
          case 211 : result  = 77 ; break ;
          case 212 : result  = 78 ; break ;
          case 213 : result  = 79 ; break ;
          case 214 : result  = 80 ; break ;
          case 215 : result  = 81 ; break ;
          case 216 : result  = 8 ; break ;
          case 217 : result  = 0 ; break ;
          case 218 :
            if ( !flDG)
            ll8J( 1.0 ) ;
            status = ol3d(  ) ;
            if ( ( status != 0 ) || !( PlDg ) ) { result  = status ; break ; }
            continue ;
          case 219 :
            status = Fl3p(  ) ;
            if ( status != 0) { result  = status ; break ; }
            continue ;
          case 220 : result  = 39 ; break ;
          case 221 :
            status = Ol3V(  ) ;
            if ( status != 0) { result  = status ; break ; }
            continue ;
          case 222 : result  = 41 ; break ;
          case 223 : result  = 42 ; break ;
          case 224 : case 225 : case 226 : case 227 : case 228 : case 229 : case 230 : case 231 : case 232 : case 233 : case 234 : case 235 : case 236 : case 237 : case 239 : case 254 :
            status = Ml3B(  ) ;
            if ( status != 0) { result  = status ; break ; }
            continue ;
          case 238 :
            status = jl38(  ) ;
            if ( status != 0) { result  = status ; break ; }
            continue ;
          case 240 : result  = 43 ; break ;
          case 241 : result  = 44 ; break ;
          case 242 : result  = 45 ; break ;
          case 243 : result  = 46 ; break ;
          case 244 : result  = 47 ; break ;
          case 245 : result  = 48 ; break ;
          case 246 : result  = 49 ; break ;
          case 247 : result  = 50 ; break ;
          case 248 : result  = 51 ; break ;
          case 249 : result  = 52 ; break ;
          case 250 : result  = 53 ; break ;
          case 251 : result  = 54 ; break ;
          case 252 : result  = 55 ; break ;
          case 253 : result  = 56 ; break ;
          default : 
            if ( marker == 1 )
              result  = 57 ;
            else
              result  = 58 ;
            break ;
        }
        break ;
      }
      return result ;
    }
    protected internal int Ml3B(  ) {
      int result ;
      ushort length ;
      length = (ushort)(Sl3D(  ) - 2) ;
      dlDr.Position = dlDr.Position + length ;
      result  = 0 ;
      return result ;
    }
    protected internal int ql3M(  ) {
      int result ;
      byte value ;
      value = (byte)(ml3W(  ) & 255 );
      WlDC++ ;
      if ( value != 255 ) {
        result  = 83 ;
        return result ;
      }
      while ( value == 255 ) {
        value = ml3W(  ) ;
        WlDC++ ;
      }
      Nl8a.clV2 = value ;
      result  = 0 ;
      return result ;
    }
    protected internal int El3f(  ) {
      int result  ;
      if ( Sl3D(  ) != 65496)
        result  = 68 ;
      else  
        result  = 0 ;
      return result ;
    }
    protected internal int jl3c(  ) {
      byte sampling ;
      int marker, length, precision, height, componentCount, hSamp, vSamp ;
      byte quantTable ;
      int mcusPerRow, mcuRows, result ;
      int i ;
      if ( Nl8a.Al3N ) {
        result = 1 ;
        return result ;
      }
      Nl8a.Al3N = true;
      marker = Nl8a.clV2;
      Nl8a.ElVo = marker;
      if ( marker != 192 ) 
        PlDg = true;
      else    
        PlDg = false;
      length = Sl3D(  ) ;
      precision = ml3W(  ) ;
      if ( precision != 8 ) {
        if ( ( marker == 192 ) || ( precision != 12 ) ) {
          result = 2 ;
          return result ;
        }
        else {
          result = 3 ;
          return result ;
        }
      }
      height = Sl3D(  ) ;
      Nl8a.alVH = height;
      if ( height == 0 ) {
        result = 4 ;
        return result ;
      }
      Nl8a.ClV1 = Sl3D(  ) ;
      if ( Nl8a.ClV1 == 0) {
        result = 6 ;
        return result ;
      }
      Nl8a.hlVT = ((Nl8a.ClV1 + 7) / 8 ) * 8 ;
      componentCount = ml3W(  ) ;
      Nl8a.RlVL = componentCount;
      if (((componentCount != 1 ) && !( (componentCount == 3 ) ) && !( (componentCount == 4 ) ))
      ) {
        result = 9 ;
        return result ;
      }
      if ( length != (componentCount * 3 + 8 ))
      {
        result = 10 ;
        return result ;
      }
      int last ;
      last = componentCount-1 ;
      for ( i = 0 ; i <= last ; i++ ) {
        Nl8a.QlVb[i] = ml3W(  ) ;
        sampling = ml3W(  ) ;
        hSamp = sampling >> 4 ;
        Nl8a.ClVO[i] = hSamp;
        if ( ((( hSamp == 0 ) ) || ((hSamp > 4 )))
        ) {
          result = 11 ;
          return result ;
        }
        vSamp = sampling & 15 ;
        Nl8a.slVh[i] = vSamp;
        if ( ((( vSamp == 0 ) ) || ((vSamp > 4 )))
        ) {
          result = 12 ;
          return result ;
        }
        quantTable = ml3W(  ) ;
        Nl8a.blVI[i] = quantTable;
        if ( quantTable > 3 ) {
          result = 13 ;
          return result ;
        }
      }
      mcusPerRow = ((Nl8a.ClV1 + 7) >> 3 ) ;
      mcuRows = ((height + 7) >> 3 ) ;
      Nl8a.Gl3R = 8;
      Nl8a.Xl30 = 8;
      Nl8a.Pl39 = 4;
      Nl8a.vl3l = 4 * ( Nl8a.hlVT - mcusPerRow ) ;
      if ( componentCount == 1 ) {
        if ((( Nl8a.ClVO[0] == 1 ) && ( Nl8a.slVh[0] == 1 )))
        { Nl8a.nlVE = 0;
          Nl8a.Rl36 = 64;
          Nl8a.gl3K = new hWK ( Ql3a ) ;
          Nl8a.Bl3y[0] = new hWK ( Ql3a ) ;
          Nl8a.Bl3y[1] = new hWK ( ol3Z ) ;
          Nl8a.Bl3y[2] = new hWK ( el35 ) ;
          Nl8a.Bl3y[3] = new hWK ( Ul3w ) ;
          SlD6 = 2 ;
        }
        else {
          result = 14 ;
          return result ;
        }
      }
      else {
        if ((( Nl8a.ClVO[1] == 1 ) && ( Nl8a.slVh[1] == 1 ) && ( Nl8a.ClVO[2] == 1 ) && ( Nl8a.slVh[2] == 1 )))
        { if ( Nl8a.ClVO[0] == 1 ) {
            if ( Nl8a.slVh[0] == 1 ) {
              Nl8a.nlVE = 3;
              Nl8a.Rl36 = 192;
              Nl8a.gl3K = new hWK ( Tl3u ) ;
              Nl8a.Bl3y[0] = new hWK ( Tl3u ) ;
              Nl8a.Bl3y[1] = new hWK ( hl32 ) ;
              Nl8a.Bl3y[2] = new hWK ( ml3o ) ;
              Nl8a.Bl3y[3] = new hWK ( pl3H ) ;
              SlD6 = 3 ;
              if ( componentCount == 4 ) {
                Nl8a.Rl36 = 256;
                if ( Ul82 >= 0 ) {
                  Cl8u = Ul82;
                  SlD6 = 3 ;
                }
                else {
                  if ( Cl8u != 4 ) 
                    Cl8u = 5 ;
                  SlD6 = 4 ;
                }
              }
            }
            else {
              if ( Nl8a.slVh[0] == 2 ) {
                Nl8a.nlVE = 2;
                Nl8a.Rl36 = 256;
                Nl8a.gl3K = new hWK ( cl31 ) ;
                Nl8a.Bl3y[0] = new hWK ( cl31 ) ;
                Nl8a.Bl3y[1] = new hWK ( ll3T ) ;
                Nl8a.Bl3y[2] = new hWK ( Jl3L ) ;
                Nl8a.Bl3y[3] = new hWK ( Ul3b ) ;
                SlD6 = 2 ;
                mcuRows = ((height + 15) >> 4 ) ;
                Nl8a.Gl3R = 16;
              }
              else {
                result = 14 ;
                return result ;
              }
            }
          }
          else {
            if ( Nl8a.ClVO[0] == 2 ) {
              mcusPerRow = ((Nl8a.ClV1 + 15) >> 4 ) ;
              Nl8a.Pl39 = 8;
              Nl8a.Xl30 = 16;
              Nl8a.hlVT = ((Nl8a.ClV1 + 15) / 16 ) * 16 ;
              if ( Nl8a.slVh[0] == 1 ) {
                Nl8a.nlVE = 2;
                Nl8a.Rl36 = 256;
                Nl8a.gl3K = new hWK ( Gl3j ) ;
                Nl8a.Bl3y[0] = new hWK ( Gl3j ) ;
                Nl8a.Bl3y[1] = new hWK ( Nl3z ) ;
                Nl8a.Bl3y[2] = new hWK ( nl86 ) ;
                Nl8a.Bl3y[3] = new hWK ( Hl89 ) ;
                SlD6 = 2 ;
                Nl8a.vl3l = 4 * ( Nl8a.hlVT - 2 * mcusPerRow ) ;
              }
              else {
                if ( Nl8a.slVh[0] == 2) {
                  Nl8a.nlVE = 1;
                  Nl8a.Rl36 = 384;
                  Nl8a.gl3K = new hWK ( El3O ) ;
                  Nl8a.Bl3y[0] = new hWK ( El3O ) ;
                  Nl8a.Bl3y[1] = new hWK ( Rl3h ) ;
                  Nl8a.Bl3y[2] = new hWK ( pl3I ) ;
                  Nl8a.Bl3y[3] = new hWK ( Fl3E ) ;
                  SlD6 = 2 ;
                  mcuRows = ((height + 15) >> 4 ) ;
                  Nl8a.vl3l = 8 * ((Nl8a.hlVT - mcusPerRow)) ;
                  Nl8a.Gl3R = 16;
                }
              }
            }
            else {
              result = 14 ;
              return result ;
            }
          }
        }
        else { 
          result = 14 ;
          return result ;
        }
      }
      Nl8a.TlVj = mcusPerRow;
      Nl8a.blVz = mcuRows;
      if ( !( PlDg ) ) {
        ElDs = Nl8a.Gl3R ;
        vlDY = (ElDs + height - 1) / ElDs ;
      }
      else {
        vlDY = 1 ;
        ElDs = height ;
      }
      xlDn = vlDY ;
      if ( ( olD4 == LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode.Agressive ) || ( ( Nl8a.ClV1 * Nl8a.alVH ) > ( rl8Z * 1000000.0 ) ) )
        Nl8E = 1 ;
      else    
        Nl8E = vlDY ;
      RlD9 = Nl8a.hlVT * SlD6 ;
      tl8h = (ElDs + Nl8a.Gl3R - 1) / Nl8a.Gl3R * Nl8a.Gl3R * ((((RlD9 + Nl8a.Xl30 - 1) / Nl8a.Xl30 ) * Nl8a.Xl30 )) ;
      vl8O = Nl8E * tl8h ;
      sys.Array.Resize<byte>( ref ll8b, vl8O );
      if ( ll8b == null) {
        Nl8E = 1 ;
        vl8O = tl8h ;
      }
      else {
        ll8b = null ;
      }
      Nl8a.Vl3F = 0;
      if ( PlDg ) {
        last = Nl8a.blVz * Nl8a.TlVj * Nl8a.Rl36 ;
        sys.Array.Resize<short>( ref hl8z, last );
      }
      sys.Array.Resize<uint>( ref TlD0, vlDY );
      sys.Array.Resize<int[]>( ref blDK, vlDY );
      last = vlDY-1 ;
      for ( i = 0 ; i <= last ; i++ ) {
        blDK[i] = new int[4];
      }
      sys.Array.Resize<uint>( ref ElDy, vlDY );
      sys.Array.Resize<int>( ref VlD7, vlDY );
      sys.Array.Resize<int>( ref XlDt, vlDY );
      result = 0 ;
      return result ;
    }
    protected internal int ol3d(  ) {
      int result ;
      int i, j, compCount, count, length, status ;
      byte componentId, spectralStart, spectralEnd, succHigh, succLow, dcTable, acTable, quant, tables ;
      int marker ;
      if ( !( Nl8a.Al3N ) ) {
        result = 15 ;
        return result ;
      }
      marker = Nl8a.ElVo;
      compCount = Nl8a.RlVL;
      length = Sl3D(  ) ;
      count = ml3W(  ) ;
      Nl8a.Vl37 = count;
      if ((( count != 1 ) && !( (count == compCount ) )))
      {
        result = 16 ;
        return result ;
      }
      if ( length != (count * 2 + 6) ) 
      {
        result = 17 ;
        return result ;
      }
      int last ;
      last = count - 1 ;
      for ( i = 0 ; i <= last ; i++ ) {
        componentId = ml3W(  ) ;
        {
          int compLast ;
          compLast = compCount - 1 ;
          for ( j = 0 ; j <= compLast ; j++ ) {
            if ( componentId == Nl8a.QlVb[j] )
              break;
            if ( j == (compCount - 1)) {
              result = 67 ;
              return result ;
            }
          }
        }
        Nl8a.yl3t[i] = j;
        tables = ml3W(  ) ;
        dcTable = (byte)(tables >> 4);
        Nl8a.al3r[i] = dcTable;
        if ( ( ( marker == 192 ) && ( dcTable > 1 ) ) || ( dcTable > 3 ) ) {
          result = 60 ;
          return result ;
        }
        acTable = (byte)(tables & 15) ;
        Nl8a.ol3s[i] = acTable;
        if ( ( ( marker == 192 ) && ( acTable > 1 ) ) || ( acTable > 3 ) ) {
          result = 61 ;
          return result ;
        }
        quant = Nl8a.blVI[j];
        if ( Nl8a.gl3A[quant] == null ) {
          result = 86 ;
          return result ;
        }
      }
      spectralStart = ml3W(  ) ;
      Nl8a.fl3Y = spectralStart;
      if ( ( ( marker != 194 ) && ( spectralStart != 0 ) ) || ( spectralStart > 63 ) ) {
        result = 18 ;
        return result ;
      }
      spectralEnd = ml3W(  ) ;
      Nl8a.Rl3n = spectralEnd;
      if ( ( ( marker != 194 ) && ( spectralEnd != 63 ) ) ||
           ( ( marker == 194 ) && ( spectralStart == 0 ) && ( spectralEnd != 0 ) ) ||
           ( spectralStart > spectralEnd ) || ( spectralEnd > 63 ) )
      {
        result = 19 ;
        return result ;
      }
      tables = ml3W(  ) ;
      succHigh = (byte)(tables >> 4);
      Nl8a.zl3g = succHigh;
      if ( ( ( marker != 194 ) && ( succHigh != 0 ) ) || ( succHigh > 13 ) ) {
        result = 20 ;
        return result ;
      }
      succLow = (byte)(tables & 15) ;
      Nl8a.bl3C = succLow;
      if ( ( ( marker != 194 ) && ( succLow != 0 ) ) || ( succLow > 13 ) ) {
        result = 21 ;
        return result ;
      }
      Nl8a.ol3J[0] = 0;
      Nl8a.ol3J[1] = 0;
      Nl8a.ol3J[2] = 0;
      Nl8a.ol3J[3] = 0;
      Nl8a.Xl3X = 0;
      if ( ( spectralStart != 0 ) || ( count != compCount ) )
      {
        status = Gl8G(  ) ;
        if ( status != 0)  {
          result = status ;
          return result ;
        }
        Ul8X( false ) ;
      }
      else {
        if ( PlDg )
          status = Ul8X( true ) ;
        else
          status = 0 ;
        if ( status != 0)  {
          result = status ;
          return result ;
        }
      }
      if ( PlDg )
        Ul8Q(  ) ;
      result = 0 ;
      return result ;
    }
    protected internal int Fl3p(  ) {
      int result ;
      int remaining ;
      byte tableInfo, precision, tableId ;
      int i ;
      remaining = Sl3D(  ) - 2 ;
      while ( remaining >= 65 ) {
        tableInfo = ml3W(  ) ;
        precision = (byte)( tableInfo >> 4 ) ;
        if ( precision > 1 ) {
          result = 22 ;
          return result ;
        }
        tableId = (byte)( tableInfo & 15 ) ;
        if ( tableId > 3 ) {
          result = 23 ;
          return result ;
        }
        Nl8a.gl3A[tableId] = Rl8L[tableId];
        for ( i = 0 ; i <= 63 ; i++ ) {
          if ( precision == 1 )
            Rl8L[tableId][i] = Sl3D(  ) ;
          else
            Rl8L[tableId][i] = ml3W(  ) ;
          if ( Rl8L[tableId][i] == 0) {
            result = 24 ;
            return result ;
          }
        }
        if ( precision == 1 )
          remaining = remaining - 129 ;
        else
          remaining = remaining - 65 ;
      }
      if ( remaining != 0)
        result = 25 ; 
      else
        result = 0 ;
      return result ;
    }
    protected internal int Ol3V(  ) {
      int result ;
      ushort length ;
      length = Sl3D(  ) ;
      if (length != 4) {
        result = 26 ;
        return result ;
      }
      Nl8a.Ml3G = Sl3D(  ) ;
      Nl8a.Hl34 = Nl8a.Ml3G ;
      result = 0 ;
      return result ;
    }
    protected internal int Cl33(  ) {
      int result ;
      Ul8Q(  ) ;
      int status ;
      status = ql3M() ;
      if ( status != 0) {
        result  = status ;
        return result ;
      }
      Nl8a.Xl3X = Nl8a.Xl3X + 1;
      Nl8a.Xl3X = Nl8a.Xl3X & 7 ;
      Nl8a.Ml3G = Nl8a.Hl34 ;
      Nl8a.ol3J[0] = 0;
      Nl8a.ol3J[1] = 0;
      Nl8a.ol3J[2] = 0;
      Nl8a.ol3J[3] = 0;
      result  = 0 ;
      return result ;
    }
    protected internal int jl38(  ) {
      int result ;
      ushort length ;
      byte [] data = null ;
      length = (ushort)(Sl3D() - 2) ;
      byte transform ;
      int size = length ;
      sys.Array.Resize<byte>( ref data, size );
      dlDr.ReadBuffer( data, length ) ;
      if (((( ( length >= 12 ) ) && ( ( data[0] == 65 ) ) && ( ( data[1] == 100 ) ) && ( ( data[2] == 111 ) ) && ( ( data[3] == 98 ) ) && ( ( data[4] == 101 ) ) ) ) )
      {
        transform = data[11] ;
        if ( transform == 0)
          Ul82 = 5 ;
        else  
          Ul82 = 0 ;
      }
      result  = 0 ;
      return result ;
    }
    protected internal byte ml3W(  ) { 
      byte result = 0 ;
      dlDr.ReadByte( ref result ) ; 
      return result ;
    }
    protected internal void Ql3a( int offset ) {
      int row, col ;
      int src = 0 ;
      int dst = offset + Sl8j ;
      int rowStart ;
      for ( row = 1; row <= 8 ; row++ ) {
        rowStart = dst ;
        for ( col = 1; col <= 8 ; col++ ) {
          ll8b[dst] = (byte)ol8T[src];
          src = src + 1;
          dst = dst + 1;
          ll8b[dst] = 128;
          dst = dst + 1;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
      }
    }
    protected internal void ol3Z( int offset ) {
      int row ;
      int src = 0 ;
      int dst = offset + Sl8j ;
      int rowStart ;
      for ( row = 1; row <= 4 ; row++ ) {
        rowStart = dst ;
        ll8b[dst]=(byte)ol8T[src];src=src+2;dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;dst++;
        ll8b[dst]=(byte)ol8T[src];src=src+2;dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;dst++;
        ll8b[dst]=(byte)ol8T[src];src=src+2;dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;dst++;
        ll8b[dst]=(byte)ol8T[src];src=src+10;dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;
        dst = rowStart + 4 * Nl8a.hlVT ;
      }
    }
    protected internal void el35( int offset ) {
      int src = 0 ;
      int dst = offset + Sl8j ;
      int start ;
      start = dst ;
      ll8b[dst]=(byte)ol8T[src];src=src+4;dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;
      dst=dst+5;
      ll8b[dst]=(byte)ol8T[src];src=src+28;dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;
      dst = start + 8 * Nl8a.hlVT ;
      ll8b[dst]=(byte)ol8T[src];src=src+4;dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;
      dst=dst+5;
      ll8b[dst]=(byte)ol8T[src];dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;
    }
    protected internal void Ul3w( int offset ) {
      int dst = offset + Sl8j ;
      ll8b[dst]=(byte)ol8T[0];dst++;ll8b[dst]=128;dst=dst+2;ll8b[dst]=128;
    }
    protected internal void Tl3u( int offset ) {
      int row, col, dst, rowStart ;
      int src0 = 0 ;
      int src1 = 64 ;
      int src2 = 128 ;
      int src3 = 192 ;
      dst = offset + Sl8j ;
      for ( row = 1; row <= 8 ; row++ ) {
        rowStart = dst ;
        for ( col = 1; col <= 8 ; col++ ) {
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src1];dst++;src1=src1+1;ll8b[dst]=(byte)ol8T[src2];dst++;src2=src2+1;
          if ( SlD6 == 4 ) {
            ll8b[dst]=(byte)ol8T[src3];dst++;src3=src3+1;
          }
        }
        dst = rowStart + SlD6 * Nl8a.hlVT ;
      }
    }
    protected internal void hl32( int offset ) {
      int row, dst, rowStart ;
      int src0 = 0 ;
      int src1 = 64 ;
      int src2 = 128 ;
      int src3 = 192 ;
      dst = offset + Sl8j ;
      for ( row = 1; row <= 4 ; row++ ) {
        rowStart = dst ;
        ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
        if ( SlD6 == 4 )
        { dst++; ll8b[dst]=(byte)ol8T[src3]; dst=dst+5; }
        else
          dst = dst + 4;
        src0 = src0 + 2;
        src1 = src1 + 2;
        src2 = src2 + 2;
        src3 = src3 + 2;
        ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
        if ( SlD6 == 4 )
        { dst++; ll8b[dst]=(byte)ol8T[src3]; dst=dst+5; }
        else
          dst = dst + 4;
        src0 = src0 + 2;
        src1 = src1 + 2;
        src2 = src2 + 2;
        src3 = src3 + 2;
        ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
        if ( SlD6 == 4 )
        { dst++; ll8b[dst]=(byte)ol8T[src3]; dst=dst+5; }
        else
          dst = dst + 4;
        src0 = src0 + 2;
        src1 = src1 + 2;
        src2 = src2 + 2;
        src3 = src3 + 2;
        ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
        if ( SlD6 == 4 )
        { dst++; ll8b[dst]=(byte)ol8T[src3];}
        src0 = src0 + 10;
        src1 = src1 + 10;
        src2 = src2 + 10;
        src3 = src3 + 10;
        dst = rowStart + 2 * SlD6 * Nl8a.hlVT ;
      }
    }
    protected internal void ml3o( int offset ) {
      int dst = offset + Sl8j ;
      int start ;
      int src0 = 0 ;
      int src1 = 64 ;
      int src2 = 128 ;
      int src3 = 192 ;
      start = dst ;
      ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
      if ( SlD6 == 4 )
      { dst++; ll8b[dst]=(byte)ol8T[src3]; }
      src0 = src0 + 4;
      src1 = src1 + 4;
      src2 = src2 + 4;
      src3 = src3 + 4;
      if ( SlD6 == 4 ) {
        dst = dst + 13;
      } else
        dst = dst + 10;
      ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
      if ( SlD6 == 4 )
      { dst++; ll8b[dst]=(byte)ol8T[src3]; }
      src0 = src0 + 28;
      src1 = src1 + 28;
      src2 = src2 + 28;
      src3 = src3 + 28;
      dst = start + 4 * SlD6 * Nl8a.hlVT ;
      ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
      if ( SlD6 == 4 )
      { dst++; ll8b[dst]=(byte)ol8T[src3]; }
      src0 = src0 + 4;
      src1 = src1 + 4;
      src2 = src2 + 4;
      src3 = src3 + 4;
      if ( SlD6 == 4 ) {
        dst = dst + 13;
      }
      else
        dst = dst + 10;
      ll8b[dst]=(byte)ol8T[src0];dst++;ll8b[dst]=(byte)ol8T[src1];dst++;ll8b[dst]=(byte)ol8T[src2];
      if ( SlD6 == 4 )
      { dst++; ll8b[dst]=(byte)ol8T[src3];
      }
    }
    protected internal void pl3H( int offset ) {
      int dst = offset + Sl8j ;
      ll8b[dst]=(byte)ol8T[0];dst++;ll8b[dst]=(byte)ol8T[64];dst++;ll8b[dst]=(byte)ol8T[128];
      if ( SlD6 == 4 )
      { dst++; ll8b[dst]=(byte)ol8T[192]; }
    }
    protected internal void cl31( int offset ) {
      int row, col, dst ;
      int src0 = 0 ;
      int src1 = 128 ;
      int src2 = 192 ;
      dst = offset + Sl8j ;
      int rowStart ;
      rowStart = dst ;
      for ( row = 1; row <= 16 ; row++ ) {
        for ( col=1 ; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src1];dst++;src1++;
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src2];dst++;src2++;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
        rowStart = dst ;
      }
    }
    protected internal void ll3T( int offset ) {
      int row, col, dst ;
      int src0 = 0 ;
      int src1 = 128 ;
      int src2 = 192 ;
      dst = offset + Sl8j ;
      int rowStart ;
      rowStart = dst ;
      for ( row = 1; row <= 16 ; row++ ) {
        for ( col=1 ; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src1];dst++;src1++;
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src2];dst++;src2++;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
        rowStart = dst ;
      }
    }
    protected internal void Jl3L( int offset ) {
      int row, col, dst ;
      int src0 = 0 ;
      int src1 = 128 ;
      int src2 = 192 ;
      dst = offset + Sl8j ;
      int rowStart ;
      rowStart = dst ;
      for ( row = 1; row <= 16 ; row++ ) {
        for ( col=1 ; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src1];dst++;src1++;
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src2];dst++;src2++;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
        rowStart = dst ;
      }
    }
    protected internal void Ul3b( int offset ) {
      int row, col, dst ;
      int src0 = 0 ;
      int src1 = 128 ;
      int src2 = 192 ;
      dst = offset + Sl8j ;
      int rowStart ;
      rowStart = dst ;
      for ( row = 1; row <= 16 ; row++ ) {
        for ( col=1 ; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src1];dst++;src1++;
          ll8b[dst]=(byte)ol8T[src0];dst++;src0++;ll8b[dst]=(byte)ol8T[src2];dst++;src2++;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
        rowStart = dst ;
      }
    }
    protected internal void El3O( int offset ) {
      int row, col ;
      int dst = offset * 2 + Sl8j ;
      int y0 = 0 ;
      int y1 = 64 ;
      int y2 = 128 ;
      int y3 = 192 ;
      int cb = 256 ;
      int cr = 320 ;
      int rowStart ;
      for ( row=0 ; row <= 3 ; row++ ) {
        rowStart = dst ;
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y0=y0+1;
          ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y0=y0+1;
        }
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y1=y1+1;
          ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y1=y1+1;
        }
        cb = cb - 8;
        cr = cr - 8;
        dst = rowStart + 2 * Nl8a.hlVT ;
        rowStart = dst ;
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y0=y0+1;
          ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y0=y0+1;
        }
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y1=y1+1;
          ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y1=y1+1;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
      }
      for ( row=0 ; row <= 3 ; row++ ) {
        rowStart = dst ;
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y2];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y2=y2+1;
          ll8b[dst]=(byte)ol8T[y2];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y2=y2+1;
        }
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y3];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y3=y3+1;
          ll8b[dst]=(byte)ol8T[y3];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y3=y3+1;
        }
        cb = cb - 8;
        cr = cr - 8;
        dst = rowStart + 2 * Nl8a.hlVT ;
        rowStart = dst ;
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y2];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y2=y2+1;
          ll8b[dst]=(byte)ol8T[y2];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y2=y2+1;
        }
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y3];dst++;ll8b[dst]=(byte)ol8T[cb];dst++;cb=cb+1;y3=y3+1;
          ll8b[dst]=(byte)ol8T[y3];dst++;ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;y3=y3+1;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
      }
    }
    protected internal void Rl3h( int offset ) {
      int row, col ;
      int dst = offset * 2 + Sl8j ;
      int y0 = 0 ;
      int y1 = 64 ;
      int y2 = 128 ;
      int y3 = 192 ;
      int cb = 256 ;
      int cr = 320 ;
      int rowStart ;
      for ( row=0 ; row <= 3 ; row++ ) {
        rowStart = dst ;
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;cb=cb+1;y0=y0+2;
          ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;
        }
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;cb=cb+1;y1=y1+2;
          ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;
        }
        y0 = y0 + 8;
        y1 = y1 + 8;
        dst = rowStart + 4 * Nl8a.hlVT ;
      }
      for ( row=0 ; row <= 3 ; row++ ) {
        rowStart = dst ;
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y2];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;cb=cb+1;y2=y2+2;
          ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;
        }
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y3];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;cb=cb+1;y3=y3+2;
          ll8b[dst]=(byte)ol8T[cr];dst++;cr=cr+1;
        }
        y2 = y2 + 8;
        y3 = y3 + 8;
        dst = rowStart + 4 * Nl8a.hlVT ;
      }
    }
    protected internal void pl3I( int offset ) {
      int row ;
      int dst = offset * 2 + Sl8j ;
      int y0 = 0 ;
      int y1 = 64 ;
      int y2 = 128 ;
      int y3 = 192 ;
      int cb = 256 ;
      int cr = 320 ;
      int rowStart ;
      for ( row = 0 ; row <= 1 ; row++ ) {
        rowStart = dst ;
        ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];dst=dst+5;
        y0 = y0 + 4;
        cb = cb + 2;
        cr = cr + 2;
        ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];dst=dst+5;
        cb = cb + 2;
        cr = cr + 2;
        ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];dst=dst+5;
        y1 = y1 + 4;
        cb = cb + 2;
        cr = cr + 2;
        ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];
        y0 = y0 + 28;
        y1 = y1 + 28;
        cb = cb + 10;
        cr = cr + 10;
        dst = rowStart + 8 * Nl8a.hlVT ;
      }
      for ( row = 0 ; row <= 1 ; row++ ) {
        rowStart = dst ;
        ll8b[dst]=(byte)ol8T[y2];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];dst=dst+5;
        y2 = y2 + 4;
        cb = cb + 2;
        cr = cr + 2;
        ll8b[dst]=(byte)ol8T[y2];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];dst=dst+5;
        cb = cb + 2;
        cr = cr + 2;
        ll8b[dst]=(byte)ol8T[y3];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];dst=dst+5;
        y3 = y3 + 4;
        cb = cb + 2;
        cr = cr + 2;
        ll8b[dst]=(byte)ol8T[y3];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];
        y2 = y2 + 28;
        y3 = y3 + 28;
        cb = cb + 10;
        cr = cr + 10;
        dst = rowStart + 8 * Nl8a.hlVT ;
      }
    }
    protected internal void Fl3E( int offset ) {
      int dst = 2 * offset + Sl8j ;
      int cb = 256 ;
      int cr = 320 ;
      int start ;
      start = dst ;
      ll8b[dst]=(byte)ol8T[0];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];cb=cb+4;
      cr = cr + 4;
      dst = dst + 13;
      ll8b[dst]=(byte)ol8T[64];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];cb=cb+28;
      cr = cr + 28;
      dst = start + 16 * Nl8a.hlVT ;
      ll8b[dst]=(byte)ol8T[128];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];cb=cb+4;
      cr = cr + 4;
      dst = dst + 13;
      ll8b[dst]=(byte)ol8T[192];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];
    }
    protected internal void Gl3j( int offset ) {
      int row, col, dst ;
      int y0 = 0 ;
      int y1 = 64 ;
      int cb = 128 ;
      int cr = 192 ;
      dst = 2 * offset + Sl8j ;
      int rowStart ;
      for ( row = 1; row <= 8 ; row++ ) {
        rowStart = dst ;
        for ( col = 1; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y0];dst++;y0++;ll8b[dst]=(byte)ol8T[cb];dst++;cb++;
          ll8b[dst]=(byte)ol8T[y0];dst++;y0++;ll8b[dst]=(byte)ol8T[cr];dst++;cr++;
        }
        for ( col = 1; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y1];dst++;y1++;ll8b[dst]=(byte)ol8T[cb];dst++;cb++;
          ll8b[dst]=(byte)ol8T[y1];dst++;y1++;ll8b[dst]=(byte)ol8T[cr];dst++;cr++;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
      }
    }
    protected internal void Nl3z( int offset ) {
      int row, col ;
      int dst = 2 * offset + Sl8j ;
      int y0 = 0 ;
      int y1 = 64 ;
      int cb = 128 ;
      int cr = 192 ;
      int rowStart ;
      for ( row=0 ; row <= 3 ; row++ ) {
        rowStart = dst ;
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y0];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;cb=cb+1;y0=y0+2;
          ll8b[dst]=(byte)ol8T[cr];dst++;cr++;
        }
        for ( col=0 ; col <= 3 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y1];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;cb=cb+1;y1=y1+2;
          ll8b[dst]=(byte)ol8T[cr];dst++;cr++;
        }
        y0 = y0 + 8;
        y1 = y1 + 8;
        cb = cb + 8;
        cr = cr + 8;
        dst = rowStart + 4 * Nl8a.hlVT ;
      }
    }
    protected internal void nl86( int offset ) {
      int row, col, dst ;
      int y0 = 0 ;
      int y1 = 64 ;
      int cb = 128 ;
      int cr = 192 ;
      dst = 2 * offset + Sl8j ;
      int rowStart ;
      for ( row = 1; row <= 8 ; row++ ) {
        rowStart = dst ;
        for ( col = 1; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y0];dst++;y0++;ll8b[dst]=(byte)ol8T[cb];dst++;cb++;
          ll8b[dst]=(byte)ol8T[y0];dst++;y0++;ll8b[dst]=(byte)ol8T[cr];dst++;cr++;
        }
        for ( col = 1; col <= 4 ; col++ ) {
          ll8b[dst]=(byte)ol8T[y1];dst++;y1++;ll8b[dst]=(byte)ol8T[cb];dst++;cb++;
          ll8b[dst]=(byte)ol8T[y1];dst++;y1++;ll8b[dst]=(byte)ol8T[cr];dst++;cr++;
        }
        dst = rowStart + 2 * Nl8a.hlVT ;
      }
    }
    protected internal void Hl89( int offset ) {
      int dst ;
      int cb = 128 ;
      int cr = 192 ;
      dst = 2 * offset + Sl8j ;
      ll8b[dst]=(byte)ol8T[0];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];cb=cb+4;
      cr = cr + 4;
      dst = dst + 13;
      ll8b[dst]=(byte)ol8T[64];dst++;ll8b[dst]=(byte)ol8T[cb];dst=dst+2;ll8b[dst]=(byte)ol8T[cr];
    }
    protected internal void Ql8l( int component ) {
      uint bits ;
      int bitCount ;
      uint index ;
      int k ;
      sbyte size, length ;
      byte run, category ;
      byte dcTable = Nl8a.al3r[component];
      byte acTable = Nl8a.ol3s[component];
      rWP table = Nl8a.al3Q[0][dcTable];
      bits = Nl8a.Fl3P ;
      bitCount = Nl8a.Vl3i ;
      if ( bitCount < 16 ) {
        bits = bits | (uint)Vl3m(  ) << 16 - bitCount;
        bitCount = bitCount + 16;
      }
      index = bits >> 24;
      length = (sbyte)table.mlVZ[index];
      if ( length > 0)
        size = (sbyte)table.HlV5[index];
      else {
        index = (bits >> 16) & (uint)4095 ;
        length = (sbyte)table.UlVm[index];
        size = (sbyte)table.nlVa[index];
      }
      bits = bits << length;
      bitCount = bitCount - length;
      if ( bitCount < size ) {
        bits = bits | (uint)Vl3m(  ) << 16 - bitCount;
        bitCount = bitCount + 16;
      }
      bool negative = (bits & 2147483648) == 0 ;
      int value ;
      if ( size == 0)
        value = 0 ;
      else  
        value = (int)(bits >> (32 - size)) ;
      bits = bits << size;
      bitCount = bitCount - size;
      if ( negative )
        value = value + FWv.zlmo[size];
      Nl8a.ol3J[component] = value + Nl8a.ol3J[component];
      table = Nl8a.al3Q[1][acTable];
      for ( k = 1 ; k <= 63 ; k++ ) {
        if ( bitCount < 16 ) {
          bits = bits | (uint)Vl3m(  ) << 16 - bitCount;
          bitCount = bitCount + 16;
        }
        index = bits >> 24;
        length = (sbyte)table.mlVZ[index];
        if ( length > 0)
          size = (sbyte)table.HlV5[index];
        else {
          index = (bits >> 16) & (uint)4095 ;
          length = (sbyte)table.UlVm[index];
          size = (sbyte)table.nlVa[index];
        }
        bits = bits << length;
        bitCount = bitCount - length;
        run = (byte)(size >> 4);
        category = (byte)(size & 15) ;
        if ( category > 0 ) {
          if ( run > 0 )
            k = k + run;
          if ( bitCount < category ) {
            bits = bits | (uint)Vl3m(  ) << 16 - bitCount;
            bitCount = bitCount + 16;
          }
          bits = bits << category;
          bitCount = bitCount - category;
        }
        else {
          if ( run != 15)
            break;
          else  
            k = k + 15;
        }
      }
      Nl8a.Fl3P = bits;
      Nl8a.Vl3i = bitCount;
    }
    protected internal int il8R( int offset, int component ) {
      int result ;
      uint bits ;
      int bitCount ;
      uint index ;
      int k ;
      byte size, length, run, category ;
      byte dcTable = Nl8a.al3r[component];
      byte acTable = Nl8a.ol3s[component];
      rWP table = Nl8a.al3Q[0][dcTable];
      bits = Nl8a.Fl3P;
      bitCount = Nl8a.Vl3i;
      if ( bitCount < 16 ) {
        bits = bits | (uint)Vl3m(  ) << 16 - bitCount ;
        bitCount = bitCount + 16;
      }
      index = bits >> 24;
      length = (byte)table.mlVZ[index];
      if ( length > 0)
        size = table.HlV5[index];
      else {
        index = (bits >> 16) & (uint)4095 ;
        length = (byte)table.UlVm[index];
        size = table.nlVa[index];
      }
      bits = bits << length;
      bitCount = bitCount - length;
      if ( bitCount < size ) {
        bits = bits | (uint)Vl3m(  ) << 16 - bitCount ;
        bitCount = bitCount + 16;
      }
      bool negative ;
      negative = (bits & 2147483648) == 0 ;
      int value ;
      if ( size == 0)
        value = 0 ;
      else  
        value = (int)(bits >> (32 - size)) ;
      bits = bits << size;
      bitCount = bitCount - size;
      if ( negative )
        value = value + FWv.zlmo[size];
      ol8T[offset] = value + Nl8a.ol3J[component];
      Nl8a.ol3J[component] = ol8T[offset];
      table = Nl8a.al3Q[1][acTable];
      for ( k = offset + 1 ; k <= offset + 63 ; k++ ) {
        if ( bitCount < 16 ) {
          bits = bits | (uint)Vl3m(  ) << 16 - bitCount ;
          bitCount = bitCount + 16;
        }
        index = bits >> 24;
        length = (byte)table.mlVZ[index];
        if ( length > 0)
          size = table.HlV5[index];
        else {
          index = (bits >> 16) & (uint)4095 ;
          length = (byte)table.UlVm[index];
          size = table.nlVa[index];
        }
        bits = bits << length;
        bitCount = bitCount - length;
        run = (byte)(size >> 4) ;
        category = (byte)(size & 15) ;
        if ( category > 0 ) {
          if ( run > 0)
            k = k + run;
          if ( bitCount < category ) {
            bits = bits | (uint)Vl3m(  ) << 16 - bitCount ;
            bitCount = bitCount + 16;
          }
          value = (int)(bits >> 32 - category);
          negative = (bits & 2147483648) == 0 ;
          bits = bits << category;
          bitCount = bitCount - category;
          if ( negative )
            value = value + FWv.zlmo[category] ;
          if ( k <= offset + 63 )
            ol8T[k] = value;
        }
        else {
          if ( run != 15)
            break;
          else  
            k = k + 15;
        }
      }
      Nl8a.Fl3P = bits;
      Nl8a.Vl3i = bitCount;
      result  = 0 ;
      return result ;
    }
    protected internal int il80( int offset, int component ) {
      int result  ;
      uint bits ;
      int bitCount ;
      uint index ;
      int value ;
      byte size, length ;
      byte dcTable ;
      bits = Nl8a.Fl3P;
      bitCount = Nl8a.Vl3i;
      if ( bitCount < 16 )
      { bits = bits | (uint)(Vl3m(  ) << 16 - bitCount); bitCount = bitCount + 16; }
      dcTable = Nl8a.al3r[component];
      rWP table = Nl8a.al3Q[0][dcTable];
      index = bits >> 24;
      length = (byte)table.mlVZ[index];
      if ( length > 0 )
        size = table.HlV5[index];
      else {
        index = (uint)((bits >> 16) & 4095 );
        length = (byte)table.UlVm[index];
        size = table.nlVa[index];
      }
      bits = bits << length;
      bitCount = bitCount - length;
      if ( bitCount < size )
      { bits = bits | (uint)(Vl3m(  ) << 16 - bitCount); bitCount = bitCount + 16; }
      if ( size == 0)
        value = 0 ;
      else  
        value = (int)(bits >> (32 - size));
      bits = (uint)(bits << size);
      bitCount = bitCount - size;
      if ( value < 1 << (size - 1) )
        value = value + ( -1 << size ) + 1;
      int previous ;
      previous = Nl8a.ol3J[component];
      value = value + previous;
      Nl8a.ol3J[component] = value;
      byte shift ;
      shift = Nl8a.bl3C;
      value = value << shift;
      ol8T[offset] = value;
      Nl8a.Fl3P = bits;
      Nl8a.Vl3i = bitCount;
      result  = 0 ;
      return result ;
    }
    protected internal int nl8y( int offset, int component ) {
      int result  ;
      uint bits ;
      int bitCount ;
      uint index ;
      int value, k ;
      byte size, length, run, category, acTable ;
      rWP table ;
      int eobRun ;
      byte spectralStart, spectralEnd, shift ;
      eobRun = Nl8a.wl3x;
      if ( eobRun > 0)
        eobRun = eobRun - 1 ;
      else {
        acTable = Nl8a.ol3s[0];
        table = Nl8a.al3Q[1][acTable];
        bits = Nl8a.Fl3P;
        bitCount = Nl8a.Vl3i;
        spectralStart = Nl8a.fl3Y;
        spectralEnd = Nl8a.Rl3n;
        shift = Nl8a.bl3C;
        for ( k = spectralStart ; k <= spectralEnd ; k++ ) {
          if ( bitCount < 16 ) {
            bits = bits | (uint)(Vl3m(  ) << 16 - bitCount) ;
            bitCount = bitCount + 16;
          }
          index = bits >> 24;
          length = (byte)table.mlVZ[index];
          if ( length > 0)
            size = table.HlV5[index];
          else {
            index = (bits >> 16) & (uint)4095 ;
            length = (byte)table.UlVm[index];
            size = table.nlVa[index];
          }
          bits = bits << length;
          bitCount = bitCount - length;
          run = (byte)(size >> 4);
          category = (byte)(size & 15) ;
          if ( category > 0 ) {
            k = k + run;
            if ( bitCount < category ) {
              bits = bits | (uint)(Vl3m(  ) << 16 - bitCount) ;
              bitCount = bitCount + 16;
            }
            value = (int)(bits >> (32 - category));
            bits = bits << category;
            bitCount = bitCount - category;
            if ( value < 1 << category - 1 )
              value = value + ( -1 << category ) + 1;
            if ( k <= spectralEnd )
              ol8T[offset + k] = value << shift;
          }
          else
          if ( run == 15 )
            k = k + 15;
          else {
            eobRun = 1 << run;
            if ( run > 0 ) {
              if ( bitCount < run ) {
                bits = bits | (uint)(Vl3m(  ) << 16 - bitCount) ;
                bitCount = bitCount + 16;
              }
              eobRun = eobRun + (int)(bits >> (32 - run));
              bits = bits << run;
              bitCount = bitCount - run;
            }
            eobRun = eobRun - 1;
            break;
          }
        }
        Nl8a.Fl3P = bits;
        Nl8a.Vl3i = bitCount;
      }
      Nl8a.wl3x = eobRun;
      result  = 0 ;
      return result ;
    }
    protected internal void Ll8t( int start, int count ) {
      int i ;
      int last = start+count-1 ;
      for ( i = start ; i <= last ; i++ )
        ol8T[i]= 0 ;
    }
    protected internal void hl8r( int start, int target, int count ) {
      int i ;
      int pos = target ;
      int last = start+count-1 ;
      for ( i = start ; i <= last ; i++ ) {
        hl8z[pos]=(short)ol8T[i];
        pos++ ;
      }
    }
    protected internal void Sl8s( int source, int start, int count ) {
      int i ;
      int pos = source ;
      int last = start+count-1 ;
      for ( i = start ; i <= last ; i++ ) {
        ol8T[i]=hl8z[pos];
        pos++ ;
      }
    }
    protected internal void Hl8Y( int a, int[] b ) {
      Jl81[ 0] = ol8T[0+a] * b[ 0] ;
      Jl81[ 1] = ol8T[1+a] * b[ 1] ;
      Jl81[ 8] = ol8T[2+a] * b[ 2] ;
      Jl81[16] = ol8T[3+a] * b[ 3] ;
      Jl81[ 9] = ol8T[4+a] * b[ 4] ;
      Jl81[ 2] = ol8T[5+a] * b[ 5] ;
      Jl81[ 3] = ol8T[6+a] * b[ 6] ;
      Jl81[10] = ol8T[7+a] * b[ 7] ;
      Jl81[17] = ol8T[8+a] * b[ 8] ;
      Jl81[24] = ol8T[9+a] * b[ 9] ;
      Jl81[32] = ol8T[10+a] * b[10] ;
      Jl81[25] = ol8T[11+a] * b[11] ;
      Jl81[18] = ol8T[12+a] * b[12] ;
      Jl81[11] = ol8T[13+a] * b[13] ;
      Jl81[ 4] = ol8T[14+a] * b[14] ;
      Jl81[ 5] = ol8T[15+a] * b[15] ;
      Jl81[12] = ol8T[16+a] * b[16] ;
      Jl81[19] = ol8T[17+a] * b[17] ;
      Jl81[26] = ol8T[18+a] * b[18] ;
      Jl81[33] = ol8T[19+a] * b[19] ;
      Jl81[40] = ol8T[20+a] * b[20] ;
      Jl81[48] = ol8T[21+a] * b[21] ;
      Jl81[41] = ol8T[22+a] * b[22] ;
      Jl81[34] = ol8T[23+a] * b[23] ;
      Jl81[27] = ol8T[24+a] * b[24] ;
      Jl81[20] = ol8T[25+a] * b[25] ;
      Jl81[13] = ol8T[26+a] * b[26] ;
      Jl81[ 6] = ol8T[27+a] * b[27] ;
      Jl81[ 7] = ol8T[28+a] * b[28] ;
      Jl81[14] = ol8T[29+a] * b[29] ;
      Jl81[21] = ol8T[30+a] * b[30] ;
      Jl81[28] = ol8T[31+a] * b[31] ;
      Jl81[35] = ol8T[32+a] * b[32] ;
      Jl81[42] = ol8T[33+a] * b[33] ;
      Jl81[49] = ol8T[34+a] * b[34] ;
      Jl81[56] = ol8T[35+a] * b[35] ;
      Jl81[57] = ol8T[36+a] * b[36] ;
      Jl81[50] = ol8T[37+a] * b[37] ;
      Jl81[43] = ol8T[38+a] * b[38] ;
      Jl81[36] = ol8T[39+a] * b[39] ;
      Jl81[29] = ol8T[40+a] * b[40] ;
      Jl81[22] = ol8T[41+a] * b[41] ;
      Jl81[15] = ol8T[42+a] * b[42] ;
      Jl81[23] = ol8T[43+a] * b[43] ;
      Jl81[30] = ol8T[44+a] * b[44] ;
      Jl81[37] = ol8T[45+a] * b[45] ;
      Jl81[44] = ol8T[46+a] * b[46] ;
      Jl81[51] = ol8T[47+a] * b[47] ;
      Jl81[58] = ol8T[48+a] * b[48] ;
      Jl81[59] = ol8T[49+a] * b[49] ;
      Jl81[52] = ol8T[50+a] * b[50] ;
      Jl81[45] = ol8T[51+a] * b[51] ;
      Jl81[38] = ol8T[52+a] * b[52] ;
      Jl81[31] = ol8T[53+a] * b[53] ;
      Jl81[39] = ol8T[54+a] * b[54] ;
      Jl81[46] = ol8T[55+a] * b[55] ;
      Jl81[53] = ol8T[56+a] * b[56] ;
      Jl81[60] = ol8T[57+a] * b[57] ;
      Jl81[61] = ol8T[58+a] * b[58] ;
      Jl81[54] = ol8T[59+a] * b[59] ;
      Jl81[47] = ol8T[60+a] * b[60] ;
      Jl81[55] = ol8T[61+a] * b[61] ;
      Jl81[62] = ol8T[62+a] * b[62] ;
      Jl81[63] = ol8T[63+a] * b[63] ;
    }
    protected internal int Gl8G(  ) {
      int result ;
      int pos, row, col, component ;
      byte succHigh ;
      int marker = Nl8a.ElVo;
      succHigh = Nl8a.zl3g;
      int blockPos, mcuSize, storePos, height, width, rows, cols, mcusPerRow, sampling ;
      zW6 decode ;
      if ( marker != 194 )
        decode = new zW6 ( il8R ) ;
      else {
        if ( succHigh == 0 )
          decode = new zW6 ( nl8y ) ;
        else    
          decode = new zW6 ( nl87 ) ;
        Nl8a.wl3x = 0;
      }
      component = Nl8a.yl3t[0];
      mcuSize = Nl8a.Rl36;
      if ( component == 0)
        storePos = 0 ;
      else
      if ( component == 1)
        storePos = mcuSize - 128 ;
      else  
        storePos = mcuSize - 64 ;
      height = Nl8a.alVH;
      width = Nl8a.ClV1;
      rows = ((height + 7) >> 3 ) ;
      cols = ((width + 7) >> 3 ) ;
      sampling = Nl8a.nlVE ;
      if ( component != 0 ) {
        if ( (sampling == 1))
        { rows = ((height + 15) >> 4 ) ; cols = ((width + 15) >> 4 ) ; }
        else if ( (sampling == 2))
          cols = ((width + 15) >> 4 ) ;
      }
      pos = 0;
      blockPos = 0 ;
      mcusPerRow = Nl8a.TlVj;
      int status ;
      for ( row = 0 ; row <= rows-1 ; row++ ) {
        for ( col = 0 ; col <= cols-1 ; col++ ) {
          if ( marker == 194 ) {
            pos = pos + storePos;
            Sl8s( pos, blockPos, 64 ) ;
            pos = 0;
          }
          else  
            Ll8t( blockPos, 64 ) ;
          status = decode( blockPos, 0 ) ;
          if ( status != 0) {
            result = status ;
            return result ;
          }
          pos = pos + storePos;
          hl8r( blockPos, pos, 64 ) ;
          pos = 0;
          storePos = storePos + mcuSize;
          if ( component == 0 ) {
            if ( ((sampling == 1) || ( (sampling == 2) )) ) {
              if ( (col & 1) > 0 )
                storePos = storePos - 64 ;
              else  
                storePos = storePos - mcuSize + 64 ;
            }
          }
        }
        if ( ((component == 0) && ( (sampling == 1) )))
        { if ( (row & 1) > 0 ) {
            if ( (cols & 1) > 0 )
              storePos = storePos + 320 ;
            storePos = storePos - 128 ;
          }
          else
          { if ( (cols & 1) > 0 )
              storePos = storePos + 320 ;
            storePos = storePos - 384 * mcusPerRow + 128 ; }
        }
      }
      result = 0 ;
      return result ;
    }
    protected internal int Ul8X( bool decode ) {
      int result ;
      int mcuRow, mcuCol, component, v, h, componentCount ;
      byte succHigh ;
      int marker = Nl8a.ElVo;
      succHigh = Nl8a.zl3g;
      int storePos, blockPos, outPos, mcuSize, mcusPerRow, mcuRows, lastRow, lastCol ;
      zW6 decodeBlock ;
      if ( marker != 194 )
        decodeBlock = new zW6 ( il8R ) ;
      else    
        if ( succHigh == 0)
          decodeBlock = new zW6 ( il80 ) ;
        else  
          decodeBlock = new zW6 ( zl8K ) ;
      mcusPerRow = Nl8a.TlVj;
      mcuRows = Nl8a.blVz;
      mcuSize = Nl8a.Rl36;
      componentCount = Nl8a.RlVL;
      storePos = 0;
      blockPos = 0 ;
      Nl8a.Vl3F = 0;
      outPos = Nl8a.Vl3F;
      int hSamp, vSamp ;
      byte quant ;
      int restartInterval, status ;
      int mcuStep = SlD6 * 8 ;
      int rowSkip = 0 ;
      switch ( Nl8a.nlVE ) {
        case 3 : { rowSkip = Nl8a.vl3l * 2 * SlD6 ; break ; }
        case 2 : { rowSkip = Nl8a.vl3l * 2 ; break ; }
        case 1 : { rowSkip = Nl8a.vl3l * 2 ; break ; }
        case 0 : { rowSkip = Nl8a.vl3l * 2 * 2 ; break ; }
      }
      for ( mcuRow = 1 ; mcuRow <= mcuRows ; mcuRow++ ) {
        if ( TlD0[0] == 0) {
          TlD0[0] = (uint)dlDr.Position;
          blDK[0][0] = 0;
          blDK[0][1] = 0;
          blDK[0][2] = 0;
          blDK[0][3] = 0;
          ElDy[0] = Nl8a.Fl3P;
          VlD7[0] = Nl8a.Vl3i;
        }
        for ( mcuCol = 1 ; mcuCol <= mcusPerRow ; mcuCol++ ) {
          if (mcuRow == mcuRows) 
            lastRow = 1 ;
          else
            lastRow = 0 ;
          if (mcuCol == mcusPerRow) 
            lastCol = 1 ;
          else
            lastCol = 0 ;
          if ( decode && ( succHigh == 0) )
            Ll8t( blockPos, mcuSize ) ;
          else
            Sl8s( storePos, blockPos, mcuSize ) ;
          for ( component = 0 ; component <= componentCount-1 ; component++ ) {
            vSamp = Nl8a.slVh[component];
            hSamp = Nl8a.ClVO[component];
            quant = Nl8a.blVI[component];
            for ( v = 0 ; v <= vSamp-1 ; v++ ) {
              for ( h = 0 ; h <= hSamp-1 ; h++ ) {
                if ( decode ) {
                  status = decodeBlock( blockPos, component ) ;
                  if ( status != 0) {
                    result = status ;
                    return result ;
                  }
                  if ( marker == 194 )
                    hl8r( blockPos, storePos, 64 ) ;
                }
                Hl8Y( blockPos, Nl8a.gl3A[quant] ) ;
                nl85( blockPos ) ;
                blockPos = blockPos + 64 ;
                storePos = storePos + 64 ;
              }
            }
          }
          blockPos = 0;
          Nl8a.gl3K( outPos ) ;
          Nl8a.Ml3G = Nl8a.Ml3G - 1;
          restartInterval = Nl8a.Hl34;
          if ( !( ( lastRow > 0 ) && ( lastCol > 0 ) ) && ( restartInterval > 0 ) && ( Nl8a.Ml3G == 0 ) ) {
            status = Cl33(  ) ;
            if ( status != 0) {
              result = status ;
              return result ;
            }
          }
          outPos = outPos + mcuStep;
        }
        if ( !( PlDg ) ) {
          if ( flDR != -1)
            flDR = flDR + 1 ;
          else
            flDR = 0;
          break ;
        }
        else {
          outPos = outPos + rowSkip;
        }
      }
      flDR = 0;
      result = 0 ;
      return result ;
    }
    protected internal int Bl8A(  ) {
      int result ;
      SW5 buf ;
      int stripe, mcuCol, component, block, blockPos, outPos, mcuSize, mcusPerRow, mcuRows, componentCount ;
      int lastRow, lastCol, hSamp, vSamp ;
      byte quant ;
      int restartInterval ;
      uint bits ;
      int bitCount ;
      uint index ;
      int k, value ;
      byte size, length, run, category, dcTable, acTable ;
      rWP dcHuff, acHuff ;
      bool negative ;
      int chunkSize, filePos, nextStripe, firstStripe, current, fileSize ;
      bool lastChunk ;
      buf = new SW5 () ;
      mcusPerRow = Nl8a.TlVj;
      mcuRows = Nl8a.blVz;
      mcuSize = Nl8a.Rl36;
      componentCount = Nl8a.RlVL;
      blockPos = 0;
      Nl8a.Vl3F = 0;
      outPos = 0;
      lastChunk = false ;
      chunkSize = 0;
      buf.in_buff_pos = 0;
      fileSize = (int)LorlaRel.RTL.TStreamExtender.Size( dlDr ) ;
      if ( TlD0[alDl] == 0) {
        if ( TlD0[0] == 0) {
          filePos = (int)dlDr.Position;
          TlD0[0] = (uint)filePos;
          blDK[0][0] = 0;
          blDK[0][1] = 0;
          blDK[0][2] = 0;
          blDK[0][3] = 0;
          ElDy[0] = Nl8a.Fl3P;
          VlD7[0] = Nl8a.Vl3i;
          current = 0;
        }
        else {
          current = alDl-1 ;
          for (; ( TlD0[current] == 0) ; current-- );
          nextStripe = current+1 ;
          filePos = (int)TlD0[current];
          dlDr.Position = filePos;
          Nl8a.Fl3P = ElDy[current];
          Nl8a.Vl3i = VlD7[current];
          Nl8a.ol3J[0] = blDK[current][0];
          Nl8a.ol3J[1] = blDK[current][1];
          Nl8a.ol3J[2] = blDK[current][2];
          Nl8a.ol3J[3] = blDK[current][3];
          if ( alDl == 0)
            Nl8a.Ml3G = Nl8a.Hl34;
          else
            if ( XlDt[alDl-1] != 0)
              Nl8a.Ml3G = XlDt[alDl-1];
          if ( nextStripe == mcuRows )
            chunkSize = fileSize - (int)TlD0[current];
          else
            if ( TlD0[nextStripe] != 0)
              chunkSize = (int)(TlD0[nextStripe] - TlD0[current]);
        }
      }
      else {
        current = alDl;
        nextStripe = current+1 ;
        filePos = (int)TlD0[alDl];
        dlDr.Position = filePos;
        Nl8a.Fl3P = ElDy[alDl];
        Nl8a.Vl3i = VlD7[alDl];
        Nl8a.ol3J[0] = blDK[alDl][0];
        Nl8a.ol3J[1] = blDK[alDl][1];
        Nl8a.ol3J[2] = blDK[alDl][2];
        Nl8a.ol3J[3] = blDK[alDl][3];
        if ( alDl == 0)
          Nl8a.Ml3G = Nl8a.Hl34;
        else
          if ( XlDt[alDl-1] != 0)
            Nl8a.Ml3G = XlDt[alDl-1];
        if ( nextStripe == mcuRows )
          chunkSize = fileSize - (int)TlD0[alDl];
        else
          if ( TlD0[nextStripe] != 0)
            chunkSize = (int)(TlD0[nextStripe] - TlD0[current]);
      }
      if ( chunkSize == 0)
      { chunkSize = componentCount * Nl8a.hlVT * 16;
        if ( chunkSize > fileSize - filePos )
        { chunkSize = fileSize - filePos;
          lastChunk = true ; }
      }
      int bufferSize = chunkSize + 16 ;
      sys.Array.Resize<byte>( ref buf.in_buff, bufferSize );
      dlDr.Read( buf.in_buff, chunkSize ) ;
      bits = Nl8a.Fl3P;
      bitCount = Nl8a.Vl3i;
      firstStripe = current ;
      for ( stripe = firstStripe ; stripe <= mcuRows ; stripe++ ) {
        if ( (stripe > firstStripe && !( lastChunk )) ) {
          filePos = filePos + buf.in_buff_pos;
          dlDr.Position = filePos;
          if ( chunkSize > fileSize - filePos)
          { chunkSize = fileSize - filePos;
            lastChunk = true ; }
          dlDr.Read( buf.in_buff, chunkSize ) ;
          buf.in_buff_pos = 0;
        }
        if ( TlD0[stripe] == 0) {
          current = current + 1;
          TlD0[stripe] = (uint)(filePos + buf.in_buff_pos);
          blDK[stripe][0] = Nl8a.ol3J[0];
          blDK[stripe][1] = Nl8a.ol3J[1];
          blDK[stripe][2] = Nl8a.ol3J[2];
          blDK[stripe][3] = Nl8a.ol3J[3];
          ElDy[stripe] = bits;
          VlD7[stripe] = bitCount;
        }
        if ( (current + 1) == mcuRows )
          lastRow = 1 ;
        else
          lastRow = 0 ;
        for ( mcuCol=1 ; mcuCol <= mcusPerRow ; mcuCol++ ) {
          if ( mcuCol == mcusPerRow )
            lastCol = 1 ;
          else  
            lastCol = 0 ;
          Ll8t( blockPos, mcuSize ) ;
          for ( component=0 ; component <= componentCount-1 ; component++ ) {
            vSamp = Nl8a.slVh[component];
            hSamp = Nl8a.ClVO[component];
            quant = Nl8a.blVI[component];
            dcTable = Nl8a.al3r[component];
            acTable = Nl8a.ol3s[component];
            dcHuff = Nl8a.al3Q[0][dcTable];
            acHuff = Nl8a.al3Q[1][acTable];
            for ( block=0 ; block <= vSamp * hSamp - 1 ; block++ ) {
              if ( bitCount < 16 ) {
                Ml8v( ref buf ) ;
                bits = bits | (uint)buf.hf_w << 16 - bitCount;
                bitCount = bitCount + 16;
              }
              index = bits >> 24;
              length = (byte)dcHuff.mlVZ[index];
              if ( length > 0)
                size = dcHuff.HlV5[index];
              else
              { index = (bits >> 16) & 4095 ;
                length = (byte)dcHuff.UlVm[index];
                size = dcHuff.nlVa[index]; }
              bits = bits << length;
              bitCount = bitCount - length;
              if ( bitCount < size ) {
                Ml8v( ref buf ) ;
                bits = bits | (uint)buf.hf_w << 16 - bitCount;
                bitCount = bitCount + 16;
              }
              negative = (bits & 2147483648) == 0;
              if ( size == 0)
                value = 0 ;
              else  
                value = (int)(bits >> (32 - size) ) ;
              bits = bits << size;
              bitCount = bitCount - size;
              if ( negative )
                value = value + FWv.zlmo[size];
              ol8T[blockPos] = value + Nl8a.ol3J[component];
              Nl8a.ol3J[component] = ol8T[blockPos];
              for ( k = blockPos+1 ; k <= blockPos+64-1 ; k++ ) {
                if ( bitCount < 16 ) {
                  Ml8v( ref buf ) ;
                  bits = bits | (uint)buf.hf_w << 16 - bitCount;
                  bitCount = bitCount + 16;
                }
                index = bits >> 24;
                length = (byte)acHuff.mlVZ[index];
                if ( length > 0)
                  size = acHuff.HlV5[index];
                else
                { index = (bits >> 16) & 4095 ;
                  length = (byte)acHuff.UlVm[index];
                  size = acHuff.nlVa[index]; }
                bits = bits << length;
                bitCount = bitCount - length;
                run = (byte)(size >> 4);
                category = (byte)(size & 15) ;
                if ( category > 0 ) {
                  if (run > 0)
                    k = k + run;
                  if ( bitCount < category ) {
                    Ml8v( ref buf ) ;
                    bits = bits | (uint)buf.hf_w << 16 - bitCount;
                    bitCount = bitCount + 16;
                  }
                  value = (int)(bits >> 32 - category);
                  negative = (bits & 2147483648) == 0;
                  bits = bits << category;
                  bitCount = bitCount - category;
                  if ( negative )
                    value = value + FWv.zlmo[category];
                  if ( k <= blockPos+64-1 )
                    ol8T[k] = value;
                }
                else {
                  if ( run != 15)
                    break;
                  else  
                    k = k + 15;
                }
              }
              if ( current >= alDl ) {
                Hl8Y( blockPos, Nl8a.gl3A[quant] ) ;
                nl85( blockPos ) ;
                blockPos = blockPos + 64;
              }
            }
          }
          if ( current >= alDl )
          { blockPos = 0;
            Nl8a.gl3K( outPos ) ;
          }
          Nl8a.Ml3G = Nl8a.Ml3G - 1;
          restartInterval = Nl8a.Hl34;
          if ( !( ( lastRow > 0 ) && ( lastCol > 0 ) ) && ( restartInterval > 0 ) && ( Nl8a.Ml3G == 0 )
          ) {
            dlDr.Position = filePos + buf.in_buff_pos;
            WlDC = 0;
            Nl8a.Fl3P = bits;
            Nl8a.Vl3i = bitCount;
            Cl33(  ) ;
            if ( WlDC != 0)
              buf.in_buff_pos = buf.in_buff_pos + WlDC;
            bits = 0;
            bitCount = 0;
          }
          if ( current >= alDl )
            outPos = outPos + SlD6*8 ;
        }
        if ( stripe == alDl ) {
          flDR = alDl ;
          current = alDl+1 ;
          if ( ( current < vlDY && ( TlD0[current] == 0) ))
          { TlD0[current] = (uint)(filePos + buf.in_buff_pos);
            blDK[current][0] = Nl8a.ol3J[0];
            blDK[current][1] = Nl8a.ol3J[1];
            blDK[current][2] = Nl8a.ol3J[2];
            blDK[current][3] = Nl8a.ol3J[3];
            ElDy[current] = bits;
            VlD7[current] = bitCount; }
          break ;
        }
      }
      buf.in_buff = null ;
      Nl8a.Fl3P = bits;
      Nl8a.Vl3i = bitCount;
      XlDt[alDl] = Nl8a.Ml3G;
      dlDr.Position = filePos + buf.in_buff_pos;
      result = 0;
      return result ;
    }
    protected internal void Ul8Q(  ) {
      int bitCount ;
      uint bits = Nl8a.Fl3P ;
      bitCount = Nl8a.Vl3i ;
      bits = bits << ( bitCount & 7 );
      bitCount = bitCount & 248 ;
      if ( bitCount > 0)
        bits = bits >> (32 - bitCount);
      else  
        bits = 0;
      for (; bitCount > 0 ; bitCount = bitCount - 8 ) {
        if ( (bits & 255) != 255) {
          dlDr.Position = dlDr.Position - 1;
          WlDC = WlDC - 1;
        }
        else {
          dlDr.Position = dlDr.Position - 1;
          dlDr.Position = dlDr.Position - 1;
          WlDC = WlDC - 2;
        }
        bits = bits >> 8;
      }
      Nl8a.Fl3P = 0;
      Nl8a.Vl3i = 0;
    }
    protected internal int Vl8k(  ) {
      ushort result ;
      if ( Nl8a != null ) {
        if ( flDR == -1) {
          if ( ( PlDg && ( TlD0[0] == 0) ))
            TlD0[0] = (uint)dlDr.Position;
          Nl8a.Fl3P = 0;
          Nl8a.Vl3i = 0;
          Nl8a.fl3k = 0;
        }
        result  = (ushort)vl3U(  false); 
      }
      else  
        result  = (ushort)85; 
      return result;
    }
    protected internal int xl8P( LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode mode ) {
      int result ;
      int i ;
      int last ;
      if ( Nl8a != null )
      { olD4 = mode;
        Nl8a.Al3N = false;
        Nl8a.Hl34 = 0;
        Nl8a.Ml3G = 32767;
        dlDr.Position = 0;
        flDR = -1;
        if ( TlD0 != null ) {
          if ( TlD0[0] != 0) {
            uint[] positions = TlD0;
            int count ;
            if ( positions != null )
              count = ((Array)(positions)).Length ;
            else
              count = 0 ;
            last = count-1 ;
            for ( i = 0 ; i <= last ; i++ )
              TlD0[i] = 0;
          }
          Jl8I = null;
        }
        result  = vl3U(  true);
      }
      else
        result  = 85;
      return result;
    }
    protected internal int Jl8i( LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode mode ) {
      int result ;
      bool readHeader ;
      int i ;
      if ( Nl8a != null )
      { readHeader = true ;
        Nl8a.Al3N = false;
        dlDr.Position = 0;
        flDR = -1;
        int last ;
        if ( ( TlD0 != null && TlD0[0] != 0) )
        { readHeader = false ;
          if ( (TlD0[0] != 320) )
          { if ( TlD0[0] > 700 )
            { result  = xl8P( mode );
              return result ;
            }
            dlDr.Position = TlD0[0];
          }
          Nl8a.Al3N = true;
          uint[] positions = TlD0;
          int count ;
          if ( positions != null ) 
            count = ((Array)(positions)).Length ;
          else  
            count = 0 ;
          last = count-1 ;
          for ( i = 1 ; i <= last ; i++ )
            TlD0[i] = 0 ;
          Nl8a.ol3J[0] = 0;
          Nl8a.ol3J[1] = 0;
          Nl8a.ol3J[2] = 0;
          Nl8a.ol3J[3] = 0;
          Nl8a.Xl3X = 0;
        }
        if ( Jl8I != null ) {
          last = Nl8E-1 ;
          for ( i = 0 ; i <= last ; i++ )
            Jl8I[i] = 0;
        }
        dlDr.Position = 0;
        if ( readHeader  )
          result  = vl3U(  true);
        else    
          result  = 0;
      }
      else  
        result  = 85;
      return result;
    }
    protected internal void ml8x(  ) {
      if ( Nl8E > 1 ) {
        Nl8E = 1;
        vl8O = tl8h;
      }
      if ( flDR == -1)
        return;
      if ( PlDg )
        hl8z = null ;
      Jl8I = null;
      ll8b = null;
      flDR = vlDY;
    }
    protected internal void Tl8N(  ) {
      if ( ll8b != null)
        return;
      if ( ( PlDg == true && hl8z == null) ) {
        int size = Nl8a.blVz * Nl8a.TlVj * Nl8a.Rl36;
        sys.Array.Resize<short>( ref hl8z, size );
      }
      sys.Array.Resize<byte>( ref ll8b, vl8O );
      sys.Array.Resize<int>( ref Jl8I, Nl8E );
    }
    protected internal void Il8e( int value ) {
      Dl8o = value ; 
    }
    protected internal override void doDestroy()  {
      Jl8I = null;
      ll8b = null;
      int i, j ;
      object obj = dlDr ;
      RTL.__Global.FreeObject( ref obj ) ;
      dlDr = (RTL.DRAROVEL_BaseStream)obj ;
      for ( i = 1 ; i >= 0 ; i-- ) {
        for ( j = 3 ; j >= 0 ; j-- ) {
          if (Nl8a.al3Q[i][j] != null) {
            Nl8a.al3Q[i][j].hlVu = null ;
            Nl8a.al3Q[i][j].JlVw = null ;
            Nl8a.al3Q[i][j].HlV5 = null ;
            Nl8a.al3Q[i][j].mlVZ = null ;
            Nl8a.al3Q[i][j].nlVa = null ;
            Nl8a.al3Q[i][j].UlVm = null ;
            obj = Nl8a.al3Q[i][j] ;
            RTL.__Global.FreeObject( ref obj ) ;
            Nl8a.al3Q[i][j] = (rWP)obj ;
          }
        }
      }
      obj = Nl8a ;
      RTL.__Global.FreeObject( ref obj ) ;
      Nl8a = (VWe)obj ;
      base.doDestroy();
    }

    public cWL()
    {
      NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD() ;
      Lnx.NKhY();
      Jl81 = new int[64]; 
      Rl8L = new int[4][];
      Nl8a = new VWe();
      sys.Array.Resize<int>( ref ol8T, 660 );
      sys.Array.Resize<int>( ref Rl8L[0], 64 ) ;
      sys.Array.Resize<int>( ref Rl8L[1], 64 ) ;
      sys.Array.Resize<int>( ref Rl8L[2], 64 ) ;
      sys.Array.Resize<int>( ref Rl8L[3], 64 ) ;
      nl85 =new IWl ( Ol8n ) ;
      Dl8o = 2;
      Cl8u = 0;
      Ul82 = -1;
      flDR = -1;
    }
    public int Scale { get { return xl8w ; } set { el3e( value ) ; } }
    public int il8M(  ) {
      return rl8Z ;
    }
    public void pl8f( int value )
    {
      rl8Z = value ;
    }
    public int nl8S(  ) {
      return Cl8u ;
    }
    public void Al8d( int value )
    {
      Cl8u = value ;
    }
    public void Il8V( bool value )
    {
      Gl3v( value ) ;
    }
    public void ol88( int value ) {
      Il8e( value ) ;
    }
    public bool Ql8W(  ) {
      return Al3q(  ) ;
    }
    internal static void nl8q( double factor, bool flag, byte [] table, ref int[] result ) {
      int value, i ;
      for ( i = 0 ; i <= 63 ; i++ ) {
        value = RTL.__Global.FloorS( table[i] * factor + 0.5 );
        if (value <= 0)
          value = 1 ;
        else
        if (value > 255)
          value = 255 ;
        result[i] = value;
      }
    }
  }
}
#endif
