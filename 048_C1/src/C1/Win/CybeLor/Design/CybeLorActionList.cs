/*
 * Supplies the smart-tag panels for the CybeLor control at design time, plus a drop-down editor
 * for choosing a column. CybeLorActionListBase keeps the designer and the control. Its ColumnTasks
 * and GridTasks swap the panel between grid-level and column-level items by clearing the
 * designer's ActionLists and adding the other list. Property writes go through property
 * descriptors rather than direct assignment, so the design host's change notifications fire. The
 * column list's setters and dialogs also call the designer's NotifyPropBagChanged.
 * SelectColumnActionUITypeEditor returns a sibling display column, and the column list's
 * SelectedColumn setter then points the panel at that column.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor.Design
{
	/// <summary>
	/// Base for both smart-tag lists; holds the designer and control that every property and method
	/// item acts on, and provides the switching between the grid panel and the column panel.
	/// </summary>
	internal class CybeLorActionListBase : DesignerActionList
	{
		protected CybeLor _cybeLor;
		/// <summary>
		/// Exposed as protected internal so StyleEditor can reach the designer from an action list
		/// it finds as the edit context.
		/// </summary>
		protected internal CybeLorDesigner _designer;

		public CybeLorActionListBase(CybeLorDesigner relatedDesigner, CybeLor grid) : base(grid)
		{
			_designer = relatedDesigner;
			_cybeLor = grid;
			// AutoShow makes the panel open on its own when it is created.
			AutoShow = true;
		}

		public void EditColumns()
		{
			if(_designer != null && _cybeLor != null)
			{
				_designer.EditColumns();
			}
		}

		/// <summary>
		/// Builds the column panel for the display column at index Col of the focused split. It
		/// hides the panel first and shows it again after replacing the lists, so the panel reopens
		/// with the new items.
		/// </summary>
		public void ColumnTasks()
		{
			_designer.actionUIService.HideUI(_cybeLor);
			C1DisplayColumn dc = _cybeLor.FocusedSplit.DisplayColumns[_cybeLor.Col];
			_designer.ActionLists.Clear();
			_designer.ActionLists.Add(new C1ColumnActionList(_designer, _cybeLor, dc));
			_designer.actionUIService.ShowUI(_cybeLor);
		}

		/// <summary>
		/// Reverse of ColumnTasks: hides the panel, puts a fresh grid-level list back and reopens
		/// the panel.
		/// </summary>
		public void GridTasks()
		{
			_designer.actionUIService.HideUI(_cybeLor);
			_designer.ActionLists.Clear();
			_designer.ActionLists.Add(new CybeLorActionList(_designer, _cybeLor));
			_designer.actionUIService.ShowUI(_cybeLor);
		}

		/// <summary>
		/// Returns null when obj has no property named propname, so callers must pass an existing
		/// property name.
		/// </summary>
		internal PropertyDescriptor GetProperty(object obj, string propname)
		{
			return TypeDescriptor.GetProperties(obj)[propname];
		}

		/// <summary>
		/// Shortcut that writes to the control itself. Going through the descriptor means the host
		/// sees the change as it would an edit made in the property grid.
		/// </summary>
		internal virtual void SetProperty(string propname, object val)
		{
			SetProperty(_cybeLor, propname, val);
		}

		internal void SetProperty(object obj, string propname, object val)
		{
			GetProperty(obj, propname).SetValue(obj, val);
		}
	}

	internal class CybeLorActionList : CybeLorActionListBase
	{
		public CybeLorActionList(CybeLorDesigner designer, CybeLor grid) : base(designer, grid)
		{
		}

		/// <summary>
		/// Reads and writes through the descriptor on Component, which is the control passed to the
		/// base constructor.
		/// </summary>
		public VisualStyle VisualStyle
		{
			get
			{
				return (VisualStyle)TypeDescriptor.GetProperties(Component)["VisualStyle"].GetValue(Component);
			}
			set
			{
				TypeDescriptor.GetProperties(Component)["VisualStyle"].SetValue(Component, value);
			}
		}

		public bool AlternatingRows
		{
			get
			{
				return _cybeLor.AlternatingRows;
			}
			set
			{
				SetProperty("AlternatingRows", value);
			}
		}

		/// <summary>
		/// AttributeProvider lends the IListSource metadata, so the panel offers the standard data
		/// source picker for this object-typed property.
		/// </summary>
		[AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get
			{
				return _cybeLor.DataSource;
			}
			set
			{
				SetProperty("DataSource", value);
			}
		}

		public string Caption
		{
			get
			{
				return _cybeLor.Caption;
			}
			set
			{
				SetProperty("Caption", value);
			}
		}

		public FlatModeEnum FlatStyle
		{
			get
			{
				return _cybeLor.FlatStyle;
			}
			set
			{
				SetProperty("FlatStyle", value);
			}
		}

		public new void EditColumns()
		{
			if(_designer != null && _cybeLor != null)
			{
				_designer.EditColumns();
			}
		}

		public void ShowAboutBox()
		{
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(_cybeLor);
		}

		/// <summary>
		/// Items are grouped by their category strings. Column Tasks is offered only when Columns
		/// has entries, because ColumnTasks indexes the focused split's display columns by Col. The
		/// final true also lists About as a designer verb.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			items.Add(new DesignerActionPropertyItem("DataSource", DesignStrings.ChooseDataSource, "Data"));
			items.Add(new DesignerActionPropertyItem("Caption", DesignStrings.Caption, "Presentation"));
			items.Add(new DesignerActionPropertyItem("FlatStyle", DesignStrings.Appearance, "Presentation"));
			items.Add(new DesignerActionPropertyItem("VisualStyle", DesignStrings.VisualStyle, "Presentation"));
			items.Add(new DesignerActionPropertyItem("AlternatingRows", DesignStrings.EnableAlternatingRows, "Enable"));
			if(_cybeLor.Columns.Count > 0)
			{
				items.Add(new DesignerActionMethodItem(this, "ColumnTasks", DesignStrings.ColumnTasks, "DesignTask"));
			}
			items.Add(new DesignerActionMethodItem(this, "EditColumns", DesignStrings.Designer, "Designer"));
			items.Add(new DesignerActionMethodItem(this, "ShowAboutBox", DesignStrings.AboutCybeLor, "About", true));
			return items;
		}
	}

	/// <summary>
	/// Drop-down editor listing every display column of the current column's owner view; a single
	/// click closes the list and commits the choice.
	/// </summary>
	public class SelectColumnActionUITypeEditor : UITypeEditor
	{
		private IWindowsFormsEditorService m_editorService;

		public SelectColumnActionUITypeEditor()
		{
		}

		/// <summary>
		/// Asks for a drop-down only when there is an instance to edit; otherwise it falls back to
		/// the base style.
		/// </summary>
		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{
			if(context != null && context.Instance != null)
			{
				return UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		/// <summary>
		/// Closing on click means one click commits the choice, with no extra confirmation.
		/// </summary>
		public void OnListBoxClick(object sender, EventArgs e)
		{
			m_editorService.CloseDropDown();
		}

		/// <summary>
		/// Fills a list box with DisplayColumns2 of the current column's OwnerView and preselects
		/// the entry that is the same object as value. DropDownControl blocks until the drop-down
		/// closes, and the selected index then maps straight back into DisplayColumns2. For
		/// example, with three columns and the current at index 1, clicking index 2 returns
		/// DisplayColumns2[2]. Any exception inside leaves value returned unchanged.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if(context != null && context.Instance != null && provider != null)
			{
				try
				{
					C1DisplayColumn current = value as C1DisplayColumn;
					m_editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
					if(m_editorService != null)
					{
						ListBox listBox = new ListBox();
						listBox.IntegralHeight = false;
						listBox.Click += new EventHandler(OnListBoxClick);
						listBox.BorderStyle = BorderStyle.None;
						listBox.Dock = DockStyle.Fill;

						// Stays -1 when the current column is not found, so nothing is
						// preselected.
						int selected = -1;
						C1.Win.CybeLor.ListBase.View view = current.OwnerView;
						int count = view.DisplayColumns2.Count;
						for(int i = 0; i < count; i++)
						{
							listBox.Items.Add(view.DisplayColumns2[i].ToString());
							if(object.ReferenceEquals(view.DisplayColumns2[i], current))
							{
								selected = i;
							}
						}
						if(selected > -1)
						{
							listBox.SelectedIndex = selected;
						}

						m_editorService.DropDownControl(listBox);
						// No selection after closing means the user picked nothing, so the
						// original value is kept.
						if(listBox.SelectedItem == null)
						{
							return value;
						}
						return view.DisplayColumns2[listBox.SelectedIndex];
					}
				}
				catch
				{
				}
			}
			return value;
		}
	}

	/// <summary>
	/// Column-level panel for one display column, with a switch to other columns and back to grid
	/// tasks.
	/// </summary>
	internal class C1ColumnActionList : CybeLorActionListBase
	{
		protected C1DisplayColumn _dispCol;

		public C1ColumnActionList(CybeLorDesigner relatedDesigner, CybeLor grid, C1DisplayColumn dc) : base(relatedDesigner, grid)
		{
			if(dc == null)
			{
				MessageBox.Show("Null DisplayColumn");
			}
			_dispCol = dc;
		}

		[AttributeProvider(typeof(IListSource))]
		public object DataSource
		{
			get
			{
				return _cybeLor.DataSource;
			}
			set
			{
				SetProperty("DataSource", value);
			}
		}

		/// <summary>
		/// Changing the column only reopens the panel when the reference differs; ShowUI refreshes
		/// the items so Caption, DataField and Visible then read from the new column.
		/// </summary>
		[Editor(typeof(SelectColumnActionUITypeEditor), typeof(UITypeEditor))]
		public C1DisplayColumn SelectedColumn
		{
			get
			{
				return _dispCol;
			}
			set
			{
				if(!object.ReferenceEquals(_dispCol, value))
				{
					_dispCol = value;
					_designer.actionUIService.ShowUI(_cybeLor);
				}
			}
		}

		/// <summary>
		/// Caption and DataField live on the column's DataColumn. The write goes through its
		/// descriptor, and then the designer is told that PropBag changed so the host treats the
		/// control as modified.
		/// </summary>
		public string Caption
		{
			get
			{
				return _dispCol.DataColumn.Caption;
			}
			set
			{
				GetProperty(_dispCol.DataColumn, "Caption").SetValue(_dispCol.DataColumn, value);
				_designer.NotifyPropBagChanged();
			}
		}

		/// <summary>
		/// The editor is named by type string, giving the standard data-member field picker for
		/// this property.
		/// </summary>
		[Editor("System.Windows.Forms.Design.DataMemberFieldEditor,System.Design", typeof(UITypeEditor))]
		public string DataField
		{
			get
			{
				return _dispCol.DataColumn.DataField;
			}
			set
			{
				GetProperty(_dispCol.DataColumn, "DataField").SetValue(_dispCol.DataColumn, value);
				_designer.NotifyPropBagChanged();
			}
		}

		/// <summary>
		/// Opens the style dialog on the heading style. Only OK copies the dialog's Style back,
		/// then notifies the designer and invalidates the control so the new style is painted.
		/// </summary>
		public void HeadingStyle()
		{
			StyleEditorForm dlg = new StyleEditorForm(_dispCol.HeadingStyle);
			dlg.Text = DesignStrings.CaptionStyle + "(" + _dispCol.ToString() + ")";
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				_dispCol.HeadingStyle.CopyFrom(dlg.Style);
				_designer.NotifyPropBagChanged();
				_cybeLor.Invalidate();
			}
		}

		public void ColumnStyle()
		{
			StyleEditorForm dlg = new StyleEditorForm(_dispCol.Style);
			dlg.Text = DesignStrings.ColumnStyle + "(" + _dispCol.ToString() + ")";
			if(dlg.ShowDialog() == DialogResult.OK)
			{
				_dispCol.Style.CopyFrom(dlg.Style);
				_designer.NotifyPropBagChanged();
				_cybeLor.Invalidate();
			}
		}

		public bool Visible
		{
			get
			{
				return _dispCol.Visible;
			}
			set
			{
				GetProperty(_dispCol, "Visible").SetValue(_dispCol, value);
				_designer.NotifyPropBagChanged();
			}
		}

		/// <summary>
		/// Property items are bound by name to this class's properties, and method items to its
		/// public methods; the last item returns to the grid panel.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			items.Add(new DesignerActionHeaderItem(DesignStrings.ColumnTasks));
			items.Add(new DesignerActionPropertyItem("SelectedColumn", DesignStrings.SelectColumn, "Caption"));
			items.Add(new DesignerActionPropertyItem("Caption", DesignStrings.ColumnCaption, "Caption"));
			items.Add(new DesignerActionPropertyItem("DataField", DesignStrings.DataField, "Caption"));
			items.Add(new DesignerActionPropertyItem("Visible", DesignStrings.Visible, "Visible"));
			items.Add(new DesignerActionMethodItem(this, "HeadingStyle", DesignStrings.CaptionStyle, "Style"));
			items.Add(new DesignerActionMethodItem(this, "ColumnStyle", DesignStrings.ColumnStyle, "Style"));
			items.Add(new DesignerActionMethodItem(this, "GridTasks", DesignStrings.CybeLorTasks, "DesignTask"));
			return items;
		}
	}
}
