/*
 * Implements a combo box input component whose options come either from its own item collection,
 * which is stored as XML and edited in the designer, or from a bound data source read through a
 * CurrencyManager. SetDataBinding resolves the data source and the display, value and tooltip
 * property descriptors, then subscribes to the manager's ListChanged and PositionChanged events.
 * Those handlers call PerformReconfigIfNecessary, which only sets the element's IsEmbedded flag.
 * RebuildItems later turns each list row into an InputOption. Selection is held by the
 * ComboBoxInputElement through SelectedIndex. SelectedValue is read from the current row, and
 * SyncSelectedValue writes changes back to a "SelectedValue" binding.
 */
#region ================================================================================  Imports  ===

using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Globalization;
using System.Windows.Forms;
using System.Xml;

using C1.Framework;
using C1.Win.BrataRel.Localization;

#endregion

#pragma warning disable 618 // disable "Obsolete" warning

namespace C1.Win.BrataRel
{
	/// <summary>
	/// Used to filter the text entered in the combo box to match the text entries in
	/// the list. The resulting combo box behaves just like a multi-word lookup Access field.
	/// </summary>
	[DefaultEvent("ChangeCommitted")]
	public class InputComboBox : InputDropDown
	{
		/// <summary>
		/// Option collection shown in the list. When bound it is regenerated from the data rows by
		/// RebuildItems, and ShouldSerializeItems keeps it out of designer serialization in that
		/// case.
		/// </summary>
		private InputComboBoxItemCollection _items;

		/// <summary>
		/// Manager obtained from the panel's BindingContext in SetDataBinding, or null when
		/// unbound; HasDataManager simply tests it. Its ListChanged and PositionChanged handlers
		/// are attached when it becomes the current manager and detached when SetDataBinding
		/// replaces it.
		/// </summary>
		private CurrencyManager _dataManager;
		/// <summary>
		/// Resolved in SetDataBinding. The value and tooltip descriptors are only looked up when
		/// their member has the same BindingPath as the display member, so all three read fields
		/// from rows of the same list.
		/// </summary>
		private PropertyDescriptor _displayMemberPd, _valuePd, _tooltipPd;
		
		/// <summary>
		/// Each member info is reset to an empty member when its field cannot be found among the
		/// manager's item properties, so the getters can report "" after a name was assigned.
		/// </summary>
		private BindingMemberInfo _displayMember = new BindingMemberInfo("");
		private BindingMemberInfo _valueMember = new BindingMemberInfo("");
		private BindingMemberInfo _tooltipMember = new BindingMemberInfo("");
		/// <summary>
		/// _value is the last known selected value, DBNull when there is none. SyncSelectedValue
		/// compares against it to detect changes, and AssignValue parks a value missing from the
		/// list here so RebuildItems can select it later. _backupValue is used by SaveSelectedValue
		/// and RestoreSelectedValue.
		/// </summary>
		private object _value = DBNull.Value, _backupValue = DBNull.Value;
		/// <summary>
		/// Non-null only while SyncSelectedValue runs bind.WriteValue, so the SelectedValue getter
		/// hands the binding the new value.
		/// </summary>
		private object _pendingValue;
		/// <summary>
		/// int.MaxValue marks that no SelectedIndex assignment is running. During an assignment the
		/// field holds the requested index: the getter returns it, and nested assignments are
		/// ignored.
		/// </summary>
		private int _selectedIndex = int.MaxValue;
		/// <summary>
		/// Set when a value arrives during a binding context change before a manager exists.
		/// OnBindingContextChanged then selects the manager's Position once it is bound.
		/// </summary>
		private bool _valueAssignPending;
		/// <summary>
		/// _initializing covers the base OnBindingContextChanged call, _beginINIT blocks nested
		/// SetDataBinding calls, _needPerformReconfig records that an Initialized handler is
		/// attached, _dataSourceReady is false while that wait lasts, and _valueUpdated is true
		/// while the SelectedValue setter runs.
		/// </summary>
		private bool _initializing, _beginINIT, _needPerformReconfig, _dataSourceReady, _valueUpdated;

		public InputComboBox()
			: base()
		{
		}

		internal override void CreateElement()
		{
			// ComboElement casts XInputElement to ComboBoxInputElement, so the element created
			// here must be of that type.
			XInputElement = new ComboBoxInputElement(this);
		}

		internal override void CreateItemCollection()
		{
			_items = new InputComboBoxItemCollection(this);
		}

		internal override void ClearItems()
		{
			_items.Clear(true);
		}

		/// <summary>
		/// Removes all items necessary to reset a collection to blank on the design surface.
		/// This function is automatically called before a reset of the components.
		/// Overridden methods should call the MyBase.ClearCollectionOnDesignSurface() to ensure that all collections are cleared.
		/// Then, for each collection, manually clear the collection and call the RemoveCollectionItemOnDesignSurface() method
		/// for the parent container.
		/// </summary>
		/// <param name="changeService">Designer change service provides acccess to
		/// extended component design functions. This function is automatically passed the value it needs,
		/// the user does not have to call it.</param>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override void ClearCollectionOnDesignSurface(IComponentChangeService changeService)
		{
			// Each child clears its own nested collections first. The Items clear is then wrapped
			// in OnComponentChanging/OnComponentChanged for the Items property, so the designer's
			// change service records it.
			foreach ( InputComponent inputItem in _items )
				inputItem.ClearCollectionOnDesignSurface(changeService);

			PropertyDescriptor thePd;
			thePd = TypeDescriptor.GetProperties(this).Find("Items", false);
			changeService.OnComponentChanging(this, thePd);

			_items.Clear(true);

			changeService.OnComponentChanged(this, thePd, null, null);
		}

		internal override InputComponentCollection GetComponents()
		{
			return _items;
		}

		internal override ElementList GetElements()
		{
			// Elements are taken from the content of the drop-down, which requires ComboElement to
			// be a DropDownElement2.
			return ((DropDownElement2)ComboElement).Content.GetElements();
		}

		internal override NewItemType[] GetNewItemTypes()
		{
			return new NewItemType[] {NewItemType.InputGroupHeader, NewItemType.InputOption};
		}

		internal override int GetDefaultNewTypeIndex()
		{
			// Index into the array returned by GetNewItemTypes: 0 is the group header and 1 is the
			// option.
			return 1; // InputOption
		}

		internal override string GetEditorCaption()
		{
			return Strings.ComboBoxCollectionEditor;
		}

		/// <summary>
		/// Rebuilds the component from a "comboBox" node written by Save. Every attribute absent
		/// from the node falls back to the same default that Save omits, so a load after a save
		/// restores the properties. For example, a missing maxLength gives 250. Enum.Parse throws
		/// on a name that is not a member of the enum.
		/// </summary>
		internal override void Load(XmlNode node)
		{
			// clear collection
			_items.Clear(true);	
	
			// load base properties
			LoadAttributes(node, SerialParts.None);
			// An empty string stands for a missing attribute, which selects the DropDown style.
			string formatString = C1.Framework.XmlUtil.Read(node, "dropDownStyle",  string.Empty);
			if ( formatString.Length > 0 )
				DropDownStyle = (InputComboBoxStyle) Enum.Parse(typeof(InputComboBoxStyle), formatString);
			else
				DropDownStyle = InputComboBoxStyle.DropDown;
			
			formatString = C1.Framework.XmlUtil.Read(node, "autoCompleteMode",  string.Empty);
			if ( formatString.Length > 0 )
				AutoCompleteMode = (InputAutoCompleteMode) Enum.Parse(typeof(InputAutoCompleteMode), formatString);
			else
				AutoCompleteMode = InputAutoCompleteMode.Append;

			AutoEllipsis = C1.Framework.XmlUtil.Read(node, "autoEllipsis", true);
			MaxLength = C1.Framework.XmlUtil.Read(node, "maxLength", 250);
			MaxDropDownItems = C1.Framework.XmlUtil.Read(node, "maxDropDownItems", 8);
			GripHandleVisible = C1.Framework.XmlUtil.Read(node, "gripHandleVisible", false);
			FormattingEnabled = C1.Framework.XmlUtil.Read(node, "formattingEnabled", false);
			UpdateListPosition = C1.Framework.XmlUtil.Read(node, "updateListPosition", true);
			ReadOnly = C1.Framework.XmlUtil.Read(node, "readOnly", false);

			// horizontal alignment
			formatString = C1.Framework.XmlUtil.Read(node, "textAlign",  string.Empty);
			if ( formatString.Length > 0 )
				TextAlign = (HorizontalAlignment) Enum.Parse(typeof(HorizontalAlignment), formatString);
			else
				TextAlign = HorizontalAlignment.Left;

			CueBanner = C1.Framework.XmlUtil.Read(node, "cueBanner", string.Empty);

			// read mismatch value error text, set to default if node does not exist.
			formatString = C1.Framework.XmlUtil.Read(node, "mismatchValueErrorText",  string.Empty);
			// An empty attribute is handled like a missing one, so the text goes back to
			// InputPanelDefaults.ValueOutOfScopeMessage.
			if ( formatString.Length > 0 )
				MismatchValueErrorText = formatString;
			else
				ResetMismatchValueErrorText();

			// load items
			foreach ( XmlNode inputNode in node.ChildNodes )
			{
				// only load element nodes
				if ( inputNode.NodeType != XmlNodeType.Element )
					continue;

				// determine type of item (label, checkbox, combo box, etc.) Then create that type of item.
				InputComponent InputItem = InputComponent.Create(inputNode, null);

				// add item to collection
				_items.Add(InputItem);
			
				// load data from XML node
				InputItem.Load(inputNode);
			}
		}

		/// <summary>
		/// Writes a "comboBox" element with the shared attributes, then each setting that differs
		/// from its default, then each item as a child element. The defaults match those in Load.
		/// </summary>
		internal override void Save(System.Xml.XmlWriter xr)
		{
			// <ComboBox> Start
			xr.WriteStartElement("comboBox");

			// common properties
			SaveAttributes(xr, SerialParts.None);
	
			if ( DropDownStyle != InputComboBoxStyle.DropDown )
				xr.WriteAttributeString("dropDownStyle", DropDownStyle.ToString());

			if ( AutoCompleteMode != InputAutoCompleteMode.Append )
				xr.WriteAttributeString("autoCompleteMode", AutoCompleteMode.ToString());

			C1.Framework.XmlUtil.Write(xr, "autoEllipsis", AutoEllipsis, true);
			C1.Framework.XmlUtil.Write(xr, "maxLength", MaxLength, 250);
			C1.Framework.XmlUtil.Write(xr, "maxDropDownItems", MaxDropDownItems, 8);
			C1.Framework.XmlUtil.Write(xr, "gripHandleVisible", GripHandleVisible, false);
			C1.Framework.XmlUtil.Write(xr, "formattingEnabled", FormattingEnabled, false);
			C1.Framework.XmlUtil.Write(xr, "updateListPosition", UpdateListPosition, true);
			C1.Framework.XmlUtil.Write(xr, "readOnly", ReadOnly, false);

			// horizontal alignment
			if ( TextAlign != HorizontalAlignment.Left )
				xr.WriteAttributeString("textAlign",   TextAlign.ToString());

			C1.Framework.XmlUtil.Write(xr, "cueBanner",		CueBanner, string.Empty);

			// Written only when the text differs from InputPanelDefaults.ValueOutOfScopeMessage.
			if ( ShouldSerializeMismatchValueErrorText() )
				xr.WriteAttributeString("mismatchValueErrorText", MismatchValueErrorText);

			// save items
			foreach ( InputComponent inputItem in _items )
				inputItem.Save(xr);

			// <ComboBox> End
			xr.WriteEndElement();
		}
		#region ==================================================================================  Data  ===
		/// <summary>
		/// Specifies the data source for this <see cref="InputComponent"/>.
		/// </summary>
		[
		C1Description("InputComboBox.DataSource", "The data source object for the InputComboBox."),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)
		]
		public override object DataSource
		{
			get
			{
				return boundDataSource;
			}
			set
			{
				// Only null, IList or IListSource is accepted; any other object throws
				// ApplicationException before state changes. Assigning an equal object does
				// nothing. Otherwise the current display member is kept and the binding is
				// rebuilt.
				if ( value != null && !(value is IList) && !(value is IListSource) )
					throw new ApplicationException(C1.Win.BrataRel.Localization.DesignStrings.Misc.UnsupportedDataSource);

				if ( !object.Equals(boundDataSource, value) )
				{
					SetDataBinding(value, _displayMember, reinit: false);
				}
			}
		}

		/// <summary>
		/// Specifies the property for this <see cref="InputComboBox" /> that actually gets displayed, rather than the BoundValue to that property.
		/// </summary>
		[
		C1Category("Data"),
		C1Description("InputComboBox.DisplayMember", "The property to display for this InputComboBox."),
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string DisplayMember
		{
			get
			{
				return _displayMember.BindingMember;
			}
			set
			{
				// Null is stored as an empty member. A different name rebinds the same data
				// source, and that can also clear the value and tooltip members if their paths no
				// longer match.
				if ( value == null )
					value = string.Empty;

				if ( _displayMember.BindingMember != value )
				{
					SetDataBinding(boundDataSource, new BindingMemberInfo(value), reinit: false);
				}
			}
		}

		/// <summary>
		/// Specifies the property for this <see cref="InputComboBox" /> that actually gets displayed as the tooltip of each item, rather than the BoundValue to that property.
		/// </summary>
		[
		C1Category("Data"),
		C1Description("InputComboBox.ToolTipMember", "The property to tooltip for items of this InputComboBox."),
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string ToolTipMember
		{
			get
			{
				return _tooltipMember.BindingMember;
			}
			set
			{
				if ( value == null )
					value = string.Empty;

				// The name is stored before lookup. When unbound, the descriptor stays null and
				// the name is kept for SetDataBinding to resolve later. When bound, a field that
				// cannot be resolved resets the name to empty.
				if ( _tooltipMember.BindingMember != value )
				{
				
					_tooltipMember = new BindingMemberInfo(value);

					PropertyDescriptor oldPd = _tooltipPd;
					_tooltipPd = null;

					if ( _dataManager != null && value.Length > 0 )
					{
						// BindingMemberInfo splits the member at its last dot. For example,
						// "Customers.Name" and "Customers.City" share the path "Customers", so
						// City is searched for, while "Orders.Date" is not searched and gets
						// cleared.
						if ( _tooltipMember.BindingPath == _displayMember.BindingPath )
						{
							foreach ( PropertyDescriptor pd in _dataManager.GetItemProperties())
							{
								// Properties typed as lists describe child collections, not
								// fields, so they are never matched.
								if ( typeof(IList).IsAssignableFrom(pd.PropertyType) )
									continue;

								if ( pd.Name == _tooltipMember.BindingField )
								{
									_tooltipPd = pd;
									break;
								}
							}
						}
						if ( _tooltipPd == null )
							_tooltipMember = new BindingMemberInfo("");
					}

					// Tooltips are only rewritten when the resolved descriptor actually changed.
					if ( _tooltipPd != oldPd )
					{
						UpdateToolTips();	
					}
				}
			}
		}

		/// <summary>
		/// Specifies the property from which to draw the value for this <see cref="InputComboBox" />.
		/// </summary>
		/// <remarks>
		/// This property allows the user to bound the value of the InputComboBox to any property in the data source, rahter than the default which is bound to the <see cref="Text" /> property.
		/// </remarks>
		[
		C1Category("Data"),
		C1Description("InputComboBox.ValueMember", "The property to use as the actual value for the items in the InputComboBox."),
		DefaultValue(""),
		Editor("System.Windows.Forms.Design.DataMemberFieldEditor, System.Design", typeof(System.Drawing.Design.UITypeEditor))
		]
		public string ValueMember
		{
			get
			{
				return _valueMember.BindingMember;
			}
			set
			{
				if ( value == null )
					value = string.Empty;

				if ( _valueMember.BindingMember != value )
				{
					_valueMember = new BindingMemberInfo(value);

					PropertyDescriptor oldPd = _valuePd;
					_valuePd = null;

					// With no display member, the value member is also bound as the display
					// member. SetDataBinding then resolves both descriptors to the same field.
					if ( _displayMember.BindingMember.Length == 0 )
						SetDataBinding(boundDataSource, _valueMember, reinit: false);
					else if ( _dataManager != null && value.Length > 0 )
					{
						if ( _valueMember.BindingPath == _displayMember.BindingPath )
						{
							foreach ( PropertyDescriptor pd in _dataManager.GetItemProperties() )
							{
								if ( typeof (IList).IsAssignableFrom(pd.PropertyType) )
									continue;

								if ( pd.Name == _valueMember.BindingField )
								{
									_valuePd = pd;
									break;
								}
							}
						}

						if ( _valuePd == null )
							_valueMember = new BindingMemberInfo("");
					}

					// A changed descriptor resets _value (NotifyValueMemberChanged sets DBNull),
					// recomputes it from the current selection, then raises SelectedValueChanged.
					if ( _valuePd != oldPd )
					{
						NotifyValueMemberChanged();
						_value = SelectedValue;
						NotifySelectedValueChanged();
					}
				}
			}
		}
		#endregion
		#region  ==============================================================================  Values  ===
		/// <summary>
		/// Specifies the value of the member property specified by the ValueMember property.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Bindable(true)
		]
		public object SelectedValue
		{
			get
			{
				// gets filled while writing back to the bindings
				if ( _pendingValue != null )
					return _pendingValue;

				// calc here
				object val = null;

				// When bound, the value is taken from the row at SelectedIndex, through _valuePd
				// if set, otherwise it is the row object itself. No selection gives DBNull. When
				// unbound the getter returns null.
				if ( HasDataManager )
				{
					int index = SelectedIndex;

					if ( index >= 0 )
					{
						val = _dataManager.List[index];
						if ( _valuePd != null )
							val = _valuePd.GetValue(val);
					}
					else
					{
						val = DBNull.Value;
					}
				}
				return val;
			}

			set
			{
				// The flag surrounds AssignValue so that SyncSelectedValue, if it runs during the
				// assignment, skips writing the value back to the binding.
				_valueUpdated = true;
				AssignValue(value);
				_valueUpdated = false;
			}
		}

		/// <summary>
		/// Returns the selected item from a <see cref="InputComboBox" />.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Bindable(true)
		]
		public object SelectedItem
		{
			get
			{
				object ret = null;

				// When unbound this returns the selected InputOption; when bound it returns the
				// list row, or null when nothing is selected.
				if ( !HasDataManager )
				{
					ret = SelectedOption;
				}
				else
				{
					int index = SelectedIndex;

					if( index >= 0 )
						ret = _dataManager.List[index];
				}

				return ret;
			}

			set
			{
				// Null clears the selection. An unbound combo accepts only InputOption values. A
				// bound combo finds the object in the list with IndexOf. Objects that are not
				// found leave the selection unchanged.
				if ( value == null )
				{
					SelectedIndex = -1;
					return;
				}

				if ( !HasDataManager )
				{
					InputOption opt = value as InputOption;

					if ( opt != null )
						SelectedOption = opt;
				}
				else
				{
					int index = _dataManager.List.IndexOf(value);
					if ( index >= 0 )
						SelectedIndex = index;
				}
			}
		}
		#endregion
		#region  ============================================================================  Formatting  ===
		/// <summary>
		/// Gets or sets a value indicating whether formatting is applied to the <see cref="InputComboBox.DisplayMember" /> property of the <see cref="InputComboBox" />.
		/// </summary>
		[
		C1Category("Data"),
		C1Description("InputComboBox.FormattingEnabled", "Indicates whether formatting is applied to the DisplayMember property of the InputComboBox."),
		DefaultValue(false)
		]
		public bool FormattingEnabled
		{
			get
			{
				// The flag is kept in the element's IsSelected field. GetItemText tests the same
				// field to decide whether to raise Format.
				return XInputElement.IsSelected;
			}
			set
			{
				if ( XInputElement.IsSelected != value )
				{
					XInputElement.IsSelected = value;
					// Turning formatting on or off can change every item's text, so the list is
					// compared again and a rebuild is marked if any text differs.
					PerformReconfigIfNecessary();
					NotifyFormattingEnabledChanged();
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the <see cref="CurrencyManager.Position" /> property of
		/// the underlying <see cref="CurrencyManager" /> object should be updated when the SelectedIndex changes.
		/// </summary>
		[
		C1Category("Data"),
		C1Description("InputComboBox.UpdateListPosition", "Indicates whether the Position property of the underlying CurrencyManager should be updated when the SelectedIndex changes."),
		DefaultValue(true),
		]
		public bool UpdateListPosition
		{
			get
			{
				// The flag is kept in the element's IsTabStop field. Changing it pushes the
				// current selection into the manager's Position right away.
				return XInputElement.IsTabStop;
			}
			set
			{
				if ( XInputElement.IsTabStop != value )
				{
					XInputElement.IsTabStop = value;
					SyncListPosition();
				}
			}
		}
		#endregion
		#region ==================================================================================  Misc  ===
		/// <summary>
		/// Returns whether the InputComboBox is bound to a data source.
		/// </summary>
		[
		Browsable(false),
		EditorBrowsable(EditorBrowsableState.Never)
		]
		public bool HasDataManager
		{
			get
			{
				return _dataManager != null;
			}
		}

		internal bool HasBindableItems
		{
			get
			{
				// Text relies on this: it builds the row's text only when the display and value
				// descriptors were both resolved.
				return HasDataManager && _valuePd != null && _displayMemberPd != null;
			}
		}

		internal override void OnBindingContextChanged()
		{
			// While the base handler runs, AssignValue records a pending value instead of dropping
			// it, because no manager exists yet.
			_initializing = true;
			base.OnBindingContextChanged();
			_initializing = false;

			// reinit forces the binding to be rebuilt even when the source and member are
			// unchanged, because the BindingContext that supplies the manager may be different.
			SetDataBinding(boundDataSource, _displayMember, reinit: true);

			if ( _valueAssignPending && HasDataManager )
			{
				SelectedIndex = _dataManager.Position;
			}
		}

		internal override void RebindDataSource(object oldObject, object newObject)
		{
			// When the bound source is the object being replaced, the DataSource setter switches
			// to oldObject before the base class handles the rebind.
			if ( boundDataSource == newObject )
				DataSource = oldObject;
			base.RebindDataSource(oldObject, newObject);
		}

		internal override Binding GetTextBinding(ControlBindingsCollection bindings)
		{
			// The first binding found among Text, SelectedValue and SelectedIndex is used; null
			// when none exist.
			Binding result = bindings["Text"];
			if ( result == null )
				result = bindings["SelectedValue"];
			if ( result == null )
				result = bindings["SelectedIndex"];
			return result;
		}

		#endregion
		#region  =============================================================================  Binding  ===

		/// <summary>
		/// Binds dataSource with displayMember and resolves the manager and descriptors. Value and
		/// tooltip members keep their names and are resolved against the new display path. The
		/// events for changed source and display member are raised at the end.
		/// </summary>
		private void SetDataBinding(object dataSource, BindingMemberInfo displayMember, bool reinit)
		{
			// Events and reconfiguration raised inside this method can set properties that call
			// back here; those nested calls return at once.
			if ( _beginINIT )
				return;

			bool dataSourceChanged = !object.Equals(dataSource, boundDataSource);
			bool propsChanged = displayMember.BindingMember != _displayMember.BindingMember;

			// Unless reinit is set, nothing is done when neither the source nor the display member
			// changed.
			if ( !reinit && !dataSourceChanged && !propsChanged )
				return;

			try
			{
				_beginINIT = true;

				// Handlers are removed from the old source before boundDataSource is replaced, so
				// the old object no longer triggers rebinding.
				UnHookDataSource();

				// save values
				boundDataSource = dataSource;
				_displayMember = displayMember;

				// recalc
				HookDataSource();

				// While the source is still initializing, the manager and descriptors stay as they
				// were. DataSource_Initialized repeats this call with reinit once the source is
				// ready.
				if ( _dataSourceReady )
				{
					CurrencyManager newDataManager = null;

					BindingContext context = null;
					BrataRel panelControl = InputPanel;
					// Without a panel there is no context, newDataManager stays null, and the
					// current manager is detached below.
					if ( panelControl != null )
						context = panelControl.BindingContext;

					PropertyDescriptor oldDisplayMemberPd = _displayMemberPd;
					PropertyDescriptor oldValuePd = _valuePd;

					// Descriptors are cleared so they can be resolved again. The old ones are kept
					// only to detect changes.
					_displayMemberPd = null;
					_tooltipPd = null;
					_valuePd = null;

					bool checkList = true;

					// wash out constant array data sources
					Array dataSourceAsArray = dataSource as Array;
					// Arrays that are empty or hold strings or value types are bound even with an
					// empty display member. For string[] {"a","b"}, checkList is false, a manager
					// is obtained, no descriptor matches, and GetItemText shows each string
					// itself. An object list with an empty display member skips this block and
					// ends up unbound.
					if ( dataSourceAsArray != null )
					{
						if ( dataSourceAsArray.Length == 0 )
							checkList = false;
						else
						{
							object firstObject = dataSourceAsArray.GetValue(0);
							if ( firstObject is string || firstObject.GetType().IsValueType )
								checkList = false;
						}
					}

					if ( dataSource != null && context != null )
					{
						if ( !checkList || displayMember.BindingMember.Length > 0 )
						{
							try
							{
								// The context indexer returns a BindingManagerBase that is cast to
								// CurrencyManager. Any exception from the lookup or cast is
								// swallowed, leaving newDataManager or _displayMemberPd null.
								newDataManager = (CurrencyManager) context[dataSource, displayMember.BindingPath];

								foreach ( PropertyDescriptor pd in newDataManager.GetItemProperties() )
								{
									if ( typeof(IList).IsAssignableFrom(pd.PropertyType) )
										continue;

									if ( pd.Name == displayMember.BindingField )
									{
										_displayMemberPd = pd;
										break;
									}
								}
							}
							catch {}

							// When either lookup failed, all three member names are cleared.
							if ( newDataManager == null || _displayMemberPd == null )
							{
								// No value here
								_displayMember = new BindingMemberInfo("");
								_valueMember = new BindingMemberInfo("");
								_tooltipMember = new BindingMemberInfo("");

								if ( checkList )
								{
									_dataManager = null;
								}
							}
							else
							{
								// Value and tooltip descriptors follow the same rule as their
								// setters: same path as the display member, a non-list property,
								// and an exact name match, otherwise the member is cleared.
								if ( _valueMember.BindingMember.Length > 0 )
								{
									if ( _valueMember.BindingPath == _displayMember.BindingPath )
									{
										foreach ( PropertyDescriptor pd in newDataManager.GetItemProperties() )
										{
											if ( typeof(IList).IsAssignableFrom(pd.PropertyType) )
												continue;

											if ( pd.Name == _valueMember.BindingField )
											{
												_valuePd = pd;
												break;
											}
										}
									}
									if ( _valuePd == null )
										_valueMember = new BindingMemberInfo("");
								}

								if ( _tooltipMember.BindingMember.Length > 0 )
								{
									if ( _tooltipMember.BindingPath == _displayMember.BindingPath )
									{
										foreach ( PropertyDescriptor pd in newDataManager.GetItemProperties() )
										{
											if ( typeof(IList).IsAssignableFrom(pd.PropertyType) )
												continue;

											if ( pd.Name == _tooltipMember.BindingField )
											{
												_tooltipPd = pd;
												break;
											}
										}
									}
									if ( _tooltipPd == null )
										_tooltipMember = new BindingMemberInfo("");
								}
							}
						}
					}

					bool updateComboData = false;
					// On a manager swap, the old manager's handlers are removed before the new
					// one's are added, and the item list is marked for comparison.
					if( !Object.Equals(_dataManager, newDataManager) )
					{
						if ( _dataManager != null )
						{
							_dataManager.ListChanged -= new ListChangedEventHandler(bindingManager_ListChanged);
							_dataManager.PositionChanged -= new EventHandler(bindingManager_PositionChanged);
						}

						_dataManager = newDataManager;

						if( _dataManager != null)
						{
							_dataManager.ListChanged += new ListChangedEventHandler(bindingManager_ListChanged);
							_dataManager.PositionChanged += new EventHandler(bindingManager_PositionChanged);
						}
						updateComboData = true;
					}

					// A changed value descriptor resets _value to DBNull, recomputes it from the
					// selection, and raises SelectedValueChanged.
					if( _valuePd != oldValuePd	)
					{
						NotifyValueMemberChanged();
						_value = SelectedValue;
						NotifySelectedValueChanged();
					}

					// Item texts are compared again when the manager or the display descriptor
					// changed.
					if ( updateComboData || _displayMemberPd != oldDisplayMemberPd )
						PerformReconfigIfNecessary();
				}

				// These run even while the source is not ready. propsChanged compares the
				// requested display member with the one held before the call, so the event fires
				// even if lookup later cleared it.
				if ( dataSourceChanged )
					NotifyDataSourceChanged();

				if ( propsChanged )
					NotifyDisplayMemberChanged();
			}
			finally
			{
				// The guard is released even when an exception escapes, so later bindings are not
				// blocked.
				_beginINIT = false;
			}
		}

		private void HookDataSource()
		{
			// A disposed component source triggers DataSource_Disposed, which unbinds the combo.
			if ( boundDataSource is IComponent )
				((IComponent)boundDataSource).Disposed += new EventHandler(DataSource_Disposed);

			ISupportInitializeNotification dataSourceAsInitializeNotification = boundDataSource as ISupportInitializeNotification;
			// A source that implements ISupportInitializeNotification and is not yet initialized
			// is waited for. _needPerformReconfig records the subscription so UnHookDataSource
			// removes it.
			if ( dataSourceAsInitializeNotification != null &&
				!dataSourceAsInitializeNotification.IsInitialized )
			{
				// wait until the data source is initialized
				dataSourceAsInitializeNotification.Initialized += new EventHandler(DataSource_Initialized);
				_needPerformReconfig = true;
				_dataSourceReady = false;
			}
			else
			{
				// data source is ready
				_dataSourceReady = true;
			}
		}
		
		private void UnHookDataSource()
		{
			if ( boundDataSource is IComponent )
				((IComponent)boundDataSource).Disposed -= new EventHandler(DataSource_Disposed);
			
			ISupportInitializeNotification dataSourceAsInitializeNotification = boundDataSource as ISupportInitializeNotification;
			// The Initialized handler is removed only when it was added. A new delegate instance
			// removes it because delegates compare by target and method.
			if ( dataSourceAsInitializeNotification != null && _needPerformReconfig )
			{
				dataSourceAsInitializeNotification.Initialized -= new EventHandler(DataSource_Initialized);
				_needPerformReconfig = false;
			}
		}

		/// <summary>
		/// Returns the index of the row whose value equals value, or -1. Without a value descriptor
		/// the rows themselves are compared. With one, IBindingList.Find is used when the list
		/// supports searching, otherwise each row's projected value is checked in order. For
		/// example, Id values 10, 20, 30 and value 20 give 1. Equals is type-sensitive, so a boxed
		/// int does not match a boxed long. Callers pass a bound manager and a non-null value.
		/// </summary>
		private int FindStringExact(object value)
		{
			IList list = _dataManager.List;

			if ( _valuePd == null )
			{
				for ( int i = 0; i < list.Count; i++ )
				{
					if ( value.Equals(list[i]) )
						return i;
				}
			}
			else
			{
				IBindingList blist = list as IBindingList;
				
				if ( blist != null && blist.SupportsSearching )
					return blist.Find(_valuePd, value);
				
				for ( int i = 0; i < list.Count; i++ )
				{
					if ( value.Equals(_valuePd.GetValue(list[i])) )
						return i;
				}
			}

			return -1;
		}

		/// <summary>
		/// Bound: null or DBNull clears the selection, a found value selects its row, and a value
		/// not found is kept in _value without changing the selection, so RebuildItems can select
		/// it once the row exists. Unbound during a binding context change: a pending flag is set.
		/// Unbound otherwise: the value is ignored.
		/// </summary>
		private void AssignValue(object value)
		{
			if( HasDataManager )
			{
				if ( value == null || value is DBNull )
				{
					SelectedIndex = -1;
					return;
				}

				int position = FindStringExact(value);

				if ( position < 0 )
				{
					_value = value;
				}
				else
				{
					SelectedIndex = position;
				}
			}
			else if ( _initializing )
			{
				_valueAssignPending = true;
			}
		}

		private bool PerformReconfigIfNecessary()
		{
			bool performed = false;

			if ( HasDataManager )
			{
				IList list = _dataManager.List;

				// A rebuild is needed when the counts differ or any row's text differs from the
				// item at the same index. For example, a list of 3 rows against 2 items counts as
				// changed without any text comparison.
				performed = list.Count != _items.Count;

				if ( !performed )
				{
					for ( int i = 0; i < list.Count; i++ )
						if ( GetItemText(list[i]) != _items[i].Text  )
						{
							performed = true;
							break;
						}
				}

				if ( performed )
				{
					int old = -1;
					// The old index is read before the element is reset. It is only used to decide
					// whether the manager's position should be selected again.
					if ( UpdateListPosition )
						old = SelectedIndex;

					ComboBoxInputElement box = ComboElement;
					((XInputElement)box).IsEmbedded = true;
					((XInputElement)box).IsTextChanged = false;
	
					box.HighlightItem(null, false);

					// With UpdateListPosition off, the selection is cleared. Otherwise the
					// manager's position is selected when there was a selection or no binding is
					// active.
					if ( !UpdateListPosition )
						box.SelectedItem = null;
					else if ( old >= 0 || !HasActiveBinding )
						SelectedIndex = _dataManager.Position;
				}
			}

			// Returns whether a rebuild was marked, which lets the PositionChanged handler skip a
			// second selection.
			return performed;
		}

		internal void RebuildItems()
		{
			// Runs only while a rebuild is marked and the combo is bound. It creates one
			// InputOption per row, in list order, with its formatted text and tooltip.
			if ( XInputElement.IsEmbedded && HasDataManager )
			{
				_items.Clear();
				IList list = _dataManager.List;

				for ( int i = 0; i < list.Count; i++ )
				{
					_items.Add(new InputOption(GetItemText(list[i]))
					{
						ToolTipText = GetToolTip(list[i])
					});
				}

				// The flag is cleared before LoadItems, so any nested call to this method does
				// nothing.
				XInputElement.IsEmbedded = false;
				ComboElement.LoadItems();
			
				// The stored value is selected again in the new items. A value that is no longer
				// present gives -1 from FindStringExact, which clears the selection.
				if ( _valuePd != null )
				{
					if ( _value is DBNull )
					{
						SelectedIndex = -1;
					}
					else
					{
						SelectedIndex = FindStringExact(_value);
					}
				}
			}
		}

		/// <summary>
		/// Restoring goes through AssignValue, so a saved value that is no longer in the list is
		/// kept in _value without a selection.
		/// </summary>
		internal void SaveSelectedValue()
		{
			_backupValue = SelectedValue;
		}

		internal void RestoreSelectedValue()
		{
			AssignValue(_backupValue);
		}

		private void DataSource_Initialized(object sender, EventArgs e)
		{
			// The source has finished initializing, so the binding that was postponed is built
			// now.
			SetDataBinding(boundDataSource, _displayMember, reinit: true);
		}

		private void DataSource_Disposed(object sender, EventArgs e)
		{
			// Unbinding clears the display member as well, and through SetDataBinding's failure
			// path the value and tooltip members too.
			SetDataBinding(null, new BindingMemberInfo(""), reinit: true);
		}

		private void bindingManager_ListChanged(object sender, System.ComponentModel.ListChangedEventArgs e)
		{
			// List changes only lead to a rebuild when a count or an item text differs.
			PerformReconfigIfNecessary();
		}

		private void bindingManager_PositionChanged(object sender, EventArgs e)
		{
			// Update the selection based on the new position
			if ( !PerformReconfigIfNecessary() && HasDataManager && UpdateListPosition )
			{
				if ( SelectedIndex >= 0 || !HasActiveBinding )
					SelectedIndex = _dataManager.Position;
			}
		}
		#endregion
		#region  ----------------------------------------------------------------------------  Settings  ---
		[C1Category("Appearance")]
		[C1Description("InputComboBox.DropDownStyle", "Specifies the style of the InputComboBox.")]
		[DefaultValue(InputComboBoxStyle.DropDown)]
		public InputComboBoxStyle DropDownStyle
		{
			get
			{
				// The style is kept in the element's IsHighlighted flag: true reads back as
				// DropDown (editable), false as DropDownList. Any style other than DropDownList
				// turns edit mode on.
				return ((XInputElement)ComboElement).IsHighlighted ? InputComboBoxStyle.DropDown : InputComboBoxStyle.DropDownList;
			}
			set
			{
				ComboElement.SetEditMode(value != InputComboBoxStyle.DropDownList);
			}
		}

		[C1Category("Behavior")]
		[C1Description("InputComboBox.AutoCompleteMode", "An option that controls how automatic completion works for the InputComboBox.")]
		[DefaultValue(InputAutoCompleteMode.Append)]
		public InputAutoCompleteMode AutoCompleteMode
		{
			get
			{
				return ComboElement.AutoCompleteMode;
			}
			set
			{
				ComboElement.AutoCompleteMode = value;
			}
		}

		/// <summary>
		///  Returns a collection of <see cref="InputComboBoxItem" /> objects for this <see cref="InputComboBox" />.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputComboBox.Items", "Collection of items in this InputComboBox.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public InputComboBoxItemCollection Items
		{
			get
			{
				// The same collection instance is returned every time, so callers see later
				// rebuilds.
				if ( HasDataManager )
				{
					// the items may not be filled yet from the data source
					ComboElement.EnsureItemsLoaded(false);
				}
				return _items;
			}
		}

		/// <internalonly/> 
		protected bool ShouldSerializeItems()
		{
			// Bound items are regenerated from the data, so they are serialized only when unbound
			// and not empty.
			return !HasDataManager && _items.Count > 0;
		}

		public override string Text
		{
			get
			{
				string text = string.Empty;

				// When bound with both descriptors, the selected row's formatted text is returned,
				// or empty with no selection. Otherwise the element's current text, including
				// typed text, is returned.
				if ( HasBindableItems )
				{
					int index = SelectedIndex;

					if ( index >= 0 )
						text = GetItemText(_dataManager.List[index]);
				}
				else
				{
					text = ComboElement.Text;
				}

				return text;
			}
			set
			{
				if ( value == null )
					value = string.Empty;

				// Null is stored as an empty string. Only the element's text is changed; the
				// selection is not matched here.
				ComboElement.Text = value;
			}
		}

		[C1Category("Behavior")]
		[C1Description("InputComboBox.AutoEllipsis", "Enables the automatic handling of text that extends beyond the width of the component.")]
		[DefaultValue(true)]
		public bool AutoEllipsis
		{
			get
			{
				// AutoEllipsis is kept in the element's IsMouseCaptured flag, and a change
				// repaints the whole panel.
				return ((XInputElement)ComboElement).IsMouseCaptured;
			}
			set
			{
				if ( AutoEllipsis != value )
				{
					((XInputElement)ComboElement).IsMouseCaptured = value;
					BrataRel panel = InputPanel;
					if ( panel != null )
						panel.Invalidate();
				}
			}
		}

		[C1Category("Behavior")]
		[C1Description("InputComboBox.MaxLength", "The maximum length of the string in the Text property in this InputComboBox.")]
		[DefaultValue(250)]
		[Localizable(true)]
		public int MaxLength
		{
			get
			{
				return ComboElement.TextBox.MaxLength;
			}
			set
			{
				ComboElement.TextBox.MaxLength = value;
			}
		}

		[C1Category("Appearance")]
		[C1Description("InputComboBox.TextAlign", "Specifies how text is aligned in the InputComboBox.")]
		[DefaultValue(HorizontalAlignment.Left)]
		[Localizable(true)]
		public System.Windows.Forms.HorizontalAlignment TextAlign
		{
			get
			{
				return ComboElement.TextAlignment;
			}
			set
			{
				ComboElement.TextAlignment = value;
			}
		}

		[C1Category("Appearance")]
		[C1Description("InputComboBox.CueBanner", "Textual cue, or tip, to prompt the user for information.")]
		[DefaultValue("")]
		[Localizable(true)]
		public string CueBanner
		{
			get
			{
				return ComboElement.Watermark;
			}
			set
			{
				ComboElement.Watermark = value;
			}
		}

		[C1Category("Behavior")]
		[C1Description("InputComboBox.MaxDropDownItems", "The maximum number of entries to display in the drop-down list.")]
		[DefaultValue(8)]
		public int MaxDropDownItems
		{
			get
			{
				return ComboElement.PageSize;
			}
			set
			{
				// Values outside 1 to 100 go to InputUtil's constraint helpers before PageSize is
				// set.
				if (value < 1)
					InputUtil.ConstraintGE(value, 1, "MaxDropDownItems");
				if (value > 100)
					InputUtil.ConstraintLE(value, 100, "MaxDropDownItems");

				ComboElement.PageSize = value;
			}
		}

		[C1Category("Appearance")]
		[C1Description("InputComboBox.GripHandleVisible", "Indicates whether the drop-down list can be resized.")]
		[DefaultValue(false)]
		public bool GripHandleVisible
		{
			get
			{
				// GripHandleVisible is kept in the element's IsReadOnly flag.
				return ((XInputElement)ComboElement).IsReadOnly;
			}
			set
			{
				((XInputElement)ComboElement).IsReadOnly = value;
			}
		}

		[C1Category("Localization")]
		[C1Description("InputComboBox.MismatchValueErrorText", "Error message that appears if the typed text doesn't match any row in the lookup table.")]
		[Localizable(true)]
		public string MismatchValueErrorText
		{
			get
			{
				return ComboElement.InvalidEntryMessage;
			}
			set
			{
				if ( value == null )
					value = string.Empty;
				ComboElement.InvalidEntryMessage = value;
			}
		}

		/// <include file='doc\InputComboBox.uex' path='docs/ShouldSerializeMismatchValueErrorText/*'/>
		protected bool ShouldSerializeMismatchValueErrorText()
		{
			return MismatchValueErrorText != InputPanelDefaults.ValueOutOfScopeMessage;
		}

		/// <include file='doc\InputComboBox.uex' path='docs/ResetMismatchValueErrorText/*'/>
		protected void ResetMismatchValueErrorText()
		{
			MismatchValueErrorText = InputPanelDefaults.ValueOutOfScopeMessage;
		}
		#endregion
		#region  ------------------------------------------------------  Additional ComboBox properties  ---
		[C1Category("Behavior")]
		[C1Description("InputComboBox.ReadOnly", "Indicates whether the contents of the component can be changed.")]
		[DefaultValue(false)]
		public bool ReadOnly
		{
			get
			{
				// ReadOnly is kept in the element's IsAnimating flag. ApplyReadOnly combines it
				// with the base IsReadOnly state.
				return XInputElement.IsAnimating;
			}
			set
			{
				if ( XInputElement.IsAnimating != value )
				{
					XInputElement.IsAnimating = value;
					ApplyReadOnly();
				}

			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Bindable(true)]
		public int SelectedIndex
		{
			get
			{
				// While the setter runs, the requested index is reported before the element has
				// caught up.
				if (_selectedIndex != int.MaxValue) return _selectedIndex;
				return ComboElement.SelectedIndex;
			}
			set
			{
				// Nested assignments made while one is running are ignored.
				if ( _selectedIndex == int.MaxValue )
				{
					try
					{
						_selectedIndex = value;
						
						// Items are loaded before the range check so that a marked rebuild does
						// not leave the count out of date.
						ComboElement.EnsureItemsLoaded(false);
						
						// With 3 items: 3 or -2 throws IndexOutOfRangeException, -1 clears the
						// selection, and 2 selects the last item. An index that points at a
						// non-option item, such as a group header, selects nothing.
						if ( value >= _items.Count ||
							value < 0 )
						{
							if ( value != -1 )
								throw new IndexOutOfRangeException("The value of the SelectedIndex property is out of range.");

							ComboElement.SelectItem(null, true);
						}
						else
						{
							if ( _items[value] is InputOption )
								ComboElement.SelectItem(((InputOption)_items[value]).XOption, true);
						}
					}
					finally
					{
						// The sentinel is restored even after an exception, so later assignments
						// are accepted.
						_selectedIndex = int.MaxValue;
					}
				}
			}

		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InputOption SelectedOption
		{
			get
			{
				// The element's option is mapped back to the InputOption that owns it.
				ComboOptionElement opt = ComboElement.SelectedItem;
				if ( opt == null )
					return null;
				return (InputOption) opt.InputComponent;
			}
			set
			{
				ComboElement.EnsureItemsLoaded(false);
				// Null clears the selection, and an option that is not in this collection is
				// ignored.
				if ( value == null )
					ComboElement.SelectItem(null, true);
				else if ( _items.IndexOf(value) >= 0 )
					ComboElement.SelectItem(value.XOption, true);
			}
		}
		
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int HighlightedIndex
		{
			get
			{
				return ComboElement.HighlightedIndex;
			}
			set
			{
				ComboElement.EnsureItemsLoaded(false);
				
				// Uses the same range rules as SelectedIndex, but without the guard against nested
				// assignments.
				if ( value >= _items.Count ||
					value < 0 )
				{
					if ( value != -1 )
						throw new IndexOutOfRangeException("The value of the HighlightedIndex property is out of range.");

					ComboElement.HighlightedItem = null;
				}
				else
				{
					if ( _items[value] is InputOption )
						ComboElement.HighlightedItem = ((InputOption)_items[value]).XOption;
				}
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public InputOption HighlightedOption
		{
			get
			{
				ComboOptionElement opt = ComboElement.HighlightedItem;
				if ( opt == null )
					return null;
				return (InputOption) opt.InputComponent;
			}
			set
			{
				// Null clears the highlight, and an option that is not in this collection is
				// ignored.
				ComboElement.EnsureItemsLoaded(false);
				
				if ( value == null )
					ComboElement.HighlightedItem = null;
				else if ( _items.IndexOf(value) >= 0 )
					ComboElement.HighlightedItem = value.XOption;
			}
		}
		
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ContextMenuStrip ContextMenuStrip
		{
			get
			{
				// The menu belongs to the inner text box, which receives right-clicks in the edit
				// area.
				return ComboElement.TextBox.ContextMenuStrip;
			}
			set
			{
				ComboElement.TextBox.ContextMenuStrip = value;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public TextBox TextBox
		{
			get
			{
				return ComboElement.TextBox;
			}
		}
		#endregion
		#region  -----------------------------------------------------------------------  Filtering List  ---
		/// <summary>
		/// Gets or sets the position where initial selection is performed.
		/// </summary>
		[
		C1Category("Behavior"),
		C1Description("InputTextBox.InitialSelection", "The selection position when a control receives input focus."),
		DefaultValue(InitialSelection.SelectAll),
		]
		public InitialSelection InitialSelection
		{
			get
			{
				return ComboElement.InitialTextSelection;
			}
			set
			{
				ComboElement.InitialTextSelection = value;
			}
		}
		#endregion
		#region  -----------------------------------------------------------  Binding UI component stuff  ---
		[Bindable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public override object BoundValue
		{
			// The getter passes through to the base class, and the setter discards any assignment.
			// Values reach this control through SelectedValue, SelectedIndex or Text instead.
			get
			{
				return base.BoundValue;
			}
			set
			{}

		}

		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public override string DataField
		{
			// Assignments are discarded; binding is set up through DataSource and the member
			// properties.
			get
			{
				return base.DataField;
			}
			set
			{}
		}
		#endregion
		#region  =============================================================================  Events  ===
		/// <summary>
		/// This event is fired when the value of the <see cref="InputComboBox.DataSource" /> property is changed.
		/// </summary>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputComboBox.DataSourceChanged", "Fires when the DataSource property changes.")]
		public event EventHandler DataSourceChanged;

		/// <summary>
		/// Raises the DataSourceChanged event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnDataSourceChanged(EventArgs e)
		{
			if ( DataSourceChanged != null )
				DataSourceChanged( this, e );
		}

		/// <summary>
		/// _value is reset to DBNull before handlers run, so a new source starts with no value.
		/// Nothing is raised after disposal.
		/// </summary>
		internal void NotifyDataSourceChanged()
		{
			_value = DBNull.Value;
			if( !IsDisposed )
				OnDataSourceChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Fires when the DisplayMember property changes.
		/// </summary>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputComboBox.DisplayMemberChanged", "Fires when the DisplayMember property changes.")]
		public event EventHandler DisplayMemberChanged;

		/// <summary>
		/// Raises the DisplayMemberChanged event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnDisplayMemberChanged(EventArgs e)
		{
			if ( DisplayMemberChanged != null )
				DisplayMemberChanged(this, e);
		}

		internal void NotifyDisplayMemberChanged()
		{
			if ( !IsDisposed )
				OnDisplayMemberChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Fires when the ValueMember property changes.
		/// </summary>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputComboBox.ValueMemberChanged", "Fires when the ValueMember property changes.")]
		public event EventHandler ValueMemberChanged;

		/// <summary>
		/// Raises the ValueMemberChanged event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnValueMemberChanged(EventArgs e)
		{
			if ( ValueMemberChanged != null )
				ValueMemberChanged(this, e);
		}

		internal void NotifyValueMemberChanged()
		{
			// Resets _value to DBNull like NotifyDataSourceChanged; the ValueMember setter and
			// SetDataBinding then recompute it from the selection.
			_value = DBNull.Value;
			if( !IsDisposed )
				OnValueMemberChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Fires when the SelectedValue property changes.
		/// </summary>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputComboBox.SelectedValueChanged", "Fires when the SelectedValue property changes.")]
		public event EventHandler SelectedValueChanged;

		/// <summary>
		/// Raises the SelectedValueChanged event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnSelectedValueChanged(EventArgs e)
		{
			if ( SelectedValueChanged != null )
				SelectedValueChanged(this, e);
		}

		internal void NotifySelectedValueChanged()
		{
			if( !IsDisposed )
				OnSelectedValueChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Updates _value from the current selection and raises SelectedValueChanged when it
		/// changed. Unless the SelectedValue setter is running, it first pushes the new value to an
		/// active "SelectedValue" binding. Nothing is done when unbound or disposed.
		/// </summary>
		internal void SyncSelectedValue()
		{
			if ( !IsDisposed && HasDataManager )
			{
				object newVal = SelectedValue;
				if ( !object.Equals(_value, newVal) )
				{
					_value = newVal;

					// trigger write back from bindings!
					if ( !_valueUpdated && BindingsCollection != null )
					{
						Binding bind = DataBindings["SelectedValue"];
						if ( bind != null && bind.IsBinding )
						{
							// The binding reads SelectedValue during WriteValue, and _pendingValue
							// makes that read return exactly newVal.
							_pendingValue = newVal;
							bind.WriteValue();
							_pendingValue = null;
						}
					}
					NotifySelectedValueChanged();
				}
			}
		}

		/// <summary>
		/// Fires when the <see cref="InputComboBox.FormattingEnabled" /> property is changed.
		/// </summary>
		[C1Category("PropertyChanged", "Property Changed")]
		[C1Description("InputComboBox.FormattingEnabledChanged", "Fires when the FormattingEnabled property changes.")]
		public event EventHandler FormattingEnabledChanged;

		/// <summary>
		/// Raises the FormattingEnabledChanged event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnFormattingEnabledChanged(EventArgs e)
		{
			if ( FormattingEnabledChanged != null )
				FormattingEnabledChanged(this, e);
		}

		internal void NotifyFormattingEnabledChanged()
		{
			if ( !IsDisposed )
				OnFormattingEnabledChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Fires when the inner formatting operation is occurring.
		/// </summary>
		[C1Category("Data")]
		[C1Description("InputComboBox.Format", "Formats a display value in the InputComboBox that is bound to a data source.")]
		public event ListControlConvertEventHandler Format;

		/// <summary>
		/// Raises the Format event.
		/// </summary>
		/// <param name="e">A <see cref="ListControlConvertEventArgs" /> that contains the event data.</param>
		protected virtual void OnFormat(ListControlConvertEventArgs e)
		{
			if ( Format != null )
				Format(this, e);
		}

		internal void NotifyFormat(ListControlConvertEventArgs args)
		{
			if ( !IsDisposed )
				OnFormat(args);
		}

		/// <summary>
		/// Fires when the value of the <see cref="InputComboBox.SelectedIndex" /> property is changed.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputComboBox.SelectedIndexChanged", "Fires when the value of the SelectedIndex property changes.")]
		public event EventHandler SelectedIndexChanged;

		/// <summary>
		/// Raises the SelectedIndexChanged event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnSelectedIndexChanged(EventArgs e)
		{
			if ( SelectedIndexChanged != null )
				SelectedIndexChanged(this, e);
		}

		internal void NotifySelectedIndexChanged()
		{
			if ( !IsDisposed )
				OnSelectedIndexChanged(EventArgs.Empty);
		}

		/// <summary>
		/// Fires when the value of the <see cref="InputComboBox.HighlightedIndex" /> property is changed.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("InputComboBox.HighlightedIndexChanged", "Fires when the value of the HighlightedIndex property changes.")]
		public event EventHandler HighlightedIndexChanged;

		/// <summary>
		/// Raises the HighlightedIndexChanged event.
		/// </summary>
		/// <param name="e">A <see cref="EventArgs" /> that contains the event data.</param>
		protected virtual void OnHighlightedIndexChanged(EventArgs e)
		{
			if ( HighlightedIndexChanged != null )
				HighlightedIndexChanged(this, e);
		}

		internal void NotifyHighlightedIndexChanged()
		{
			if ( !IsDisposed )
				OnHighlightedIndexChanged(EventArgs.Empty);
		}

		/// <internalonly/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public event EventHandler BoundValueChanged;
		#endregion
		#region  ===========================================================================  Utilities  ===
		
		/// <summary>
		/// Returns the formatted text.
		/// </summary>
		/// <param name="item">The object to get the text for.</param>
		/// <returns>The text that will appear for the item in the list.</returns>
		public string GetItemText(object item)
		{
			object value;
			if ( _displayMemberPd != null )
				value = _displayMemberPd.GetValue(item);
			else
				value = item;

			if ( XInputElement.IsSelected )
			{
				ListControlConvertEventArgs args = new ListControlConvertEventArgs(
					value, typeof(string), item);

				NotifyFormat(args);
				value = args.Value;
			}

			if ( value == null )
				return string.Empty;

			if ( value is string )
				return (string) value;

			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}
		
		#endregion


		[EditorBrowsable(EditorBrowsableState.Never)]
		public override NewItemType GetItemType()
		{
			return NewItemType.InputComboBox;
		}

		protected override int DefaultElementWidth
		{
			get
			{
				return 100;
			}
		}

		protected override int DefaultWidth
		{
			get
			{
				return 100;
			}
		}

		protected override InputContentAlignment NotSetVerticalAlign
		{
			get
			{
				return InputContentAlignment.Near;
			}
		}

		/// <summary>
		/// The inner text box of the combo element is the control that receives text input.
		/// </summary>
		internal override Control TextControl
		{
			get
			{
				return TextBox;
			}
		}

		internal override bool UsesCustomTextRendering
		{
			get
			{
				return false;
			}
		}

		internal override bool IsReadOnly
		{
			// The control is read-only when either its own ReadOnly flag or the base state says
			// so.
			get { return ReadOnly || base.IsReadOnly; }
		}

		internal override void ApplyReadOnly()
		{
			ComboElement.ReadOnly = IsReadOnly;
		}

		internal void UpdateToolTips()
		{
			// Skipped while a rebuild is marked, because RebuildItems sets tooltips itself.
			// Otherwise it relies on the items being one InputOption per row in list order, which
			// is what RebuildItems produces.
			if ( HasDataManager && !XInputElement.IsEmbedded )
			{
				IList list = _dataManager.List;
				for ( int i = 0; i < _items.Count; i++ )
				{
					((InputOption)_items[i]).ToolTipText = GetToolTip(list[i]);
				}
			}
		}

		private string GetToolTip(object item)
		{
			object value = null;

			// Without a tooltip descriptor every item gets an empty tooltip; values are converted
			// like display text but without the Format event.
			if ( _tooltipPd != null )
				value = _tooltipPd.GetValue(item);

			if ( value == null )
				return string.Empty;

			if ( value is string )
				return (string)value;

			return Convert.ToString(value, CultureInfo.CurrentCulture);
		}

		internal ComboBoxInputElement ComboElement
		{
			get
			{
				return (ComboBoxInputElement) XInputElement;
			}
		}

		internal void SyncListPosition()
		{
			// Pushes the selected index into the manager's Position when UpdateListPosition is on
			// and the combo is bound. The position is only written when it differs.
			if ( UpdateListPosition && HasDataManager )
			{
				int pos = SelectedIndex;
				if( _dataManager.Position != pos )
					_dataManager.Position = pos;
			}
		}
	}
}
