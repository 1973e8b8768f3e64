/*
 * DemGrid holds a rectangle of float values sized from a layer pixel lock's bounds. It stores them
 * as Height rows of Width floats, addressed with absolute coordinates that SetValue and GetValue
 * shift by Left and Top.
 */
namespace Internal {
    internal class DemGrid
    {
        public DemGrid( LorlaRel.RENNORIX.DRAROVEL_LayerPixelLock readLock )
        {
          // The grid is one cell larger in each direction than Bounds.Width and Bounds.Height.
          this.Width = readLock.Bounds.Width + 1 ;
          this.Height = readLock.Bounds.Height + 1 ;
          this.Left = readLock.Bounds.Left ;
          this.Top = readLock.Bounds.Top ;
          
          int y = 0 ;
          int oldy = 0 ;
          
          oldy = 0 ;
          if( Values != null ) oldy = Values.Length ;
          if( ( oldy > 0 ) && ( Values[0].Length != Width ) )
            oldy = 0 ;
          
          System.Array.Resize<float[]>( ref Values, Height ) ;
          for( y = oldy ; y <= Height - 1 ; ++y )
          {
            System.Array.Resize<float>( ref Values[y], Width ) ;
          }
          
          // Every cell starts at -99999.0f, the value Clear writes, not at 0.
          this.Clear() ;
        }
        
        internal float[][] Values ;
        
        internal int Width ;
        
        internal int Height ;
        
        internal int Left ;
        
        internal int Top ;
        
        public void Clear()
        {
          int x, y ;
          
          for( y = 0 ; y <= ( Height - 1 ) ; ++y )
          {
            for( x = 0 ; x <= ( Width - 1 ) ; ++x )
            {
              Values[y][x] = -99999.0f ;
            }
          }
        }
        
        public void SetValue( int x, int y, float v )
        {
          // Example: with Left 10 and Top 20, SetValue(12, 25, v) writes Values[5][2]. Coordinates
          // outside the grid make the array access throw IndexOutOfRangeException.
          Values[y - Top][x - Left] = v ;
        }
        
        public float GetValue( int x, int y )
        {
          float result = Values[y - Top][x - Left] ;
          return result ;
        }
    }
}
