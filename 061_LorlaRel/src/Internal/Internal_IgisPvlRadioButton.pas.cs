/*
 * Wraps a WinForms RadioButton behind IGIS_PvlRadioButton. doCreate builds the native control and
 * subscribes a stored Click handler. That handler, qUfT, asks the portable parent to uncheck its
 * group and then raises the Aabw event. Checked, caption and font accessors read and write the
 * native RadioButton directly, and their interface forms are declared against IGIS_PvlCheckBox.
 * The group accessors keep no state. The nested MetaClass holds one shared descriptor that reports
 * this type and constructs instances.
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
   ///   DRAROVEL_PVLRadioButton IGIS_PVLRadioButton.
   /// </summary>
   internal class PvlRadioButtonWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlRadioButton
   {
      
      /// <summary>
      /// Keeps the exact delegate that was subscribed, so qUfT can remove it and add it again; a
      /// newly created EventHandler could not be used for that.
      /// </summary>
      private EventHandler clickHandler;
      /// <summary>
      /// The native control is sized once from PreferredSize for the default caption, and a later
      /// fset_Caption changes only Text. Every accessor casts oControl to RadioButton, so doCreate
      /// must run before any of them.
      /// </summary>
      protected internal
             override void doCreate(
                     DRAROVEL_PvlContext _context
                     )
      {
         oControl =
                  new RadioButton()
         ;

         ( oControl as Control).Parent =
                  _context.NativeParent as Control
         ;
         ( oControl as RadioButton).Text =
                  "for height calculations"
         ;
         ( oControl as RadioButton).Size =
            (oControl as RadioButton).PreferredSize;
         ;
            // Subscribed here rather than in the constructor because oControl exists only after
            // this point.
            clickHandler =
               new EventHandler ( qUfT );
           ( oControl as RadioButton).Click +=
               clickHandler;
      }
      
      /// <summary>
      /// Handles a click by asking the portable parent to uncheck the other buttons in its group,
      /// then raising Aabw with that parent.
      /// </summary>
      internal
             override void qUfT( object a , EventArgs b )
      {
         // The handler is unsubscribed while the group is updated and Aabw runs, so any Click
         // raised meanwhile does not re-enter this method. The finally block subscribes it again
         // even if either step throws.
         try {
           ( oControl as RadioButton).Click -=
                     clickHandler;
            ( oParent as DRAROVEL_PvlRadioButton)
                  .UncheckGroup( oParent as DRAROVEL_PvlRadioButton )
            ;

            // Aabw is raised only when something has subscribed to it, and it receives the
            // portable parent rather than this wrapper.
            if( Aabw != null ) {
               Aabw( oParent );
            }
         }
         finally {
           ( oControl as RadioButton).Click +=
                     clickHandler;
         }
      }
      /// <summary>
      /// Reads the live native Checked state, including changes WinForms makes when the user
      /// clicks.
      /// </summary>
      protected internal
             bool fget_Checked(
                     )
      {
         bool
            Result =
               ( oControl as RadioButton).Checked
         ;

         return Result;
      }

      /// <summary>
      /// This and the other caption and font members are implemented as IGIS_PvlCheckBox members,
      /// so they serve callers that reach this object through that interface.
      /// </summary>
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

            ( oControl as RadioButton).Checked =
                     _value
            ;

        }

        void IGIS_PvlCheckBox.fset_Checked(
                bool p0
        )
        {
             fset_Checked(
                    p0
        );
        }

      protected internal
             string fget_Group(
                     )
      {
         string
            Result =
               null
         ;


         return Result;
      }

      string IGIS_PvlRadioButton.fget_Group( )
      {
           return fget_Group(
              );
      }
      protected internal
             void fset_Group(
                     String _value
                     )
      {

      }

        void IGIS_PvlRadioButton.fset_Group(
                string p0
        )
        {
             fset_Group(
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
               ( oControl as RadioButton).Text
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
            ( oControl as RadioButton).Text =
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
      /// Rounds the float point size to an int; for example, 9.75 becomes 10.
      /// </summary>
      protected internal
             int fget_FontSize(
                     )
      {
         int
            Result =
                  (int)LorlaRel.RTL.__Global
                  .RoundS( ( oControl as RadioButton)
                  .Font.Size )
         ;

         return Result;
      }

      int IGIS_PvlCheckBox.fget_FontSize( )
      {
           return fget_FontSize(
              );
      }
      /// <summary>
      /// Fonts cannot be changed, so a new Font is built with the current name and style and only
      /// the size replaced.
      /// </summary>
      protected internal
             void fset_FontSize(
                     int _value
                     )
      {
            ( oControl as RadioButton).Font =
                  new Font( ( oControl as RadioButton)
                  .Font.Name , (float)_value , ( oControl as RadioButton)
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
      /// Maps each GDI+ style bit to its DRAROVEL_FontStyle flag. fs keeps the last flag that
      /// matched, so ORing it again after a failed test adds nothing. For example, Italic|Strikeout
      /// gives Italic, then Italic again after the Underline test, then Italic|StrikeOut.
      /// </summary>
      protected internal
             DRAROVEL_FontStyle fget_FontStyle(
                     )
      {
         DRAROVEL_FontStyle Result;
         DRAROVEL_FontStyle
            tmpStyle = (DRAROVEL_FontStyle)( 0 )
         ;


         {
            Result = tmpStyle;
            DRAROVEL_FontStyle
               fs =
                  default( DRAROVEL_FontStyle )
            ;
            if( ( (int)( oControl as RadioButton)
                  .Font.Style & (int)FontStyle.Bold ) > 0 )
            fs =
                  DRAROVEL_FontStyle.Bold
               ;
            Result =
                  Result | fs
            ;
            if( ( (int)( oControl as RadioButton)
                  .Font.Style & (int)FontStyle.Italic ) > 0 )
            fs =
                  DRAROVEL_FontStyle.Italic
               ;
            Result =
                  Result | fs
            ;
            if( ( (int)( oControl as RadioButton)
                  .Font.Style & (int)FontStyle.Underline ) >
                  0 )
            fs =
                  DRAROVEL_FontStyle.Underline
               ;
            Result =
                  Result | fs
            ;
            if( ( (int)( oControl as RadioButton)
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
      /// Starts from Regular and adds a GDI+ bit for each of the four known flags set in _value;
      /// other bits are ignored. The font is rebuilt, keeping its name and size.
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
            ( oControl as RadioButton).Font =
                  new Font( ( oControl as RadioButton)
                  .Font.Name , ( oControl as RadioButton)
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
               ( oControl as RadioButton)
                  .Font.Name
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
            ( oControl as RadioButton).Font =
                  new Font( _value , ( oControl as RadioButton)
                  .Font.Size , ( oControl as RadioButton)
                  .Font.Style )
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
      /// Moves input focus to the native RadioButton.
      /// </summary>
      public override void
      SetFocus( )
      {
        ( oControl as RadioButton).Focus(
            )
         ;
      }

      public void
      UncheckGroup( DRAROVEL_PvlRadioButton _button )
      {
      }

      /// <summary>
      /// Returns the shared singleton descriptor for this type.
      /// </summary>
      public override DRAROVEL_PvlBase.MetaClass
      GetMetaClass( )
      {
         return
            Internal.PvlRadioButtonWinForms.MetaClass
            .Instance
         ;
      }

      /// <summary>
      ///   DRAROVEL_PVLRadioButton.
      /// </summary>
      /// <param name="_context">
      ///   context of plugin gui controls
      /// </param>
      /// <param name="_parent">
      ///   parent of the control
      /// </param>
      public
   PvlRadioButtonWinForms( DRAROVEL_PvlContext _context,
          IGIS_PvlBase _parent ) : base( _context , _parent )
      {
         avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
         kQ2.HaEH();

         
      }
      /// <summary>
      /// Descriptor created once in its static constructor; ActualType names this wrapper class.
      /// </summary>
      public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
      {
         public static readonly Internal.PvlRadioButtonWinForms.MetaClass Instance;
         static MetaClass()
         {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
            kQ2.HaEH();
    
            Instance =
               new Internal.PvlRadioButtonWinForms.MetaClass()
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
            return typeof( Internal.PvlRadioButtonWinForms );
         }

         /// <summary>
         /// Creates only the wrapper; doCreate builds the native RadioButton later.
         /// </summary>
         public override Object
         @new( DRAROVEL_PvlContext _context ,
                IGIS_PvlBase _parent
               )
         {
            return
               new Internal.PvlRadioButtonWinForms( _context ,
                     _parent
               );
         }
      }

}
}
