/*
 * A bordered panel that shows a field name centered in a label filling it, read and set through
 * Field, and keeps the label's enabled state in step with the panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
  internal class T_fieldPanel : Panel
  {
	internal Label lblField;

	internal string fget_Field()
	{
	  string result = lblField.Text;

	  return result;
	}

	internal void fset_Field(string _name)
	{
	  lblField.Text = _name;
	}

	/// <summary>
	/// Hooked to EnabledChanged in the constructor, so the label greys out and back together with
	/// the panel.
	/// </summary>
	internal void setEnabled(object _sender, EventArgs _e)
	{
	  lblField.Enabled = Enabled;
	}

	public T_fieldPanel()
		: base()
	{
	  Text = "";
	  BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
	  lblField = new Label();

	  // Layout is suspended while the label is set up, then resumed.
	  SuspendLayout();
	  Controls.Add(lblField);
	  lblField.Dock = DockStyle.Fill;
	  lblField.TextAlign = ContentAlignment.MiddleCenter;
	  lblField.Text = "";
	  EnabledChanged += new EventHandler(setEnabled);
	  ResumeLayout();
	}

	public string Field
	{
	  get
	  {
		return fget_Field();
	  }
	  set
	  {
		fset_Field(value);
	  }
	}
  }
}
