/*
 * StyleRecord holds one drawing style: kind, brush color and style, pen color, width and style,
 * and size. It reads or writes that style as a fixed sequence of stream values. ZBufferItem pairs
 * a three-element index array with a vector. LoadFromStream and SaveToStream must keep the same
 * field order: Kind, BrushColor, brush style code, PenColor, PenWidth, pen style code, Size.
 */
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace Internal
{
    internal class StyleRecord {
        public int Kind;
        public uint BrushColor;
        public DRAROVEL_BrushStyle BrushStyle;
        public uint PenColor;
        public int PenWidth;
        public DRAROVEL_PenStyle PenStyle;
        public int Size;
        #region serialization
        /// <summary>
        /// Reads the fields in the order SaveToStream writes them and returns the sum of the values
        /// the reads return. The local n holds each style code until it is mapped to an enum.
        /// </summary>
        public int LoadFromStream(
         DRAROVEL_BaseStream _stream
         )
        {
          int n = 0;
          int result = 0 ;

          result = result + _stream.ReadInteger(ref Kind);
          result = result + _stream.ReadCardinal(ref BrushColor);

          // Codes 0 to 7 map to brush styles. Any other code, such as 9 or -1, falls back to
          // Solid, so that record is saved again with code 0.
          result = result + _stream.ReadInteger(ref n) ;
          switch (n) {
            case 0: { BrushStyle = DRAROVEL_BrushStyle.Solid; break; }
            case 1: { BrushStyle = DRAROVEL_BrushStyle.Clear; break; }
            case 2: { BrushStyle = DRAROVEL_BrushStyle.Horizontal; break; }
            case 3: { BrushStyle = DRAROVEL_BrushStyle.Vertical; break; }
            case 4: { BrushStyle = DRAROVEL_BrushStyle.FDiagonal; break; }
            case 5: { BrushStyle = DRAROVEL_BrushStyle.BDiagonal; break; }
            case 6: { BrushStyle = DRAROVEL_BrushStyle.Cross; break; }
            case 7: { BrushStyle = DRAROVEL_BrushStyle.DiagCross; break; }
             default: { BrushStyle = DRAROVEL_BrushStyle.Solid; break; }
          } // switch

          result = result + _stream.ReadCardinal(ref PenColor);
          result = result + _stream.ReadInteger(ref PenWidth) ;

          // Pen codes 0 to 5 map to pen styles, and codes out of that range become Solid.
          result = result + _stream.ReadInteger(ref n) ;
          switch (n) {
            case 0: { PenStyle = DRAROVEL_PenStyle.Solid; break; }
            case 1: { PenStyle = DRAROVEL_PenStyle.Dash; break; }
            case 2: { PenStyle = DRAROVEL_PenStyle.Dot; break; }
            case 3: { PenStyle = DRAROVEL_PenStyle.DashDot; break; }
            case 4: { PenStyle = DRAROVEL_PenStyle.DashDotDot; break; }
            case 5: { PenStyle = DRAROVEL_PenStyle.Clear; break; }
             default: { PenStyle = DRAROVEL_PenStyle.Solid; break; }
          } // switch

          result = result + _stream.ReadInteger(ref Size) ;

          return result;
        }

        /// <summary>
        /// Writes the same sequence that LoadFromStream reads, turning each style enum back into
        /// its integer code.
        /// </summary>
        public int SaveToStream(
         DRAROVEL_BaseStream _stream
         ){
          int n;
          int result = 0;

          _stream.WriteInteger(Kind);
          _stream.WriteCardinal(BrushColor);

          // This is the inverse of the brush mapping in LoadFromStream: Solid is 0 and DiagCross
          // is 7, and any style not listed is written as 0.
          switch (BrushStyle) {
            case DRAROVEL_BrushStyle.Solid: { n = 0; break; }
            case DRAROVEL_BrushStyle.Clear: { n = 1; break; }
            case DRAROVEL_BrushStyle.Horizontal: { n = 2; break; }
            case DRAROVEL_BrushStyle.Vertical: { n = 3; break; }
            case DRAROVEL_BrushStyle.FDiagonal: { n = 4; break; }
            case DRAROVEL_BrushStyle.BDiagonal: { n = 5; break; }
            case DRAROVEL_BrushStyle.Cross: { n = 6; break; }
            case DRAROVEL_BrushStyle.DiagCross: { n = 7; break; }
             default: { n = 0; break; }
          } // switch
          result = result + _stream.WriteInteger(n);

          _stream.WriteCardinal(PenColor);
          _stream.WriteInteger(PenWidth);

          // This is the inverse of the pen mapping in LoadFromStream; Clear is written as 5.
          switch (PenStyle) {
            case DRAROVEL_PenStyle.Solid: { n = 0; break; }
            case DRAROVEL_PenStyle.Dash: { n = 1; break; }
            case DRAROVEL_PenStyle.Dot: { n = 2; break; }
            case DRAROVEL_PenStyle.DashDot: { n = 3; break; }
            case DRAROVEL_PenStyle.DashDotDot: { n = 4; break; }
            case DRAROVEL_PenStyle.Clear: { n = 5; break; }
             default: { n = 0; break; }
          } // switch
          result = result + _stream.WriteInteger(n);

          _stream.WriteInteger(Size);

          return result;
        }
        #endregion serialization

        public StyleRecord( ) {
          mbd.rbKt();
        }
    }

    /// <summary>
    /// The explicit parameterless constructor allocates Indices. Values made by
    /// default(ZBufferItem), or as elements of a new array, do not run it, so their Indices stays
    /// null until it is assigned.
    /// </summary>
    internal struct ZBufferItem {
         internal int[] Indices ;
         internal DRAROVEL_SingleVector Vector ;

         public ZBufferItem() {
           mbd.rbKt();
           Indices = new int[3] ;
         }
    }
}
