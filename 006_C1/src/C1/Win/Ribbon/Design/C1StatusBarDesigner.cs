/*
 * Provides design-time support for a C1StatusBar. Initialize creates a RibbonDesignHelper,
 * registers an adorner with glyphs, and subscribes to selection changes. The designer keeps a list
 * of floatie owners: one for each status bar pane and one for each selected item. Selection
 * changes rebuild the helper's item lists and add any missing owners. The IFloatieController
 * members show at most one FloatieForm at a time and hide or restore each owner's help around it.
 * Verbs and a smart-tag action list load and save XML templates. When the helper is absent, most
 * members do nothing and mouse drags fall back to the base ControlDesigner.
 */
namespace C1.Win.Ribbon.Design
{
	using System;
	using System.Drawing;
	using System.Drawing.Design;
	using System.IO;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.Design;
	using System.Windows.Forms.Design;
	using System.Windows.Forms;
	using System.Windows.Forms.Design.Behavior;
	using C1.Util.Design.Floaties;
	using C1.Framework;
	using C1.Util.Design;
	using C1.Win.Localization.Design;
	using static C1.Win.Ribbon.Localization.DesignStrings;
	using C1.Win.Ribbon.Localization;
	using Scc = System.ComponentModel.Container;

	/// <summary>
	/// The designer for the C1StatusBar control.
	/// </summary>
	internal class C1StatusBarDesigner : System.Windows.Forms.Design.ControlDesigner, IRibbonClientDesigner, IFloatieController
	{
		#region Fields

		/// <summary>
		/// Stays null when the component is inherited read-only or RibbonDesignHelper.Create
		/// returns null, and Dispose nulls it again. Most members test it, so a null value disables
		/// the smart-design behavior.
		/// </summary>
		private RibbonDesignHelper _sh;
		private Adorner _adorner;
		private C1StatusBar _statusBar;
		/// <summary>
		/// Created on first use by AddFloatieOwner. AddItemFloatieOwner and
		/// AddStatusBarPaneFloatieOwner first remove any owner for the same element, which keeps
		/// one owner per element along those paths.
		/// </summary>
		private List<RibbonFloatieActions> _floatieOwners;
		/// <summary>
		/// The popup currently shown by ShowFloatieForm, or null; FloatieFormClosed and
		/// CloseFloatieForm clear it.
		/// </summary>
		private FloatieForm _floatieForm;
		private InplaceEditorForm _inplaceForm;
		private bool _initialized;
		/// <summary>
		/// Set by UpdateFloatieDeactivated so that the next FloatieFormClosed skips
		/// AfterHideFloatieForm; that handler resets it.
		/// </summary>
		private bool _floatieDeactivated;
		private bool _floatieFormShown;
		private bool _dropDownVisible;
		private bool _inplaceFormVisible;

		#endregion

		#region Implementation of IRibbonClientDesigner

		bool IRibbonClientDesigner.Initialized
		{
			get { return _initialized; }
		}

		bool IRibbonClientDesigner.UndoInProgress
		{
			get
			{
				// The host may offer no UndoEngine, in which case no undo is reported as running.
				UndoEngine engine = (UndoEngine)_sh.DesignerHost.GetService(typeof(UndoEngine));
				return engine != null && engine.UndoInProgress;
			}
		}

		IComponentChangeService IRibbonClientDesigner.ChangeService
		{
			get { return _sh.ComponentChangeService; }
		}

		IDesignerHost IRibbonClientDesigner.DesignerHost
		{
			get { return _sh.DesignerHost; }
		}

		ISelectionService IRibbonClientDesigner.SelectionService
		{
			get { return _sh.SelectionService; }
		}

		bool IRibbonClientDesigner.Changing(Component component, PropertyDescriptor pd)
		{
			return _sh.NotifyChanging(component, pd);
		}

		void IRibbonClientDesigner.Changed(Component component, PropertyDescriptor pd)
		{
			_sh.NotifyChanged(component, pd);
		}

		void IRibbonClientDesigner.ResetGlyphsIfNotHovered()
		{
			_sh.ClearUnlessContainer();
		}

		/// <summary>
		/// Members like this one are empty here; this designer handles floatie owners only for
		/// items and status bar panes.
		/// </summary>
		void IRibbonClientDesigner.DeselectQatItem(object item) {}

		void IRibbonClientDesigner.SmartClear(RibbonGroup group) {}

		void IRibbonClientDesigner.SmartClear(RibbonTab tab) {}

		void IRibbonClientDesigner.SmartClear(RibbonContextualTabGroup tabGroup) {}

		void IRibbonClientDesigner.ClearFloatieOwners()
		{
			ClearFloatieOwners();
		}

		void IRibbonClientDesigner.AddQatFloatieOwner(RibbonQat qat) {}

		void IRibbonClientDesigner.AddConfigToolBarFloatieOwner(RibbonConfigToolBar configToolBar) {}

		void IRibbonClientDesigner.AddTopToolBarFloatieOwner(RibbonTopToolBar topToolBar) {}

		void IRibbonClientDesigner.AddBottomToolBarFloatieOwner(RibbonBottomToolBar bottomToolBar) {}

		void IRibbonClientDesigner.AddAppMenuFloatieOwner(RibbonApplicationMenu appMenu) {}

		void IRibbonClientDesigner.AddStatusBarPaneFloatieOwner(bool isRightPane)
		{
			AddStatusBarPaneFloatieOwner(isRightPane);
		}

		void IRibbonClientDesigner.AddTabGroupFloatieOwner(RibbonContextualTabGroup tabGroup) {}

		void IRibbonClientDesigner.AddTabFloatieOwner(RibbonTab tab) {}

		void IRibbonClientDesigner.AddGroupFloatieOwner(RibbonGroup group) {}

		void IRibbonClientDesigner.AddItemFloatieOwner(RibbonItem item)
		{
			AddItemFloatieOwner(item);
		}

		void IRibbonClientDesigner.RemoveFloatieOwner(object element)
		{
			// The cast throws if the argument is not an Element.
			RemoveFloatieOwner((Element)element);
		}

		void IRibbonClientDesigner.SelectComponent(Component component) {}

		#endregion

		#region Implementation of IFloatieController

		bool IFloatieController.FloatieFormShown
		{
			get { return _floatieFormShown; }
			set { _floatieFormShown = value; }
		}

		bool IFloatieController.DropDownVisible
		{
			get { return _dropDownVisible; }
			set { _dropDownVisible = value; }
		}

		bool IFloatieController.InplaceFormVisible
		{
			get { return _inplaceFormVisible; }
			set { _inplaceFormVisible = value; }
		}

		InplaceEditorForm IFloatieController.InplaceForm
		{
			get { return _inplaceForm; }
		}

		void IFloatieController.UpdateFloatieDeactivated()
		{
			_floatieDeactivated = true;
		}

		void IFloatieController.HideMainFloatie() {}

		void IFloatieController.ShowError(Exception e)
		{
			// The message is a localized prefix followed by the exception text.
			MessageBox.Show(string.Concat(MiscStrings.UnableToChange, e.Message), MiscStrings.C1StatusBarDesigner);
		}

		void IFloatieController.ShowFloatieForm(FloatieBase floatie, ToolStripItem floatieItem, FloatieForm form)
		{
			// Closing the previous form runs FloatieFormClosed, which resets its owner and the
			// help state before the new form replaces it.
			if (_floatieForm != null)
			{
				_floatieForm.Close();
			}
			// Without a ToolStrip item, the form is anchored at the floatie's own bottom-left
			// corner. Otherwise the item's bottom-left corner is converted from ToolStrip client
			// coordinates to screen coordinates.
			Point pt = (floatieItem == null)
				? new Point(floatie.Bounds.Left, floatie.Bounds.Bottom)
				: floatie.ToolStrip.PointToScreen(new Point(floatieItem.Bounds.Left,
					floatieItem.Bounds.Bottom));
			// The anchor is clamped only against the right and bottom edges of the working area of
			// its screen. Example: right edge 1920, form width 300, X 1800 gives X = 1620.
			Rectangle rect = Screen.FromPoint(pt).WorkingArea;
			if (pt.X + form.Width > rect.Right)
			{
				pt.X = rect.Right - form.Width;
			}
			if (pt.Y + form.Height > rect.Bottom)
			{
				pt.Y = rect.Bottom - form.Height;
			}
			form.Owner = (Form)floatie;
			form.TopMost = true;
			// Cleared again in FloatieFormClosed, which finds the floatie through the form's
			// Owner.
			floatie.InOwnerDropDown = true;
			_floatieForm = form;
			_floatieForm.FormClosed += FloatieFormClosed;
			_floatieForm.Location = pt;
			_floatieForm.AttachOwner(_sh);
			((IFloatieController)this).BeforeShowFloatieForm();
			_floatieForm.Show();
		}

		private void FloatieFormClosed(object sender, FormClosedEventArgs e)
		{
			if (_floatieForm != null)
			{
				_floatieForm.FormClosed -= FloatieFormClosed;
				// Owner was set to the floatie in ShowFloatieForm; the as-cast yields null for any
				// other owner.
				FloatieBase floatieOwnerForm = (object)_floatieForm.Owner as FloatieBase;
				if (floatieOwnerForm != null)
				{
					floatieOwnerForm.InOwnerDropDown = false;
				}
				_floatieForm = null;
				// After a deactivation, the owners' help stays hidden instead of being restored.
				if (!_floatieDeactivated)
				{
					((IFloatieController)this).AfterHideFloatieForm();
				}
				_floatieDeactivated = false;
			}
		}

		void IFloatieController.CloseFloatieForm()
		{
			if (_floatieForm != null)
			{
				// Closing a shown form runs FloatieFormClosed, which detaches the handler and also
				// clears the field.
				_floatieForm.Close();
				_floatieForm = null;
			}
		}

		/// <summary>
		/// Paired with AfterHideFloatieForm: it hides each owner's help and then invalidates the
		/// behavior service so the adorner repaints.
		/// </summary>
		void IFloatieController.BeforeShowFloatieForm()
		{
			((IFloatieController)this).FloatieFormShown = true;
			if (_floatieOwners != null)
			{
				for (int i = 0; i < _floatieOwners.Count; i++)
				{
					_floatieOwners[i].HideHelp();
				}
			}
			_sh.BehaviorService.Invalidate();
		}

		void IFloatieController.AfterHideFloatieForm()
		{
			((IFloatieController)this).FloatieFormShown = false;
			if (_floatieOwners != null)
			{
				for (int i = 0; i < _floatieOwners.Count; i++)
				{
					_floatieOwners[i].ShowHelp();
				}
			}
			_sh.BehaviorService.Invalidate();
		}

		#endregion

		#region Internal methods

		internal List<RibbonFloatieActions> FloatieOwners
		{
			get { return _floatieOwners; }
		}

		/// <summary>
		/// Re-attaches every existing owner to the given helper. It runs once the designer host has
		/// finished loading, either directly from Initialize or from DesignerHost_LoadComplete.
		/// </summary>
		internal void CreatePopupFloaties(RibbonDesignHelper sh)
		{
			_statusBar.UpdateState(false, true);
			if (_floatieOwners != null)
			{
				for (int i = 0; i < _floatieOwners.Count; i++)
				{
					_floatieOwners[i].Attach(sh);
				}
			}
		}

		/// <summary>
		/// Disposes each owner and then empties the list. The list object is kept for later
		/// additions; only Dispose sets the field to null.
		/// </summary>
		internal void ClearFloatieOwners()
		{
			if (_floatieOwners != null)
			{
				for (int i = 0; i < _floatieOwners.Count; i++)
				{
					_floatieOwners[i].Dispose();
				}
				_floatieOwners.Clear();
			}
		}

		/// <summary>
		/// The cast to object forces a reference comparison, bypassing any == overload. Returns the
		/// first match, or null if none or if the list was never created.
		/// </summary>
		internal RibbonFloatieActions GetFloatieOwner(Element element)
		{
			if (_floatieOwners != null)
			{
				foreach (RibbonFloatieActions floatieOwner in _floatieOwners)
				{
					if ((object)floatieOwner.Element == (object)element)
					{
						return floatieOwner;
					}
				}
			}
			return null;
		}

		internal void AddItemFloatieOwner(RibbonItem item)
		{
			if (_sh != null)
			{
				// Drops and disposes any owner already built for this element before the new one
				// is created.
				RemoveFloatieOwner(item.XRibbonElement);
				RibbonFloatieActions floatieOwner;
				// The type tests run in order, so the first match wins. Any other RibbonItem gets
				// the general RibbonItemDesigner from the global namespace.
				if (item is RibbonToggleGroup)
				{
					floatieOwner = new RibbonToggleGroupDesigner((RibbonToggleGroup)item);
				}
				else if (item is RibbonToolBar)
				{
					floatieOwner = new RibbonToolBarFloatie((RibbonToolBar)item);
				}
				else if (item is RibbonSeparator)
				{
					floatieOwner = new QatSeparatorFloatie((RibbonSeparator)item);
				}
				else
				{
					floatieOwner = new global::RibbonItemDesigner(item);
				}
				AddFloatieOwner(floatieOwner);
				floatieOwner.Attach(_sh);
			}
		}

		internal void AddStatusBarPaneFloatieOwner(bool isRightPane)
		{
			if (_sh != null)
			{
				// isRightPane selects which pane area is being replaced; the other pane's owner is
				// left alone.
				RemoveFloatieOwner(isRightPane ? _statusBar.XStatusBar.RightPaneArea : _statusBar.XStatusBar.LeftPaneArea);
				RibbonFloatieActions floatieOwner = new StatusBarPaneFloatie(_statusBar, isRightPane);
				AddFloatieOwner(floatieOwner);
				floatieOwner.Attach(_sh);
			}
		}

		/// <summary>
		/// Performs no duplicate check; callers remove an existing owner first when they need
		/// uniqueness.
		/// </summary>
		internal void AddFloatieOwner(RibbonFloatieActions floatieOwner)
		{
			if (_floatieOwners == null)
			{
				_floatieOwners = new List<RibbonFloatieActions>();
			}
			_floatieOwners.Add(floatieOwner);
		}

		internal void RemoveFloatieOwner(Element element)
		{
			if (_floatieOwners != null)
			{
				// Stops at the first match, disposing that owner before removing it from the list.
				for (int i = 0; i < _floatieOwners.Count; i++)
				{
					if ((object)_floatieOwners[i].Element == (object)element)
					{
						_floatieOwners[i].Dispose();
						_floatieOwners.RemoveAt(i);
						break;
					}
				}
			}
		}

		#endregion

		#region Overrides

		/// <summary>
		/// Runs for a newly created status bar after Initialize. It builds the left-pane owner and
		/// then the right-pane owner; both calls do nothing when the helper is null.
		/// </summary>
		public override void InitializeNewComponent(IDictionary defaultValues)
		{
			base.InitializeNewComponent(defaultValues);
			AddStatusBarPaneFloatieOwner(false);
			AddStatusBarPaneFloatieOwner(true);
			_statusBar.UpdateState(false, true);
		}

		public override void Initialize(IComponent component)
		{
			// design time call
			_statusBar = (C1StatusBar)component;
			base.Initialize(component);
			// For an InheritedReadOnly component the helper is never created, so the control
			// behaves as a plain ControlDesigner.
			if (InheritanceAttribute != InheritanceAttribute.InheritedReadOnly)
			{
				_sh = RibbonDesignHelper.Create(_statusBar, this);
				if (_sh != null)
				{
					_adorner = new Adorner();
					_sh.BehaviorService.Adorners.Add(_adorner);
					_adorner.Glyphs.Add(new ToggleGroupGlyph(_sh));
					_adorner.Glyphs.Add(new ToolBarGlyph(_sh));
					_adorner.Glyphs.Add(new StatusPaneGlyph(_sh));
					_adorner.Glyphs.Add(new RibbonDesignGlyph(_sh));
					_adorner.Glyphs.Add(new TextGlyph(_sh));
					// Detached again in Dispose.
					_sh.SelectionService.SelectionChanged += SelectionService_SelectionChanged;
					_inplaceForm = new InplaceEditorForm(_sh);

					Verbs.Add(new DesignerVerb(MiscStrings.LoadSbTemplate, LoadStatusBarTemplate));
					Verbs.Add(new DesignerVerb(MiscStrings.SaveSbTemplate, SaveStatusBarTemplate));
					Verbs.Add(new DesignerVerb(MiscStrings.AboutC1StatusBar, ShowAboutBox));

					// Set before the popups are created, so IRibbonClientDesigner.Initialized
					// already reports true while they attach.
					_initialized = true;
					_sh.StartTimer();
					// While the host is still loading, attaching the popups waits for
					// LoadComplete.
					if (!_sh.DesignerHost.Loading)
					{
						CreatePopupFloaties(_sh);
					}
					else
					{
						_sh.DesignerHost.LoadComplete += DesignerHost_LoadComplete;
					}
				}
			}
		}

		private void DesignerHost_LoadComplete(object sender, EventArgs e)
		{
			if (_sh != null)
			{
				CreatePopupFloaties(_sh);
			}
		}

		protected override void Dispose(bool disposing)
		{
			// Teardown runs only when disposing with a helper. It stops the timer, disposes the
			// owners, closes both forms, restores the standard commands, removes the adorner and
			// unsubscribes. After the helper is nulled, later event calls do nothing.
			if (disposing && _sh != null)
			{
				_sh.StopTimer();
				if (_floatieOwners != null)
				{
					ClearFloatieOwners();
					_floatieOwners = null;
				}
				if (_inplaceForm != null)
				{
					_inplaceForm.Close();
					_inplaceForm = null;
				}
				if (_floatieForm != null)
				{
					_floatieForm.Close();
					_floatieForm = null;
				}
				_sh.RestoreStandardCommands();
				_sh.BehaviorService.Adorners.Remove(_adorner);
				_sh.SelectionService.SelectionChanged -= SelectionService_SelectionChanged;
				_sh = null;
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Public-private members

		internal void LoadStatusBarTemplate(object sender, EventArgs e)
		{
			using (OpenFileDialog dialog = new OpenFileDialog())
			{
				dialog.DefaultExt = ".xml";
				dialog.Filter = MiscStrings.XmlFileMask;
				dialog.Title = MiscStrings.LoadSbTemplate;
				var changeService = GetService(typeof(IComponentChangeService)) as IComponentChangeService;
				// The short-circuit means the file dialog is not shown at all when no change
				// service exists.
				if (changeService != null && dialog.ShowDialog() == DialogResult.OK)
				{
					// Raising the changing notification before the load lets the designer record
					// the change; if it is refused, the bar is left untouched.
					if (!Changing(changeService))
					{
						return;
					}
					if (!_statusBar.Load(dialog.FileName))
					{
						MessageBox.Show(MiscStrings.BadSbXml, dialog.Title);
					}
					// Sent even when Load reports failure, so the changing and changed
					// notifications are always raised as a pair.
					Changed(changeService);
				}
			}
		}

		internal void SaveStatusBarTemplate(object sender, EventArgs e)
		{
			// Saving does not modify the component, so no change notifications are raised.
			using (SaveFileDialog dialog = new SaveFileDialog())
			{
				dialog.DefaultExt = ".xml";
				dialog.FileName = "statusBar";
				dialog.Filter = MiscStrings.XmlFileMask;
				dialog.Title = MiscStrings.SaveSbTemplate;
				if (dialog.ShowDialog() == DialogResult.OK)
				{
					_statusBar.Save(dialog.FileName);
				}
			}
		}

		internal void ShowAboutBox(object sender, EventArgs e)
		{
			if (_sh != null)
			{
				// Hides any open designer action UI for the status bar before the about box
				// appears.
				_sh.ActionUIService.HideUI(_statusBar);
			}
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(Component);
		}

		#endregion

		#region Private methods

		private bool Changing(IComponentChangeService ccs)
		{
			try
			{
				// A null member marks the whole component as changing. An
				// InvalidOperationException from this call is shown through ShowError and turns
				// into false, cancelling the edit.
				ccs.OnComponentChanging(Component, null);
				return true;
			}
			catch (InvalidOperationException e)
			{
				((IFloatieController)this).ShowError(e);
				return false;
			}
		}

		private void Changed(IComponentChangeService ccs)
		{
			ccs.OnComponentChanged(Component, null, null, null);
		}

		#endregion

		#region Designer events

		/// <summary>
		/// Rebuilds Items and ItemsBackup from the current selection, keeping only items whose
		/// RibbonControl is this bar and which are not the bar itself. Example: selecting two of
		/// the bar's items gives a count of 2 and replaces the standard commands; selecting only
		/// the bar gives 0 and restores them. Owners of items that were deselected are not removed
		/// here.
		/// </summary>
		private void SelectionService_SelectionChanged(object sender, EventArgs e)
		{
			if (_sh != null)
			{
				_sh.ActionUIService.HideUI(_statusBar);
				_sh.ItemsBackup.Clear();
				_sh.Items.Clear();
				foreach (IComponent component in _sh.SelectionService.GetSelectedComponents())
				{
					IRibbonItem item = component as IRibbonItem;
					if (item != null && (object)item.RibbonControl == (object)_statusBar && (object)item != (object)_statusBar)
					{
						_sh.ItemsBackup.Add(item);
						_sh.Items.Add(item);
						// Only RibbonItem instances receive an owner, and only when their element
						// has none yet.
						if (GetFloatieOwner(item.ThisElement) == null && item is RibbonItem)
						{
							AddItemFloatieOwner((RibbonItem)item);
						}
					}
					// Selecting the bar itself recreates any pane owner that is missing, left pane
					// first.
					if (component == _statusBar)
					{
						if (GetFloatieOwner(_statusBar.XStatusBar.LeftPaneArea) == null)
						{
							AddStatusBarPaneFloatieOwner(false);
						}
						if (GetFloatieOwner(_statusBar.XStatusBar.RightPaneArea) == null)
						{
							AddStatusBarPaneFloatieOwner(true);
						}
					}
				}
				_adorner.Invalidate();
				if (_sh.ItemsBackup.Count == 0)
				{
					_sh.RestoreStandardCommands();
				}
				else
				{
					_sh.ReplaceStandardCommands();
				}
				_sh.ClearUnlessContainer();
			}
		}

		#endregion

		protected override void OnMouseDragBegin(int x, int y)
		{
			if (_sh != null)
			{
				// With the helper present, starting a drag only selects the status bar;
				// OnMouseDragEnd likewise skips the base handling.
				_sh.SelectionService.SetSelectedComponents(new IComponent[] { Component }, SelectionTypes.Auto);
			}
			else
			{
				base.OnMouseDragBegin(x, y);
			}
		}

		protected override void OnMouseDragEnd(bool cancel)
		{
			if (_sh == null)
			{
				base.OnMouseDragEnd(cancel);
			}
		}

		#region Properties

		protected override void PreFilterProperties(IDictionary props)
		{
			base.PreFilterProperties(props);
			if (_sh != null)
			{
				// The property descriptor is created on the designer's own type, so it reads and
				// writes EnableSmartDesigner below. It is design-only and hidden from
				// serialization.
				props["EnableSmartDesigner"] = TypeDescriptor.CreateProperty(GetType(), "EnableSmartDesigner",
					typeof(bool),
					CategoryAttribute.Design,
					DesignOnlyAttribute.Yes,
					new DefaultValueAttribute(true),
					new C1DescriptionAttribute("C1StatusBar.EnableSmartDesigner", "Specifies whether the smart designer behavior is enabled."),
					new DesignerSerializationVisibilityAttribute(DesignerSerializationVisibility.Hidden));
			}
		}

		public bool EnableSmartDesigner
		{
			// Backed by the static RibbonDesignHelper.IsEnabled, so toggling it affects every
			// designer that reads that flag.
			get { return RibbonDesignHelper.IsEnabled; }
			set { RibbonDesignHelper.IsEnabled = value; }
		}

		public override SelectionRules SelectionRules
		{
			// Removes the top resize handle; the remaining sizing rules come from the base.
			get { return base.SelectionRules & ~SelectionRules.TopSizeable; }
		}

		public override ICollection AssociatedComponents
		{
			get
			{
				// Collects the tooltip, the image lists and the sited items of both panes so the
				// designer treats them as belonging to the bar. Unsited items are skipped.
				ArrayList result = new ArrayList();
				if (_statusBar.SuperTooltip != null)
				{
					result.Add(_statusBar.SuperTooltip);
				}
				if (_statusBar.SmallImageList != null)
				{
					result.Add(_statusBar.SmallImageList);
				}
				if (_statusBar.LargeImageList != null)
				{
					result.Add(_statusBar.LargeImageList);
				}
				foreach (RibbonItem item in _statusBar.LeftPaneItems)
				{
					if (item.Site != null)
					{
						result.Add(item);
					}
				}
				foreach (RibbonItem item in _statusBar.RightPaneItems)
				{
					if (item.Site != null)
					{
						result.Add(item);
					}
				}
				return result;
			}
		}

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The status bar list comes first, then the base lists, then the localization
				// list.
				DesignerActionListCollection actionLists = new DesignerActionListCollection { new StatusBarActionList(this, _sh) };
				actionLists.AddRange(base.ActionLists);
				actionLists.Add(new LocalizeActionList(Control, this));
				return actionLists;
			}
		}

		#endregion

		#region Smart-tag and context menus support

		internal class StatusBarActionList : DesignerActionList
		{
			private C1StatusBarDesigner _designer;
			private RibbonDesignHelper _sh;

			internal StatusBarActionList(C1StatusBarDesigner designer, RibbonDesignHelper sh) :
				base(designer._statusBar)
			{
				_designer = designer;
				_sh = sh;
			}

			private C1StatusBar StatusBar
			{
				get { return _designer._statusBar; }
			}

			public override DesignerActionItemCollection GetSortedActionItems()
			{
				// DesignerActionMethodItem finds methods by name through reflection, so these
				// strings must match the public method names below.
				DesignerActionItemCollection items = new DesignerActionItemCollection
				{
					new DesignerActionMethodItem(this, "LoadStatusBarTemplate", MiscStrings.LoadSbTemplate, "XmlTemplate", false),
					new DesignerActionMethodItem(this, "SaveStatusBarTemplate", MiscStrings.SaveSbTemplate, "XmlTemplate", false)
				};
				if (_sh != null)
				{
					// The smart-designer toggle is offered only when a helper exists.
					items.Add(new DesignerActionPropertyItem("EnableSmartDesigner", MiscStrings.EnableSmartDesigner, "SmartDesigner"));
				}
				items.Add(new DesignerActionMethodItem(this, "ShowAboutBox", MiscStrings.AboutC1StatusBar, "OtherCategory"));
				return items;
			}

			// Actions

			public bool EnableSmartDesigner
			{
				get { return RibbonDesignHelper.IsEnabled; }
				set { RibbonDesignHelper.IsEnabled = value; }
			}

			public void LoadStatusBarTemplate()
			{
				_designer.LoadStatusBarTemplate(null, EventArgs.Empty);
			}

			public void SaveStatusBarTemplate()
			{
				_designer.SaveStatusBarTemplate(null, EventArgs.Empty);
			}

			public void ShowAboutBox()
			{
				if (_sh != null)
				{
					_sh.ActionUIService.HideUI(StatusBar);
				}
				// Component is the status bar that was passed to the base constructor.
				C1.Util.Licensing.ProviderInfo.ShowAboutBox(Component);
			}
		}

		#endregion
	}
}
