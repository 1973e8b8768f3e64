/*
 * Provides design-time support for C1BackstageView: verbs and a smart-tag action list open the
 * collection editors for the left pane and left-bottom pane items, show the about box and set the
 * Owner property. The designer itself is passed to the collection UITypeEditor as its type
 * descriptor context, service provider and editor service, so the editor sees the backstage view
 * as the instance and _pd as the property. The action list forwards its items to the designer.
 * Initialize fetches the change service, which the edit, owner and removal paths use, and
 * subscribes to removals so a deleted view is detached from its ribbon.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace C1.Win.Ribbon.Design
{
	using Localization;

	class C1BackstageViewDesigner : ComponentDesigner, ITypeDescriptorContext, IServiceProvider, IWindowsFormsEditorService
	{
		/// <summary>
		/// The component being designed, set in Initialize; it stays null when the component is not
		/// a C1BackstageView.
		/// </summary>
		C1BackstageView _backstageView;
		private DesignerActionListCollection _actions;

		/// <summary>
		/// Descriptor of the property last opened by Edit, exposed as the context's
		/// PropertyDescriptor and used in the editor's change notifications.
		/// </summary>
		private PropertyDescriptor _pd;
		private IComponentChangeService _changeService;

		public override void Initialize(IComponent component)
		{
			base.Initialize(component);

			// base.Initialize runs first, then any component not derived from Component is
			// rejected with ArgumentException.
			if (!(component is System.ComponentModel.Component))
			{
				throw new System.ArgumentException();
			}

			_backstageView = component as C1BackstageView;
			InitializeServices();

			// Each verb's delegate forwards to the matching designer method, so the context menu
			// and the smart-tag panel run the same code.
			Verbs.Add(new DesignerVerb(DesignStrings.MiscStrings.BackstageViewEditLeftPaneItems, delegate(object s, EventArgs e)
			{
				EditLeftItems();
			}));

			Verbs.Add(new DesignerVerb(DesignStrings.MiscStrings.BackstageViewEditLeftBottomPaneItems, delegate(object s, EventArgs e)
			{
				EditLeftBottomItems();
			}));

			Verbs.Add(new DesignerVerb(GetAboutVerbCaption(_backstageView.GetType().Name), delegate(object s, EventArgs e)
			{
				AboutBox();
			}));

			// Lets removal of this view detach it from its ribbon; Dispose removes the handler
			// again.
			_changeService.ComponentRemoving += new ComponentEventHandler(ChangeService_ComponentRemoving);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				_changeService.ComponentRemoving -= new ComponentEventHandler(ChangeService_ComponentRemoving);
			}
			base.Dispose(disposing);
		}

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// Built once on first request and then reused.
				if (_actions == null)
				{
					_actions = new DesignerActionListCollection();
					_actions.Add(new BackstageViewDesignerActionList(this));
				}
				return _actions;
			}
		}

		/// <summary>
		/// Shared by the verb and the action list so both show the same caption, the localized
		/// About pattern filled with the runtime type name.
		/// </summary>
		internal static string GetAboutVerbCaption(string name)
		{
			return string.Format(System.Globalization.CultureInfo.CurrentCulture, DesignStrings.MiscStrings.About, name);
		}

		private void AboutBox()
		{
			_backstageView.ShowAboutBox();
		}

		private void InitializeServices()
		{
			// Services
			_changeService = this.GetService(typeof(IComponentChangeService)) as IComponentChangeService;
		}

		/// <summary>
		/// Sets Owner through its descriptor, bracketed by changing and changed notifications that
		/// carry the old and new values, so the designer host records the change; the notifications
		/// are skipped when no change service was found.
		/// </summary>
		internal void SetOwner(MellaRa value)
		{
			PropertyDescriptor pd = System.ComponentModel.TypeDescriptor.GetProperties(_backstageView).Find("Owner", false);
			if (_changeService != null)
			{
				_changeService.OnComponentChanging(_backstageView, pd);
			}
			var oldV = _backstageView.Owner;
			pd.SetValue(_backstageView, value);
			if (_changeService != null)
			{
				_changeService.OnComponentChanged(_backstageView, pd, oldV, value);
			}
		}

		internal void EditLeftItems()
		{
			Edit("LeftPaneItems", _backstageView.LeftPaneItems);
		}

		internal void EditLeftBottomItems()
		{
			Edit("LeftBottomPaneItems", _backstageView.LeftBottomPaneItems);
		}

		private void Edit(string propertyName, object property)
		{
			// An unknown property name leaves _pd null and nothing is edited.
			_pd = TypeDescriptor.GetProperties(_backstageView).Find(propertyName, false);
			if (_pd != null)
			{
				// Closes the smart-tag panel before the editor dialog opens; this designer is
				// passed as both context and provider, so the editor gets its editor service from
				// GetService below.
				HideUI();
				(_pd.GetEditor(typeof(UITypeEditor)) as UITypeEditor).EditValue(this, this, property);
			}
		}

		private void HideUI()
		{
			ISite site = _backstageView.Site;
			if (site != null)
			{
				DesignerActionUIService service = (DesignerActionUIService)site.GetService(typeof(DesignerActionUIService));
				if (service != null)
				{
					service.HideUI(_backstageView);
				}
			}
		}

		private void ChangeService_ComponentRemoving(object sender, ComponentEventArgs e)
		{
			// Fires for every removal in the designer; only removal of this view, when it is
			// attached to a ribbon, clears the ribbon's backstage view, reported as a change on
			// the ribbon from bvw to null.
			if (e.Component == this.Component)
			{
				var bvw = this.Component as C1BackstageView;
				if (bvw != null && bvw.Ribbon != null)
				{
					var rib = bvw.Ribbon;
					this._changeService.OnComponentChanging(rib, null);
					bvw.SetBackstageView(rib, null);
					this._changeService.OnComponentChanged(rib, null, bvw, null);
				}
			}
		}

		#region IWindowsFormsEditorService Members

		/// <summary>
		/// Only modal dialog editing is supported; drop-down requests do nothing.
		/// </summary>
		void IWindowsFormsEditorService.CloseDropDown()
		{
			// NA
		}

		void IWindowsFormsEditorService.DropDownControl(System.Windows.Forms.Control control)
		{
			// NA
		}

		DialogResult IWindowsFormsEditorService.ShowDialog(Form dialog)
		{
			return dialog.ShowDialog();
		}

		#endregion

		#region IServiceProvider Members

		object IServiceProvider.GetService(Type serviceType)
		{
			// The editor-service request is answered by this designer; every other service comes
			// from the view's site, or null when the view is not sited.
			if (serviceType == typeof(IWindowsFormsEditorService))
			{
				return this;
			}

			ISite site = _backstageView.Site;
			if (site != null)
			{
				return site.GetService(serviceType);
			}
			return null;
		}

		#endregion

		#region ITypeDescriptorContext Members

		IContainer ITypeDescriptorContext.Container
		{
			get 
			{
				ISite site = _backstageView.Site;
				if (site == null)
				{
					return null;
				}

				return site.Container;
			}
		}

		object ITypeDescriptorContext.Instance
		{
			get { return _backstageView; }
		}

		PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
		{
			get { return _pd; }
		}

		/// <summary>
		/// Returns true only when a change service exists and its OnComponentChanging did not
		/// throw; a thrown exception is swallowed and yields false.
		/// </summary>
		bool ITypeDescriptorContext.OnComponentChanging()
		{
			IComponentChangeService srv = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			bool throwEx = false;
			if (srv != null)
			{
				try
				{
					srv.OnComponentChanging(_backstageView, _pd);
					throwEx = true;
				}
				catch { }
			}
			return throwEx;
		}

		void ITypeDescriptorContext.OnComponentChanged()
		{
			IComponentChangeService srv = (IComponentChangeService)GetService(typeof(IComponentChangeService));
			if (srv != null)
			{
				// Old and new values are not tracked here and are passed as null.
				srv.OnComponentChanged(_backstageView, _pd, null, null);
			}
		}

		#endregion
	}

	// designer action list for the C1BackstageView component
	class BackstageViewDesignerActionList : DesignerActionList
	{
		C1BackstageViewDesigner _designer;
		private DesignerActionItemCollection _actions;
		private C1BackstageView _backstageView;

		/// <summary>
		/// The base constructor binds the list to the designed component.
		/// </summary>
		public BackstageViewDesignerActionList(C1BackstageViewDesigner designer)
			: base(designer.Component)
		{
			_designer = designer;
			_backstageView = designer.Component as C1BackstageView;
		}

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			if (_actions == null)
			{
				_actions = new DesignerActionItemCollection();

				// The item names must match the OwnerProp property and the private method names
				// below, because designer action items resolve their members by name; the last
				// argument groups items into panel categories.
				DesignerActionPropertyItem pi = new DesignerActionPropertyItem("OwnerProp", DesignStrings.MiscStrings.BackstageViewAttached, "Items");
				_actions.Add(pi);

				DesignerActionMethodItem mi = new DesignerActionMethodItem(this, "EditLeftItems", DesignStrings.MiscStrings.BackstageViewEditLeftPaneItems, "Drop-Down");
				_actions.Add(mi);

				mi = new DesignerActionMethodItem(this, "EditLeftBottomItems", DesignStrings.MiscStrings.BackstageViewEditLeftBottomPaneItems, "Drop-Down");
				_actions.Add(mi);

				mi = new DesignerActionMethodItem(this, "ShowAboutBox", C1BackstageViewDesigner.GetAboutVerbCaption(_backstageView.GetType().Name), "Information");
				_actions.Add(mi);
			}

			return _actions;
		}

		public MellaRa OwnerProp
		{
			get
			{
				return _backstageView.Owner;
			}
			// Goes through SetOwner so the change raises change notifications rather than
			// assigning the view directly.
			set
			{
				_designer.SetOwner(value);
			}
		}

		private void ShowAboutBox()
		{
			_backstageView.ShowAboutBox();
		}

		private void EditLeftItems()
		{
			_designer.EditLeftItems();
		}

		private void EditLeftBottomItems()
		{
			_designer.EditLeftBottomItems();
		}
	}
}
