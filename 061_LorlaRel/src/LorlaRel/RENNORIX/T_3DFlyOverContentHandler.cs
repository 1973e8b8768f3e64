/*
 * Builds a fly-over description from XML by reacting to SAX parser events. StartElement records in
 * `segment` whether the parser is inside Settings (1) or Cameras (2), and in `feature` which child
 * element is open. Characters then reads that element's text into `FlyOver` or into the `camera`
 * being assembled. EndElement hands the assembled camera to `FlyOver` when a Camera element
 * closes. `FlyOver` must be assigned before parsing starts, because every callback writes to it.
 */
using System;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Content handler for DRAROVEL_3DFlyOverSAXReader class.
    /// </summary>
    internal class T_3DFlyOverContentHandler : LorlaRel.XML.DRAROVEL_SAXContentHandler
    {
      #region  T3DFlyOverContentHandler

        /// <summary>
        /// Accumulates the values of the Camera element currently being read, until EndElement
        /// passes it to AddCamera.
        /// </summary>
        internal DRAROVEL_3DCamera camera ;
        /// <summary>
        /// Segment is 0 until Settings or Cameras opens, so elements before either are ignored.
        /// </summary>
        internal int          segment ;
        internal int          feature ;
        public  DRAROVEL_3DFlyOver FlyOver ;

        /// <inheritdoc/>
        public override void StartElement ( string                     _uri       ,
                                            string                     _lname     ,
                                            string                     _qname     ,
                                            LorlaRel.XML.IVBSAXAttributes _attribs
                                          )
        {
          // Section names are tested first, so Settings and Cameras switch the segment whichever
          // section is currently open.
          if ( CompareText( _lname, "Settings" ) == 0 )
            segment = 1 ;
          else if ( CompareText( _lname, "Cameras" ) == 0 )
            segment = 2 ;
          else if ( segment == 1 ) {
            // An unrecognised element sets feature to 0, which no case in Characters handles, so
            // its text is skipped.
            if ( CompareText( _lname, "PathType" ) == 0 )
              feature = 1 ;
            else if ( CompareText( _lname, "FPS" ) == 0 )
              feature = 2 ;
            else if ( CompareText( _lname, "TimeSpan" ) == 0 )
              feature = 3 ;
            else if ( CompareText( _lname, "AutoSpeed" ) == 0 )
              feature = 4 ;
            else if ( CompareText( _lname, "Looped" ) == 0 )
              feature = 5 ;
            else
              feature = 0 ;
          }
          else if ( segment == 2 ) {
            // Camera reads its attributes by position: index 0 is the name and index 1 is the
            // active flag, where only "yes" gives true.
            if ( CompareText( _lname, "Camera" ) == 0 ) {
              camera.Name = _attribs.GetValue( 0 ) ;
              if ( CompareText( _attribs.GetValue( 1 ), "yes" ) == 0 )
                camera.Active = true ;
              else
                camera.Active = false ;
            }
            else if ( CompareText( _lname, "Position" ) == 0 )
              feature = 1 ;
            else if ( CompareText( _lname, "PositionEx" ) == 0 )
              feature = 2 ;
            else if ( CompareText( _lname, "Rotation" ) == 0 )
              feature = 3 ;
            else if ( CompareText( _lname, "Reference" ) == 0 )
              feature = 4;
            else
              feature = 0 ;
          }
        }

        /// <inheritdoc/>
        public override void Characters ( string _chars )
        {
          if ( segment == 1 ) {
            switch ( feature ) {
              case 1 :  // segment - PathType
                // Any value other than "Linear" selects CubicSplines.
                if ( CompareText( _chars, "Linear" ) == 0 )
                  FlyOver.PathType = DRAROVEL_3DPathType.Linear ;
                else
                  FlyOver.PathType = DRAROVEL_3DPathType.CubicSplines ;
                break ;
              case 2 :  // segment - FPS
                FlyOver.FPS = StrToInt( _chars ) ;
                break ;
              case 3 :  // segment - TimeSpan
                FlyOver.TimeSpan = DotStrToFloat( _chars ) ;
                break ;
              case 4 :  // segment - AutoSpeed
                // Any text other than "yes" turns AutoSpeed off.
                if ( CompareText( _chars, "yes" ) == 0 )
                  FlyOver.AutoSpeed = true ;
                else
                  FlyOver.AutoSpeed = false ;
                break ;
              case 5 :  // segment - Looped
                if ( CompareText( _chars, "yes" ) == 0 )
                  FlyOver.Looped = true ;
                else
                  FlyOver.Looped = false ;
                break ;
            }
          }
          else if ( segment == 2 ) {
            // Camera text holds four space-separated numbers, for example "1.5 2 0 1", which gives
            // X=1.5, Y=2, Z=0 and M=1.
            DRAROVEL_Tokenizer tkz = new DRAROVEL_Tokenizer() ;
            DRAROVEL_Point3D   p ;
            try {
              tkz.Execute( _chars, new char[]{ ' ' } ) ;
              p.X = DotStrToFloat( tkz.Result[ 0 ] ) ;
              p.Y = DotStrToFloat( tkz.Result[ 1 ] ) ;
              p.Z = DotStrToFloat( tkz.Result[ 2 ] ) ;
              p.M = DotStrToFloat( tkz.Result[ 3 ] ) ;
            }
            finally {
              // FreeObject takes an object by reference, so the tokenizer passes through an object
              // variable and is cast back afterwards. Running in finally frees it even if parsing
              // a token throws.
              object obj = tkz ;
              FreeObject( ref obj ) ;
              tkz = ( DRAROVEL_Tokenizer ) obj ;
            }
            // The open element decides which camera vector receives the parsed point.
            switch ( feature ) {
              case 1 :
                camera.Position = p ;
                break ;
              case 2 :
                camera.PositionEx = p ;
                break ;
              case 3 :
                camera.Rotation = p ;
                break ;
              case 4 :
                camera.Reference = p ;
                break ;
            }
          }
        }

        /// <inheritdoc/>
        public override void EndElement(
                                   string _uri,
                                   string _lname,
                                   string _qname
                                     )
        {
          // Only the closing Camera tag acts, adding the camera with the values gathered since its
          // start tag.
          if ( CompareText( _lname, "Camera" ) == 0 )
            FlyOver.AddCamera( camera ) ;
        }

      #endregion  T3DFlyOverContentHandler
    }
}
