/*
 * Exposes a TextBox subclass's protected key-down handling through a public method, so other code
 * can have a KeyEventArgs processed as if the key were pressed on this box.
 */
namespace LorlaRel
{
	namespace RENNORIX
	{
		namespace WinForms
		{
			using System.Collections.Concurrent;
			using System.ComponentModel;
			using System.ComponentModel.Design;
			using System.ComponentModel.Design.Serialization;
			using System.Resources;
			using System.Windows.Interop;
			using System.Windows.Input;
			using System.Runtime.Serialization.Formatters.Binary;
			using System.Drawing.Drawing2D;
			using System.Drawing.Imaging;
			using System.Drawing.Design;
			using System.Windows.Forms;
			using System.Windows.Forms.Integration;
			using System.Windows.Forms.Design;
			#pragma warning disable 1591

				/// <summary>
				/// ToolboxItem(false) keeps this class out of the designer toolbox.
				/// </summary>
				[ToolboxItem (false)]
				public class DRAROVEL_TextBox: TextBox
				{
						/// <summary>
						/// Overloaded of OnKeyDown.
						/// </summary>
						/// <param name="_e">
						/// Event details.
						/// </param>
						public void KeyDownEx (System.Windows.Forms.KeyEventArgs _e)
						{
							// OnKeyDown raises KeyDown to this box's subscribers, and any Handled
							// or SuppressKeyPress they set stays on _e for the caller to read.
							OnKeyDown(_e);
						}
				}

			#pragma warning restore 1591
		}
	}
}
