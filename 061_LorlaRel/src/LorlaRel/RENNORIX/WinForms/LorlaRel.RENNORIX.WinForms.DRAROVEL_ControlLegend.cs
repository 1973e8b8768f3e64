/*
 * Makes the legend a Windows Forms Panel component and connects it to window messages, input and
 * painting. Most properties forward to the legend model or to the renderer, and each event is
 * first offered to a hosting WPF legend held in hostedBy, which can consume it before local
 * subscribers run. Mouse and touch input reach both the model and the gesture helper, and the
 * helper's taps come back through doGestureTap as single, double or long taps. OnPaint clears a
 * fresh client-size bitmap, lets the model draw into it and shows it, falling back to the previous
 * frame when drawing reports failure. Scroll messages, the update timer and the direction and PPI
 * checks in doUpdate keep the model's offsets and scale in step with the window.
 */
using System;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	///   Visual Legend component.
	/// </summary>
	[System.Drawing.ToolboxBitmap(typeof( LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegend ))]
	[System.ComponentModel.Description("Visual Legend component.")]
	[System.ComponentModel.ToolboxItem(true)]
	public partial class DRAROVEL_ControlLegend : System.Windows.Forms.Panel, IGIS_LegendParent, IGIS_PrintableControl
	{
		#region Properties

			/// <summary>
			///   Currently selected node.
			/// </summary>
			public DRAROVEL_TreeNode SelectedNode
			{
				get
				{
					return   fget_SelectedNode() ;
				}
			}

			/// <summary>
			///   Specifies current layer. It must be an instance of DRAROVEL_Layer class
			///   (DRAROVEL_LayerVector, DRAROVEL_LayerPixel etc.). It cannot be nil.
			/// </summary>
			[ System.ComponentModel.Browsable( false )]
			[ System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
			public DRAROVEL_Layer GIS_Layer
			{
				get
				{
					return   fget_GIS_Layer() ;
				}
				set
				{
					fset_GIS_Layer( value ) ;
				}
			}

			/// <summary>
			///   List of all visible layers.
			/// </summary>
			[ System.ComponentModel.Browsable( false )]
			[ System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
			public LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> GIS_Layers
			{
				get
				{
					return   fget_GIS_Layers() ;
				}
				set
				{
					fset_GIS_Layers( value ) ;
				}
			}

			/// <summary>
			///   Reference to a group handler used as a root.
			/// </summary>
			[ System.ComponentModel.Browsable( false )]
			[ System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
			public LorlaRel.RENNORIX.IGIS_HierarchyGroup GIS_Group
			{
				get
				{
					return   fget_GIS_Group() ;
				}
				set
				{
					fset_GIS_Group( value ) ;
				}
			}

			/// <summary>
			///   Internal object name.
			/// </summary>
			[ System.ComponentModel.Browsable( false )]
			[ System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
			public string InternalName
			{
				get
				{
					return   fget_InternalName() ;
				}
				set
				{
					fset_InternalName( value ) ;
				}
			}
			#region IGIS_PrintableControl
				string IGIS_PrintableControl.fget_InternalName()
				{
					return fget_InternalName() ;
				}
			#endregion IGIS_PrintableControl




			#region IGIS_PrintableControl
				void IGIS_PrintableControl.fset_InternalName( string _value )
				{
					fset_InternalName( _value );
				}
			#endregion IGIS_PrintableControl




			/// <summary>
			///   An instance of object hosting this component.
			/// </summary>
			[ System.ComponentModel.Browsable( false )]
			[ System.ComponentModel.DesignerSerializationVisibility( System.ComponentModel.DesignerSerializationVisibility.Hidden ) ]
			public object HostedBy
			{
				get
				{
					return   hostedBy ;
				}
				set
				{
					hostedBy = value ;
				}
			}

			/// <summary>
			///   A reference to a viewer component.
			/// </summary>
			[ System.ComponentModel.DefaultValue( null )]
			public IGIS_Viewer GIS_Viewer
			{
				get
				{
					return   fget_GIS_Viewer() ;
				}
				set
				{
					fset_GIS_Viewer( value ) ;
				}
			}

			/// <summary>
			///   Two modes available: DRAROVEL_ControlLegendMode.Layers for layers
			///   mode; DRAROVEL_ControlLegendMode.Hierarchy for a hierarchy handling in a
			///   DRAROVEL_LayerGroup.
			/// </summary>
			[ System.ComponentModel.DefaultValue( DRAROVEL_ControlLegendMode.Layers ) ]
			public DRAROVEL_ControlLegendMode Mode
			{
				get
				{
					return   fget_Mode() ;
				}
				set
				{
					fset_Mode( value ) ;
				}
			}

			/// <summary>
			///   Options of the component.
			/// </summary>
			public DRAROVEL_ControlLegendOption Options
			{
				get
				{
					return   fget_Options() ;
				}
				// Assigning also rewrites the opt* flag fields through fset_Options.
				set
				{
					fset_Options( value ) ;
				}
			}

			/// <summary>
			///   If true, shows the layers in the reverse order.
			/// </summary>
			[ System.ComponentModel.DefaultValue( false )]
			public bool ReverseOrder
			{
				get
				{
					return   fget_ReverseOrder() ;
				}
				set
				{
					fset_ReverseOrder( value ) ;
				}
			}

			/// <summary>
			///   Set/get if control legend is in grid view mode.
			/// </summary>
			[ System.ComponentModel.DefaultValue( false )]
			public bool CompactView
			{
				get
				{
					return   fget_CompactView() ;
				}
				set
				{
					fset_CompactView( value ) ;
				}
			}

			/// <summary>
			///   Get or set the default painting style of a layer icon.
			/// </summary>
			[ System.ComponentModel.DefaultValue(DRAROVEL_LegendIconStyle.Default ) ]
			public DRAROVEL_LegendIconStyle DrawIconStyle
			{
				get
				{
					return   fget_DrawIconStyle() ;
				}
				set
				{
					fset_DrawIconStyle( value ) ;
				}
			}

			/// <summary>
			///   Options available for Layer properties dialog.
			/// </summary>
			public DRAROVEL_ControlLegendDialogOptions DialogOptions
			{
				get
				{
					return   fget_DialogOptions() ;
				}
				set
				{
					fset_DialogOptions( value ) ;
				}
			}

			/// <summary>
			///   Synchronizes RightToLeft property value with current translation.
			///   If set, RightToLeft will produce the same value as a
			///   current translation (Right-to-left for RTL languages).
			/// </summary>
			[ System.ComponentModel.DefaultValue( typeof( System.Boolean ), "True" )]
			public bool RightToLeftFromTranslation
			{
				get
				{
					// Reads the backing field directly; only the setter applies a direction.
					return   rightToLeftFromTranslation ;
				}
				set
				{
					fset_RightToLeftFromTranslation( value ) ;
				}
			}

			/// <summary>
			///   Indicates the borderstyle for the control.
			/// </summary>
			[ System.ComponentModel.DefaultValue( typeof( System.Windows.Forms.BorderStyle ), "FixedSingle" )]
			public new System.Windows.Forms.BorderStyle BorderStyle
			{
				get
				{
					return   fget_BorderStyle() ;
				}
				set
				{
					fset_BorderStyle( value ) ;
				}
			}

			/// <summary>
			///   Background color of the control.
			/// </summary>
			[ System.ComponentModel.DefaultValue( typeof( System.Drawing.Color ), "Window" )]
			public new System.Drawing.Color BackColor
			{
				get
				{
					// Returns the color the renderer actually uses, which can differ from the
					// stored value that the setter compares against.
					return   fget_BackColor() ;
				}
				set
				{
					fset_BackColor( value ) ;
				}
			}

			/// <summary>
			///   Foreground color of the control.
			/// </summary>
			[ System.ComponentModel.DefaultValue( typeof( System.Drawing.Color ), "WindowText" )]
			public new System.Drawing.Color ForeColor
			{
				get
				{
					return   fget_ForeColor() ;
				}
				set
				{
					fset_ForeColor( value ) ;
				}
			}

			/// <summary>
			///   Font of the control.
			/// </summary>
			public new System.Drawing.Font Font
			{
				get
				{
					return   fget_Font() ;
				}
				set
				{
					fset_Font( value ) ;
				}
			}

			/// <summary>
			///   Swaps the alignment of the control from left to right.
			/// </summary>
			public new System.Windows.Forms.RightToLeft RightToLeft
			{
				get
				{
					return   fget_RightToLeft() ;
				}
				set
				{
					fset_RightToLeft( value ) ;
				}
			}
		#endregion Properties

		#region Events

			#region LayerParamsChangeEvent
				/// <summary>
				///   Called after Layer parameters changes.
				/// </summary>
				public event DRAROVEL_LayerEvent LayerParamsChangeEvent
				{
					add { layerParamsChangeEvent += value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
					remove { layerParamsChangeEvent -= value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
				}

				internal void doLayerParamsChange(
					object sender  , DRAROVEL_LayerEventArgs e
				)
				{
					// A hosting WPF legend gets the event first; when its handler returns true,
					// this control's subscribers are not called. The other dispatchers and tap
					// handlers below follow the same rule.
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostLayerParamsChangeEvent( e ) )
						return ;

					if ( layerParamsChangeEvent != null )
						layerParamsChangeEvent( this, e ) ;
				}
			#endregion LayerParamsChangeEvent

			#region LayerActiveChangeEvent
				/// <summary>
				///   Called after Layer Active property has changed.
				/// </summary>
				public event DRAROVEL_LayerEvent LayerActiveChangeEvent
				{
					add { layerActiveChangeEvent += value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
					remove { layerActiveChangeEvent -= value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
				}

				internal void doLayerActiveChange(
					object sender  , DRAROVEL_LayerEventArgs e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostLayerActiveChangeEvent( e ) )
						return ;

					if ( layerActiveChangeEvent != null )
						layerActiveChangeEvent( this, e ) ;
				}
			#endregion LayerActiveChangeEvent

			#region LayerSelectEvent
				/// <summary>
				///   Called after Layer Selected property has changed.
				/// </summary>
				public event DRAROVEL_LayerEvent LayerSelectEvent
				{
					add { layerSelectEvent += value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
					remove { layerSelectEvent -= value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
				}

				internal void doLayerSelect(
					object sender  , DRAROVEL_LayerEventArgs e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostLayerSelectEvent( e ) )
						return ;

					if ( layerSelectEvent != null )
						layerSelectEvent( this, e ) ;
				}
			#endregion LayerSelectEvent

			#region GroupActiveChangeEvent
				/// <summary>
				///   Called after Group Active property has changed.
				/// </summary>
				public event DRAROVEL_HierarchyGroupEvent GroupActiveChangeEvent
				{
					add { groupActiveChangeEvent += value as LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent ; }
					remove { groupActiveChangeEvent -= value as LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent ; }
				}

				internal void doGroupActiveChange(
					object sender  , DRAROVEL_HierarchyGroupEventArgs e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostGroupActiveChangeEvent( e ) )
						return ;

					if ( groupActiveChangeEvent != null )
						groupActiveChangeEvent( this, e ) ;
				}
			#endregion GroupActiveChangeEvent

			#region GroupSelectEvent
				/// <summary>
				///   Called after Group Selected property has changed.
				/// </summary>
				public event DRAROVEL_HierarchyGroupEvent GroupSelectEvent
				{
					add { groupSelectEvent += value as LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent ; }
					remove { groupSelectEvent -= value as LorlaRel.RENNORIX.DRAROVEL_HierarchyGroupEvent ; }
				}

				internal void doGroupSelect(
					object sender  , DRAROVEL_HierarchyGroupEventArgs e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostGroupSelectEvent( e ) )
						return ;

					if ( groupSelectEvent != null )
						groupSelectEvent( this, e ) ;
				}
			#endregion GroupSelectEvent

			#region OrderChangeEvent
				public event System.EventHandler OrderChangeEvent
				{
					add { orderChangeEvent += value as System.EventHandler ; }
					remove { orderChangeEvent -= value as System.EventHandler ; }
				}

				internal void doOrderChange(
					object sender  , System.EventArgs e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostOrderChangeEvent( e ) )
						return ;

					if ( orderChangeEvent != null )
						orderChangeEvent( (object)this, e );
				}
			#endregion OrderChangeEvent

			#region OpenDialogEvent
				/// <summary>
				///   Called before opening Layer properties dialog.
				/// </summary>
				public event DRAROVEL_LayerEvent OpenDialogEvent
				{
					add { openDialogEvent += value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
					remove { openDialogEvent -= value as LorlaRel.RENNORIX.DRAROVEL_LayerEvent ; }
				}

				internal void doOpenDialog(
					object sender  , DRAROVEL_LayerEventArgs e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostOpenDialogEvent( e ) )
						return ;

					if ( openDialogEvent != null )
						openDialogEvent( this, e ) ;
				}
			#endregion OpenDialogEvent

			#region TapSimpleEvent
				/// <summary>
				///   Raised on simple tap event.
				/// </summary>
				public event LorlaRel.RTL.DRAROVEL_TapEvent TapSimpleEvent
				{
					add { tapSimpleEvent += value as LorlaRel.RTL.DRAROVEL_TapEvent ; }
					remove { tapSimpleEvent -= value as LorlaRel.RTL.DRAROVEL_TapEvent ; }
				}
			#endregion TapSimpleEvent

			#region TapDoubleEvent
				/// <summary>
				///   Raised on double tap event.
				/// </summary>
				public event LorlaRel.RTL.DRAROVEL_TapEvent TapDoubleEvent
				{
					add { tapDoubleEvent += value as LorlaRel.RTL.DRAROVEL_TapEvent ; }
					remove { tapDoubleEvent -= value as LorlaRel.RTL.DRAROVEL_TapEvent ; }
				}
			#endregion TapDoubleEvent

			#region TapLongEvent
				/// <summary>
				///   Raised on long tap event.
				/// </summary>
				public event LorlaRel.RTL.DRAROVEL_TapEvent TapLongEvent
				{
					add { tapLongEvent += value as LorlaRel.RTL.DRAROVEL_TapEvent ; }
					remove { tapLongEvent -= value as LorlaRel.RTL.DRAROVEL_TapEvent ; }
				}
			#endregion TapLongEvent
		#endregion Events

		#region override

			#region WndProc
				/// <inheritdoc/>
				protected override void WndProc(
					ref System.Windows.Forms.Message _m
				)
				{
					switch ( _m.Msg )
					{
						// A touch message that doWMTouch handled returns here, skipping base
						// processing, since doWMTouch has already closed the touch input handle;
						// an unhandled one goes on to base.WndProc.
						case 576 :
							if ( doWMTouch( ref _m ) )
								return ;
							// WM_TOUCH
							break ;
						// The model fixes its data before the base class dispatches the paint to
						// OnPaint.
						case 15 :
							// WM_PAINT
							doWMPaint( ref _m ) ;
							break ;
						// doWMVScroll handles vertical scrolling fully by moving the model's
						// TopOffset; returning skips base processing of the message.
						case 277 :
							// WM_VSCROLL
							doWMVScroll( ref _m ) ;
							return ;
						// doWMHScroll reads the scroll position and repaints, and the message
						// still goes on to base.WndProc afterwards.
						case 276 :
							// WM_HSCROLL
							doWMHScroll( ref _m ) ;
							break ;
					}

					base.WndProc( ref _m );
				}
			#endregion WndProc

			#region DefWndProc
				/// <inheritdoc/>
				protected override void DefWndProc(
					ref System.Windows.Forms.Message _m
				)
				{
					// WM_LBUTTONDOWN
					if ( _m.Msg == 513 )
						return;

					// Every other message goes to the default window procedure; left-button-down
					// returns above without reaching it.
					base.DefWndProc( ref _m );
				}
			#endregion DefWndProc

			#region OnTapSingle
				/// <inheritdoc/>
				protected internal virtual void OnTapSingle(
					RTL.DRAROVEL_TapEventArgs _e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostTapSimpleEvent( _e ) )
						return ;

					// Unlike double and long taps, local subscribers do not replace the default
					// here: the model's TapSimple runs after them.
					if ( tapSimpleEvent != null )
						tapSimpleEvent( this, _e ) ;

					// Passes true only when the tap's buttons are exactly Left; doGestureTap sets
					// a single button, so a left tap qualifies.
					legend.TapSimple( _e.Buttons == System.Windows.Forms.MouseButtons.Left );
				}
			#endregion OnTapSingle

			#region OnTapDouble
				/// <inheritdoc/>
				protected internal virtual void OnTapDouble(
					RTL.DRAROVEL_TapEventArgs _e
				)
				{
					bool doubled = false;

					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostTapDoubleEvent( _e ) )
						return ;

					// Subscribers replace the default: only when there are none does the model
					// handle the double tap, and the layer dialog opens when the model sets
					// doubled.
					if ( tapDoubleEvent != null )
						tapDoubleEvent( this, _e ) ;
					else
					{
						legend.TapDouble( _e.Buttons == System.Windows.Forms.MouseButtons.Left ,
						                     ref doubled
						);

						if ( doubled )
							showLayerDialog() ;

					}
				}
			#endregion OnTapDouble

			#region OnTapLong
				/// <inheritdoc/>
				protected internal virtual void OnTapLong(
					RTL.DRAROVEL_TapEventArgs _e
				)
				{
					if ( ( hostedBy != null ) && ( hostedBy is LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ) && ( hostedBy as LorlaRel.RENNORIX.WPF.DRAROVEL_ControlLegend ).HostTapLongEvent( _e ) )
						return ;

					// Subscribers replace the default here too; the model's check tests the Left
					// bit rather than comparing for equality.
					if ( tapLongEvent != null )
						tapLongEvent( this, _e ) ;
					else
						legend.TapLong( ( _e.Buttons & System.Windows.Forms.MouseButtons.Left ) != 0 ) ;
				}
			#endregion OnTapLong
		#endregion override
			#region overload1
				/// <inheritdoc/>
				protected override void OnPreviewKeyDown(
					                                        System.Windows.Forms.PreviewKeyDownEventArgs _e
				)
				{
					// These keys are marked as input keys so they reach OnKeyDown instead of being
					// used for focus navigation.
					switch ( _e.KeyCode )
					{
						case System.Windows.Forms.Keys.Up :
						case System.Windows.Forms.Keys.Down :
						case System.Windows.Forms.Keys.Left :
						case System.Windows.Forms.Keys.Right :
						case System.Windows.Forms.Keys.Space :
						case System.Windows.Forms.Keys.Add :
						case System.Windows.Forms.Keys.Subtract :
						case System.Windows.Forms.Keys.Home :
						case System.Windows.Forms.Keys.End :
						case System.Windows.Forms.Keys.Enter :
						case System.Windows.Forms.Keys.PageUp :
						case System.Windows.Forms.Keys.PageDown :
							_e.IsInputKey = true;
							break ;
					}
				}
			#endregion overload1

			#region overload2
				/// <inheritdoc/>
				protected override void OnKeyDown(
									System.Windows.Forms.KeyEventArgs _e
				)
				{
					base.OnKeyDown( _e ) ;

					// Every key is marked handled, including keys that have no case below.
					_e.Handled = true ;
					switch ( _e.KeyCode )
					{
						// With Ctrl held, the step goes to DoMove, otherwise to DoSelect; PageUp
						// and PageDown use 5, and Home and End use 99999, with the same split.
						case System.Windows.Forms.Keys.Up :
							if ( _e.Control )
								legend.DoMove( -1 ) ;
							else
								legend.DoSelect( -1 ) ;
							break ;
						case System.Windows.Forms.Keys.Down :
							if ( _e.Control )
								legend.DoMove( 1 ) ;
							else
								legend.DoSelect( 1 ) ;
							break ;
						// Left selects the parent node. It needs a viewer with items, a selection,
						// Layers mode and a node below the top level, and returns otherwise.
						case System.Windows.Forms.Keys.Left :
							// calling expand/collapse functions from control methods
							// or prohibits
							if ( ( GIS_Viewer == null )
							||  ( GIS_Viewer.Items.Count <= 0 )
							) return ;

							if ( SelectedNode == null )
								return ;

							if ( Mode != DRAROVEL_ControlLegendMode.Layers )
								return ;

							if ( SelectedNode.Level == 0 )
								return ;

							legend.SelectedNode = SelectedNode.Parent as DRAROVEL_TreeNode ;
							Repaint();
							break ;
						// Right selects the first child, under the same guards, and only when the
						// selected node is expanded and has children.
						case System.Windows.Forms.Keys.Right :
							// calling expand/collapse functions from control methods
							// or prohibits
							if ( ( GIS_Viewer == null )
							||  ( GIS_Viewer.Items.Count <= 0 )
							) return ;

							if ( SelectedNode == null )
								return ;

							if ( Mode != DRAROVEL_ControlLegendMode.Layers )
								return ;

							if ( ! SelectedNode.Expanded
							|| ( SelectedNode.Count == 0 )
							)	return ;

							legend.SelectedNode = SelectedNode[0] ;
							Repaint();
							break ;
						case System.Windows.Forms.Keys.PageUp :
							if ( _e.Control )
								legend.DoMove( -5 ) ;
							else
								legend.DoSelect( -5 ) ;
							break ;
						case System.Windows.Forms.Keys.PageDown :
							if ( _e.Control )
								legend.DoMove( 5 ) ;
							else
								legend.DoSelect( 5 ) ;
							break ;
						case System.Windows.Forms.Keys.Home :
							if ( _e.Control )
								legend.DoMove( -99999 ) ;
							else
								legend.DoSelect( -99999 ) ;
							break;
						case System.Windows.Forms.Keys.End :
							if ( _e.Control )
								legend.DoMove( 99999 ) ;
							else
								legend.DoSelect( 99999 ) ;
							break;
						// Space toggles GIS_Layer, the model's current layer, not a layer read
						// from SelectedNode. It then repaints at once and restarts the one-second
						// map refresh timer.
						case System.Windows.Forms.Keys.Space :
							// prohibits activating from control method
							if ( ( GIS_Viewer == null )
							||  ( GIS_Viewer.Items.Count <= 0 )
							) return ;

							if ( SelectedNode == null )
								return ;

							if ( Mode != DRAROVEL_ControlLegendMode.Layers )
								return ;

							GIS_Layer.Active = !GIS_Layer.Active;
							ControlFullUpdate( true );
							break ;
						// Add and Subtract expand or collapse the current layer's node under the
						// same guards as Left; no repaint is requested here.
						case System.Windows.Forms.Keys.Add :
							// calling expand/collapse functions from control methods
							// or prohibits
							if ( ( GIS_Viewer == null )
							||  ( GIS_Viewer.Items.Count <= 0 )
							) return ;

							if ( SelectedNode == null )
								return ;

							if ( Mode != DRAROVEL_ControlLegendMode.Layers )
								return ;

							legend.Expand( GIS_Layer );
							break ;
						case System.Windows.Forms.Keys.Subtract :
							// calling expand/collapse functions from control methods
							// or prohibits
							if ( ( GIS_Viewer == null )
							||  ( GIS_Viewer.Items.Count <= 0 )
							) return ;

							if ( SelectedNode == null )
								return ;

							if ( Mode != DRAROVEL_ControlLegendMode.Layers )
								return ;

							legend.Collapse( GIS_Layer );
							break ;
						// Enter opens the layer dialog without the viewer checks; showLayerDialog
						// applies its own guards.
						case System.Windows.Forms.Keys.Enter :
							showLayerDialog() ;
							break ;
						default :
							break ;
					}

				}
			#endregion overload2

			#region overload3
				/// <inheritdoc/>
				protected override void OnMouseDown(
					          System.Windows.Forms.MouseEventArgs _e
				)
				{
					bool	handled = false;

					try
					{
					    // Mouse messages synthesized from touch are dropped. handled is set so the
					    // finally block does not pass them to the gesture helper either, since
					    // doWMTouch already fed the touch to it.
					    if (isTouchMessage())
						    { handled = true; return; }

						// Focus is taken first, so the key handling above applies after a click.
						if ( CanFocus ) Focus();

						legend.MouseDown( _e.X ,
										   _e.Y ,
										   false ,
										   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control ) != 0 ) ,
										   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) ,
										   ref handled
										) ;
					}
					finally
					{
						// Runs even when legend.MouseDown throws; the gesture helper sees the
						// press only when the model did not handle it.
						if ( !handled )
						   gestureHelper.GestureMouseDown( ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) ,
												 ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt ) != 0 ) ,
												 ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control ) != 0 ) ,
												 ( ( _e.Button & System.Windows.Forms.MouseButtons.Left ) != 0 ) ,
												 ( ( _e.Button & System.Windows.Forms.MouseButtons.Right ) != 0 ) ,
												 ( ( _e.Button & System.Windows.Forms.MouseButtons.Middle ) != 0 ) ,
													_e.X,
													_e.Y
											 );
					}
				}
			#endregion overload3

			#region overload4
				/// <inheritdoc/>
				protected override void OnMouseMove(
					          System.Windows.Forms.MouseEventArgs _e
				)
				{
					// Touch-synthesized moves are ignored; the gesture helper gets the move before
					// the model, and the model is told only whether Left is held.
					if ( isTouchMessage() )
						return ;

					base.OnMouseMove( _e ) ;

					gestureHelper.GestureMouseMove( ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) ,
											 ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt ) != 0 ) ,
											 ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control ) != 0 ) ,
											 ( ( _e.Button & System.Windows.Forms.MouseButtons.Left  ) != 0 ) ,
											 ( ( _e.Button & System.Windows.Forms.MouseButtons.Right ) != 0 ) ,
											 ( ( _e.Button & System.Windows.Forms.MouseButtons.Middle) != 0 ) ,
											 _e.X,
											 _e.Y
										 ) ;

					legend.MouseMove( _e.X ,
									   _e.Y,
									   ( ( _e.Button & System.Windows.Forms.MouseButtons.Left ) != 0 )
									) ;
				}
			#endregion overload4

			#region overload5
				/// <inheritdoc/>
				protected override void OnMouseUp(
					          System.Windows.Forms.MouseEventArgs _e
				)
				{
					if ( isTouchMessage() )
						return ;

					base.OnMouseUp( _e ) ;

					gestureHelper.GestureMouseUp( ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) ,
											   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt ) != 0 ) ,
											   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control ) != 0 ) ,
											   ( ( _e.Button & System.Windows.Forms.MouseButtons.Left ) != 0 ) ,
											   ( ( _e.Button & System.Windows.Forms.MouseButtons.Right ) != 0 ) ,
											   ( ( _e.Button & System.Windows.Forms.MouseButtons.Middle ) != 0 ) ,
											   _e.X,
											   _e.Y
										 ) ;

					legend.MouseUp( _e.X ,
									 _e.Y
								   ) ;
				}
			#endregion overload5

			#region overload6
				/// <inheritdoc/>
				protected override void OnMouseWheel(
					   System.Windows.Forms.MouseEventArgs _e
				)
				{
					base.OnMouseWheel( _e ) ;

					// The wheel delta is passed unchanged, typically 120 per notch.
					legend.MouseWheel( _e.Delta ) ;
				}
			#endregion overload6

			#region overload7
				/// <inheritdoc/>
				protected override void OnMouseLeave( System.EventArgs _e )
				{
					base.OnMouseLeave( _e );
					legend.MouseLeave();
				}
			#endregion overload7

			#region overload8
				/// <inheritdoc/>
				protected override void OnDoubleClick( System.EventArgs _e )
				{
					base.OnDoubleClick( _e );

					// Double clicks go to the gesture helper, not directly to the model.
					gestureHelper.GestureDoubleClick();
				}
			#endregion overload8

			#region overload9
				/// <inheritdoc/>
				protected override void OnPaintBackground(
					System.Windows.Forms.PaintEventArgs _e
				)
				{
					// for performance reasons skip this method since we use doublebuffer
					return ;
				}
			#endregion overload9
			#region overload10

				/// <inheritdoc/>
				protected override void OnPaint(
					System.Windows.Forms.PaintEventArgs _e
				)
				{
					// Counts nested paints; OnResize skips its own refresh while this count is
					// above zero.
					inPaintLoop++ ;
					try
					{
						int clientW = ControlClientWidth();
						int clientH = ControlClientHeight();

						// For an empty client area or with no model, nothing is composed and the
						// base paint runs instead.
						if ( ( clientW == 0 ) || ( clientH == 0 ) || ( legend == null ) )
						{
							base.OnPaint( _e );
							return;
						}

						// Frame rotation frees the old lastBitmap and keeps the current frame as
						// lastBitmap, so a failed draw can show it. When bitmap is null,
						// lastBitmap is kept as it is.
						if ( bitmap != null )
						{
							object obj = lastBitmap ;
							LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
							lastBitmap = bitmap ;
						}
						bitmap = new System.Drawing.Bitmap( clientW , clientH , System.Drawing.Imaging.PixelFormat.Format24bppRgb ) ;
						if ( bitmap == null )
						{
							_e.Graphics.Clear( renderer.GetActualBackColor( false ) ) ;
							return ;
						}

						// The resolution is forced only when the model runs at 96 PPI and the new
						// bitmap reports another value, so the bitmap matches the model's 96 PPI.
						if ( ( legend.PPI == 96 )
						&& ( ( ( bitmap != null )
							&& ( ( bitmap.HorizontalResolution != legend.PPI )
							  || ( bitmap.VerticalResolution != legend.PPI )
							   )
							 )
						   )
						)
							bitmap.SetResolution( legend.PPI , legend.PPI );

						System.Drawing.Graphics cnv ;
						cnv = System.Drawing.Graphics.FromImage( bitmap );
						try
						{
							cnv.Clear( renderer.GetActualBackColor( false ) ) ;
						}
						finally
						{
							cnv.Dispose();
						}

						bool res ;
						// repainting stays true only while DrawNodes runs, so any ControlRepaint
						// the model calls in that window only invalidates. The model draws into
						// bitmap through drawNode and the renderer.
						repainting = true;
						try
						{
							res = legend.DrawNodes() ;
						}
						finally
						{
							repainting = false;
						}

						if ( res )
							_e.Graphics.DrawImage( bitmap , 0 , 0 );
						else
						{
							// On failure, the old frame is redrawn onto a cleared bitmap; in
							// right-to-left mode it is aligned to the right edge, so a 250-wide
							// old frame in a 300-wide client is drawn at x = 50.
							cnv = System.Drawing.Graphics.FromImage( bitmap );
							try
							{
								cnv.Clear( renderer.GetActualBackColor( false ) ) ;
								if ( lastBitmap != null)
									if ( ControlRightToLeft() )
										cnv.DrawImage( lastBitmap, (clientW - lastBitmap.Width), 0);
									else
										cnv.DrawImage(lastBitmap, 0, 0);
							}
							finally
							{
								cnv.Dispose();
							}

							_e.Graphics.DrawImage( bitmap , 0 , 0 );

							// When an old frame existed, the fallback bitmap is freed after being
							// shown.
							if ( lastBitmap != null )
							{
								object obj = bitmap ;
								LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
								bitmap = (System.Drawing.Bitmap)obj ;
							}
						}
					}
					finally
					{
						// Decremented in finally, so an exception during drawing cannot leave
						// OnResize blocked.
						inPaintLoop-- ;
					}
				}
			#endregion overload11

			#region overload12
				/// <inheritdoc/>
				protected override void OnResize(
									        System.EventArgs _e
				)
				{
					// Skipped during a paint. Otherwise the PPI is rechecked, the model relaid out
					// and the control painted synchronously, all before the base resize logic
					// runs.
					if ( inPaintLoop == 0 )
					{
						adjustPPI() ;
						legend.Resize() ;
						this.Refresh();
					}

					base.OnResize( _e ) ;
				}
			#endregion overload12
		#region destructor

			#region Dispose
				/// <inheritdoc/>
				protected override void Dispose(
					bool _disposing
				)
				{
					// The disposed flag makes the freeing run once, even if Dispose is called
					// again.
					if ( !disposed )
					{
						disposed = true ;

						object obj = bitmap ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						bitmap = (System.Drawing.Bitmap)obj ;

						obj = gestureHelper ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						gestureHelper = (DRAROVEL_GestureHelper)obj ;

						// The viewer is detached through the property while legend still exists,
						// because fset_GIS_Viewer writes to legend; the renderer and legend are
						// freed only after that.
						if ( legend != null ) GIS_Viewer = null ;

						obj = renderer ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						renderer = (DRAROVEL_LegendRendererWinForms)obj ;

						obj = legend ;
						LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
						legend = (DRAROVEL_Legend)obj ;
					}

					// The component container is released only on explicit disposal, not on the
					// finalizer path.
					if ( _disposing )
					{
						if ( components != null )
							components.Dispose();
					}

					base.Dispose( _disposing ) ;
				}
			#endregion Dispose
			#region fields
				internal bool rightToLeftFromTranslation;
				internal object hostedBy;
				/// <summary>
				/// True only while OnPaint runs legend.DrawNodes; ControlRepaint reads it.
				/// </summary>
				internal bool repainting = false ;
				internal DRAROVEL_Legend legend;
				internal DRAROVEL_LegendRendererWinForms renderer;
				internal DRAROVEL_GestureHelper gestureHelper;
				internal System.Windows.Forms.Timer updateTimer ;
				/// <summary>
				/// The frame the model draws into. OnPaint replaces it on each paint, and
				/// ControlDrawFromCache and drawNode use it.
				/// </summary>
				internal System.Drawing.Bitmap bitmap = null ;
				/// <summary>
				/// The previous frame, shown when DrawNodes reports failure.
				/// </summary>
				internal System.Drawing.Bitmap lastBitmap = null ;
				internal System.Drawing.Bitmap dragNodeBitmap = null ;
				/// <summary>
				/// Keeps showLayerDialog from opening a second dialog while one is in progress.
				/// </summary>
				internal bool updating = false ;
				internal System.Drawing.Bitmap dragTempBitmap = null ;
				/// <summary>
				/// Non-null between ControlDragCreateTemporaryContext and
				/// ControlDragRenderTemporaryContext; during that time the drawing members draw
				/// into it and do not dispose it.
				/// </summary>
				internal System.Drawing.Graphics dragCnv = null ;
				internal int inPaintLoop = 0 ;
				/// <summary>
				/// Mirrors of the Options flags, rewritten on each Options assignment by
				/// fset_Options.
				/// </summary>
				internal bool optMultipleSelect;
				internal bool optTransparentIcons;
				internal bool optExtendedActivation;
				internal bool optExtendedVisibility;
				internal bool optGroupHierarchy;
				internal bool optCrossSelectedLayers;
				internal bool optRevertStandard;
				internal bool optProportionalSpacing;
				internal bool optGroupHierarchyByPriority;
				/// <summary>
				/// The direction recorded by the constructor and fset_RightToLeft; doUpdate
				/// compares the current direction against it.
				/// </summary>
				internal System.Windows.Forms.RightToLeft lastRightToLeft;
				/// <summary>
				/// The horizontal scroll maximum seen by the last doUpdate, used to detect a
				/// changed range.
				/// </summary>
				internal int prevMaxHScroll = 0 ;
				internal int prevHScroll = 0 ;
				internal int prevDifHScroll = 0 ;
				/// <summary>
				/// Subscriber lists behind the event accessors; the doXxx dispatchers and tap
				/// handlers call them.
				/// </summary>
				internal DRAROVEL_LayerEvent layerParamsChangeEvent = null;
				internal DRAROVEL_LayerEvent layerActiveChangeEvent = null;
				internal DRAROVEL_LayerEvent layerSelectEvent = null;
				internal DRAROVEL_HierarchyGroupEvent groupActiveChangeEvent = null;
				internal DRAROVEL_HierarchyGroupEvent groupSelectEvent = null;
				internal System.EventHandler orderChangeEvent = null;
				internal DRAROVEL_LayerEvent openDialogEvent = null;
				internal LorlaRel.RTL.DRAROVEL_TapEvent tapSimpleEvent = null;
				internal LorlaRel.RTL.DRAROVEL_TapEvent tapDoubleEvent = null;
				internal LorlaRel.RTL.DRAROVEL_TapEvent tapLongEvent = null;
				internal bool disposed = false ;
				internal System.ComponentModel.Container components = null ;
			#endregion fields
		#endregion destructor
		#region modelMethods
			internal IGIS_Viewer fget_GIS_Viewer()
			{
				IGIS_Viewer result = legend.GIS_Viewer ;
				return result ;
			}
			internal void fset_GIS_Viewer(
				IGIS_Viewer _value
			)
			{
				// Both cached frames are freed, so OnPaint cannot fall back to a frame drawn for
				// the previous viewer.
				legend.GIS_Viewer = _value ;

				object obj = bitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				bitmap = (System.Drawing.Bitmap)obj ;

				obj = lastBitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				lastBitmap = (System.Drawing.Bitmap)obj ;
			}
			internal DRAROVEL_Layer fget_GIS_Layer()
			{
				DRAROVEL_Layer result = legend.GIS_Layer ;
				return result ;
			}
			internal void fset_GIS_Layer(
				DRAROVEL_Layer _value
			)
			{
				legend.GIS_Layer = _value ;
			}
			internal LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> fget_GIS_Layers()
			{
				LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> result = legend.GIS_Layers ;
				return result ;
			}
			internal void fset_GIS_Layers(
				LorlaRel.RTL.TObjectList<DRAROVEL_LayerAbstract> _value
			)
			{
				legend.GIS_Layers = _value ;
			}
			internal LorlaRel.RENNORIX.IGIS_HierarchyGroup fget_GIS_Group()
			{
				LorlaRel.RENNORIX.IGIS_HierarchyGroup result = legend.GIS_Group ;
				return result ;
			}
			internal void fset_GIS_Group(
				LorlaRel.RENNORIX.IGIS_HierarchyGroup _value
			)
			{
				legend.GIS_Group = _value ;
			}
			internal DRAROVEL_ControlLegendMode fget_Mode()
			{
				DRAROVEL_ControlLegendMode result = legend.Mode ;
				return result ;
			}
			internal void fset_Mode(
				DRAROVEL_ControlLegendMode _value
			)
			{
				legend.Mode = _value ;
			}
			internal DRAROVEL_ControlLegendOption fget_Options()
			{
				DRAROVEL_ControlLegendOption result = legend.Options ;
				return result ;
			}
			internal void fset_Options(
				DRAROVEL_ControlLegendOption _value
			)
			{
				legend.Options = _value ;

				// Each flag is true when its bit is set in the options just assigned; options with
				// only MultipleSelect set leave every other opt field false.
				if ( ( legend.Options & DRAROVEL_ControlLegendOption.MultipleSelect ) != DRAROVEL_ControlLegendOption.None )
					optMultipleSelect = true;
				else
					optMultipleSelect = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.TransparentIcons ) != DRAROVEL_ControlLegendOption.None )
					optTransparentIcons = true;
				else
					optTransparentIcons = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.ExtendedActivation ) != DRAROVEL_ControlLegendOption.None )
					optExtendedActivation = true;
				else
					optExtendedActivation = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.ExtendedVisibility ) != DRAROVEL_ControlLegendOption.None )
					optExtendedVisibility = true;
				else
					optExtendedVisibility = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.GroupHierarchy ) != DRAROVEL_ControlLegendOption.None )
					optGroupHierarchy = true;
				else
					optGroupHierarchy = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.CrossSelectedLayers ) != DRAROVEL_ControlLegendOption.None )
					optCrossSelectedLayers = true;
				else
					optCrossSelectedLayers = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.RevertStandard ) != DRAROVEL_ControlLegendOption.None )
					optRevertStandard = true;
				else
					optRevertStandard = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.ProportionalSpacing ) != DRAROVEL_ControlLegendOption.None )
					optProportionalSpacing = true;
				else
					optProportionalSpacing = false;

				if ( ( legend.Options & DRAROVEL_ControlLegendOption.GroupHierarchyByPriority ) != DRAROVEL_ControlLegendOption.None )
					optGroupHierarchyByPriority = true;
				else
					optGroupHierarchyByPriority = false;
			}
			internal bool fget_ReverseOrder()
			{
				bool result = legend.ReverseOrder ;
				return result ;
			}
			internal void fset_ReverseOrder(
				bool _value
			)
			{
				legend.ReverseOrder = _value ;
			}
			internal bool fget_CompactView()
			{
				bool result = legend.CompactView ;
				return result ;
			}
			internal void fset_CompactView(
				bool _value
			)
			{
				legend.CompactView = _value ;
			}
			internal DRAROVEL_LegendIconStyle fget_DrawIconStyle()
			{
				DRAROVEL_LegendIconStyle result = legend.DrawIconStyle ;
				return result ;
			}
			internal void fset_DrawIconStyle(
				DRAROVEL_LegendIconStyle _value
			)
			{
				legend.DrawIconStyle = _value ;
			}
			internal DRAROVEL_ControlLegendDialogOptions fget_DialogOptions()
			{
				DRAROVEL_ControlLegendDialogOptions result = legend.DialogOptions ;
				return result ;
			}
			internal void fset_DialogOptions(
				DRAROVEL_ControlLegendDialogOptions _value
			)
			{
				legend.DialogOptions = _value ;
			}
			internal string fget_InternalName()
			{
				string result = legend.InternalName ;
				return result ;
			}
			internal void fset_InternalName(
				string _value
			)
			{
				legend.InternalName = _value ;
			}
			internal void fset_RightToLeftFromTranslation(
				bool _value
			)
			{
				DRAROVEL_ControlLegend self = this;
				if (_value != rightToLeftFromTranslation)
				{
					rightToLeftFromTranslation = _value;
					// Only switching the option on applies a direction: Yes when
					// __Global._rsbidi() returns true, otherwise No. Both branches go through the
					// RightToLeft setter, which repaints.
					if (rightToLeftFromTranslation)
					{
						if (LorlaRel.RENNORIX.__Global._rsbidi())
						{
							if (self.RightToLeft != System.Windows.Forms.RightToLeft.Yes)
								self.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
						}
						else
						{
							if (self.RightToLeft != System.Windows.Forms.RightToLeft.No)
								self.RightToLeft = System.Windows.Forms.RightToLeft.No;
						}
					}
				}
			}
			internal DRAROVEL_TreeNode fget_SelectedNode()
			{
				DRAROVEL_TreeNode result = legend.SelectedNode  ;
				return result ;
			}
			internal System.Windows.Forms.BorderStyle fget_BorderStyle()
			{
				System.Windows.Forms.BorderStyle result = base.BorderStyle ;
				return result ;
			}
			internal void fset_BorderStyle(
				System.Windows.Forms.BorderStyle _value
			)
			{
				base.BorderStyle = _value ;
			}
			internal System.Drawing.Color fget_BackColor()
			{
				System.Drawing.Color result = renderer.GetActualBackColor( false ) ;
				return result ;
			}
			internal void fset_BackColor(
				System.Drawing.Color _value
			)
			{
				// Compares with the stored back color, not the actual one the getter returns, and
				// repaints only on a change.
				if ( _value != renderer.GetBackColor() )
				{
					renderer.SetBackColor( _value ) ;
					ControlRepaint();
				}
			}
			internal System.Drawing.Color fget_ForeColor()
			{
				System.Drawing.Color result = renderer.GetActualFontColor( false ) ;
				return result ;
			}
			internal void fset_ForeColor(
				System.Drawing.Color _value
			)
			{
				if ( _value != renderer.GetForeColor() )
				{
					renderer.SetForeColor( _value ) ;
					ControlRepaint();
				}
			}
			internal System.Drawing.Font fget_Font()
			{
				System.Drawing.Font result = renderer.GetFont() ;
				return result ;
			}
			internal void fset_Font(
				System.Drawing.Font _value
			)
			{
				// The font is applied and the control repainted on every assignment, even when the
				// font is the same.
				renderer.SetFont( _value ) ;
				ControlRepaint() ;
			}
			internal System.Windows.Forms.RightToLeft fget_RightToLeft()
			{
				System.Windows.Forms.RightToLeft result = base.RightToLeft ;
				return result ;
			}
			internal void fset_RightToLeft(
				System.Windows.Forms.RightToLeft _value
			)
			{
				DRAROVEL_ControlLegend self = this;
				// On a change, the base value is set, the control repainted and lastRightToLeft
				// updated, so doUpdate does not treat the change as a new direction.
				if ( _value != self.RightToLeft )
				{
					base.RightToLeft = _value;
					self.ControlRepaint();
					lastRightToLeft = self.RightToLeft;
				}
			}
			internal void doHandleCreated(
				object sender  , System.EventArgs e
			)
			{
				LorlaRel.RTL.__Global.RegisterTouchWindow( this.Handle , 0 );
			}
			internal void doHandleDestroyed(
				object sender  , System.EventArgs e
			)
			{
				LorlaRel.RTL.__Global.UnregisterTouchWindow( this.Handle );
			}
			internal void doWMPaint(
				ref System.Windows.Forms.Message _m
			)
			{
				legend.FixDataConsistency();
			}
			internal void doWMVScroll(
				ref System.Windows.Forms.Message _m
			)
			{
				DRAROVEL_ControlLegend self = this ;

				int newpos , oldpos , height, minimum = 0, maximum = 0 ;

				// SB_VERT
				oldpos = LorlaRel.RTL.__Global.GetScrollPos( self.Handle, 1 ) ;

				LorlaRel.RTL.__Global.GetScrollRange( self.Handle, 1, ref minimum, ref maximum) ;
				height = self.ClientRectangle.Height;
				// The low word of WParam selects the request. A line step is a tenth of the client
				// height plus one (for a 200-pixel client, 200 / 10 + 1 = 21 pixels), a page step
				// is the full height, and thumb requests take the position from the high word.
				switch ( (UInt16)_m.WParam )
				{
					case 0 : // SB_LINEUP
						newpos = oldpos - (height / 10 + 1);
						break;
					case 1 : // SB_LINEDOWN
						newpos = oldpos + (height / 10 + 1);
						break;
					case 2 : // SB_PAGEUP
						newpos = oldpos - height;
						break;
					case 3 : // SB_PAGEDOWN
						newpos = oldpos + height;
						break;
					case 4 : // SB_THUMBPOSITION
						newpos = LorlaRel.RTL.__Global.HiWord( (uint)_m.WParam.ToInt64() );
						break;
					case 5 : // SB_THUMBTRACK
						newpos = LorlaRel.RTL.__Global.HiWord( (uint)_m.WParam.ToInt64() );
						break;
					case 7 : // SB_BOTTOM
						// Bottom uses 99999, which the clamp below brings down to the end of the
						// legend.
						newpos = 99999;
						break;
					case 6 : // SB_TOP
						newpos = 0;
						break;
					// Other requests leave the offset unchanged.
					default:
						return ;
				}
				// The position is clamped to the range 0 to LegendLength minus the client height:
				// with a 500-pixel legend in a 200-pixel client, 99999 becomes 300, and a legend
				// shorter than the client clamps to 0. TopOffset takes the negated position, here
				// -300.
				if ( newpos > legend.LegendLength - self.ClientRectangle.Height )
					newpos = legend.LegendLength - self.ClientRectangle.Height;
				if ( newpos < 0 )
					newpos = 0;
				legend.TopOffset = (int)( -LorlaRel.RTL.__Global.RoundS( newpos ) );
			}
			internal void doWMHScroll(
				ref System.Windows.Forms.Message _m
			)
			{
				DRAROVEL_ControlLegend self = this;
				// WM_HSCROLL, SB_HORZ
				legend.ValHScroll = LorlaRel.RTL.__Global.GetScrollPos( self.Handle, 0 ) ;
				legend.DifHScroll = legend.MaxHScroll - legend.ValHScroll ;
				self.Repaint();
			}
			internal bool doWMTouch(
				ref System.Windows.Forms.Message _m
			)
			{
				DRAROVEL_ControlLegend self = this ;

				bool result = false ;

				uint inputCount ;
				LorlaRel.RTL.TOUCHINPUT inputInfo, input;
				bool handled = false;
				System.Drawing.Point pt ;

				// Only the low word of WParam is used as the input count, and only the first touch
				// point is read below, even when more are reported.
				inputCount = (UInt16)_m.WParam;
				input = new LorlaRel.RTL.TOUCHINPUT();
				inputInfo = input;

				handled = false;

				if ( inputCount > 0 )
				{
					if ( LorlaRel.RTL.__Global.GetTouchInputInfo( _m.LParam ,
					                                                 1 ,
					                                                 ref inputInfo ,
					                                                 System.Runtime.InteropServices.Marshal.SizeOf( typeof( LorlaRel.RTL.TOUCHINPUT ) )
					)
					)
					{
						// Touch coordinates come in hundredths of a screen pixel, so x = 12345
						// rounds to 123 before it is converted to client coordinates.
						pt = self.PointToClient( LorlaRel.RTL.__Global.Point( (int)LorlaRel.RTL.__Global.RoundS( inputInfo.x / (double)100.0 ) ,
																				 (int)LorlaRel.RTL.__Global.RoundS( inputInfo.y / (double)100.0 )
																							)
														);

						// TOUCHEVENTF_DOWN
						if ( ( inputInfo.dwFlags & 2 ) == 2 )
						{
							if ( self.CanFocus ) self.Focus() ;
							// The model sees the press first, and the gesture helper gets it only
							// when the model did not handle it; the message counts as handled
							// either way.
							legend.TouchDown( pt.X , pt.Y , ref handled );
							if ( !handled )
								gestureHelper.GestureMouseDown( ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) ,
																 ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt ) != 0 ) ,
																 ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control ) != 0 ) ,
																 true ,
																 false ,
																 false ,
																pt.X ,
																pt.Y
															) ;
							handled = true;
						}
						// TOUCHEVENTF_UP
						else if ( ( inputInfo.dwFlags & 4 ) == 4 )
						{
							// On release, the gesture helper runs before the model, the reverse of
							// the press order.
							gestureHelper.GestureMouseUp( ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) ,
															   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt ) != 0 ) ,
															   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control ) != 0 ) ,
															   true ,
															   false ,
															   false ,
															  pt.X ,
															  pt.Y
														) ;
							legend.TouchUp( pt.X , pt.Y ) ;
							handled = true;
						}
						// TOUCHEVENTF_MOVE
						else if ( ( inputInfo.dwFlags & 1 ) == 1 )
						{
							gestureHelper.GestureMouseMoveEx( ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Shift ) != 0 ) ,
																	   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Alt ) != 0 ) ,
																	   ( ( System.Windows.Forms.Control.ModifierKeys & System.Windows.Forms.Keys.Control ) != 0 ) ,
																	   true ,
																	   false ,
																	   false ,
																		pt.X ,
																		pt.Y
																  ) ;

							// The model is told whether the gesture helper has registered movement
							// since the press.
							legend.TouchMove( pt.X , pt.Y , !gestureHelper.GestureNoMovement()  ) ;
							handled = true;
						}
					}
				}

				// Only handled input closes the touch input handle and returns true, which makes
				// WndProc skip base processing; unhandled input leaves the handle for
				// base.WndProc.
				if ( handled )
				{
					LorlaRel.RTL.__Global.CloseTouchInputHandle( _m.LParam);
					result = true ;
				}

				return result ;
			}
			internal void doGestureTap(
				object sender
			)
			{
				System.Windows.Forms.MouseButtons btns ;
				System.Windows.Forms.Keys shift ;

				// When several buttons are down, the last check wins for btns (Middle over Right
				// over Left), while shift collects a flag for every button and modifier.
				btns = new System.Windows.Forms.MouseButtons();
				shift = System.Windows.Forms.Keys.None ;
				if ( gestureHelper.GestureState.Left ) { btns = System.Windows.Forms.MouseButtons.Left   ; shift += (int)System.Windows.Forms.Keys.LButton ; }
				if ( gestureHelper.GestureState.Right ) { btns = System.Windows.Forms.MouseButtons.Right  ; shift += (int)System.Windows.Forms.Keys.RButton ; }
				if ( gestureHelper.GestureState.Middle ) { btns = System.Windows.Forms.MouseButtons.Middle ; shift += (int)System.Windows.Forms.Keys.MButton ; }
				if ( gestureHelper.GestureState.Shift ) shift += (int)System.Windows.Forms.Keys.Shift   ;
				if ( gestureHelper.GestureState.Alt ) shift += (int)System.Windows.Forms.Keys.Alt     ;
				if ( gestureHelper.GestureState.Ctrl ) shift += (int)System.Windows.Forms.Keys.Control ;

				// DownCount values 1, 2 and 3 map to single, double and long taps, and any other
				// count raises nothing; positions are rounded to whole pixels.
				switch ( gestureHelper.GestureState.DownCount )
				{
					case 1 :
						// simple tap event
						OnTapSingle( new LorlaRel.RTL.DRAROVEL_TapEventArgs(
													btns ,
													shift ,
													LorlaRel.RTL.__Global.RoundS( gestureHelper.GestureState.DownX ) ,
													LorlaRel.RTL.__Global.RoundS( gestureHelper.GestureState.DownY )
												)
									) ;
						break ;
					case 2 :
						// double tap event
						OnTapDouble( new LorlaRel.RTL.DRAROVEL_TapEventArgs(
													btns ,
													shift ,
													LorlaRel.RTL.__Global.RoundS( gestureHelper.GestureState.DownX ) ,
													LorlaRel.RTL.__Global.RoundS( gestureHelper.GestureState.DownY )
												)
										) ;
						break ;
					case 3 :
						// long tap event
						OnTapLong( new LorlaRel.RTL.DRAROVEL_TapEventArgs(
													   btns ,
													   shift ,
													   LorlaRel.RTL.__Global.RoundS( gestureHelper.GestureState.DownX ) ,
													   LorlaRel.RTL.__Global.RoundS( gestureHelper.GestureState.DownY )
												   )
										 ) ;
						break ;
				}
			}
			internal void doUpdateTick(
				object sender , System.EventArgs e
			)
			{
				DRAROVEL_ControlLegend self = this;

				// While left Ctrl is held, the tick returns with the timer still running, so the
				// refresh is retried each second until the key is released.
				if ( System.Windows.Input.Keyboard.IsKeyDown( System.Windows.Input.Key.LeftCtrl ) )
					return ;
				if ( self.GIS_Viewer != null )
					self.GIS_Viewer.InvalidateWholeMap() ;

				updateTimer.Enabled = false;
			}
			internal void adjustPPI()
			{
				DRAROVEL_ControlLegend self = this;

				if ( renderer == null ) return ;

				int dppi;
				System.Drawing.Graphics bmp = self.CreateGraphics();
				try
				{
					// The larger of the two axis resolutions is used, so 96 by 120 gives 120.
					dppi = System.Convert.ToInt32(System.Math.Max(bmp.DpiX, bmp.DpiY));
				}
				finally
				{
					bmp.Dispose();
				}

				// The renderer's scale factor is recomputed only when the PPI changes, but the
				// model's font size is updated on every call.
				if (dppi != legend.PPI)
				{
					legend.PPI = dppi;
					renderer.SetScaleFactor(legend.ScaleFactor);
				}

				legend.UpdatePPI( LorlaRel.RTL.__Global.RoundS( renderer.GetFont().Size ) );
			}
			internal bool isTouchMessage()
			{
				bool result = false ;
				System.IntPtr info ;

				info = LorlaRel.RTL.__Global.GetMessageExtraInfo();
				// MOUSEEVENTF_FROMTOUCH signature
				if ( ( info.ToInt64() & 0xFFFFFF00L ) == 0xFF515700L )
				{
					// The low byte is masked off and the rest compared with the signature; only
					// when it matches does bit 0x80 decide the result.
					result = ( info.ToInt64() & 0x80 ) == 0x80 ;
				}
				return result ;
			}
			internal void drawNode(
				DRAROVEL_TreeNode node ,
				System.Drawing.Bitmap bmp
			)
			{
				System.Drawing.Graphics cnv ;
				bool transparentIcons ;

				// With a target bitmap (the drag image), icons are drawn transparent; without one,
				// the node goes into the cached frame with opaque icons. The renderer context is
				// freed and the Graphics disposed even if drawing throws.
				if ( bmp != null )
				{
					cnv = System.Drawing.Graphics.FromImage( bmp );
					transparentIcons = true ;
				}
				else
				{
					cnv = System.Drawing.Graphics.FromImage( bitmap );
					transparentIcons = false ;
				}

				try
				{
					renderer.CreateContext( cnv , this.ControlRightToLeft() );

					legend.DrawNode( node , transparentIcons );
				}
				finally
				{
					renderer.FreeContext();
					cnv.Dispose();
				}
			}
			internal void doUpdate()
			{
				DRAROVEL_ControlLegend self = this;

				int min = 0, max = 0;

				// Nothing changes while the model reports an update lock.
				if ( legend.IsUpdateLocked() )
					return ;

				// SB_HORZ
				LorlaRel.RTL.__Global.GetScrollRange( self.Handle, 0, ref min, ref max ) ;

				// Horizontal scroll state is recomputed only when the direction differs from
				// lastRightToLeft or the scroll range maximum has changed since the last call.
				if ( ( self.RightToLeft != lastRightToLeft )
				|| ( max != prevMaxHScroll )
				)
				{
					if ( self.ControlRightToLeft() )
					{
						// In right-to-left mode, the thumb is requested at Width and the position
						// the window reports is read back. MaxHScroll becomes Width plus that
						// position, so DifHScroll equals Width: for Width 200 and a reported 150,
						// MaxHScroll is 350 and DifHScroll 200.
						legend.MaxHScroll = self.Width;
						LorlaRel.RTL.__Global.SetScrollPos( self.Handle, 0, legend.MaxHScroll, true ) ;
						legend.ValHScroll = LorlaRel.RTL.__Global.GetScrollPos( self.Handle, 0 ) ;
						legend.MaxHScroll = self.Width + legend.ValHScroll ;
						legend.DifHScroll = legend.MaxHScroll - legend.ValHScroll ;
					}
					else
					{
						// In left-to-right mode, the thumb returns to 0 and DifHScroll equals the
						// full maximum.
						LorlaRel.RTL.__Global.SetScrollPos( self.Handle, 0, 0, true ) ;
						legend.MaxHScroll = max ;
						legend.ValHScroll = 0 ;
						legend.DifHScroll = max ;
					}
				}

				prevMaxHScroll = max;

				adjustPPI();

				// The model is told whether prepareRenderer installed a new renderer.
				bool wasHandleAllocated = prepareRenderer();
				legend.DoUpdate( wasHandleAllocated ) ;
			}
			internal bool prepareRenderer()
			{
				DRAROVEL_ControlLegend self = this ;

				DRAROVEL_RendererAbstract nr = null;
				bool wasHandleAllocated = false;

				// Returns false without a viewer, when neither viewer type supplies a renderer, or
				// when the model already uses a renderer of the same type.
				if ( self.GIS_Viewer == null )
					return wasHandleAllocated;

				if ( self.GIS_Viewer is DRAROVEL_ViewerWnd )
					nr = ( self.GIS_Viewer as DRAROVEL_ViewerWnd ).Renderer;

				if ( self.GIS_Viewer is LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd )
					nr = ( self.GIS_Viewer as LorlaRel.RENNORIX.WPF.DRAROVEL_ViewerWnd ).Renderer;

				if ( nr == null )
					return wasHandleAllocated;

				if ( !LorlaRel.RENNORIX.__Global.IsSameType( legend.Renderer, nr ) )
				{
					// A Windows Forms viewer renderer gets a fresh DRAROVEL_RendererWinForms. Any
					// other renderer type is cloned through CreateInstance.
					if ( nr is DRAROVEL_RendererWinForms )
						legend.Renderer = new DRAROVEL_RendererWinForms() ;
					else
						legend.Renderer = nr.CreateInstance() as DRAROVEL_RendererAbstract;

					wasHandleAllocated = true;
				}

				return wasHandleAllocated;
			}
			internal void showLayerDialog()
			{
				DRAROVEL_ControlLegend self = this;

				// Opens only for a selected layer node, only with the ExtendedVisibility option
				// set, and not while a dialog is already open.
				if ( self.SelectedNode == null )
					return ;

				DRAROVEL_LegendItemData dta = self.SelectedNode.Data;
				if ( dta.DataType != DRAROVEL_LegendItemType.Layer )
					return ;

				if ( !optExtendedVisibility )
					return ;

				DRAROVEL_Layer lyr = dta.Layer;

				if ( updating )
					return;

				DRAROVEL_ControlLegendForm dlg = new DRAROVEL_ControlLegendForm();
				try
				{
					// updating is set before OpenDialogEvent fires, so a handler that calls back
					// in cannot open a second dialog; it is cleared in finally.
					updating = true;
					self.doOpenDialog( this , new DRAROVEL_LayerEventArgs( lyr ) );
					DRAROVEL_HelpEvent he ;
					if ( self.GIS_Viewer != null )
						he = self.GIS_Viewer.AssignedHelpEvent();
					else
						he = null;

					// On OK, the parameter-change event is raised and the whole map invalidated; a
					// cancelled dialog only fires OpenDialogEvent.
					if ( dlg.Execute( lyr,
					                  this,
					                  he
					) == System.Windows.Forms.DialogResult.OK )
					{
						self.doLayerParamsChange( this , new DRAROVEL_LayerEventArgs( lyr ) );

						if ( self.GIS_Viewer != null )
							self.GIS_Viewer.InvalidateWholeMap();
					}
				}
				finally
				{
					updating = false;
					object obj = dlg ;
					LorlaRel.RTL.__Global.FreeObject( ref obj );
				}
			}
		#endregion modelMethods


	}
}
