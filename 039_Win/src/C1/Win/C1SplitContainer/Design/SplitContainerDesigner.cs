/*
 * Provides design-time support for C1SplitContainer and its C1SplitterPanel children.
 * SplitContainerDesigner puts an adorner holding an invisible glyph over the container: the
 * glyph's hit test looks for a splitter under the mouse, and its behavior forwards mouse down,
 * move and up to that splitter element. The Splitter and SplitterMoving members are the state that
 * glyph and behavior share. Smart-tag lists set values through property descriptors, AddPanel
 * wraps panel creation in a designer transaction, and EditPanels opens the collection editor with
 * the designer as its context. While a panel of this container is selected, Cut and Copy are taken
 * off the menu command service and put back later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Windows.Forms.Design.Behavior;
using System.Reflection;
using System.Drawing.Design;
using C1.Framework;
using C1.Win.C1SplitContainer.Localization;

namespace C1.Win.C1SplitContainer.Design
{
	/// <summary>
	/// Designer for C1SplitContainer; it implements ITypeDescriptorContext, IServiceProvider and
	/// IWindowsFormsEditorService itself, so the designer object can be handed straight to the
	/// panel collection editor.
	/// </summary>
	internal class SplitContainerDesigner :
		ParentControlDesigner, InitializableDesigner, IServiceProvider, ITypeDescriptorContext, IWindowsFormsEditorService
	{
		/// <summary>
		/// Smart-tag list for the container; every setter writes through the component's
		/// PropertyDescriptor rather than the control property, so the change is routed through the
		/// descriptor like a property-grid edit.
		/// </summary>
		internal class SplitContainerActionList : DesignerActionList
		{
			SplitContainerDesigner _designer;
			C1SplitContainer _sc;

			internal SplitContainerActionList( SplitContainerDesigner designer )
				: base ( designer._sc )
			{
				_designer = designer;
				_sc = designer._sc;
			}

			/// <summary>
			/// Rebuilt on each call; the method items passed true as the last argument (add panel,
			/// edit panels, about) are also offered as designer verbs, while the docking items are
			/// not.
			/// </summary>
			public override DesignerActionItemCollection GetSortedActionItems()
			{
				DesignerActionItemCollection collection = new DesignerActionItemCollection();

				//actions
				collection.Add( new DesignerActionMethodItem( this, "AddPanel"
					, DesignStrings.Actions.AddPanel, "Panels", true ) );
				collection.Add( new DesignerActionMethodItem( this, "EditPanels"
					, DesignStrings.Actions.EditPanels, "Panels", true ) );

				//properties
				//  Style:
				collection.Add( new DesignerActionPropertyItem( "VisualStyle"
					, DesignStrings.Actions.VisualStyle, "Style" ) );
				//  Misc:
				collection.Add( new DesignerActionPropertyItem( "SplitterWidth"
					, DesignStrings.Actions.SplitterWidth, "Splitter" ) );
				collection.Add( new DesignerActionPropertyItem( "SplitterColor"
					, DesignStrings.Actions.SplitterColor, "Splitter" ) );
				collection.Add( new DesignerActionPropertyItem( "FixedLineColor"
					, DesignStrings.Actions.FixedLineColor, "Misc" ) );
				collection.Add( new DesignerActionPropertyItem( "HeaderHeight"
					, DesignStrings.Actions.HeaderHeight, "Misc" ) );
				collection.Add( new DesignerActionPropertyItem( "LineBelowHeader"
					, DesignStrings.Actions.LineBelowHeader, "Misc" ) );
				//  About:
				collection.Add( new DesignerActionMethodItem( this, "ShowAboutBox"
					, DesignStrings.Actions.About, "Info", true ) );

				// Only None and Fill get a docking item; any other Dock value, such as Top or
				// Left, shows neither dock nor undock.
				if ( _sc.Dock == DockStyle.None )
				{
					collection.Add( new DesignerActionMethodItem( this, "DockInParent"
						, DesignStrings.Actions.DockInParentContainer, "Docking" ) );
				}
				else if ( _sc.Dock == DockStyle.Fill )
				{
					collection.Add( new DesignerActionMethodItem( this, "UndockInParent"
						, DesignStrings.Actions.UndockInParentContainer, "Docking" ) );
				}

				return collection;
			}

			public void AddPanel()
			{
				_designer.AddPanel();
			}

			public void EditPanels()
			{
				_designer.EditPanels();
			}

			public int HeaderHeight
			{
				get
				{
					return _sc.HeaderHeight;
				}
				set
				{
					// If the descriptor is not found the setter does nothing, so the value is left
					// unchanged with no error; the other setters follow the same rule.
					PropertyDescriptor pdHeight = 
						TypeDescriptor.GetProperties( _sc ).Find( "HeaderHeight", false);
					if (pdHeight != null)
						pdHeight.SetValue(_sc, value );
				}
			}

			public bool LineBelowHeader
			{
				get
				{
					return _sc.LineBelowHeader;
				}
				set
				{
					PropertyDescriptor pdLineBHeader = 
						TypeDescriptor.GetProperties( _sc ).Find( "LineBelowHeader", false);
					if (pdLineBHeader != null)
						pdLineBHeader.SetValue(_sc, value );
				}
			}

			public Color FixedLineColor
			{
				get
				{
					return _sc.FixedLineColor;
				}
				set
				{
					PropertyDescriptor pdBorderColor = 
						TypeDescriptor.GetProperties( _sc ).Find( "FixedLineColor", false);
					if (pdBorderColor != null)
						pdBorderColor.SetValue(_sc, value );
				}
			}

			public Color SplitterColor
			{
				get
				{
					return _sc.SplitterColor;
				}
				set
				{
					PropertyDescriptor pdSepColor = 
						TypeDescriptor.GetProperties( _sc ).Find( "SplitterColor", false);
					if (pdSepColor != null)
						pdSepColor.SetValue(_sc, value );
				}
			}

			public int SplitterWidth
			{
				get
				{
					return _sc.SplitterWidth;
				}
				set
				{
					PropertyDescriptor pdSepWidth = 
						TypeDescriptor.GetProperties( _sc ).Find( "SplitterWidth", false);
					if (pdSepWidth != null)
						pdSepWidth.SetValue(_sc, value );
				}
			}

			public VisualStyle VisualStyle
			{
				get
				{
					return _sc.VisualStyle;
				}
				set
				{
				    // The smart-tag panel is closed before the style is applied.
				    _designer.HideUI();
					PropertyDescriptor pdVisualStyle = 
						TypeDescriptor.GetProperties( _sc ).Find( "VisualStyle", false);
					if (pdVisualStyle != null)
						pdVisualStyle.SetValue(_sc, value );
				}
			}

			public void ShowAboutBox()
			{
				_designer.ShowAboutBox();
			}

			/// <summary>
			/// After Dock becomes Fill, the next call to GetSortedActionItems offers the undock
			/// item instead of this one.
			/// </summary>
			public void DockInParent()
			{
			    PropertyDescriptor propDescriptor =
			       TypeDescriptor.GetProperties(_sc).Find("Dock", false);
				if (propDescriptor != null)
				    propDescriptor.SetValue(_sc, DockStyle.Fill);
			}

			public void UndockInParent()
			{
				PropertyDescriptor propDescriptor =
				   TypeDescriptor.GetProperties(_sc).Find("Dock", false);
				if (propDescriptor != null)
				    propDescriptor.SetValue(_sc, DockStyle.None);
			}
		}
		//end SplitContainerActionList class
		
		internal class ScSizingGlyph : Glyph
		{
			SplitContainerDesigner _designer;
			C1SplitContainer _sc;

			/// <summary>
			/// The glyph's behavior is a ScSizingBehavior bound to the same designer, so both read
			/// and write the designer's Splitter and SplitterMoving.
			/// </summary>
			public ScSizingGlyph(SplitContainerDesigner designer)
				: base( new ScSizingBehavior(designer))
			{
				_designer = designer;
				_sc = designer._sc;
			}
		    
			/// <summary>
			/// Returning a cursor claims the mouse for this glyph's behavior, and returning null
			/// leaves the point to the normal designer. While a drag is running the resize cursor
			/// is kept without a new hit test; otherwise the remembered splitter is cleared and
			/// looked up again.
			/// </summary>
			public override Cursor GetHitTest(Point p)
			{
				if ( _designer.Splitter != null && _designer.SplitterMoving)
				{
					if ( _designer.Splitter is HeightSplitterDragHandler )
						return Cursors.SizeNS;
					return Cursors.SizeWE; //for WidthSplitterDragHandler
				}
				else
					_designer.Splitter = null; //clean splitter

				ISelectionService ss = _designer._ss;
				// Points covered by another control, or lying inside a hidden ancestor, never
				// start a splitter drag.
				if ( _designer.BelongsToPS(p) )
				{
					// The point arrives in adorner-window coordinates and is shifted into
					// container coordinates; for example, with the container at (40,30) in the
					// adorner window, the point (100,50) becomes (60,20).
					Point offset = _designer.ControlToAdornerOffset;
					p.Offset(-offset.X, -offset.Y);
					Element elem = _sc.HitTest(p);

					if ( ss != null && ( elem is HeightSplitterDragHandler || elem is WidthSplitterDragHandler ) )
					{
						// A drag is offered only when nothing besides the container is selected;
						// an empty selection also passes, but a selected panel or any other
						// component returns null here.
						foreach( object obj in ss.GetSelectedComponents() )
							if ( (IComponent)obj != _sc)
								return null;
     
						// Remembered so the behavior's mouse handlers can forward events to this
						// splitter.
						_designer.Splitter = (SplitterElement)elem;
						if ( elem is HeightSplitterDragHandler )
							return Cursors.SizeNS;
						return Cursors.SizeWE; //for WidthSplitterDragHandler
					}
				}
				
				return null;
			}

			/// <summary>
			/// Draws nothing; the glyph exists only for hit testing and cursor selection.
			/// </summary>
			public override void Paint(PaintEventArgs pe)
			{
			}
		}
		//end ScSizingGlyph class

		internal class ScSizingBehavior : Behavior
		{
			SplitContainerDesigner _designer;
			C1SplitContainer _sc;

			public ScSizingBehavior(SplitContainerDesigner designer)
			{
				_designer = designer;
				_sc = designer._sc;
			}
			
			/// <summary>
			/// The mouse position is re-read and converted to container client coordinates instead
			/// of using mouseLoc; SplitterMoving then mirrors IsDragging, which decides whether the
			/// later move and up events are forwarded.
			/// </summary>
			public override bool OnMouseDown(Glyph g, MouseButtons button, Point mouseLoc)
			{
				SplitterElement splitter = _designer.Splitter;

				if (splitter != null)
				{
					Point pt = _sc.PointToClient( Control.MousePosition );
					((Element)splitter).OnMouseDown(
						new MouseEventArgs(button, 1, pt.X, pt.Y, 0));
					_designer.SplitterMoving = splitter.IsDragging;
				}

				return base.OnMouseDown (g, button, mouseLoc);
			}

			public override bool OnMouseMove(Glyph g, MouseButtons button, Point mouseLoc)
			{
				// Events are forwarded only while SplitterMoving is set; once the element stops
				// dragging, forwarding stops and the next GetHitTest clears Splitter.
				SplitterElement splitter = _designer.Splitter;

				if ( splitter != null && _designer.SplitterMoving)
				{
					Point pt = _sc.PointToClient( Control.MousePosition );
					((Element)splitter).OnMouseMove(
						 new MouseEventArgs(button, 1, pt.X, pt.Y, 0));
				    _designer.SplitterMoving = splitter.IsDragging;
				}

				return base.OnMouseMove (g, button, mouseLoc);
			}

			public override bool OnMouseUp(Glyph g, MouseButtons button)
			{
				SplitterElement splitter = _designer.Splitter;

				if (splitter != null && _designer.SplitterMoving)
				{
					Point pt = _sc.PointToClient( Control.MousePosition );
					((Element)splitter).OnMouseUp(
						new MouseEventArgs(button, 1, pt.X, pt.Y, 0));
				    _designer.SplitterMoving = splitter.IsDragging;
				}

				return base.OnMouseUp( g, button );
			}
		}
		//end ScSizingBehavior class

		// Private members
		//
		C1SplitContainer _sc;
		/// <summary>
		/// Descriptor of the Panels property, set by AddPanel and EditPanels; it is what
		/// ITypeDescriptorContext.PropertyDescriptor returns and what change notifications report.
		/// </summary>
		PropertyDescriptor _pd;
		IDesignerHost _dh;
		ISelectionService _ss;
		IMenuCommandService _ms;
		Adorner _adorner;
		/// <summary>
		/// Splitter under the mouse as found by the glyph's hit test; null when none.
		/// </summary>
		SplitterElement _splitter;
		/// <summary>
		/// True while the splitter element reports a drag in progress.
		/// </summary>
		bool _splitterMoving;
		/// <summary>
		/// Set once the designer host is not loading; until then InitializableDesigner.Initialized
		/// reports false.
		/// </summary>
		bool _initialized;

		/// <summary>
		/// Held per instance, so each designer restores only the pair of commands it removed from
		/// its own menu command service.
		/// </summary>
		MenuCommand _copyCommand;
		MenuCommand _cutCommand;
		/// <summary>
		/// True only while both Cut and Copy are removed; it keeps RevokeStdCommands from removing
		/// twice and RestoreStdCommands from adding commands it never removed.
		/// </summary>
		bool _stdCommandsRevoked;
		//---------------------------------

		public override void Initialize(IComponent component)
		{
			_sc = (C1SplitContainer)component;

			base.Initialize(component);

			// If this component is being inherited, it should be read only.
			if ( InheritanceAttribute != InheritanceAttribute.InheritedReadOnly )
			{
				// Reached only for components that are not inherited read-only; those, and unsited
				// ones, get no adorner, services or selection hook, so _initialized stays false.
				ISite site = _sc.Site;
				if (site != null)
				{
					// Add the adorner and its glyph.
					//
					_adorner = new Adorner();
					BehaviorService.Adorners.Add(_adorner);
					_adorner.Glyphs.Add( new ScSizingGlyph(this));

					// Get other services.
					//
					_dh = (IDesignerHost)site.GetService(typeof(IDesignerHost));
					// During loading, _initialized is deferred to the LoadComplete handler.
					if ( _dh != null )
					{
						_ss = (ISelectionService)_dh.GetService(typeof(ISelectionService));
						// The selection hook below is attached only when both this and the
						// selection service were found, since the handler needs _ss and the
						// command swapping needs _ms.
						_ms = (IMenuCommandService)_dh.GetService(typeof(IMenuCommandService));

						//initialization here in designer
						//cause we need to wait while loading will complete
						if ( !_dh.Loading )
							_initialized = true;
						else
							_dh.LoadComplete += new EventHandler( DesignerHost_LoadComplete );
							
					}

					// Hook on to the selection service and the menu command service.
					//
					if ( _ss != null && _ms != null )
						_ss.SelectionChanged +=
							new EventHandler( SelectionService_SelectionChanged );
				}
			}
		}

		/// <summary>
		/// Unsubscribes itself, so it marks the designer initialized once.
		/// </summary>
		private void DesignerHost_LoadComplete( object sender, EventArgs e)
		{
			if ( _dh != null )
				_dh.LoadComplete -= new EventHandler( DesignerHost_LoadComplete );

			_initialized = true;
		}

		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (_ss != null)
				{
					_ss.SelectionChanged -=
					  new EventHandler(SelectionService_SelectionChanged);
					_ss = null;
				}
				// Must run before _ms is cleared below, because RestoreStdCommands does nothing
				// without a menu command service and removed commands would stay removed.
				RestoreStdCommands();

				if ( _adorner != null )
				{
					// Removing the adorner also removes its glyph, so the behavior service stops
					// hit testing for this designer.
					BehaviorService.Adorners.Remove(_adorner);
					_adorner = null;
				}

				_dh = null;
				_ms = null;
				_pd = null;
			}

			base.Dispose(disposing);
		}
		//----------------------------------

		#region InitializeNewComponor's
		public override void InitializeNewComponent( IDictionary defaultValues )
		{
			// A new container from the toolbox gets the System visual style preset and one
			// host-created panel whose name is formatted with index 1; without a site neither
			// happens.
			ISite site = _sc.Site;
			if ( site != null )
			{
                VisualStylePreset.ApplyPreset(_sc, VisualStyle.System);

				IDesignerHost dh =
					(IDesignerHost)site.GetService(typeof( IDesignerHost ));
				C1SplitterPanel panel =
					(C1SplitterPanel)dh.CreateComponent(typeof(C1SplitterPanel));
				panel.Text = String.Format(DesignStrings.PanelName, 1 );

				_sc.Panels.Add( panel );
			}
			base.InitializeNewComponent(defaultValues);
		}
		#endregion //InitializeNewComponor's

		/// <summary>
		/// Lists only panels that have a site, so the designer can treat them together with the
		/// container; unsited panels are left out.
		/// </summary>
		public override System.Collections.ICollection AssociatedComponents
		{
			get
			{
				ArrayList associatedComponents = new ArrayList();
				foreach ( C1SplitterPanel panel in _sc.Panels )
				{
					if ( panel.Site != null )
						associatedComponents.Add( panel );
				}
				return associatedComponents;
			}
		}

		/// <summary>
		/// The point is in screen coordinates. Over a panel header the designer passes the mouse to
		/// the control, unless that panel is already selected, in which case false lets the
		/// designer handle the click; other elements use the base rule.
		/// </summary>
		protected override bool GetHitTest(Point point)
		{
			if ( _sc != null )
			{
				Point p = _sc.PointToClient( point );
				Element elem = _sc.HitTest( p );
				
				if ( elem is HeaderPanel && _ss != null )
				{
					C1SplitterPanel panel = ((HeaderPanel)elem).SplitterPanel;

					//disable designer if this header already selected
					//this can solve some problems with header
					//adorner (cause there header has its own selection)
					//for example if external component removes
					//this header than can be some confusing
					foreach( IComponent c in _ss.GetSelectedComponents() )
						if ( c == panel)
							return false;

					return true;
				}
			}

			return base.GetHitTest(point);
		}

		/// <summary>
		/// Only panel designers may be parented here, so other controls cannot be dropped onto the
		/// container directly and must go into a panel.
		/// </summary>
		public override bool CanParent( ControlDesigner controlDesigner )
		{
			return controlDesigner is SplitterPanelDesigner;
		}

		public override bool CanParent( System.Windows.Forms.Control control )
		{
			return control is C1SplitterPanel;
		}
		
		#region ActionList's
		// add-in commands for the component
		public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
		{
			get
			{
				DesignerActionListCollection lists =
					new DesignerActionListCollection();
				// The container's own list is placed first, ahead of the base lists.
				lists.Add( new SplitContainerActionList(this));
				lists.AddRange( base.ActionLists );
				return lists;
			}
		}
		#endregion ActionList's

		/// <summary>
		/// Adds a panel as one undoable transaction. A canceled checkout returns quietly and other
		/// checkout errors are rethrown. If OnComponentChanging returns false or any step throws,
		/// the finally block cancels the transaction.
		/// </summary>
		internal void AddPanel()
		{
			HideUI();

			_pd = TypeDescriptor.GetProperties( _sc ).Find("Panels", false);
			if ( _pd == null )
				return;

			IDesignerHost iDH =
				(IDesignerHost)GetService(typeof(IDesignerHost));
			if ( iDH == null )
				return;

			// Start the transaction and tell the component change service
			// that the component is changing.
			DesignerTransaction transaction = null;
			try
			{
				transaction = iDH.CreateTransaction(DesignStrings.AddNewPanel);
			}
			catch ( CheckoutException ex )
			{
				if ( ex == CheckoutException.Canceled )
					return;
				throw ex;
			}

			try
			{
				// The designer is its own context; OnComponentChanging reports _pd, the Panels
				// descriptor found above.
				ITypeDescriptorContext tc = (ITypeDescriptorContext)this;
				if ( tc.OnComponentChanging() )
				{
					C1SplitterPanel panel =
						(C1SplitterPanel)iDH.CreateComponent(typeof(C1SplitterPanel));
					// The new panel's own designer initializes it as though it had been dropped
					// from the toolbox.
					IComponentInitializer ici =
						iDH.GetDesigner( panel ) as IComponentInitializer;
					if ( ici != null ) ici.InitializeNewComponent(null);
					panel.Text =
						String.Format(DesignStrings.PanelName, _sc.Panels.Count+1 );

					// Added to Controls first and then to Panels.
					_sc.Controls.Add( panel );
					_sc.Panels.Add( panel );
					
					tc.OnComponentChanged();
					transaction.Commit();
					// Cleared so the finally block does not cancel a committed transaction.
					transaction = null;
				}
			}
			finally
			{
				if ( transaction != null )
					transaction.Cancel();
			}
		}

		internal void EditPanels()
		{
			HideUI();

			// Must be set before editing, because the editor reads the property through this
			// designer acting as its context.
			_pd = TypeDescriptor.GetProperties( _sc ).Find("Panels", false );

			if ( _pd != null )
			{
				object editor = _pd.GetEditor(typeof(UITypeEditor));
				
				PanelCollectionEditor pcEd =
					editor as PanelCollectionEditor;

				// The designer is passed as the service provider, so the editor's request for
				// IWindowsFormsEditorService returns this designer, which shows the editor's form
				// as a modal dialog.
				pcEd.EditValue(
				    (ITypeDescriptorContext)this,
					(IServiceProvider)this,
					_sc.Panels );
			}
 		}

		internal void ShowAboutBox()
		{
			HideUI();
			_sc.ShowAboutBox();
		}

		/// <summary>
		/// Closes the container's smart-tag panel, if the service exists, before a dialog or panel
		/// change is started.
		/// </summary>
		private void HideUI()
		{
			ISite iSite = _sc.Site;
			if (iSite != null)
			{
				DesignerActionUIService uiService =
				   (DesignerActionUIService)iSite.GetService( typeof( DesignerActionUIService ) );
				if ( uiService != null )
				    uiService.HideUI(_sc);
			}
		}

		/// <summary>
		/// Only the first selected panel decides. A panel of another container returns at once and
		/// leaves the command state unchanged. A panel of this container removes Cut and Copy. A
		/// selection with no panel, for example a button on the form, restores them.
		/// </summary>
		private void SelectionService_SelectionChanged(object sender, EventArgs e)
		{
			bool onlyCasPanels = false;

			foreach( object obj in _ss.GetSelectedComponents() )
			{
				C1SplitterPanel panel = (IComponent)obj as C1SplitterPanel;

				if ( panel != null )
				{
					if ( panel.SplitContainer != _sc )
						return;

					// At least one of the selected components is
					// our panel - hold our listener
					onlyCasPanels = true;
					break;
				}
			}
			
			if ( onlyCasPanels )
			{
				RevokeStdCommands();
				return;
			}

			RestoreStdCommands();


		}

		/// <summary>
		/// Removes the pair only when both commands are found; if either is missing, neither is
		/// removed and the flag stays false.
		/// </summary>
		private void RevokeStdCommands()
		{
			if ( !_stdCommandsRevoked && _ms != null )
			{
				_cutCommand =
					_ms.FindCommand(StandardCommands.Cut);
				_copyCommand =
					_ms.FindCommand(StandardCommands.Copy);

				if ( _cutCommand != null && _copyCommand != null )
				{
					_ms.RemoveCommand( _cutCommand );
					_ms.RemoveCommand( _copyCommand );
					_stdCommandsRevoked = true;
				}
			}
		}

		/// <summary>
		/// The flag is cleared first, and each command is re-added only if no command with its ID
		/// is registered now, so an equal command added meanwhile is not duplicated.
		/// </summary>
		private void RestoreStdCommands()
		{
			if ( _stdCommandsRevoked && _ms != null )
			{
				_stdCommandsRevoked = false;

				if ( _ms.FindCommand( StandardCommands.Cut ) == null )
					_ms.AddCommand( _cutCommand );
				_cutCommand = null;
				if ( _ms.FindCommand( StandardCommands.Copy ) == null )
					_ms.AddCommand( _copyCommand );
				_copyCommand = null;
			}
		}

		/// <summary>
		/// Position of the container's origin in the adorner window, used to shift glyph hit points
		/// into container coordinates.
		/// </summary>
		internal Point ControlToAdornerOffset
		{
			get
			{
				return BehaviorService.ControlToAdornerWindow(_sc);
			}
		}

		internal SplitterElement Splitter
		{
			get { return _splitter; }
			set { _splitter = value; }
		}

		internal bool SplitterMoving
		{
			get
			{
				return _splitterMoving;
			}
			set
			{
				_splitterMoving = value;
			}
		}

		/// <summary>
		/// Walks from the container up through its ancestors and returns false if any of them is
		/// hidden or has a visible earlier sibling covering p. Earlier entries in a Controls
		/// collection lie above later ones in z-order. The topmost ancestor, which has no parent,
		/// is not tested.
		/// </summary>
		internal bool BelongsToPS(Point p)
		{
            Control chCtrl = _sc;
			while( chCtrl.Parent != null)
			{
				if (!chCtrl.Visible || HasControlsOver(chCtrl, p))
					return false;
               
                chCtrl = chCtrl.Parent;
			}

			return true;
		}
     
		private bool HasControlsOver(Control ctrl, Point p)
		{
			bool hasControlsOver = false;
     
			foreach (Control chCtrl in ctrl.Parent.Controls)
			{
				if (chCtrl == ctrl)
					break;

				if (chCtrl.Visible)
				{
					// The sibling's bounds are moved into adorner coordinates and grown by 2
					// pixels on every side; a 50x20 sibling at (10,10) becomes the rectangle (8,8)
					// sized 54x24.
					Point pt = BehaviorService.ControlToAdornerWindow(chCtrl);
					Rectangle rect = chCtrl.Bounds;
					rect.X = pt.X; rect.Y = pt.Y;
					rect.Inflate(2, 2);
					
					if (rect.Contains(p))
					{
						hasControlsOver = true;
						break;
					}
				}
			}

			return hasControlsOver;
		}

		#region InitializableDesigner Members
		bool InitializableDesigner.Initialized
		{
			get { return _initialized; }
		}
		#endregion

		#region IServiceProvider Members
		/// <summary>
		/// The editor service is answered by the designer itself; every other service comes from
		/// the container's site, or null when it is unsited.
		/// </summary>
		object IServiceProvider.GetService(Type serviceType)
		{
			if ( serviceType == typeof(IWindowsFormsEditorService) )
				return this;

			ISite iSite = _sc.Site;
			if (iSite != null)
				return iSite.GetService( serviceType );

			return null;
		}
		#endregion

		#region ITypeDescriptorContext Members
		IContainer ITypeDescriptorContext.Container
		{
			get
			{
				ISite iSite = _sc.Site;
				if ( iSite == null )
					return null;
				return iSite.Container;
			}
		}

		object ITypeDescriptorContext.Instance
		{
			get { return _sc; }
		}

		PropertyDescriptor ITypeDescriptorContext.PropertyDescriptor
		{
			get { return _pd; }
		}

		/// <summary>
		/// Returns false when there is no change service, or when it refuses with
		/// InvalidOperationException, which is shown to the user; AddPanel then makes no change.
		/// </summary>
		bool ITypeDescriptorContext.OnComponentChanging()
		{
			IComponentChangeService iCCS =
				(IComponentChangeService)GetService(typeof(IComponentChangeService));
			bool canChange = false;
			
			if ( iCCS != null )
			{
				try
				{
					iCCS.OnComponentChanging( _sc, _pd );
					canChange = true;
				}
				catch( InvalidOperationException ex )
				{
					DisplayError(ex);
				}
			}
			return canChange;
		}

		void ITypeDescriptorContext.OnComponentChanged()
		{
			IComponentChangeService iCCS =
				(IComponentChangeService)GetService(typeof(IComponentChangeService));
			// Old and new values are passed as null, so listeners learn only which component and
			// property changed.
			if ( iCCS != null )
				iCCS.OnComponentChanged( _sc, _pd, null, null );
		}
		#endregion

		#region IWindowsFormsEditorService Members
		/// <summary>
		/// Drop-down editing is not supported here; only modal dialogs are shown.
		/// </summary>
		void IWindowsFormsEditorService.DropDownControl( Control control )
		{
			// do nothing
		}

		void IWindowsFormsEditorService.CloseDropDown()
		{
			// do nothing
		}

		DialogResult IWindowsFormsEditorService.ShowDialog( Form dialog )
		{
			// Shown modally without an owner window.
			return dialog.ShowDialog();
		}
		#endregion

	}
	//end class SplitContainerDesigner

	internal class SplitterPanelDesigner : ScrollableControlDesigner
	{
		/// <summary>
		/// Smart-tag list for a single panel, using the same write-through-descriptor rule as the
		/// container list.
		/// </summary>
		internal class SplitterPanelActionList : DesignerActionList
		{
			SplitterPanelDesigner _designer;
			C1SplitterPanel _panel;

			internal SplitterPanelActionList( SplitterPanelDesigner designer )
				: base ( designer._panel )
			{
				_designer = designer;
				_panel = designer._panel;
			}

			public override DesignerActionItemCollection GetSortedActionItems()
			{
				DesignerActionItemCollection collection = new DesignerActionItemCollection();
				
				//properties
				//  Panel:
				collection.Add( new DesignerActionPropertyItem( "Text"
				    , DesignStrings.Actions.Text, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "HeaderTextAlign"
					, DesignStrings.Actions.TextAlign, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "BorderWidth"
					, DesignStrings.Actions.BorderWidth, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "Dock"
					, DesignStrings.Actions.Dock, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "KeepRelativeSize"
					, DesignStrings.Actions.KeepRelativeSize, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "Resizable"
					, DesignStrings.Actions.Resizable, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "ResizeWhileDragging"
					, DesignStrings.Actions.ResizeWhileDraggingSplitter, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "Collapsible"
					, DesignStrings.Actions.Collapsible, "Panel" ) );
				collection.Add( new DesignerActionPropertyItem( "ShowCloseButton"
					, DesignStrings.Actions.ShowCloseButton, "Panel" ) );
				return collection;
			}

			public string Text
			{
				get
				{
					return _panel.Text;
				}
				set
				{
					PropertyDescriptor pdText = 
						TypeDescriptor.GetProperties( _panel ).Find("Text", false);
					if (pdText != null)
						pdText.SetValue( _panel, value );
				}
			}

			public PanelTextAlign HeaderTextAlign
			{
				get
				{
					return _panel.HeaderTextAlign;
				}
				set
				{
					PropertyDescriptor pdHeaderTextAlign = 
						TypeDescriptor.GetProperties( _panel ).Find("HeaderTextAlign", false);
					if (pdHeaderTextAlign != null)
						pdHeaderTextAlign.SetValue( _panel, value );
				}
			}

			public int BorderWidth
			{
				get
				{
					return _panel.BorderWidth;
				}
				set
				{
					PropertyDescriptor pdBorderWidth = 
						TypeDescriptor.GetProperties( _panel ).Find("BorderWidth", false);
					if (pdBorderWidth != null)
						pdBorderWidth.SetValue( _panel, value );
				}
			}

			public PanelDockStyle Dock
			{
				get
				{
					return _panel.Dock;
				}
				set
				{
					PropertyDescriptor pdDock = 
						TypeDescriptor.GetProperties( _panel ).Find("Dock", false);
					if (pdDock != null)
						pdDock.SetValue( _panel, value );
				}
			}

			public bool KeepRelativeSize
			{
				get
				{
					return _panel.KeepRelativeSize;
				}
				set
				{
					PropertyDescriptor pdKRelSize = 
						TypeDescriptor.GetProperties( _panel ).Find("KeepRelativeSize", false);
					if (pdKRelSize != null)
						pdKRelSize.SetValue( _panel, value );
				}
			}

			public bool Resizable
			{
				get
				{
					return _panel.Resizable;
				}
				set
				{
					PropertyDescriptor pdResizable = 
						TypeDescriptor.GetProperties( _panel ).Find("Resizable", false);
					if (pdResizable != null)
						pdResizable.SetValue( _panel, value );
				}
			}

			public bool ResizeWhileDragging
			{
				get
				{
					return _panel.ResizeWhileDragging;
				}
				set
				{
					PropertyDescriptor pdResizable = 
						TypeDescriptor.GetProperties( _panel ).Find("ResizeWhileDragging", false);
					if (pdResizable != null)
						pdResizable.SetValue( _panel, value );
				}
			}

			public bool Collapsible
			{
				get
				{
					return _panel.Collapsible;
				}
				set
				{
					PropertyDescriptor pdCollapsible = 
						TypeDescriptor.GetProperties( _panel ).Find("Collapsible", false);
					if (pdCollapsible != null)
						pdCollapsible.SetValue( _panel, value );
				}
			}

			public bool ShowCloseButton
			{
				get
				{
					return _panel.ShowCloseButton;
				}
				set
				{
					PropertyDescriptor pdShowClsBtn = 
						TypeDescriptor.GetProperties( _panel ).Find("ShowCloseButton", false);
					if (pdShowClsBtn != null)
						pdShowClsBtn.SetValue( _panel, value );
				}
			}
		}
		//end SplitterPanelActionList class

		C1SplitterPanel _panel;

		public override void Initialize(IComponent component)
		{
			_panel = (C1SplitterPanel)component;
			base.Initialize (component);
		}

		/// <summary>
		/// Panels cannot be moved or resized with grab handles; the container places them.
		/// </summary>
		public override SelectionRules SelectionRules
		{
			get
			{
				return SelectionRules.None;
			}
		}

		public override bool CanBeParentedTo( IDesigner parentDesigner )
		{
			// A panel may only be placed in a split container whose designer is this one's
			// counterpart.
			return parentDesigner is SplitContainerDesigner;
		}
	
		#region ActionList's
		// add-in commands for the component
		public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
		{
			get
			{
				DesignerActionListCollection lists =
					new DesignerActionListCollection();
				lists.Add( new SplitterPanelActionList(this));
				lists.AddRange( base.ActionLists );
				return lists;
			}
		}
		#endregion ActionList's
	}
	//end class SplitterPanelDesigner
}
