using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon.Localization;

/// <summary>
/// Modal editor of a component's icon set: the set's icons (copies) in an <see cref="IconSetView"/>;
/// on OK the set takes the edited icons, told to the change service.
/// </summary>
/// <remarks>
/// The form is the descriptor context and service provider of the type editors opened from it
/// (the image editor of a bitmap icon), so it passes its services on.
/// </remarks>
internal class IconSetEditorForm : Form, ITypeDescriptorContext, IServiceProvider
{
	readonly Component _component;
	readonly IComponentChangeService _changeService;
	readonly IconSet _iconSet;
	readonly PropertyDescriptor _iconSetProperty;
	readonly IServiceProvider _provider;
	readonly IconSetView _view;

	internal IconSetEditorForm(Component component, IComponentChangeService changeService, IconSet iconSet, PropertyDescriptor property, IServiceProvider provider)
	{
		_component = component;
		_changeService = changeService;
		_iconSet = iconSet;
		_iconSetProperty = property;
		_provider = provider;
		PropertyDescriptor = property;

		Text = property != null ? property.DisplayName : string.Empty;
		StartPosition = FormStartPosition.CenterParent;
		ShowInTaskbar = false;
		MinimizeBox = false;
		MaximizeBox = false;

		_view = new IconSetView(iconSet, provider);
		var scroller = new Panel { Dock = DockStyle.Fill, AutoScroll = true };
		scroller.Controls.Add(_view);

		var ok = new Button { Text = DesignStrings.MiscStrings.Ok, DialogResult = DialogResult.OK };
		ok.Click += Ok_Click;
		var cancel = new Button { Text = DesignStrings.MiscStrings.Cancel, DialogResult = DialogResult.Cancel };
		var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, AutoSize = true };
		buttons.Controls.Add(cancel);
		buttons.Controls.Add(ok);
		AcceptButton = ok;
		CancelButton = cancel;

		Controls.Add(scroller);
		Controls.Add(buttons);
		ClientSize = new Size(640, 240);
	}

	/// <summary>
	/// The property that the type editors opened from the form edit (at first the icon set's).
	/// </summary>
	internal PropertyDescriptor PropertyDescriptor { get; set; }

	/// <summary>
	/// The set takes the icons of the view, in the view's order.
	/// </summary>
	void Ok_Click(object sender, EventArgs e)
	{
		_changeService?.OnComponentChanging(_component, _iconSetProperty);
		_iconSet.Clear();
		foreach (IconEntry entry in _view.Icons)
		{
			_iconSet.Add(entry.Icon);
		}
		_changeService?.OnComponentChanged(_component, _iconSetProperty, null, _iconSet);
	}

	#region ITypeDescriptorContext, IServiceProvider
	IContainer ITypeDescriptorContext.Container => _component.Site?.Container;

	object ITypeDescriptorContext.Instance => _component;

	PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor => PropertyDescriptor;

	bool ITypeDescriptorContext.OnComponentChanging() => true;

	void ITypeDescriptorContext.OnComponentChanged()
	{
	}

	object IServiceProvider.GetService(Type serviceType) => _provider?.GetService(serviceType);
	#endregion
}
