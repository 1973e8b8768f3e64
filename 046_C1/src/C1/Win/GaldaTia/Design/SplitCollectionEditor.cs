/*
 * Gives splits a collection editor that edits existing items only: its form hides the add, remove,
 * up and down buttons, found by name on button controls at any nesting depth. It also marks Delete
 * and Insert as handled while a list control has focus, so the split set and its order cannot be
 * changed there.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.GaldaTia.Design
{
	public class SplitCollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		public SplitCollectionEditor(Type type) 
			: base(type)
		{
		}
		
		private void RemoveAddButtons(Control.ControlCollection controls)
		{
			for (int i = 0; i < controls.Count; i++)
			{
				Control ctl = controls[i];
				
				if (ctl.Controls.Count > 0) 
				{
					RemoveAddButtons(ctl.Controls);
				}

				if (ctl is IButtonControl)
				{
					switch(ctl.Name)
					{
						case "addButton":
						case "removeButton":
						case "upButton":
						case "downButton":
							ctl.Visible = false;
							break;
					}
				}
			}
		}


		protected override CollectionForm CreateCollectionForm()
		{
			CollectionForm collectionForm = base.CreateCollectionForm();
			collectionForm.KeyPreview = true;
			collectionForm.KeyDown += new KeyEventHandler(splitEditorKeyDown);
			collectionForm.Text = C1.Win.GaldaTia.Localization.DesignStrings.SplitCollectionEditor;

			// remove stuff
			RemoveAddButtons(collectionForm.Controls);

			// return
			return collectionForm;
		}

		private void splitEditorKeyDown(object sender, KeyEventArgs e)
		{
			// KeyPreview is set so the form sees these keys before the focused list does.
			if ( e.KeyData == Keys.Delete || e.KeyData == Keys.Insert )
			{
				if ((sender as Form).ActiveControl is ListControl)
				{
					e.Handled = true;
				}
			}
		}

	}
}
