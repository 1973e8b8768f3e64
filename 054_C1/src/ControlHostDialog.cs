/*
 * A modal dialog that lists InputControlHost subclasses with a parameterless constructor, taken
 * from the loaded assemblies and the root component's assembly. The user picks or types a class,
 * and on OK the name is resolved through the host's type resolution service and the component is
 * created by the designer host. Validation runs in FormClosing, where any failure shows a message
 * and cancels the close. Callers read the new component from ControlHost after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using System.Linq;
using C1.Win.BrataRel;
using Localization = C1.Win.BrataRel.Localization;

internal class ControlHostDialog : Form
{
	private IDesignerHost _host;
	private InputControlHost _ich;
	private IContainer components;
	private Label label1;
	private ComboBox classesComboBox;
	private Button btnOK;
	private Button btnCancel;

	public ControlHostDialog()
	{
		InitializeComponent();
	}

	internal ControlHostDialog(IDesignerHost host)
		: this()
	{
		_host = host;
		Font = System.Drawing.SystemFonts.MessageBoxFont;
		label1.Text = Localization.DesignStrings.ControlHostForm.ClassName;
		btnOK.Text = Localization.DesignStrings.ControlHostForm.OK;
		btnCancel.Text = Localization.DesignStrings.ControlHostForm.Cancel;
		Text = Localization.DesignStrings.ControlHostForm.AddingInputControlHost;

		ComboBox.ObjectCollection items = classesComboBox.Items;
		// Type.GetType can return null here, and then only the domain's assemblies are scanned.
		// Otherwise the root assembly is added if it is not already loaded.
		Assembly designAssembly = Type.GetType(_host.RootComponentClassName)?.Assembly;
		List<Assembly> assemblies = Thread.GetDomain().GetAssemblies().ToList();
		if ((designAssembly != null) && (assemblies.IndexOf(designAssembly) == -1))
		{
			assemblies.Add(designAssembly);

		}
		for (int i = 0; i < assemblies.Count; i++)
		{
			// An assembly whose types cannot be listed is skipped by the empty catch, and the scan
			// goes on.
			try
			{
				foreach (Type type in assemblies[i].GetTypes())
				{
					if (type.IsSubclassOf(typeof(InputControlHost)))
					{
						ConstructorInfo info = type.GetConstructor(new Type[0]);
						string valueMember = type.ToString();
						// Items are full type names, and Contains keeps each name only once.
						if ((info != null) && !items.Contains(valueMember))
						{
							items.Add(valueMember);
						}
					}
				}
			}
			catch (Exception)
			{
			}
		}
	}

	internal InputControlHost ControlHost
	{
		get { return _ich; }
	}

	private void Form_Closing(object sender, FormClosingEventArgs e)
	{
		if (DialogResult == DialogResult.OK)
		{
			string className = classesComboBox.Text;
			if (className.Length == 0)
			{
				FormError(e, Localization.DesignStrings.Misc.ClassNameIsEmpty);
			}
			else if (className.IndexOf('.') < 0)
			{
				FormError(e, Localization.DesignStrings.Misc.ClassNameMustIncludeNamespace);
			}
			else
			{
				ITypeResolutionService ts = (ITypeResolutionService)_host.GetService(typeof(ITypeResolutionService));
				if (ts == null)
				{
					FormError(e, Localization.DesignStrings.Misc.TypeResolutionServiceNotAvailable);
				}
				else
				{
					// Tries a case-sensitive lookup first, then one that ignores case.
					Type t = ts.GetType(className, false, false);
					if (t == null)
					{
						t = ts.GetType(className, false, true);
					}

					if (t == null)
					{
						FormError(e, Localization.DesignStrings.Misc.TypeNotFound + className);
					}
					else if (!t.IsSubclassOf(typeof(InputControlHost)))
					{
						FormError(e, Localization.DesignStrings.Misc.NotDerivedFromControlHost);
					}
					else if (t.GetConstructor(new Type[0]) == null)
					{
						FormError(e, Localization.DesignStrings.Misc.NoPublicConstructor);
					}
					else
					{
						try
						{
							// If CreateComponent throws, _ich stays null while the dialog still
							// closes with OK, and callers then see a null ControlHost.
							_ich = (InputControlHost)_host.CreateComponent(t);
						}
						catch (Exception _)
						{
						}
					}
				}
			}
		}
	}

	private void FormError(FormClosingEventArgs e, string text)
	{
		MessageBox.Show(text, Localization.DesignStrings.Misc.AddingInputControlHost, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		e.Cancel = true;
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (components != null)) {
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.label1 = new Label();
		this.classesComboBox = new ComboBox();
		this.btnOK = new Button();
		this.btnCancel = new Button();
		this.SuspendLayout();
		//
		// label1
		//
		this.label1.AutoSize = true;
		this.label1.Location = new Point(10, 13);
		this.label1.Name = "label1";
		this.label1.Size = new Size(254, 13);
		this.label1.TabIndex = 0;
		this.label1.Text = "The class name of an InputControlHost to be added:";
		//
		// classesComboBox
		//
		this.classesComboBox.FormattingEnabled = true;
		this.classesComboBox.Location = new Point(12, 38);
		this.classesComboBox.Name = "classesComboBox";
		this.classesComboBox.Size = new Size(333, 21);
		this.classesComboBox.TabIndex = 1;
		//
		// btnOK
		//
		this.btnOK.DialogResult = DialogResult.OK;
		this.btnOK.FlatStyle = FlatStyle.System;
		this.btnOK.Location = new Point(171, 73);
		this.btnOK.Name = "btnOK";
		this.btnOK.Size = new Size(84, 26);
		this.btnOK.TabIndex = 2;
		this.btnOK.Text = "OK";
		this.btnOK.UseVisualStyleBackColor = true;
		//
		// btnCancel
		//
		this.btnCancel.DialogResult = DialogResult.Cancel;
		this.btnCancel.FlatStyle = FlatStyle.System;
		this.btnCancel.Location = new Point(261, 73);
		this.btnCancel.Name = "btnCancel";
		this.btnCancel.Size = new Size(84, 26);
		this.btnCancel.TabIndex = 3;
		this.btnCancel.Text = "Cancel";
		this.btnCancel.UseVisualStyleBackColor = true;
		//
		// ControlHostForm
		//
		this.AcceptButton = this.btnOK;
		this.AutoScaleDimensions = new SizeF(96F, 96F);
		this.AutoScaleMode = AutoScaleMode.Dpi;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new Size(357, 111);
		this.Controls.Add(this.btnCancel);
		this.Controls.Add(this.btnOK);
		this.Controls.Add(this.classesComboBox);
		this.Controls.Add(this.label1);
		this.FormBorderStyle = FormBorderStyle.FixedDialog;
		this.MaximizeBox = false;
		this.MinimizeBox = false;
		this.Name = "ControlHostForm";
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = FormStartPosition.CenterScreen;
		this.Text = "Adding InputControlHost";
		this.FormClosing += new FormClosingEventHandler(this.Form_Closing);
		this.ResumeLayout(false);
		this.PerformLayout();
	}
}
