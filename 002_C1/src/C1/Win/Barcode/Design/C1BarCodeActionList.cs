/*
 * Supplies the smart-tag panel for a barcode control at design time. The designer passes itself
 * in, and the list keeps the designed component and exposes its code type and text as editable
 * properties. The panel's items are built once: two property entries and a link that opens the
 * control's about box.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms.Design;
using C1.Win.BarCode.Localization;

namespace C1.Win.BarCode.Design
{
	internal class C1BarCodeActionList : DesignerActionList
	{
		private Designer _designer;
		private C1BarCode _barcode;
		private DesignerActionItemCollection _actions;

		public C1BarCodeActionList(Designer designer)
				: base(designer.Component)
		{
			_designer = designer;
			// The as cast leaves this null when the designed component is not a C1BarCode, and the
			// property accessors below would then fail.
			_barcode = designer.Component as C1BarCode;
		}

		#region "*** actions ***"

		/// <summary>
		/// Surfaced through the smart tag by name "CodeType" and set through the control's property
		/// descriptor, so the designer is told of the change.
		/// </summary>
		public C1.BarCode.CodeType CodeType
		{
			get
			{
				return _barcode.CodeType;
			}
			set
			{
				TypeDescriptor.GetProperties(_barcode)["CodeType"].SetValue(_barcode, value);
			}
		}

		public string Text
		{
			get
			{
				return _barcode.Text;
			}
			set
			{
				TypeDescriptor.GetProperties(_barcode)["Text"].SetValue(_barcode, value);
			}
		}
		#endregion

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			// Built on the first call and cached, so every later call returns the same collection.
			if (_actions == null)
			{
				_actions = new DesignerActionItemCollection();
				// The first string argument of each property item must match a public property
				// name on this class, because the panel binds to it by name.
				_actions.Add(new DesignerActionPropertyItem("CodeType", DesignStrings.CodeType, "Behavior", DesignStrings.CodeTypeDescription));
				_actions.Add(new DesignerActionPropertyItem("Text", DesignStrings.Text, "Text", DesignStrings.TextDescription));
				// The method item finds the private ShowAboutBox by its name string, so renaming
				// that method breaks the link in the panel.
				_actions.Add(new DesignerActionMethodItem(this, "ShowAboutBox", Designer.GetAboutBarCodeText()));
			}
			return _actions;
		}

		private void ShowAboutBox()
		{
			_barcode.ShowAboutBox();
		}
	}
}
