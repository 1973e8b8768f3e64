/*
 * Wraps a WinForms CheckBox behind the IGIS_PvlCheckBox interface so portable code can read and
 * set its checked state, caption and font. doCreate must run first: it builds the native CheckBox
 * in oControl, and every accessor later casts oControl back to CheckBox. Each property is a
 * protected internal fget_/fset_ pair that reads or writes the native control directly, with no
 * cached copy, and an explicit interface member forwards to it. Clicks reach dKBr, which runs base
 * handling and then raises onChange. The nested MetaClass holds one shared instance that reports
 * this type and constructs new instances.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
namespace Internal {
   /// <summary>
   ///   DRAROVEL_PVLCheckBox IGIS_PVLCheckBox.
   /// </summary>
   internal class PvlCheckBoxWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlCheckBox
   {
      /// <summary>
      /// Handler raised after each click handled in dKBr; it stays null until fset_OnChange assigns
      /// one, and it receives the portable parent rather than this wrapper.
      /// </summary>
      internal DRAROVEL_PvlEvent onChange ;

      /// <summary>
      /// The base click handler runs first, then OnChange is raised with the portable control
      /// from Parent().
      /// </summary>
      internal override void dKBr( object _sender, EventArgs _e )
      {
         base.dKBr( _sender, _e ) ;
         // With no handler assigned, a click only runs the base handling.
         if ( onChange != null )
            onChange( this.Parent() ) ;
      }

      /// <summary>
      /// This protected internal accessor pair holds the behaviour, and the explicit
      /// IGIS_PvlCheckBox members only forward to it, so changes belong in the pair.
      /// </summary>
      protected internal DRAROVEL_PvlEvent fget_OnChange( )
      {
         return onChange ;
      }

      DRAROVEL_PvlEvent IGIS_PvlCheckBox.fget_OnChange( )
      {
         return fget_OnChange( ) ;
      }

      protected internal void fset_OnChange( DRAROVEL_PvlEvent _value )
      {
         onChange = _value ;
      }

      void IGIS_PvlCheckBox.fset_OnChange( DRAROVEL_PvlEvent _value )
      {
         fset_OnChange( _value ) ;
      }

      
      /// <summary>
      /// Size is taken once from PreferredSize for the default caption here, and fset_Caption later
      /// changes only Text, so the control keeps this first size.
      /// </summary>
      protected internal
             override void doCreate(
                     DRAROVEL_PvlContext _context
                     )
      {
         // Every accessor in this class casts oControl to CheckBox, so calling one before doCreate
         // has stored the control here would fail.
         oControl =
                  new CheckBox()
         ;

         ( oControl as CheckBox).Text =
            "for height calculations"
         ;
         ( oControl as CheckBox).Size =
            (oControl as CheckBox).PreferredSize;
         ;

         ( oControl as Control).Parent =
                  _context.NativeParent as Control
         ;
      }



      /// <summary>
      /// Reads the live native state, so a change made by the user shows up without any event being
      /// needed.
      /// </summary>
      protected internal
             bool fget_Checked(
                     )
      {
         bool
            Result =
               ( oControl as CheckBox).Checked
         ;

         return Result;
      }

      bool IGIS_PvlCheckBox.fget_Checked( )
      {
           return fget_Checked(
              );
      }
            protected internal
                   void fset_Checked(
                           bool _value
                           )
      {
     
            ( oControl as CheckBox).Checked =
                  _value;

        }

        void IGIS_PvlCheckBox.fset_Checked(
                bool p0
        )
        {
             fset_Checked(
                    p0
        );
        }







      /// <summary>
      /// The caption is the native Text, which doCreate set to its default value.
      /// </summary>
      protected internal
             string fget_Caption(
                     )
      {
         string
            Result =
               ( oControl as CheckBox).Text
         ;

         return Result;
      }

      string IGIS_PvlCheckBox.fget_Caption( )
      {
           return fget_Caption(
              );
      }
      protected internal
             void fset_Caption(
                     String _value
                     )
      {
            ( oControl as CheckBox).Text =
                  _value;
      }

        void IGIS_PvlCheckBox.fset_Caption(
                string p0
        )
        {
             fset_Caption(
        p0
        );
        }






      /// <summary>
      /// Font.Size is a float in points and is rounded to an int here; for example, 8.25 becomes 8,
      /// and passing that 8 back to fset_FontSize gives an 8.0-point font.
      /// </summary>
      protected internal
             int fget_FontSize(
                     )
      {
         int
            Result =
                  (int)LorlaRel.RTL.__Global
                  .RoundS( ( oControl as CheckBox).Font.Size )
         ;

         return Result;
      }

      int IGIS_PvlCheckBox.fget_FontSize( )
      {
           return fget_FontSize(
              );
      }
      /// <summary>
      /// Font objects cannot be changed, so a new Font is built with the current name and style and
      /// only the size replaced; the int is widened to float with no other scaling.
      /// </summary>
      protected internal
             void fset_FontSize(
                     int _value
                     )
      {
            ( oControl as CheckBox).Font =
                  new Font( ( oControl as CheckBox)
                  .Font.Name , (float)_value , ( oControl as CheckBox)
                  .Font.Style )
           ;
      }

        void IGIS_PvlCheckBox.fset_FontSize(
                int p0
        )
        {
             fset_FontSize(
        p0
        );
        }





      /// <summary>
      /// Translates the GDI+ style bits into DRAROVEL_FontStyle flags one at a time. fs keeps the
      /// last flag that matched, so ORing it in again after a later failed test changes nothing.
      /// For example, Bold|Underline gives Bold, then Bold again after the Italic test, then
      /// Bold|Underline.
      /// </summary>
      protected internal
             DRAROVEL_FontStyle fget_FontStyle(
                     )
      {
         DRAROVEL_FontStyle Result;
         // Starts from the empty flag set, so a regular font returns zero.
         DRAROVEL_FontStyle
            tmpStyle = (DRAROVEL_FontStyle)( 0 )
         ;


         {
            Result = tmpStyle;
            DRAROVEL_FontStyle
               fs =
                  default( DRAROVEL_FontStyle )
            ;
            if( ( (int)( oControl as CheckBox)
                  .Font.Style & (int)FontStyle.Bold ) > 0 )
            fs =
                  DRAROVEL_FontStyle.Bold
               ;
            Result =
                  Result | fs
            ;
            if( ( (int)( oControl as CheckBox)
                  .Font.Style & (int)FontStyle.Italic ) > 0 )
            fs =
                  DRAROVEL_FontStyle.Italic
               ;
            Result =
                  Result | fs
            ;
            if( ( (int)( oControl as CheckBox)
                  .Font.Style & (int)FontStyle.Underline ) >
                  0 )
            fs =
                  DRAROVEL_FontStyle.Underline
               ;
            Result =
                  Result | fs
            ;
            if( ( (int)( oControl as CheckBox)
                  .Font.Style & (int)FontStyle.Strikeout ) >
                  0 )
            fs =
                  DRAROVEL_FontStyle.StrikeOut
               ;
            Result =
                  Result | fs
            ;
         }

         return Result;
      }

      DRAROVEL_FontStyle IGIS_PvlCheckBox.fget_FontStyle( )
      {
           return fget_FontStyle(
              );
      }
      /// <summary>
      /// Builds the GDI+ style from FontStyle.Regular and adds one bit for each of the four known
      /// flags that is set; any other bits in _value are ignored. The font is then rebuilt, keeping
      /// its name and size.
      /// </summary>
      protected internal
             void fset_FontStyle(
                     DRAROVEL_FontStyle _value
                     )
      {

         FontStyle
            fs = FontStyle.Regular
         ;
         if( ( (int)_value &
                  (int)DRAROVEL_FontStyle.Bold ) > 0 ) {
            fs =
                  fs | FontStyle.Bold
            ;
         }
         if( ( (int)_value &
                  (int)DRAROVEL_FontStyle.Italic ) > 0 ) {
            fs =
                  fs | FontStyle.Italic
            ;
         }
         if( ( (int)_value &
                  (int)DRAROVEL_FontStyle.Underline ) > 0 ) {
            fs =
                  fs | FontStyle.Underline
            ;
         }
         if( ( (int)_value &
                  (int)DRAROVEL_FontStyle.StrikeOut ) > 0 ) {
            fs =
                  fs | FontStyle.Strikeout
            ;
         }
            ( oControl as CheckBox).Font =
                  new Font( ( oControl as CheckBox)
                  .Font.Name , ( oControl as CheckBox)
                  .Font.Size , fs )
           ;
      }

        void IGIS_PvlCheckBox.fset_FontStyle(
                DRAROVEL_FontStyle p0
        )
        {
             fset_FontStyle(
        p0
        );
        }




      /// <summary>
      /// Returns the family name of the current Font.
      /// </summary>
      protected internal
             string fget_FontFamily(
                     )
      {
         string
            Result =
               ( oControl as CheckBox).Font.Name
         ;

         return Result;
      }

      string IGIS_PvlCheckBox.fget_FontFamily( )
      {
           return fget_FontFamily(
              );
      }
      /// <summary>
      /// Replaces only the family and keeps the current size and style.
      /// </summary>
      protected internal
             void fset_FontFamily(
                     string _value
                     )
      {
            ( oControl as CheckBox).Font =
                  new Font( _value , ( oControl as CheckBox).Font.Size
                  , ( oControl as CheckBox).Font.Style )
           ;
      }

        void IGIS_PvlCheckBox.fset_FontFamily(
                string p0
        )
        {
             fset_FontFamily(
        p0
        );
        }

      /// <summary>
      /// Moves input focus to the native CheckBox itself.
      /// </summary>
      public override void
      SetFocus( )
      {
        ( oControl as CheckBox).Focus(
            )
         ;
      }

      /// <summary>
      /// Returns the shared singleton, so every check box of this type reports the same metaclass
      /// object.
      /// </summary>
      public override DRAROVEL_PvlBase.MetaClass
      GetMetaClass( )
      {
         return
            Internal.PvlCheckBoxWinForms.MetaClass
            .Instance
         ;
      }

      /// <summary>
      ///   DRAROVEL_PVLCheckBox.
      /// </summary>
      /// <param name="_context">
      ///  context of plugin gui controls
      /// </param>
      /// <param name="_parent">
      ///   parent of the control
      /// </param>
      public
   PvlCheckBoxWinForms( DRAROVEL_PvlContext _context,
          IGIS_PvlBase _parent ) : base( _context , _parent )
      {
         avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
         kQ2.HaEH();

         
      }
      public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
      {
         public static readonly Internal.PvlCheckBoxWinForms.MetaClass Instance;
         static MetaClass()
         {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
            kQ2.HaEH();
    
            // Built once in the static constructor, so Instance is ready before any code reads it.
            Instance =
               new Internal.PvlCheckBoxWinForms.MetaClass()
            ;

         }

         #pragma warning disable 1591
         protected internal
                MetaClass()
                : base()
         {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
            kQ2.HaEH();

            
         }

         public override System.Type
         ActualType()
         {
            return typeof( Internal.PvlCheckBoxWinForms );
         }

         /// <summary>
         /// Creates the wrapper only; the native control comes later, when doCreate runs.
         /// </summary>
         public override Object
         @new( DRAROVEL_PvlContext _context ,
                IGIS_PvlBase _parent
               )
         {
            return
               new Internal.PvlCheckBoxWinForms( _context ,
                     _parent
               );
         }
      }

}
}
