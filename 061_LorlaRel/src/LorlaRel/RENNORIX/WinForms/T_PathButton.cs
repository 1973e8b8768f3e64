/*
 * A Button subclass that adds only a public TextBox field; the constructor leaves that field null,
 * so it stays null until assigned.
 */
using System.Windows.Forms ;
using System.ComponentModel;

namespace LorlaRel.RENNORIX.WinForms
{ 
   /// <summary>
   ///    Control for editors.
   /// </summary>
   [ToolboxItem(false)]
   public class T_PathButton : Button
   { 
      #region Public

      /// <summary>
      ///    Path textbox.
      /// </summary>
      public TextBox TextBox ;
      #endregion Public

      #region .ctor 

      public T_PathButton():
               base()
      { 
         global::Internal.cc6.VTki();
      }

      #endregion .ctor

   }
}
