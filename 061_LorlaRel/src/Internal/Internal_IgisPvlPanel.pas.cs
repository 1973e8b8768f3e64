/*
 * Wraps a WinForms Panel as a container behind IGIS_PvlPanel. doCreate builds a borderless panel
 * under the context's native parent. After that, the Scrollable and Border accessors read and
 * write the panel's AutoScroll and BorderStyle directly. RemoveAllComponents detaches every native
 * child, and the nested MetaClass supplies the singleton descriptor that creates instances.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
namespace Internal {
   /// <summary>
   ///   DRAROVEL_PVLPanel IGIS_PVLPanel.
   /// </summary>
   internal class PvlPanelWinForms : DRAROVEL_PvlControlWinForms, IGIS_PvlPanel
   {
      
      /// <summary>
      /// The panel starts with no border, which matches fget_Border returning false until
      /// fset_Border(true) is called.
      /// </summary>
      protected internal
             override void doCreate(
                     DRAROVEL_PvlContext _context
                     )
      {
         oControl =
                  new Panel()
         ;

         ( oControl as Panel).BorderStyle =
            BorderStyle.None
         ;
         ( oControl as Control).Parent =
                  _context.NativeParent as Control
         ;
      }


      /// <summary>
      /// Adds nothing to the base destruction logic.
      /// </summary>
      protected internal
             override void doDestroy(
                     )
      {
         base
      .
      doDestroy(
      )
         ;
      }


      /// <summary>
      /// Scrollable maps to AutoScroll: when it is on, the panel shows scroll bars once its
      /// children extend past its visible area.
      /// </summary>
      protected internal
             bool fget_Scrollable(
                     )
      {
         bool
            Result =
                  ( oControl as Panel).AutoScroll
         ;

         return Result;
      }

      bool IGIS_PvlPanel.fget_Scrollable( )
      {
           return fget_Scrollable(
              );
      }
            protected internal
                   void fset_Scrollable(
                           bool _value
                           )
      {
                 ( oControl as Panel).AutoScroll =
                           _value
            ;

        }

        void IGIS_PvlPanel.fset_Scrollable(
                bool p0
        )
        {
             fset_Scrollable(
                    p0
        );
        }

      /// <summary>
      /// Only FixedSingle counts as bordered; any other BorderStyle reads as false.
      /// </summary>
      protected internal
             bool fget_Border(
                     )
      {
         bool
            Result =
                  ( ( oControl as Panel).BorderStyle ==
                  BorderStyle.FixedSingle )
         ;

         return Result;
      }

      bool IGIS_PvlPanel.fget_Border( )
      {
           return fget_Border(
              );
      }
            protected internal
                   void fset_Border(
                           bool _value
                           )
      {
         // true maps to FixedSingle and false to None, so reading the value back returns what was
         // set.
         if( _value )
            ( oControl as Panel).BorderStyle =
                     BorderStyle.FixedSingle
            ;
         else
          ( oControl as Panel).BorderStyle =
                     BorderStyle.None
            ;

        }

        void IGIS_PvlPanel.fset_Border(
                bool p0
        )
        {
             fset_Border(
                    p0
        );
        }


      /// <summary>
      ///   Remove all components.
      /// </summary>
      public void RemoveAllComponents(
         )
      {
        ( oControl as Panel).Controls.Clear(
            )
         ;
      }

      /// <summary>
      /// Every panel of this type returns the same static descriptor instance.
      /// </summary>
      public override DRAROVEL_PvlBase.MetaClass
      GetMetaClass( )
      {
         return
            Internal.PvlPanelWinForms.MetaClass
            .Instance
         ;
      }

      /// <summary>
      ///   DRAROVEL_PVLPanel.
      /// </summary>
      /// <param name="_context">
      ///  context of plugin gui controls
      /// </param>
      /// <param name="_parent">
      ///   parent of the control
      /// </param>
      public
   PvlPanelWinForms( DRAROVEL_PvlContext _context,
          IGIS_PvlBase _parent ) : base( _context , _parent )
      {
         avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
         kQ2.HaEH();

         
      }
      public class MetaClass : DRAROVEL_PvlControlWinForms.MetaClass
      {
         public static readonly Internal.PvlPanelWinForms.MetaClass Instance;
         static MetaClass()
         {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.XApMPMxtGe1daYIVUd();
            kQ2.HaEH();
    
            Instance =
               new Internal.PvlPanelWinForms.MetaClass()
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
            return typeof( Internal.PvlPanelWinForms );
         }

         public override Object
         @new( DRAROVEL_PvlContext _context ,
                IGIS_PvlBase _parent
               )
         {
            return
               new Internal.PvlPanelWinForms( _context ,
                     _parent
               );
         }
      }

}
}
