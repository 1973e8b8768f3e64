/*
 * Dialog that lets the user name a RibbonControlHost subclass to add at design time. The
 * designer-host constructor fills the combo box with every loaded type that derives from
 * RibbonControlHost and has a public parameterless constructor, and the user may also type a name.
 * When the dialog closes with OK, the FormClosing handler resolves and validates the name, keeping
 * the dialog open with a warning on each failure. Unless repositionOnly was passed, it then
 * creates the component through the designer host. Callers read SelectedType, SelectedConstructor
 * and CreatedControlHost after the dialog closes.
 */
using System;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using C1.Win.Ribbon;

internal class ControlHostPickerDialog : Form
{
	#region ctors
	/// <summary>
	/// Only localizes the texts; closing with OK needs the designer host, which only the other
	/// constructor sets.
	/// </summary>
	public ControlHostPickerDialog()
	{
		InitializeComponent();
		lblClassName.Text = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.ClassNameOfControlHost;
		btnOK.Text = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.Ok;
		btnCancel.Text = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.Cancel;
		Text = C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AddingControlHost;
	}

	internal ControlHostPickerDialog(System.ComponentModel.Design.IDesignerHost designerHost, bool repositionOnly) : this()
	{
		_designerHost = designerHost;
		_repositionOnly = repositionOnly;
		Font = System.Drawing.SystemFonts.MessageBoxFont;
		// Populate class name combo box with strings of types
		// that don't require constructor arguments and derive
		// from RibbonControlHost.
		ComboBox.ObjectCollection items = classesComboBox.Items;
		// Scans every assembly in the current application domain; assemblies whose GetTypes throws
		// are skipped by the empty catch, so none of their types are offered.
		System.Reflection.Assembly[] assms = System.Threading.Thread.GetDomain().GetAssemblies();
		for (int i = 0; i < assms.Length; i++)
		{
			try
			{
				Type[] types = assms[i].GetTypes();
				foreach (Type type in types)
				{
					if (type.IsSubclassOf(typeof(RibbonControlHost)))
					{
						System.Reflection.ConstructorInfo ctor = type.GetConstructor(new Type[] {});
						string typeName = type.ToString();
						// The Contains check keeps one entry per type name when the same name
						// appears in several assemblies.
						if (ctor != null && items.Contains(typeName) == false)
							items.Add(typeName);
					}
				}
			}
			catch
			{
			}
		}
	}
	#endregion ctors

	#region public
	internal RibbonControlHost CreatedControlHost
	{
		get { return _controlHost; }
	}

	internal Type SelectedType
	{
		get { return _type; }
	}

	internal System.Reflection.ConstructorInfo SelectedConstructor
	{
		get { return _ctor; }
	}
	#endregion

	#region private
	/// <summary>
	/// Validation runs only for OK, while Cancel passes straight through. The checks run in order
	/// and stop at the first failure, which cancels the close so the user can correct the name.
	/// </summary>
	private void ControlHostForm_FormClosing(object sender, FormClosingEventArgs e)
	{
		if (DialogResult == DialogResult.OK)
		{
			string typeName = classesComboBox.Text;
			if (typeName.Length == 0)
			{
				DisplayErrorMessageAndCancelDialogClosing(e, C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.ClassNameCantBeEmpty);
				return;
			}
			// A name without a dot, such as "MyHost", is rejected before lookup, so only
			// namespace-qualified names reach the type resolution service.
			if (typeName.IndexOf('.') < 0)
			{
				DisplayErrorMessageAndCancelDialogClosing(e, C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.ClassNameMustIncludeNamespace);
				return;
			}
			ITypeResolutionService typeResSvc = (ITypeResolutionService)_designerHost.GetService(typeof(ITypeResolutionService));
			if (typeResSvc == null)
			{
				DisplayErrorMessageAndCancelDialogClosing(e, C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.TypeResolutionNotAvailable);
				return;
			}
			// The case-sensitive lookup runs first; the case-insensitive one runs only when the
			// first finds nothing.
			_type = typeResSvc.GetType(typeName, false, false);
			if (_type == null)
				_type = typeResSvc.GetType(typeName, false, true);
			if (_type == null)
			{
				DisplayErrorMessageAndCancelDialogClosing(e, String.Format(C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.TypeNotFound, typeName));
				return;
			}

			if (_type.IsSubclassOf(typeof(RibbonControlHost)) == false)
			{
				DisplayErrorMessageAndCancelDialogClosing(e, C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.TypeDoesntDeriveFromControlHost);
				return;
			}

			_ctor = _type.GetConstructor(new Type[] {});
			if (_ctor == null)
			{
				DisplayErrorMessageAndCancelDialogClosing(e, C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.NoCtorWithoutParameters);
				return;
			}

			// In reposition mode only the type and constructor are reported and no component is
			// created. If CreateComponent throws, the dialog still closes with OK and
			// CreatedControlHost stays null.
			if (_repositionOnly == false)
			{
				try
				{
					_controlHost = (RibbonControlHost)_designerHost.CreateComponent(_type);
				}
				catch
				{
					// In particular, exception will occurs when there is an assembly or class conflict.
					// E.g., when class with the same name is defined twice in the project.
				}
			}
		}
	}

	private void DisplayErrorMessageAndCancelDialogClosing(FormClosingEventArgs e, string msg)
	{
		// Shows the message as a warning box titled with the dialog caption, then cancels the
		// pending close.
		MessageBox.Show(msg, C1.Win.Ribbon.Localization.DesignStrings.MiscStrings.AddingControlHost, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		e.Cancel = true;
	}

	#region Windows Form Designer generated code

	protected override void Dispose(bool disposing)
	{
		if (disposing && components != null)
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Label lblClassName;
	private System.Windows.Forms.ComboBox classesComboBox;
	private System.Windows.Forms.Button btnOK;
	private System.Windows.Forms.Button btnCancel;

	private void InitializeComponent()
	{
		this.lblClassName = new System.Windows.Forms.Label();
		this.classesComboBox = new System.Windows.Forms.ComboBox();
		this.btnOK = new System.Windows.Forms.Button();
		this.btnCancel = new System.Windows.Forms.Button();
		this.SuspendLayout();
		// 
		// label1
		// 
		this.lblClassName.AutoSize = true;
		this.lblClassName.Location = new System.Drawing.Point(10, 13);
		this.lblClassName.Name = "label1";
		this.lblClassName.Size = new System.Drawing.Size(254, 13);
		this.lblClassName.TabIndex = 0;
		// 
		// classesComboBox
		// 
		this.classesComboBox.FormattingEnabled = true;
		this.classesComboBox.Location = new System.Drawing.Point(12, 38);
		this.classesComboBox.Name = "classesComboBox";
		this.classesComboBox.Size = new System.Drawing.Size(333, 21);
		this.classesComboBox.TabIndex = 1;
		// 
		// btnOK
		// 
		this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOK.Location = new System.Drawing.Point(189, 76);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new System.Drawing.Size(75, 23);
		this.btnOK.TabIndex = 2;
		this.btnOK.UseVisualStyleBackColor = true;
		// 
		// btnCancel
		// 
		this.btnCancel.DialogResult = DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(270, 76);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new System.Drawing.Size(75, 23);
		this.btnCancel.TabIndex = 3;
		this.btnCancel.UseVisualStyleBackColor = true;
		// 
		// ControlHostForm
		// 
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(357, 111);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.classesComboBox);
		this.Controls.Add(this.lblClassName);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ControlHostForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ControlHostForm_FormClosing);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
	#endregion
	#endregion

	#region data
	/// <summary>
	/// Set only by the designer-host constructor; used for both type resolution and component
	/// creation.
	/// </summary>
	System.ComponentModel.Design.IDesignerHost _designerHost;
	RibbonControlHost _controlHost;
	System.Type _type;
	System.Reflection.ConstructorInfo _ctor;
	/// <summary>
	/// When true, OK validates the type without creating a component.
	/// </summary>
	bool _repositionOnly;
	#endregion
}
