#if !JAVA_RUNTIME
using System;
#endif
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.XML;
using LorlaRel;
using __Global = LorlaRel.RTL.__Global;
namespace Internal {
   #pragma warning disable 1591
   internal class FlyFileWriter {
   public LorlaRel.RENNORIX.DRAROVEL_3DFlyOver FlyOver ;
   public FlyFileWriter(  ) {
   } // end of constructor FlyFileWriter.Create
   public void SaveToFile(  string a  ) {
      DRAROVEL_FileStream u = default( DRAROVEL_FileStream );
      DRAROVEL_SAXWriter j = default( DRAROVEL_SAXWriter );
      DRAROVEL_SAXAttributes atts = default( DRAROVEL_SAXAttributes );
      #pragma warning disable 219
      var k = default( LorlaRel.RENNORIX.DRAROVEL_3DCamera );
      var w = default( System.Text.StringBuilder );
      int i ;
      #pragma warning restore 219

      if ( FlyOver == null ) {
         return ;
      }
      u = new DRAROVEL_FileStream( a, 65280u ) ;
      try {
         j = new DRAROVEL_SAXWriter( u ) ;
         atts = new DRAROVEL_SAXAttributes( ) ;
         w = new System.Text.StringBuilder( ) ;
         try {
            j.StartDocument(  ) ;
            j._XMLDecl( "1.0", "UTF-8", "yes" ) ;
            j.StartElement( "", "LorlaRel_FlyOver", "LorlaRel_FlyOver", atts ) ;
            j.StartElement( "", "Settings", "Settings", atts ) ;
            j.StartElement( "", "PathType", "PathType", atts ) ;
            switch ( FlyOver.PathType ) {
               case LorlaRel.RENNORIX.DRAROVEL_3DPathType.Linear : {
                  j.Characters( "Linear" ) ;
                  break ;
               }
               case LorlaRel.RENNORIX.DRAROVEL_3DPathType.CubicSplines : {
                  j.Characters( "CubicSplines" ) ;
                  break ;
               }
            }
            j.EndElement( "", "PathType", "PathType" ) ;
            j.StartElement( "", "FPS", "FPS", atts ) ;
            j.Characters( LorlaRel.RTL.__Global.IntToStr( FlyOver.FPS ) ) ;
            j.EndElement( "", "FPS", "FPS" ) ;
            j.StartElement( "", "TimeSpan", "TimeSpan", atts ) ;
            j.Characters( LorlaRel.RTL.__Global.DotFloatToStr( FlyOver.TimeSpan ) ) ;
            j.EndElement( "", "TimeSpan", "TimeSpan" ) ;
            j.StartElement( "", "AutoSpeed", "AutoSpeed", atts ) ;
            if (FlyOver.AutoSpeed) {
                  j.Characters( LorlaRel.RTL.__Global.UpperCase( "yes" ) ) ;
               }
            else {
               j.Characters(LorlaRel.RTL.__Global.UpperCase("no"));}
            j.EndElement(       "", "AutoSpeed", "AutoSpeed" ) ;
            j.StartElement( "", "Looped", "Looped", atts ) ;
            if ( FlyOver.Looped ) {
                  j.Characters( LorlaRel.RTL.__Global.UpperCase( "yes" ) ) ;
               }
            else {
               j.Characters(LorlaRel.RTL.__Global.UpperCase("no"));}
            j.EndElement( "", "Looped", "Looped" ) ;
            j.EndElement( "", "Settings", "Settings" ) ;
            j.StartElement( "", "Cameras", "Cameras", atts ) ;
            for (i = 0; i < FlyOver.Count; i++)  {
                  k = FlyOver[i];
               atts.Clear(    ) ;
               atts.AddAttribute( "", "name", "name", "", k.Name ) ;
               if ( k.Active ) {
                     atts.AddAttribute( "", "active", "active", "", "yes" ) ;
                  }
               else {
                  atts.AddAttribute(       "", "active", "active", "", "no");}
               j.StartElement( "", "Camera", "Camera", atts ) ;
               atts.Clear(    ) ;
               j.StartElement( "", "Position", "Position", atts ) ;
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Position.X ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Position.Y ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Position.Z ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Position.M ) );
               j.Characters( w.ToString(   ) )         ;
               w.Clear(   ) ;
               j.EndElement(          "", "Position", "Position" ) ;
               j.StartElement( "", "PositionEx", "PositionEx", atts ) ;
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.PositionEx.X ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.PositionEx.Y ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.PositionEx.Z ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.PositionEx.M ) );
               j.Characters( w.ToString(   ) )         ;
               w.Clear(   ) ;
               j.EndElement(          "", "PositionEx", "PositionEx" );
               j.StartElement( "", "Rotation", "Rotation", atts )      ;
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Rotation.X ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Rotation.Y ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Rotation.Z ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Rotation.M ) );
               j.Characters( w.ToString(   ) )         ;
               w.Clear(   ) ;
               j.EndElement(          "", "Rotation", "Rotation" ) ;
               j.StartElement( "", "Reference", "Reference", atts )    ;
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Reference.X ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Reference.Y ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Reference.Z ) );
               w.Append( ' ' );
               w.Append( LorlaRel.RTL.__Global.DotFloatToStr( k.Reference.M ) );
               j.Characters( w.ToString(   ) )         ;
               w.Clear(   ) ;
               j.EndElement(          "", "Reference", "Reference" ) ;
               j.EndElement(          "", "Camera", "Camera" )       ;
            }
            j.EndElement( "", "Cameras", "Cameras" ) ;
            j.EndElement( "", "LorlaRel_FlyOver", "LorlaRel_FlyOver" ) ;
            j.EndDocument(  ) ;
         }
         finally {
            object obj = w ;
            __Global.FreeObject( ref obj ) ;
            obj = atts ;
            __Global.FreeObject( ref obj ) ;
            obj = j ;
            __Global.FreeObject( ref obj ) ;
         }
      }
      finally {
         object obj = u ;
         __Global.FreeObject( ref obj ) ;
      }
   }

   public void LoadFromFile( string a ) {
      FlyOverXmlHandler lc = default( FlyOverXmlHandler );

      if ( FlyOver == null ) {
         return ;
      }
      lc = new FlyOverXmlHandler( ) ;
      try {
         lc.FlyOver = FlyOver ;
         lc.LoadFromFile( a ) ;
      }
      finally {
         object obj = lc ;
         __Global.FreeObject( ref obj ) ;
      }
   }

   }

   #pragma warning restore 1591
} // end of namespace Internal
