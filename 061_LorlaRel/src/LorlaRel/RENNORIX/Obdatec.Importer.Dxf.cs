/*
 * Turns DXF-style records into the program's shape model and writes a short text trace line for
 * each record through __Global.Jbs. Each public handler on Jgw takes one record. Header, line
 * type, dim style, viewport, text style, app id and layout entries are only traced. Layers and
 * colors are also passed to target. xWAE and WWAu open and close blocks, and each one sets
 * currentBlock. Every entity handler builds a shape from its record, styles it through wWA9 (which
 * uses dWAM, bWAs and HWAH), and appends it to currentBlock, so a block must be open before any
 * entity arrives. Hatches reuse the entity handlers by pointing currentBlock at a scratch block
 * and then moving the shapes it collects into hatch loops.
 */
using System.Collections.Generic;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
    namespace Internal
    {
        /// <summary>
        /// Keeps the state the handlers share: the reader used for block-record lookups, the target
        /// that receives blocks, layers and colors, the block that entities are appended to, and
        /// whether trace lines should be indented.
        /// </summary>
        internal class Jgw
        {
            /// <summary>
            /// Only xWAr uses this, casting it to Bgv to look up the block record an insert refers
            /// to. Inserts therefore need a Bgv to be passed to the constructor.
            /// </summary>
            private object reader;
            /// <summary>
            /// Set by xWAE and cleared by WWAu. It only controls the indentation eWAT adds to trace
            /// lines.
            /// </summary>
            private bool inBlock;
            /// <summary>
            /// Receives the output: blocks through etvV and Etv6, layers through jtvQ and colors
            /// through Stve. It resolves wWA9's Rtvd and hands back the block to continue with when
            /// a block ends.
            /// </summary>
            private IPb target;
            /// <summary>
            /// The block that every entity handler appends its shape to. It starts as null, is set
            /// by xWAE and WWAu, and is swapped for a scratch block while GWAY converts hatch
            /// edges.
            /// </summary>
            private KPH currentBlock;
            /// <summary>
            /// Writes two spaces before an entity's trace line while inside a block, so trace
            /// output shows which entities belong to a block.
            /// </summary>
            internal void eWAT()
            {
                if ( inBlock )
                  __Global.Jbs( "  " );
            }
            /// <summary>
            /// Copies the styling that all entities share onto a built shape: Rtvd is resolved
            /// through target from DWtw, color comes from xWth, pen style from uWtE and DWtu, width
            /// from gWtG, and PWtS is copied when present. Every handler calls this just before
            /// appending its shape, and xWAE calls it for blocks too.
            /// </summary>
            internal void wWA9(
               aPK shape ,
               Nge entity
              )
            {
              Jgw self = this;
                // Black, solid and a width of 1.0 are assigned first. The three assignments below
                // then replace each one with the value converted from the entity.
                shape.zt5z.Ft5I = new iPe( DRAROVEL_Color.Black ) ;
                shape.zt5z.Nt51 = new YPD( DRAROVEL_PenStyle.Solid ) ;
                shape.zt5z.Bt5Y =
                  new wP5( 1.0 )
                   ;
                // The value is taken from target rather than from the entity itself. GWAY later
                // clears it on shapes that become hatch edges.
                shape.Rtvd = target.Otv0( entity.DWtw ) ;
                shape.zt5z.Ft5I = self.dWAM( entity.xWth ) ;
                shape.zt5z.Nt51 = self.bWAs( entity.uWtE, entity.DWtu ) ;
                shape.zt5z.Bt5Y = self.HWAH( entity.gWtG ) ;
                // A new TStringList is made only when the entity has strings, so shapes whose
                // entity has none keep whatever etvt they were built with.
                if ( entity.PWtS != null )
                {
                  shape.etvt = new TStringList();
                  shape.etvt
                      .AddStrings(entity.PWtS)
                     ;
                }
            }
            /// <summary>
            /// Maps a source color to an iPe by its kind in vtOa. ByBlock and ByLayer become the
            /// matching QPB marker, TrueColor is built from the RGB value in ItOD, and Custom keeps
            /// ItOD next to the QPB.Custom marker. Indexed colors are looked up in the table
            /// __Global.k3v. Any kind not listed here falls back to ByLayer.
            /// </summary>
            internal iPe dWAM(
               IgM color
               )
            {
                if ( color.vtOa == pgc.ByBlock )
                  return new iPe( QPB.ByBlock );
                else
                  if ( color.vtOa == pgc.ByLayer )
                  return new iPe( QPB.ByLayer );
                else
                  if ( color.vtOa == pgc.TrueColor )
                  return new iPe( DRAROVEL_Color.FromRGB( color.ItOD ) );
                else
                  if ( color.vtOa == pgc.Indexed )
                {
                  // ItOD is used as a row into k3v, and the first three entries of that row give
                  // the three byte components. An index above 255 gives white instead of a table
                  // lookup.
                  if  (
                         (uint)( color.ItOD )  >= (uint)( 0 )
                         && color.ItOD <= 255
                     )
                    return new iPe( (byte)__Global.k3v[color.ItOD][0], (byte)__Global.k3v[color.ItOD][1], (byte)__Global.k3v[color.ItOD][2]) ;
                  else
                    return new iPe( DRAROVEL_Color.White ) ;
                }
                else
                  if ( color.vtOa == pgc.Custom )
                  return new iPe( QPB.Custom, color.ItOD );
                else
                  return new iPe( QPB.ByLayer ) ;
            }
            /// <summary>
            /// Maps a line type name and an optional dash pattern to a YPD. The branch order
            /// matters. An empty name or BYLAYER always gives ByLayer, even when a pattern is
            /// present. Otherwise a non-empty pattern is used as it stands, ahead of every named
            /// type, BYBLOCK included. Only after that are the known names matched to Solid, Dot,
            /// Dash, DashDot or DashDotDot, and any unknown name gives Solid.
            /// </summary>
            internal YPD bWAs(
               string lineType ,
               string pattern
               )
            {
                // The name is upper-cased once so all comparisons below ignore case. For example,
                // "dashed" becomes "DASHED" and maps to Dash, provided no pattern is given.
                string name = LorlaRel.RTL.__Global.UpperCase( lineType );

                // This test comes before the pattern test, so a layer-controlled line type ignores
                // its pattern. For example, name "ByLayer" with pattern "1,-1" still returns
                // ByLayer.
                if  (
                       LorlaRel.RTL.__Global.IsStringEmpty( name )
                       || name == "BYLAYER"
                   )
                   return new YPD( QPB.ByLayer );
                else
                  if ( !LorlaRel.RTL.__Global.IsStringEmpty( pattern ) )
                  return new YPD( pattern );
                else
                  if ( name == "BYBLOCK" )
                  return new YPD( QPB.ByBlock );
                else
                  if  (
                          name == "CONTINUOUS"
                          || name == "ACAD_ISO01W100"
                      )
                  return new YPD( DRAROVEL_PenStyle.Solid ) ;
                else
                  if  (
                          name == "ACAD_ISO07W100"
                          || name == "DOT"
                      )
                  return new YPD( DRAROVEL_PenStyle.Dot ) ;
                else
                  if  (
                          name == "DOTTINY"
                          || name == "ISO DOT"
                      )
                  return new YPD( DRAROVEL_PenStyle.Dot ) ;
                else
                  if ( name == "DOT2" )
                  return new YPD( DRAROVEL_PenStyle.Dot ) ;
                else
                  if ( name == "DOTX2" )
                  return new YPD( DRAROVEL_PenStyle.Dot ) ;
                else
                  if  (
                          name == "ACAD_ISO02W100"
                          || name == "ACAD_ISO03W100"
                          || name == "DASHED"
                          || name == "HIDDEN"
                          || name == "ISO DASH"
                      )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if  (
                          name == "DASHEDTINY"
                          || name == "HIDDEN2"
                      )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if  (
                          name == "DASHED2"
                          || name == "HIDDEN2"
                      )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if  (
                          name == "DASHEDX2"
                          || name == "HIDDENX2"
                      )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if  (
                          name == "ACAD_ISO10W100"
                          || name == "DASHDOT"
                      )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                  if  (
                          name == "DASHDOTTINY"
                          || name == "ISO DASH DOT"
                      )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                  if ( name == "DASHDOT2" )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                  if  (
                          name == "ACAD_ISO04W100"
                          || name == "DASHDOTX2"
                      )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                  if  (
                          name == "ACAD_ISO12W100"
                          || name == "DIVIDE"
                      )
                  return new YPD( DRAROVEL_PenStyle.DashDotDot ) ;
                else
                  if  (
                          name == "DIVIDETINY"
                          || name == "ISO DASH DOUBLE-DOT"
                      )
                  return new YPD( DRAROVEL_PenStyle.DashDotDot ) ;
                else
                  if  (
                          name == "DIVIDE2"
                          || name == "ISO DASH TRIPLE-DOT"
                      )
                  return new YPD( DRAROVEL_PenStyle.DashDotDot ) ;
                else
                  if  (
                          name == "ACAD_ISO05W100"
                          || name == "DIVIDEX2"
                      )
                  return new YPD( DRAROVEL_PenStyle.DashDotDot ) ;
                else
                  if  (
                          name == "CENTER"
                          || name == "ISO DASH LONG GAPS"
                      )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if ( name == "CENTERTINY" )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if ( name == "CENTER2" )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if ( name == "CENTERX2" )
                  return new YPD( DRAROVEL_PenStyle.Dash ) ;
                else
                  if ( name == "BORDER" )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                  if ( name == "BORDERTINY" )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                  if ( name == "BORDER2" )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                  if ( name == "BORDERX2" )
                  return new YPD( DRAROVEL_PenStyle.DashDot ) ;
                else
                    return new YPD( DRAROVEL_PenStyle.Solid );
            }
            /// <summary>
            /// Maps a line weight code to a wP5 width. Codes 0 to 23 choose a fixed value from the
            /// table, codes 29, 30 and 31 choose the ByLayer, ByBlock and Default markers, and
            /// every other code is passed through as a double.
            /// </summary>
            internal wP5 HWAH(
               int lineWeight
               )
            {
                // The table is not linear. For example, code 7 gives 25.0 and code 12 gives 53.0,
                // so a value cannot be derived from the code by arithmetic.
                switch ( lineWeight )
                {
                  // Code 0 gives a width of 0.0, not the default marker. Only code 31 gives
                  // QPB.Default.
                  case 0 : return new wP5( 0.0  ) ;
                  case 1 : return new wP5( 5.0  ) ;
                  case 2 : return new wP5( 9.0  ) ;
                  case 3 : return new wP5( 13.0  ) ;
                  case 4 : return new wP5( 15.0  ) ;
                  case 5 : return new wP5( 18.0  ) ;
                  case 6 : return new wP5( 20.0  ) ;
                  case 7 : return new wP5( 25.0  ) ;
                  case 8 : return new wP5( 30.0  ) ;
                  case 9 : return new wP5( 35.0  ) ;
                  case 10 : return new wP5( 40.0  ) ;
                  case 11 : return new wP5( 50.0  ) ;
                  case 12 : return new wP5( 53.0  ) ;
                  case 13 : return new wP5( 60.0  ) ;
                  case 14 : return new wP5( 70.0  ) ;
                  case 15 : return new wP5( 80.0  ) ;
                  case 16 : return new wP5( 90.0  ) ;
                  case 17 : return new wP5( 100.0  ) ;
                  case 18 : return new wP5( 106.0  ) ;
                  case 19 : return new wP5( 120.0  ) ;
                  case 20 : return new wP5( 140.0  ) ;
                  case 21 : return new wP5( 158.0  ) ;
                  case 22 : return new wP5( 200.0  ) ;
                  case 23 : return new wP5( 211.0  ) ;
                  // Codes 24 to 28 are not listed, so they reach the default branch. For example,
                  // code 26 gives 26.0.
                  case 29 : return new wP5( QPB.ByLayer ) ;
                  case 30 : return new wP5( QPB.ByBlock ) ;
                  case 31 : return new wP5( QPB.Default ) ;
                  // Any unlisted code, negative ones included, becomes the code itself as a
                  // double. For example, 24 gives 24.0 and -3 gives -3.0.
                  default : return new wP5( (double)lineWeight ) ;
                }
            }
            /// <summary>
            /// Maps a numeric vertex kind taken from a record to VPl. The values 10 to 14 select
            /// the five kinds, in order. Any other value gives Vertex2D, so an unknown vertex is
            /// still stored and never skipped here. It is static because it uses no instance state.
            /// </summary>
            internal static VPl TWA5(
               short vertexType
               )
            {
                switch ( vertexType )
                {
                  case 10 : return VPl.Vertex2D ;
                  case 11 : return VPl.Vertex3D ;
                  case 12 : return VPl.MeshVertex ;
                  case 13 : return VPl.PfaceVertex ;
                  case 14 : return VPl.PfaceFace ;
                  // For example, a value of 0 or 20 is treated as Vertex2D.
                  default : return VPl.Vertex2D ;
                }
            }
            /// <summary>
            /// Stores the reader and target, and starts outside any block with no current block. An
            /// entity arriving before xWAE has opened a block would meet a null currentBlock when
            /// it calls AtvW.
            /// </summary>
            public Jgw(
               object reader ,
               IPb target
               )
            {
              avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.nM8McnhpMhHgW91JD3();
              mbd.rbKt();
                this.reader = reader;
                this.target = target;
                inBlock = false;
                currentBlock = null;
            }
            /// <summary>
            /// Writes a single HEADER trace line. None of the header's content is read or passed
            /// on.
            /// </summary>
            public void pWAp(
               zgt header
               )
            {
                __Global.Jbs( "HEADER" );
                __Global.Jbs( "\\n" );
            }
            /// <summary>
            /// Traces a line type entry by its mWd9 value. The entry itself is not passed to
            /// target. bWAs resolves line types by name when entities and layers are styled.
            /// </summary>
            public void jWA7(
               ggP lineType
               )
            {
                __Global.Jbs( "LTYPE  " );
                // The value is printed as lower-case hex with a "0x" prefix and at least two
                // digits. For example, 26 prints as "0x1a" and 5 as "0x05".
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(lineType.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
            }
            /// <summary>
            /// Traces a layer with its quoted name and mWd9 value. It then builds a vP2 with the
            /// layer's name, color, pen style, width and the flag derived from eWdH, and hands it
            /// to target through jtvQ.
            /// </summary>
            public void iWAx(
               Bgg layer
               )
            {
              Jgw self = this;
                __Global.Jbs( "LAYER \"" );
                __Global.Jbs( layer.AWds );
                __Global.Jbs( "\"  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(layer.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
                vP2 info;
                info = new vP2();
                info.qt52 = layer.AWds;
                // A layer with an empty name is registered under its mWd9 value written as decimal
                // text. For example, 42 becomes "42".
                if  (  LorlaRel.RTL.__Global.IsStringEmpty( info.qt52 )  )
                  info.qt52 = layer.mWd9.ToString();
                info.Pt5P.Ft5I = self.dWAM( layer.kWdn ) ;
                info.Pt5P.Nt51 = self.bWAs( layer.MWdo, layer.TWdR ) ;
                info.Pt5P.Bt5Y = self.HWAH( layer.YWda ) ;
                // Et5L is true only when bit 0 of eWdH is clear. For example, 2 gives true and 3
                // gives false.
                info.Et5L = ( layer.eWdH & 1 ) == 0 ;
                info.et55 = null;
                // The layer reaches target only after all of its style fields are filled in.
                target.jtvQ( info ) ;
            }
            /// <summary>
            /// Traces a dim style entry by its mWd9 value. The entry is not passed on.
            /// </summary>
            public void KWAy(
               ygr dimStyle
           )
            {
                __Global.Jbs( "DIMSTYLE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(dimStyle.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
            }
            /// <summary>
            /// Traces a viewport entry by its mWd9 value. The entry is not passed on.
            /// </summary>
            public void pWAk(
               Hgi viewport
           )
            {
                __Global.Jbs( "VPORT  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(viewport.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
            }
            /// <summary>
            /// Traces a text style entry by its mWd9 value. Text shapes copy their own fields and
            /// do not use this entry.
            /// </summary>
            public void LWAq(
               VgE textStyle
           )
            {
                __Global.Jbs( "TEXT STYLE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(textStyle.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
            }
            /// <summary>
            /// Traces an app id entry by its mWd9 value. The entry is not passed on.
            /// </summary>
            public void sWAw(
               fgL appId
           )
            {
                __Global.Jbs( "APPID  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(appId.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
            }
            /// <summary>
            /// Opens a block. It marks the state as inside a block, traces the block name and gWty,
            /// then builds a KPH styled through wWA9 and chooses how to register it by name.
            /// Ordinary blocks use fWtk as their id and go through etvV. Model space uses gWty and
            /// goes through Etv6. Paper space uses gWty and goes through etvV. Entities that follow
            /// are appended to the block that becomes current.
            /// </summary>
            public void xWAE(
               Ygn source
           )
            {
              Jgw self = this;
                // This is set before any output, so the BLOCK line itself is not indented, but
                // every entity up to WWAu is.
                inBlock = true;
                __Global.Jbs( "BLOCK \"" );
                __Global.Jbs( source.lWN2 );
                __Global.Jbs( "\"  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(source.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                KPH block;
                // Upper-casing lets names such as "*Model_Space" match the special cases below.
                string name = LorlaRel.RTL.__Global.UpperCase( source.lWN2 );
                // Any name other than the two special spaces is an ordinary block definition.
                if  ( 
                        name != "*MODEL_SPACE"
                        && name != "*PAPER_SPACE"
                    )
                  {
                      block = new KPH( source.fWtk, oPN.Block ) ;
                      block.ttvA = source.lWN2;
                      block.htvg = source.FWt4.YtOl();
                      self.wWA9( block, source ) ;
                      // The block becomes current only when target accepts it. Otherwise it is
                      // freed, currentBlock keeps its previous value, and entities that follow are
                      // appended to that earlier block.
                      if ( target
                           .etvV( block )
                         )
                        currentBlock = block;
                      else
                      {
                        // FreeObject takes a ref object, so the block goes through an object local
                        // and is cast back afterwards.
                        object tmp = block;
                        LorlaRel.RTL.__Global.FreeObject( ref tmp );
                        block = (KPH)tmp;
                      }
                  }
                  else
                    if ( name == "*MODEL_SPACE" )
                  {
                      // Model space is built from gWty, not fWtk as ordinary blocks are.
                      block = new KPH( source.gWty, oPN.Block ) ;
                      block.ttvA = source.lWN2;
                      block.htvg = source.FWt4.YtOl();
                      self.wWA9( block, source ) ;
                      // Model space goes through Etv6 rather than etvV, and it always becomes
                      // current.
                      target.Etv6( block ) ;
                      currentBlock = block;
                  }
                  else
                    if ( name == "*PAPER_SPACE" )
                  {
                      // Paper space is built the same way as model space but registered through
                      // etvV.
                      block = new KPH( source.gWty, oPN.Block ) ;
                      block.ttvA = source.lWN2;
                      block.htvg = source.FWt4.YtOl();
                      self.wWA9( block, source ) ;
                      // The result of etvV is not checked here, so paper space becomes current
                      // whether or not target accepted it.
                      target.etvV( block ) ;
                      currentBlock = block;
                  }
            }
            /// <summary>
            /// Closes a block. It stops trace indentation and writes ENDBLOCK. currentBlock is then
            /// whatever target returns from btvT, so the block that receives the next entities is
            /// chosen by target.
            /// </summary>
            public void WWAu(
               )
            {
                inBlock = false;
                __Global.Jbs( "ENDBLOCK" );
                __Global.Jbs( "\\n" );
                currentBlock = target.btvT();
            }
            /// <summary>
            /// Converts a LINE record into a KPR: start and end points come from FWt4 and SWtI, and
            /// the third vector is always (0, 0, 1).
            /// </summary>
            public void IWAC(
               bg5 line
           )
            {
              Jgw self = this;
                // Each entity handler starts with this call, so its trace line is indented while
                // inside a block.
                self.eWAT();
                __Global.Jbs( "LINE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(line.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                KPR shape = new KPR( line.gWty, oPN.Line ) ;
                shape.qtvw = line.FWt4.YtOl() ;
                shape.ItvE = line.SWtI.YtOl() ;
                // The line record's CWtc is not read. Every line gets this fixed vector, while
                // rays and xlines copy theirs from CWtc.
                shape.wtvu = __Global.GisPoint3D( 0, 0, 1 ) ;
                self.wWA9( shape, line ) ;
                // This throws if no block has been opened yet, because currentBlock is still null
                // then.
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a POINT record into an APs holding the location from FWt4 and the vector
            /// from CWtc, styles it, and appends it to the current block.
            /// </summary>
            public void iWAh(
               ngD point
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "POINT  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(point.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                APs shape = new APs( point.gWty, oPN.Point ) ;
                shape.Htvk = point.FWt4.YtOl() ;
                shape.ytvq = point.CWtc.YtOl() ;
                self.wWA9( shape, point ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a RAY record into a KPR. SWtI from the record is turned into a second point
            /// by adding the start point. The vector in wtvu comes from CWtc.
            /// </summary>
            public void hWAG(
               Wgx ray
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "RAY  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(ray.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                KPR shape = new KPR( ray.gWty, oPN.Ray ) ;
                shape.qtvw = ray.FWt4.YtOl();
                shape.ItvE = ray.SWtI.YtOl();
                // Only X and Y are offset, and Z stays as read. For example, start (2, 3, 5) and
                // SWtI (1, 0, 0) give a second point of (3, 3, 0).
                shape.ItvE.X = shape.ItvE.X + shape.qtvw.X ;
                shape.ItvE.Y = shape.ItvE.Y + shape.qtvw.Y ;
                shape.wtvu = ray.CWtc.YtOl() ;
                self.wWA9( shape, ray ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an XLINE record the same way as hWAG: SWtI is offset by the start point in
            /// X and Y. Only the oPN kind differs.
            /// </summary>
            public void lWAo(
               Vgk xline
               )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "XLINE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(xline.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                KPR shape = new KPR( xline.gWty, oPN.XLine ) ;
                shape.qtvw = xline.FWt4.YtOl();
                shape.ItvE = xline.SWtI.YtOl();
                shape.ItvE.X = shape.ItvE.X + shape.qtvw.X ;
                shape.ItvE.Y = shape.ItvE.Y + shape.qtvw.Y ;
                shape.wtvu = xline.CWtc.YtOl() ;
                self.wWA9( shape, xline ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an ARC record into a uPO. The center comes from FWt4, three scalar fields
            /// are copied, and the vector comes from CWtc.
            /// </summary>
            public void GWAR(
               ggK arc
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "ARC  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(arc.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                uPO shape = new uPO( arc.gWty, oPN.Arc ) ;
                shape.atvY = arc.FWt4.YtOl() ;
                shape.Qtv1 = arc.IWtY;
                shape.ptvB = arc.wWt1;
                shape.XtvJ = arc.eWtB;
                shape.VtvZ = arc.CWtc.YtOl() ;
                // The flag is true for any non-zero sWtJ, so 1 and -1 both give true.
                shape.Htvm = arc.sWtJ != 0 ;
                self.wWA9( shape, arc ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a CIRCLE record into an nP9 holding the center from FWt4, the scalar from
            /// IWtY and the vector from CWtc.
            /// </summary>
            public void VWAn(
               gg2 circle
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "CIRCLE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(circle.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                nP9 shape = new nP9( circle.gWty, oPN.Circle ) ;
                shape.Mtv8 = circle.FWt4.YtOl() ;
                shape.Jtva = circle.IWtY;
                shape.StvD = circle.CWtc.YtOl() ;
                self.wWA9( shape, circle ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an ELLIPSE record into a CPJ. Three points come from FWt4, SWtI and CWtc,
            /// and three scalars are copied unchanged.
            /// </summary>
            public void yWA8(
               igH ellipse
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "ELLIPSE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(ellipse.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                CPJ shape = new CPJ( ellipse.gWty, oPN.Ellipse ) ;
                shape.atvF = ellipse.FWt4.YtOl() ;
                shape.Dtvr = ellipse.SWtI.YtOl() ;
                shape.mtv4 = ellipse.CWtc.YtOl() ;
                shape.ntvS = ellipse.wWtj;
                shape.Qtvf = ellipse.rWtm;
                shape.Wtvc = ellipse.YWtZ;
                self.wWA9( shape, ellipse ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an LWPOLYLINE record into a KP6. Scalar fields are copied, each vertex is
            /// added through qtvj, and then it is styled and appended. GWAY also calls this for
            /// polyline hatch edges.
            /// </summary>
            public void HWAa(
               XgJ polyline
               )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "LWPOLYLINE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(polyline.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                KP6 shape = new KP6( polyline.gWty, oPN.LwPolyline ) ;
                shape.Vtv2 = polyline.cWWX;
                shape.KtvP = polyline.FWWK;
                shape.ktvL = polyline.oWW0.YtOl() ;
                shape.utvv = (int)( polyline.HWWQ );
                shape.btvU = polyline.vWWV;
                shape.ktv5 = polyline.xWWe;
                // A null vertex list adds no vertices, and the shape is still appended.
                TList<sP3> vertices = polyline.iWWl;
                if  (  vertices != null  )
                  foreach ( sP3 vertex in vertices )
                  {
                      // All vertices share the polyline's RWW3 as their third coordinate, and each
                      // vertex adds its own GtOx as a fourth value. For example, vertices (0, 0)
                      // and (4, 0) with RWW3 = 2 both sit at third coordinate 2.
                      shape.qtvj(
                        __Global.GisPoint3D(
                          vertex.StOs ,
                            vertex.TtOH ,
                            polyline.RWW3 ,
                            vertex.GtOx
                        )
                       ) ;
                  }
                // A positive cWWX replaces gWtG on the source record before wWA9 reads it, so it
                // becomes the line weight code passed to HWAH. For example, cWWX = 2.0 becomes
                // code 2, which maps to a width of 9.0. A zero or negative value leaves gWtG
                // unchanged.
                if ( polyline.cWWX > 0 )
                  polyline.gWtG = (int)(LorlaRel.RTL.__Global.RoundS( polyline.cWWX )) ;
                self.wWA9( shape, polyline ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a POLYLINE record into a vPu. The kind in kWts picks one of four layouts:
            /// 15, 16, 29 or 30. Vertices, and for kind 29 faces, are then added from EWN0. Any
            /// other kind leaves ztU1 unset and adds no vertices, but the shape is still styled and
            /// appended.
            /// </summary>
            public void SWAD(
               NgI polyline
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "POLYLINE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(polyline.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                vPu shape = new vPu( polyline.gWty, oPN.Polyline ) ;
                shape.etUr = polyline.CWtc.YtOl() ;
                // A zero TWNA falls back to the number of entries in EWN0. For example, TWNA = 0
                // with five vertices gives 5, and TWNA = 8 gives 8 whatever the list holds.
                if  ( polyline.TWNA != 0 )
                  shape.rtUB = polyline.TWNA;
                else
                  shape.rtUB = polyline.EWN0.Count;
                shape.NtUJ = polyline.tWNg;
                shape.rtUf = polyline.iWNe;
                shape.htUc = polyline.fWNX;
                shape.YtUI = polyline.vWN3;
                shape.ttUY = polyline.OWNK;
                shape.StUS = polyline.IWNt;
                shape.dtU4 = polyline.lWNQ ;
                { EPS vertex;
              vPn face;
              VPl vertexType;
              TList<pg4> vertices;
              System.Collections.Generic.List<pg4>.Enumerator vertexEnum;
              pg4 source;
                // Kinds 15, 16 and 30 add every entry as an EPS with the same four fields. They
                // differ only in the XPU kind stored in ztU1.
                if  ( polyline.kWts == 15 )
                {
                    shape.ztU1 = XPU.Polyline2D ;
                    vertices = polyline.EWN0;
                    if  (  vertices != null  )
                    {
                      vertexEnum = vertices.GetEnumerator();
                      try {
                        while (vertexEnum.MoveNext()) {
                            source = vertexEnum.Current;
                            // The vertex kind comes from each entry's own kWts through TWA5, so an
                            // unknown value is stored as Vertex2D.
                            vertex =
                              new EPS(
                                 TWA5( source.kWts )
                                ) ;
                            vertex.JtUo = source.oWNi;
                            vertex.rtUR = source.FWt4.YtOl() ;
                            vertex.gtU8 = source.xWWL;
                            vertex.rtUn = source.yWW5;
                            shape.DtUD( vertex ) ;
                    } }
                    finally {
                      vertexEnum.Dispose();
                    }
                  }
                }
                else
                if  ( polyline.kWts == 16 )
                {
                    shape.ztU1 = XPU.Polyline3D ;
                    vertices = polyline.EWN0;
                    if  (  vertices != null  )
                    {
                      vertexEnum = vertices.GetEnumerator();
                      try {
                        while (vertexEnum.MoveNext()) {
                            source = vertexEnum.Current;
                            vertex =
                              new EPS(
                                 TWA5( source.kWts )
                                ) ;
                            vertex.JtUo = source.oWNi;
                            vertex.rtUR = source.FWt4.YtOl() ;
                            vertex.rtUn = source.yWW5;
                            vertex.gtU8 = source.xWWL;
                            shape.DtUD( vertex ) ;
                    } }
                    finally {
                      vertexEnum.Dispose();
                    }
                  }
                }
                else
                if  ( polyline.kWts == 29 )
                {
                    // Polyface entries mix vertices and faces in one list, and each entry is
                    // sorted by its kind as it is read.
                    shape.ztU1 = XPU.Polyface ;
                    vertices = polyline.EWN0;
                    if  (  vertices != null  )
                    {
                      vertexEnum = vertices.GetEnumerator();
                      try {
                        while (vertexEnum.MoveNext()) {
                            source = vertexEnum.Current;
                            // Entries of any kind other than PfaceVertex or PfaceFace are skipped
                            // in a polyface.
                            vertexType = TWA5( source.kWts );
                            if  ( vertexType == VPl.PfaceVertex )
                            {
                                vertex =
                                  new EPS(
                                     vertexType
                                    ) ;
                                vertex.JtUo = source.oWNi;
                                vertex.rtUR = source.FWt4.YtOl() ;
                                vertex.rtUn = source.yWW5;
                                vertex.gtU8 = source.xWWL;
                                shape.DtUD( vertex ) ;
                            }
                            else
                            if  ( vertexType == VPl.PfaceFace )
                            {
                                // A face always holds four indices, each narrowed to short. An
                                // index outside the short range does not keep its value.
                                face = new vPn() ;
                                face.dtUG = new short[4];
                                face.dtUG[0] = (short)source.BWWU;
                                face.dtUG[1] = (short)source.WWWO;
                                face.dtUG[2] = (short)source.GWWz;
                                face.dtUG[3] = (short)source.dWNd;
                                shape.TtUF( face ) ;
                            }
                    } }
                    finally {
                      vertexEnum.Dispose();
                    }
                  }
                }
                else
                if  ( polyline.kWts == 30 )
                {
                    shape.ztU1 = XPU.Mesh ;
                    vertices = polyline.EWN0;
                    if  (  vertices != null  )
                    {
                      vertexEnum = vertices.GetEnumerator();
                      try {
                        while (vertexEnum.MoveNext()) {
                            source = vertexEnum.Current;
                            vertex =
                              new EPS(
                                 TWA5( source.kWts )
                                ) ;
                            vertex.JtUo = source.oWNi;
                            vertex.rtUR = source.FWt4.YtOl() ;
                            vertex.rtUn = source.yWW5;
                            vertex.gtU8 = source.xWWL;
                            shape.DtUD( vertex ) ;
                    } }
                    finally {
                      vertexEnum.Dispose();
                    }
                  }
                } }
                // Styling comes after all vertices are added, which matters when GWAY calls this
                // handler for a hatch edge.
                self.wWA9( shape, polyline ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a SPLINE record into a yPp. Five scalar fields are copied and the vector is
            /// fixed at (0, 0, 1). Two point lists and two number lists are then added, in record
            /// order. Each null list is skipped.
            /// </summary>
            public void vWAF(
               Igp spline
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "SPLINE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(spline.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                yPp shape = new yPp( spline.gWty, oPN.Spline ) ;
                // The spline record's CWtc is not read. The vector is always this fixed value.
                shape.stU7 =
                  __Global.GisPoint3D(
                    0 ,
                    0 ,
                    1
                    ) ; ;
                shape.ntUx = spline.CWN7;
                shape.PtUk = spline.EWNy;
                shape.AtUq = spline.HWNx;
                shape.PtUw = spline.SWNk;
                shape.etUy = spline.tWNp ;
                { TList<fP0>
              points;
              System.Collections.Generic.List<fP0>.Enumerator pointEnum;
              fP0 point;
                // Points from TWNh are added through BtUM, as three coordinates each.
                points = spline.TWNh;
                if  (  points != null  )
                {
                  pointEnum = points.GetEnumerator();
                  try {
                    while (pointEnum.MoveNext()) {
                        point = pointEnum.Current;
                        shape.BtUM(
                          __Global.GisPoint3D(
                             point.ttOT ,
                             point.rtO9 ,
                             point.QtOM
                            )
                         ) ;
                  } }
                  finally {
                    pointEnum.Dispose();
                  }
                }
                // Points from GWNG are added through xtUs, after all of the TWNh points.
                points = spline.GWNG;
                if  (  points != null  )
                {
                  pointEnum = points.GetEnumerator();
                  try {
                    while (pointEnum.MoveNext()) {
                        point = pointEnum.Current;
                        shape.xtUs(
                          __Global.GisPoint3D(
                             point.ttOT ,
                             point.rtO9 ,
                             point.QtOM
                            )
                         ) ;
                  } }
                  finally {
                    pointEnum.Dispose();
                  }
                } }
                // Numbers from YWNu are added through LtUH in their original order.
                TList<double> values = spline.YWNu;
                System.Collections.Generic.List<double>.Enumerator valueEnum;
                double value;
                if  (  values != null  )
                {
                  valueEnum = values.GetEnumerator();
                  try {
                    while (valueEnum.MoveNext()) {
                        value = valueEnum.Current;
                        shape.LtUH( value ) ;
                } }
                finally {
                  valueEnum.Dispose();
                }
                }
                // Numbers from MWNC are added through OtUp in their original order.
                values = spline.MWNC;
                if  (  values != null  )
                {
                  valueEnum = values.GetEnumerator();
                  try {
                    while (valueEnum.MoveNext()) {
                        value = valueEnum.Current;
                        shape.OtUp( value ) ;
                } }
                finally {
                  valueEnum.Dispose();
                }
                }
                self.wWA9( shape, spline ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an INSERT record into an EPY. The trace line shows the name of the block
            /// record that the insert refers to. Location, scale, the scalar in rWWd and the vector
            /// are copied. When the block record is found, its mWd9 and iWi9 are copied too. Any
            /// values listed in RWWb are copied to ytOe.
            /// </summary>
            public void xWAr(
               mg9 insert
           )
            {
              Jgw self = this;
              int i;
                self.eWAT();
                __Global.Jbs( "INSERT  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(insert.gWty), 2 ) ) );
                __Global.Jbs( " BLOCK \"" );
                // The name comes from the reader through KWge, using the insert's EWWA value as
                // the key into the block record table.
                __Global.Jbs( 
                   (reader as Bgv)
                       .KWge( jgX.BlockRecord ,  insert.EWWA.BtOq )
                  );
                __Global.Jbs( "\"\\n" );
                EPY shape = new EPY( insert.gWty, oPN.Insert ) ;
                shape.mtON = insert.FWt4.YtOl() ;
                // The three scale factors come from three separate fields and are packed into one
                // point.
                shape.EtOA =
                  __Global.GisPoint3D(
                    insert.HWtU ,
                    insert.HWtO ,
                    insert.lWtz
                    ) ; ;
                shape.AtOg = insert.rWWd;
                shape.CtOQ = insert.CWtc.YtOl() ;
                // The same key is looked up again through DWgQ, which gives the record object
                // instead of its name.
                object found = 
                   (reader as Bgv)
                       .DWgQ( jgX.BlockRecord ,  insert.EWWA.BtOq );
                // A null result skips the block fields, leaving dtOb and rtOV as the EPY was
                // built.
                ogC blockRecord = (ogC)found;
                if  ( blockRecord != null )
                {
                    shape.dtOb = blockRecord.mWd9;
                    shape.rtOV = blockRecord.iWi9.YtOl() ;
                }
                else
                  blockRecord = null;
                // ytOe stays untouched when RWWb is null. An empty RWWb gives an empty list, not
                // null.
                if  (  insert.RWWb != null  )
                {
                  shape.ytOe =
                    new TList<ulong>();
                    for ( i = 0 ; i <= insert.RWWb.Count-1 ; i++ )
                        shape.ytOe.Add( insert.RWWb[i].BtOq ) ;
                }
                self.wWA9( shape, insert ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a TRACE record into a QP4 with four corner points and the vector from CWtc.
            /// </summary>
            public void EWAS(
               Egb trace
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "TRACE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(trace.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                QP4 shape = new QP4( trace.gWty, oPN.Trace ) ;
                shape.otUK = trace.FWt4.YtOl() ;
                shape.ctU0 = trace.SWtI.YtOl() ;
                shape.atU6 = trace.HWtP.YtOl() ;
                shape.wtUl = trace.tWtL.YtOl() ;
                shape.btUT = trace.CWtc.YtOl() ;
                self.wWA9( shape, trace ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a 3DFACE record into a cPI. It copies the same four corners and vector as a
            /// trace, plus AWt5 into StU9.
            /// </summary>
            public void QWA4(
               SgR face
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "3DFACE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(face.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                cPI shape = new cPI( face.gWty, oPN.Face3D ) ;
                shape.otUK = face.FWt4.YtOl() ;
                shape.ctU0 = face.SWtI.YtOl() ;
                shape.atU6 = face.HWtP.YtOl() ;
                shape.wtUl = face.tWtL.YtOl() ;
                shape.btUT = face.CWtc.YtOl() ;
                // StU9 is the only field a face copies that traces and solids do not.
                shape.StU9 = face.AWt5;
                self.wWA9( shape, face ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a SOLID record with the same QP4 shape and field copying as EWAS. Only the
            /// oPN kind is different.
            /// </summary>
            public void HWAf(
               Jgs solid
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "SOLID  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(solid.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                QP4 shape = new QP4( solid.gWty, oPN.Solid ) ;
                shape.otUK = solid.FWt4.YtOl() ;
                shape.ctU0 = solid.SWtI.YtOl() ;
                shape.atU6 = solid.HWtP.YtOl() ;
                shape.wtUl = solid.tWtL.YtOl() ;
                shape.btUT = solid.CWtc.YtOl() ;
                self.wWA9( shape, solid ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an MTEXT record into an fPo. Both points and the text fields are copied
            /// straight across, with none of the point swapping that TEXT, ATTRIB and ATTDEF do.
            /// </summary>
            public void QWAc(
               RgG text
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "MTEXT  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(text.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                fPo shape = new fPo( text.gWty, oPN.MText ) ;
                shape.GtUW = text.FWt4.YtOl() ;
                shape.ftUN = text.SWtI.YtOl() ;
                shape.StUA = text.hWWn;
                shape.VtUb = text.dWW8;
                shape.KtUV = text.lWWR;
                shape.etUQ = text.SWWa;
                shape.jtUe = text.fWWS;
                shape.BtUX = text.vWW4;
                shape.vtU3 = text.CWtc.YtOl() ;
                self.wWA9( shape, text ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a TEXT record into an fPo. The record's two points are stored in GtUW and
            /// ftUN, and which point goes where depends on the alignment.
            /// </summary>
            public void EWAI(
               tg6 text
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "TEXT  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(text.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                fPo shape = new fPo( text.gWty, oPN.Text ) ;
                shape.GtUW = text.FWt4.YtOl() ;
                shape.ftUN = text.SWtI.YtOl() ;
                // By default GtUW gets FWt4 and ftUN gets SWtI. Any alignment other than
                // baseline-left can swap them. Middle is listed separately, so it always goes on
                // to the inner test.
                if
                   (
                     !(
                       ( text.vWW4 == APW.Baseline )
                       && ( text.fWWS == KPG.Left )
                     )
                     ||
                     ( text.fWWS == KPG.Middle )
                   )
                {
                  // Aligned and Fit keep the default order, and every other justification is
                  // swapped. For example, Left on Baseline keeps the order, Center on Baseline
                  // swaps it, and Aligned keeps it.
                  if  
                     (
                       (
                         text.fWWS != KPG.Aligned
                       )
                       && ( text.fWWS != KPG.Fit )
                     )
                  {
                    shape.ftUN = text.FWt4.YtOl() ;
                    shape.GtUW = text.SWtI.YtOl() ;
                  }
                }
                shape.StUA = text.hWWn;
                shape.VtUb = text.dWW8;
                shape.KtUV = text.lWWR;
                shape.etUQ = text.SWWa;
                shape.jtUe = text.fWWS;
                shape.BtUX = text.vWW4;
                shape.vtU3 = text.CWtc.YtOl() ;
                self.wWA9( shape, text ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a HATCH record into a yP1. Each boundary loop's edges are sent through the
            /// ordinary entity handlers into a scratch block. The resulting shapes are then moved
            /// into a KPZ loop attached to the hatch. The hatch itself is appended to the block
            /// that was current before.
            /// </summary>
            public void GWAY(
               Ygl hatch
               )
            {
                Jgw self = this;
                self.eWAT();
                __Global.Jbs( "HATCH  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(hatch.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                yP1 shape = new yP1( hatch.gWty, oPN.Hatch ) ;
                shape.LtUv = hatch.CWtc.YtOl() ;
                shape.ntUU = hatch.tWNS;
                shape.wtUz = hatch.wWN1;
                shape.ctOd = hatch.GWNB;
                shape.BtUO = hatch.vWNY;
                {
              KPZ loop;
              // The scratch block has id 0 and is never registered with target. It only collects
              // the edge shapes of one loop at a time.
              KPH tempBlock =
                new KPH( 0 ,  oPN.Block )
               ;
              // Saving the current block lets the finally clause restore it. Without that, the
              // hatch and every later entity would go into the scratch block.
              KPH savedBlock = currentBlock;
                try
                {
                    // From here on, each entity handler called for an edge appends to the scratch
                    // block and writes its own trace line after the HATCH line.
                    currentBlock = tempBlock;
                    TList<egU>
                  loops;
                  System.Collections.Generic.List<egU>.Enumerator loopEnum;
                  egU sourceLoop;
                    loops = hatch.OWNm;
                    if  (  loops != null  )
                    {
                      loopEnum = loops.GetEnumerator();
                      try {
                        while (loopEnum.MoveNext()) {
                            sourceLoop = loopEnum.Current;
                            // Each loop is built from AWN8 and takes UWNa as gtUP before its edges
                            // are converted.
                            loop =
                              new KPZ(
                                 sourceLoop.AWN8
                                ) ;
                            loop.gtUP = sourceLoop.UWNa;
                            {
                        TList<Nge> edges;
                        System.Collections.Generic.List<Nge>.Enumerator edgeEnum;
                        Nge edge;
                        NgN edgeType;
                            edges = sourceLoop.AWND;
                            if  (  edges != null  )
                            {
                              edgeEnum = edges.GetEnumerator();
                              try {
                                while (edgeEnum.MoveNext()) {
                                    edge = edgeEnum.Current;
                                    edgeType = edge.xWtx;
                                    // Only polyline, spline, ellipse, arc and line edges are
                                    // converted, and other edge kinds are dropped. Each edge is
                                    // also styled through wWA9 using the edge record itself.
                                    switch ( edgeType )
                                {
                                  case NgN.LwPolyline : self.HWAa( edge as XgJ ) ; break ;
                                  case NgN.Polyline : self.SWAD( edge as NgI ) ; break ;
                                  case NgN.Spline : self.vWAF( edge as Igp ) ; break ;
                                  case NgN.Ellipse : self.yWA8( edge as igH ) ; break ;
                                  case NgN.Arc : self.GWAR( edge as ggK ) ; break ;
                                  case NgN.Line : self.IWAC( edge as bg5 ) ; break ;
                                  default : break ;
                                }
                              } }
                              finally {
                                edgeEnum.Dispose();
                              }
                            }
                        }
                            // Once a loop's edges have been converted, the shapes are collected
                            // from the scratch block.
                            TList<aPK> shapes =
                              tempBlock.atvb;
                            if  (  shapes != null  )
                            {
                              System.Collections.Generic.List<aPK>.Enumerator shapeEnum = shapes.GetEnumerator();
                              try {
                                while (shapeEnum.MoveNext()) {
                                    aPK item = shapeEnum.Current;
                                    // Each edge shape is linked to the hatch through gtvi, and the
                                    // Rtvd value that wWA9 set is cleared.
                                    item.gtvi = shape;
                                    item.Rtvd = null;
                                    loop.ptUj(
                                        item
                                    ) ;
                            } }
                              finally {
                                shapeEnum.Dispose();
                              }
                            }
                            // The scratch block is emptied after each loop so the next loop starts
                            // with only its own edges.
                            tempBlock.atvb.Clear();
                            shape.atU5( loop ) ;
                    } }
                    finally {
                      loopEnum.Dispose();
                    }
                  }
                }
                finally
                {
                  // This runs even if an edge conversion throws, so currentBlock always returns to
                  // the saved block, and the scratch block is freed.
                  currentBlock = savedBlock;
                    object tmp = tempBlock;
                    LorlaRel.RTL.__Global.FreeObject( ref tmp );
                    tempBlock = (KPH)tmp;
                }
                }
                // These two fields are copied only after all loops are built. The hatch's own
                // styling comes next.
                shape.TtOt = hatch.UWNZ;
                shape.TtOW = hatch.TWNr;
                // The hatch is appended to the restored block, the same block that was current
                // before GWAY began.
                self.wWA9( shape, hatch ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an ATTRIB record into an fPo, using the same point swapping rule as EWAI
            /// and copying EWWC into ytUg as well.
            /// </summary>
            public void AWA1(
               Egf attrib
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "ATTRIB  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(attrib.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                fPo shape = new fPo( attrib.gWty, oPN.Attrib ) ;
                shape.GtUW = attrib.FWt4.YtOl() ;
                shape.ftUN = attrib.SWtI.YtOl() ;
                if
                   (
                     !(
                       ( attrib.vWW4 == APW.Baseline )
                       && ( attrib.fWWS == KPG.Left )
                     )
                     ||
                     ( attrib.fWWS == KPG.Middle )
                   )
                {
                  if  
                     (
                       (
                         attrib.fWWS != KPG.Aligned
                       )
                       && ( attrib.fWWS != KPG.Fit )
                     )
                  {
                    shape.ftUN = attrib.FWt4.YtOl() ;
                    shape.GtUW = attrib.SWtI.YtOl() ;
                  }
                }
                shape.StUA = attrib.hWWn;
                // ytUg is the one field attributes copy that plain text does not, taken here from
                // EWWC.
                shape.ytUg = attrib.EWWc;
                shape.VtUb = attrib.dWW8;
                shape.KtUV = attrib.lWWR;
                shape.etUQ = attrib.SWWa;
                shape.jtUe = attrib.fWWS;
                shape.BtUX = attrib.vWW4;
                shape.vtU3 = attrib.CWtc.YtOl() ;
                self.wWA9( shape, attrib ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an ATTDEF record the same way as AWA1, except that ytUg comes from QWW1.
            /// </summary>
            public void oWAB(
               fgW attdef
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "ATTDEF  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(attdef.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                fPo shape = new fPo( attdef.gWty, oPN.AttDef ) ;
                shape.GtUW = attdef.FWt4.YtOl() ;
                shape.ftUN = attdef.SWtI.YtOl() ;
                if
                   (
                     !(
                       ( attdef.vWW4 == APW.Baseline )
                       && ( attdef.fWWS == KPG.Left )
                     )
                     ||
                     ( attdef.fWWS == KPG.Middle )
                   )
                {
                  if  
                     (
                       (
                         attdef.fWWS != KPG.Aligned
                       )
                       && ( attdef.fWWS != KPG.Fit )
                     )
                  {
                    shape.ftUN = attdef.FWt4.YtOl() ;
                    shape.GtUW = attdef.SWtI.YtOl() ;
                  }
                }
                shape.StUA = attdef.hWWn;
                shape.ytUg = attdef.QWW1;
                shape.VtUb = attdef.dWW8;
                shape.KtUV = attdef.lWWR;
                shape.etUQ = attdef.SWWa;
                shape.jtUe = attdef.fWWS;
                shape.BtUX = attdef.vWW4;
                shape.vtU3 = attdef.CWtc.YtOl() ;
                self.wWA9( shape, attdef ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Traces a layout with its quoted name and mWd9 value. The layout itself is not passed
            /// on.
            /// </summary>
            public void MWAJ(
               Ng8 layout
               )
            {
                __Global.Jbs( "LAYOUT \"" );
                __Global.Jbs( layout.AWds );
                __Global.Jbs( "\"  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(layout.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
            }
            /// <summary>
            /// Converts a LEADER record into a QPf. It copies one point and the value in OWWy, then
            /// adds each vertex through atvz.
            /// </summary>
            public void nWAm(
               XgO leader
            )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "LEADER  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(leader.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                QPf shape = new QPf( leader.gWty, oPN.Leader ) ;
                shape.ftUd = leader.wWWw.YtOl() ;
                shape.ztUi = leader.OWWy;
                { TList<fP0>
              vertices;
              System.Collections.Generic.List<fP0>.Enumerator vertexEnum;
              fP0 vertex;
                vertices = leader.wWWo;
                if  (  vertices != null  )
                {
                  vertexEnum = vertices.GetEnumerator();
                  try {
                    while (vertexEnum.MoveNext()) {
                        vertex = vertexEnum.Current;
                        // Leader vertices use only their first two coordinates. The third
                        // coordinate and the fourth value are both fixed at 0, and the vertex's
                        // own rtO9 partner QtOM is not read.
                        shape.atvz(
                          __Global.GisPoint3D(
                             vertex.ttOT ,
                             vertex.rtO9 ,
                             0 ,
                             0
                            )
                         ) ;
                } } finally {
                  vertexEnum.Dispose();
                }
                } }
                self.wWA9( shape, leader ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a color entry with dWAM and registers it with target under its mWd9 value,
            /// cast to uint. No shape is created, and currentBlock is not used.
            /// </summary>
            public void dWAZ(
               tgA dbColor
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "DBCOLOR  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(dbColor.mWd9), 2 ) ) );
                __Global.Jbs( "\\n" );
                iPe colr = self.dWAM( dbColor.DWiM ) ;
                // The key is mWd9 narrowed to uint, so target stores the color under that number.
                target
                  .Stve(   (uint)( dbColor.mWd9 ) ,
         
            colr
                    )    ;
            }
            /// <summary>
            /// Converts an aligned dimension into a JPm by copying five points in order.
            /// </summary>
            public void QWAj(
               vgu dimension
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "DIMENSION ALIGNED  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(dimension.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                JPm shape = new JPm( dimension.gWty, oPN.DimAligned ) ;
                shape.gtvC = dimension.RWAb.YtOl() ;
                shape.ntvh = dimension.KWAV.YtOl() ;
                shape.atvG = dimension.NWNv.YtOl() ;
                shape.etvo = dimension.UWNU.YtOl() ;
                shape.ytvn = dimension.oWAN.YtOl() ;
                self.wWA9( shape, dimension ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a linear dimension with the same five point copies as QWAj. Only the oPN
            /// kind differs.
            /// </summary>
            public void lWA2(
               IgZ dimension
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "DIMENSION LINEAR  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(dimension.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                JPm shape = new JPm( dimension.gWty, oPN.DimLinear ) ;
                shape.gtvC = dimension.RWAb.YtOl() ;
                shape.ntvh = dimension.KWAV.YtOl() ;
                shape.atvG = dimension.NWNv.YtOl() ;
                shape.etvo = dimension.UWNU.YtOl() ;
                shape.ytvn = dimension.oWAN.YtOl() ;
                self.wWA9( shape, dimension ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts an ordinate dimension with the same five points, plus bWNO copied into
            /// VtvR.
            /// </summary>
            public void oWAP(
               Lg1 dimension
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "DIMENSION ORDINATE  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(dimension.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                JPm shape = new JPm( dimension.gWty, oPN.DimOrdinate ) ;
                shape.gtvC = dimension.RWAb.YtOl() ;
                shape.ntvh = dimension.KWAV.YtOl() ;
                shape.atvG = dimension.NWNv.YtOl() ;
                shape.etvo = dimension.UWNU.YtOl() ;
                shape.VtvR = dimension.bWNO;
                shape.ytvn = dimension.oWAN.YtOl() ;
                self.wWA9( shape, dimension ) ;
                currentBlock.AtvW( shape );
            }
            /// <summary>
            /// Converts a diametric dimension into a JPm with five points and bWNO. Two of its
            /// points are assigned in a different order from the other dimension handlers.
            /// </summary>
            public void LWAL(
               mgY dimension
           )
            {
              Jgw self = this;
                self.eWAT();
                __Global.Jbs( "DIMENSION DIAMETRIC  " );
                __Global.Jbs( LorlaRel.RTL.__Global.LowerCase( "0x" + LorlaRel.RTL.__Global.IntToHex( (int)(dimension.gWty), 2 ) ) );
                __Global.Jbs( "\\n" );
                JPm shape = new JPm( dimension.gWty, oPN.DimDiametric ) ;
                shape.gtvC = dimension.RWAb.YtOl() ;
                // Unlike the aligned, linear and ordinate handlers, ntvh takes NWNv here and atvG
                // takes KWAV.
                shape.ntvh = dimension.NWNv.YtOl() ;
                shape.atvG = dimension.KWAV.YtOl() ;
                shape.etvo = dimension.UWNU.YtOl() ;
                shape.VtvR = dimension.bWNO;
                shape.ytvn = dimension.oWAN.YtOl() ;
                self.wWA9( shape, dimension ) ;
                currentBlock.AtvW( shape );
            }
        }
    }
}
