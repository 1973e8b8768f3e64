/*
 * Lets input components be edited at design time, in three parts. ImageAlignmentEditor turns an
 * InputImageAlignment into a ContentAlignment, runs the stock alignment picker, and turns the
 * result back. InputComponentDesigner adds smart-tag verbs in Initialize according to the
 * component's type, and most verbs run inside one designer transaction. The designer also acts as
 * its own service provider, type descriptor context and editor service, so verbs can call property
 * editors directly; the _pd it finds in Initialize is the property those editors see.
 * InputMaskPropertyEditor sends mask editing to the editor of the inner MaskedTextBox and sits
 * between that editor and the original context.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Collections;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Drawing;

namespace C1.Win.BrataRel.Design
{
	using ContentAlignment = System.Drawing.ContentAlignment;

	#region ImageAlignmentEditor
	/// <summary>
	/// Reuses the ContentAlignment picker for InputImageAlignment properties by converting the
	/// value before and after the base editor runs.
	/// </summary>
	internal class ImageAlignmentEditor : ContentAlignmentEditor
	{
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
			// Each of the nine InputImageAlignment members maps to the ContentAlignment member of
			// the same name. Any other value stays unchanged and reaches the base editor as it is.
			if (value is InputImageAlignment)
			{
				switch ((InputImageAlignment)value)
				{
					case InputImageAlignment.TopLeft:
						value = ContentAlignment.TopLeft;
						break;
					case InputImageAlignment.TopCenter:
						value = ContentAlignment.TopCenter;
						break;
					case InputImageAlignment.TopRight:
						value = ContentAlignment.TopRight;
						break;
					case InputImageAlignment.MiddleLeft:
						value = ContentAlignment.MiddleLeft;
						break;
					case InputImageAlignment.MiddleCenter:
						value = ContentAlignment.MiddleCenter;
						break;
					case InputImageAlignment.MiddleRight:
						value = ContentAlignment.MiddleRight;
						break;
					case InputImageAlignment.BottomLeft:
						value = ContentAlignment.BottomLeft;
						break;
					case InputImageAlignment.BottomCenter:
						value = ContentAlignment.BottomCenter;
						break;
					case InputImageAlignment.BottomRight:
						value = ContentAlignment.BottomRight;
						break;
				}
			}

			// The base editor receives a ContentAlignment here. For example,
			// InputImageAlignment.BottomRight arrives as ContentAlignment.BottomRight.
			value = base.EditValue(context, provider, value);

			// The result is mapped back so the property gets its own enum type. A result that is
			// not a ContentAlignment, such as null, is returned just as the base editor gave it.
			if (value is ContentAlignment)
			{
				switch ((ContentAlignment)value)
				{
					case ContentAlignment.TopLeft:
						value = InputImageAlignment.TopLeft;
						break;
					case ContentAlignment.TopCenter:
						value = InputImageAlignment.TopCenter;
						break;
					case ContentAlignment.TopRight:
						value = InputImageAlignment.TopRight;
						break;
					case ContentAlignment.MiddleLeft:
						value = InputImageAlignment.MiddleLeft;
						break;
					case ContentAlignment.MiddleCenter:
						value = InputImageAlignment.MiddleCenter;
						break;
					case ContentAlignment.MiddleRight:
						value = InputImageAlignment.MiddleRight;
						break;
					case ContentAlignment.BottomLeft:
						value = InputImageAlignment.BottomLeft;
						break;
					case ContentAlignment.BottomCenter:
						value = InputImageAlignment.BottomCenter;
						break;
					case ContentAlignment.BottomRight:
						value = InputImageAlignment.BottomRight;
						break;
				}
			}

			return value;
		}
    }
	#endregion

	#region InputComponentDesigner
	/// <summary>
	/// Implementing IServiceProvider, ITypeDescriptorContext and IWindowsFormsEditorService lets
	/// the verb handlers pass this designer straight to UITypeEditor.EditValue.
	/// </summary>
	internal class InputComponentDesigner : ComponentDesigner, IServiceProvider, ITypeDescriptorContext, IWindowsFormsEditorService
    {
		/// <summary>
		/// Holds the descriptor of the "Image" or "Items" property found in Initialize, which
		/// ChooseImage, EditItems and the context members read. It stays null for separators,
		/// navigators and components with no matching Items property.
		/// </summary>
		private PropertyDescriptor _pd;

        public override void Initialize(IComponent component)
        {
            base.Initialize(component);

			DesignerVerb verb;

			// The type tests run in order, so a component gets the verbs of the first test it
			// passes.
			if (component is InputSeparator)
			{
				verb = new DesignerVerb(Localization.DesignStrings.Misc.Rotate90, new EventHandler(RotateSeparator));
				Verbs.Add(verb);
			}
			else if (component is InputDataNavigator)
			{
				verb = new DesignerVerb(Localization.DesignStrings.Misc.ResetImages, new EventHandler(ResetImages));
				Verbs.Add(verb);

				verb = new DesignerVerb(Localization.DesignStrings.Misc.ResetToolTips, new EventHandler(ResetToolTips));
				Verbs.Add(verb);
			}
			else if (component is InputImage)
			{
				_pd = TypeDescriptor.GetProperties(component).Find("Image", false);
				// The verb is offered only when Image exists and is typed exactly as
				// System.Drawing.Image, because ChooseImage reads and writes it through _pd.
				if (_pd != null && _pd.PropertyType.Equals(typeof(System.Drawing.Image)))
				{
					verb = new DesignerVerb(Localization.DesignStrings.Misc.ChooseImage, new EventHandler(ChooseImage));
					Verbs.Add(verb);
				}
			}
			else
			{
				_pd = TypeDescriptor.GetProperties(component).Find("Items", false);
				// Edit Items is offered only when the component has an Items property typed
				// exactly as InputComponentCollection.
				if (_pd != null && _pd.PropertyType.Equals(typeof(InputComponentCollection)))
				{
					verb = new DesignerVerb(Localization.DesignStrings.Action.EditItems, new EventHandler(EditItems));
					Verbs.Add(verb);
				}
			}

            // Every component except an InputOption also gets Reset Size, added after any
            // type-specific verbs.
            if (!(component is InputOption))
            {
				verb = new DesignerVerb(Localization.DesignStrings.Misc.ResetSize, new EventHandler(ResetSize));
				Verbs.Add(verb);
			}
		}

		#region RotateSeparator
		/// <summary>
		/// Exchanges vertical and horizontal alignment, element height and width, and height and
		/// width. For example, a separator with Width 100 and Height 4 becomes Width 4 and Height
		/// 100.
		/// </summary>
		private void RotateSeparator(object sender, EventArgs e)
		{
			InputSeparator separator = (InputSeparator)Component;

			ISite site = separator.Site;

			IDesignerHost host = null;
			if (site != null)
				host = (IDesignerHost)site.GetService(typeof(IDesignerHost));

			if (host == null)
				return;

			// While InputPanelDesignContext reports debug mode for the host, the verb only shows a
			// message and changes nothing.
			if (InputPanelDesignContext.IsDebugMode(host))
			{
				MessageBox.Show(Localization.DesignStrings.Misc.InputPanelFrozen, Localization.DesignStrings.Misc.RotateSeparator);
				return;
			}

			DesignerTransaction transaction = null;

			try
			{
				// A CheckoutException that equals CheckoutException.Canceled ends the verb
				// quietly. Any other checkout failure is rethrown.
				transaction = host.CreateTransaction(string.Format(Localization.DesignStrings.Misc.RotateX, site.Name));
			}
			catch (CheckoutException checkoutException)
			{
				if (checkoutException == CheckoutException.Canceled)
					return;

				throw checkoutException;
			}

			try
			{
				// All six values are read before any is written, so each pair swaps from its
				// original values and not from one already overwritten.
				InputContentAlignment valign = separator.EffectiveVerticalAlign;
				InputContentAlignment halign = separator.EffectiveHorizontalAlign;
				int eh = separator.ElementHeight;
				int ew = separator.ElementWidth;
				int h = separator.Height;
				int w = separator.Width;

				// Writing through property descriptors raises component change notifications, so
				// each change belongs to the open transaction.
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(separator);

				props.Find("VerticalAlign", false).SetValue(separator, halign);
				props.Find("HorizontalAlign", false).SetValue(separator, valign);
				props.Find("ElementHeight", false).SetValue(separator, ew);
				props.Find("ElementWidth", false).SetValue(separator, eh);
				props.Find("Height", false).SetValue(separator, w);
				props.Find("Width", false).SetValue(separator, h);

				// Clearing the variable after Commit marks success. If any SetValue throws, the
				// finally block still sees the transaction and cancels it, rolling back a partial
				// swap.
				transaction.Commit();
				transaction = null;
			}
			finally
			{
				if (transaction != null)
					transaction.Cancel();
			}
		}
		#endregion

		#region ResetImages
		private void ResetImages(object sender, EventArgs e)
		{
			InputDataNavigator nav = (InputDataNavigator)Component;

			ISite site = nav.Site;

			IDesignerHost host = null;
			if (site != null)
				host = (IDesignerHost)site.GetService(typeof(IDesignerHost));

			if (host == null)
				return;

			if (InputPanelDesignContext.IsDebugMode(host))
			{
				MessageBox.Show(Localization.DesignStrings.Misc.InputPanelFrozen, Localization.DesignStrings.Misc.ResetImages);
				return;
			}

			DesignerTransaction transaction = null;

			try
			{
				transaction = host.CreateTransaction(string.Format(Localization.DesignStrings.Misc.ResetImagesOfX, site.Name));
			}
			catch (CheckoutException checkoutException)
			{
				if (checkoutException == CheckoutException.Canceled)
					return;

				throw checkoutException;
			}

			try
			{
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(nav);

				// Every button image comes from this one resource image. ExtractImageH is called
				// with index 0 to 10 and a count of 11, one index per button in the order listed.
				System.Drawing.Image img = InputUtil.GetImageFromResource("NavigatorImages.png");
				props.Find("MoveFirstImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 0, 11));
				props.Find("MovePreviousImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 1, 11));
				props.Find("MoveNextImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 2, 11));
				props.Find("MoveLastImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 3, 11));
				props.Find("AddNewImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 4, 11));
				props.Find("DeleteImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 5, 11));
				props.Find("EditImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 6, 11));
				props.Find("ApplyImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 7, 11));
				props.Find("CancelImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 8, 11));
				props.Find("SaveImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 9, 11));
				props.Find("ReloadImage", false).SetValue(nav, InputUtil.ExtractImageH(img, 10, 11));

				// The theme is reapplied after the eleven image properties change and before the
				// transaction commits.
				nav.XInputElement.ReapplyTheme();

				transaction.Commit();
				transaction = null;
			}
			finally
			{
				if (transaction != null)
					transaction.Cancel();
			}
		}
		#endregion

		#region ResetToolTips
		/// <summary>
		/// Restores the eleven navigator tooltips to their localized defaults in one transaction,
		/// with the same host, debug-mode and checkout handling as ResetImages.
		/// </summary>
		private void ResetToolTips(object sender, EventArgs e)
		{
			InputDataNavigator nav = (InputDataNavigator)Component;

			ISite site = nav.Site;

			IDesignerHost host = null;
			if (site != null)
				host = (IDesignerHost)site.GetService(typeof(IDesignerHost));

			if (host == null)
				return;

			if (InputPanelDesignContext.IsDebugMode(host))
			{
				MessageBox.Show(Localization.DesignStrings.Misc.InputPanelFrozen, Localization.DesignStrings.Misc.ResetToolTips);
				return;
			}

			DesignerTransaction transaction = null;

			try
			{
				transaction = host.CreateTransaction(string.Format(Localization.DesignStrings.Misc.ResetTooltipsOfX, site.Name));
			}
			catch (CheckoutException checkoutException)
			{
				if (checkoutException == CheckoutException.Canceled)
					return;

				throw checkoutException;
			}

			try
			{
				PropertyDescriptorCollection props = TypeDescriptor.GetProperties(nav);

				props.Find("MoveFirstToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.MoveFirst);
				props.Find("MovePreviousToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.MovePrevious);
				props.Find("MoveNextToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.MoveNext);
				props.Find("MoveLastToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.MoveLast);
				props.Find("AddNewToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.AddNew);
				props.Find("DeleteToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.Delete);
				props.Find("EditToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.Edit);
				props.Find("ApplyToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.ApplyChanges);
				props.Find("CancelToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.CancelChanges);
				props.Find("SaveToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.SaveData);
				props.Find("ReloadToolTip", false).SetValue(nav, Localization.DesignStrings.Misc.ReloadData);

				transaction.Commit();
				transaction = null;
			}
			finally
			{
				if (transaction != null)
					transaction.Cancel();
			}
		}
		#endregion

		#region ChooseImage
		/// <summary>
		/// Opens the editor registered for System.Drawing.Image on the Image property, passing this
		/// designer as context and service provider. The editor can then show its dialog through
		/// ShowDialog below.
		/// </summary>
		private void ChooseImage(object sender, EventArgs e)
		{
			UITypeEditor editor = TypeDescriptor.GetEditor(typeof(System.Drawing.Image), typeof(UITypeEditor)) as UITypeEditor;

			ISite site = Component.Site;

			IDesignerHost host = null;
			if (site != null)
				host = (IDesignerHost)site.GetService(typeof(IDesignerHost));

			// Nothing happens unless an Image editor is registered and the component is sited in a
			// designer host.
			if (editor != null && host != null)
			{
				if (InputPanelDesignContext.IsDebugMode(host))
				{
					MessageBox.Show(Localization.DesignStrings.Misc.InputPanelFrozen, Localization.DesignStrings.Misc.ChooseImage);
					return;
				}

				object old = _pd.GetValue(Component);
				object img = editor.EditValue((ITypeDescriptorContext)this, (IServiceProvider)this, old);
				// The value is written back only when the editor returns a different object.
				// Writing through _pd notifies the designer, but no transaction is opened here.
				if (old != img)
					_pd.SetValue(Component, img);
			}
		}
		#endregion

		#region EditItems
		private void EditItems(object sender, EventArgs e)
		{
			// _pd is the Items descriptor found in Initialize. The collection editor works on the
			// current collection, and the value it returns is discarded.
			InputCollectionEditor editor = _pd.GetEditor(typeof(UITypeEditor)) as InputCollectionEditor;
			if (editor != null)
			{
				editor.EditValue((ITypeDescriptorContext)this, (IServiceProvider)this, _pd.GetValue(Component));
			}
		}
		#endregion

		#region ResetSize
		/// <summary>
		/// Unlike the verbs that use descriptors, this one calls ResetSize directly. It therefore
		/// announces the change itself, with a null member meaning the whole component changed,
		/// inside its own transaction.
		/// </summary>
		private void ResetSize(object sender, System.EventArgs e)
		{
			InputComponent element = (InputComponent)Component;

			ISite site = element.Site;

			IComponentChangeService ics = null;
			IDesignerHost host = null;
			if (site != null)
			{
				host = (IDesignerHost)site.GetService(typeof(IDesignerHost));
				if (host != null)
					ics = (IComponentChangeService)host.GetService(typeof(IComponentChangeService));
			}

			// The verb needs both a host and a change service. If either is missing, it does
			// nothing.
			if (ics == null)
				return;

			if (InputPanelDesignContext.IsDebugMode(host))
			{
				MessageBox.Show(Localization.DesignStrings.Misc.InputPanelFrozen, Localization.DesignStrings.Misc.ResetSize);
				return;
			}

			DesignerTransaction transaction = null;

			try
			{
				transaction = host.CreateTransaction(string.Format(Localization.DesignStrings.Misc.ResetSizeOfX, site.Name));
			}
			catch (CheckoutException checkoutException)
			{
				if (checkoutException == CheckoutException.Canceled)
					return;

				throw checkoutException;
			}

			try
			{
				ics.OnComponentChanging(element, null);

				element.ResetSize();

				ics.OnComponentChanged(element, null, null, null);

				transaction.Commit();
				transaction = null;
			}
			finally
			{
				if (transaction != null)
					transaction.Cancel();
			}
		}
		#endregion

		#region overridden members
		/// <summary>
		/// Returns the sited children from GetComponents so the designer treats them as belonging
		/// to this component. Children without a Site are skipped, and if none are sited or
		/// GetComponents returns null, the base list is returned.
		/// </summary>
		public override ICollection AssociatedComponents
		{
			get
			{
				ArrayList list = null;
				// The component must implement IInputComponent, or this cast throws.
				InputComponentCollection components = ((IInputComponent)Component).GetComponents();
				if (components != null)
				{
					foreach (InputComponent comp in components)
					{
						if (comp.Site != null)
						{
							if (list == null)
								list = new ArrayList();
							list.Add(comp);
						}
					}
				}
				if (list == null)
					return base.AssociatedComponents;
				return list;
			}
		}
		#endregion

		#region IServiceProvider Members
		/// <summary>
		/// Requests for IWindowsFormsEditorService get this designer. Every other service comes
		/// from the component's site, or is null when the component is unsited.
		/// </summary>
		object IServiceProvider.GetService(Type serviceType)
		{
			if (serviceType == typeof(IWindowsFormsEditorService))
				return this;
			ISite site = Component.Site;
			if (site != null)
				return site.GetService(serviceType);
			return null;
		}
		#endregion

		#region ITypeDescriptorContext Members
		IContainer ITypeDescriptorContext.Container
		{
			get
			{
				ISite site = Component.Site;
				if (site != null)
					return site.Container;
				return null;
			}
		}

		object ITypeDescriptorContext.Instance
		{
			get { return Component; }
		}

		/// <summary>
		/// Editors see _pd, which is null when Initialize found no Image or Items property.
		/// </summary>
		PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
		{
			get { return _pd; }
		}

		/// <summary>
		/// Returns true only when the change service accepts OnComponentChanging. An unsited
		/// component, a missing service, or an InvalidOperationException or CheckoutException from
		/// the service all give false.
		/// </summary>
		bool ITypeDescriptorContext.OnComponentChanging()
		{
			bool ok = false;
			ISite site = Component.Site;
			if (site != null)
			{
				IComponentChangeService cs = (IComponentChangeService)site.GetService(typeof(IComponentChangeService));
				if (cs != null)
				{
					try
					{
						cs.OnComponentChanging(Component, _pd);
						ok = true;
					}
					catch (InvalidOperationException _)
					{
						ok = false;
					}
					catch (CheckoutException)
					{
						ok = false;
					}
				}
			}
			return ok;
		}

		void ITypeDescriptorContext.OnComponentChanged()
		{
			ISite site = Component.Site;
			if (site != null)
			{
				IComponentChangeService cs = (IComponentChangeService)site.GetService(typeof(IComponentChangeService));
				// Reports the change against _pd with null old and new values.
				if (cs != null)
					cs.OnComponentChanged(Component, _pd, null, null);
			}
		}
		#endregion

		#region IWindowsFormsEditorService Members
		/// <summary>
		/// Both drop-down members do nothing, so ShowDialog is the only member of this service with
		/// an effect.
		/// </summary>
		void IWindowsFormsEditorService.DropDownControl(Control control)
		{
		}

		void IWindowsFormsEditorService.CloseDropDown()
		{
		}

		DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
		{
			// Shows the dialog modally with no owner window and returns its result.
			return dialog.ShowDialog();
		}
		#endregion
	}
	#endregion

	#region InputMaskPropertyEditor
	/// <summary>
	/// Edits an InputMaskedTextBox mask with the Mask editor of its inner MaskedTextBox. This class
	/// stands in as context, so that editor sees the inner box as its instance.
	/// </summary>
	internal class InputMaskPropertyEditor : UITypeEditor, IServiceProvider, ITypeDescriptorContext
    {
		/// <summary>
		/// These three fields are set only while EditValue runs and are cleared at its end. The
		/// interface members below depend on them, so those members are valid only during that
		/// call.
		/// </summary>
		private ITypeDescriptorContext _context;
		private PropertyDescriptor _pd;
		private MaskedTextBox _mtb;

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			return UITypeEditorEditStyle.Modal;
		}

		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// Any other instance falls back to the base UITypeEditor.EditValue.
			if (context.Instance is InputMaskedTextBox)
			{
				InputMaskedTextBox aptb = (InputMaskedTextBox)context.Instance;
				_mtb = aptb.MaskedTextBox;
				// The type before editing is kept so that a change made during mask editing can be
				// detected.
				Type t = _mtb.ValidatingType;

				_context = context;
				_pd = TypeDescriptor.GetProperties(_mtb).Find("Mask", false);
				// Passing this as both context and provider means the mask editor sees _mtb as its
				// instance and Mask as its descriptor. Its services and change notifications go
				// through the original context.
				value = (_pd.GetEditor(typeof(UITypeEditor)) as UITypeEditor).EditValue(this, this, value);

				Type newT = _mtb.ValidatingType;
				// When the type changed, the inner box gets the old type back and the new type is
				// set through the outer component's ValidatingType descriptor. The change is then
				// applied through the InputMaskedTextBox property.
				if (newT != t)
				{
					_mtb.ValidatingType = t;
					_pd = TypeDescriptor.GetProperties(aptb).Find("ValidatingType", false);
					_pd.SetValue(aptb, newT);
				}

				// The references are cleared so the editor holds none between edits.
				_mtb = null;
				_context = null;
				_pd = null;
			}
			else
			{
				value = base.EditValue(context, provider, value);
			}
			return value;
		}

		#region IServiceProvider Members
		object IServiceProvider.GetService(Type serviceType)
		{
			return _context.GetService(serviceType);
		}
		#endregion

		#region ITypeDescriptorContext Members
		IContainer ITypeDescriptorContext.Container
		{
			get { return _context.Container; }
		}

		object ITypeDescriptorContext.Instance
		{
			get { return _mtb; }
		}

		PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
		{
			get { return _pd; }
		}

		bool ITypeDescriptorContext.OnComponentChanging()
		{
			return _context.OnComponentChanging();
		}

		void ITypeDescriptorContext.OnComponentChanged()
		{
			_context.OnComponentChanged();
		}
		#endregion
	}
	#endregion
}
