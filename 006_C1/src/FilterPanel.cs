/*
 * Shows a searchable list of checkable names. A search box docked on top filters a vertically
 * scrolling column of items by case-insensitive substring, and CheckedNames reads back the names
 * of the checked items. A plain click leaves only the clicked item checked, a click with Ctrl held
 * adds to the existing checks, and either way FilterUpdated is raised. The shared
 * _blockCheckedChanged flag stops the handler from reacting to the Checked changes it makes
 * itself, because each of those changes fires CheckedStateChanged again. The search box's clear
 * glyph empties the text and then calls ClearChecked on the enclosing panel.
 */
using C1.Framework;
using static C1.Win.Ribbon.Localization.DesignStrings;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

	class FilterPanel : DockPanel
	{		
		#region CONSTRUCTORS
		#region public
		internal FilterPanel() : base()
		{
			_headPanel = new SearchBox();
			_headPanel.SearchTextChanged += _headPanel_SearchChanged;
			AddChild(_headPanel, DockStyle.Top);
			_colPanel = new ColumnPanel()
			{
				//#144159 in DPI Scaling
				Style = new Style()
				{
					HorizontalAlignment = Alignment.LeftTop,
					Padding = 3
				}
			};
			var sc = new ScrollBarPanel()
			{
				ContentElement =_colPanel,
				ScrollBars = ScrollBars.Vertical,
				Height = ScaleToDeviceDPI(5), 
				Width = ScaleToDeviceDPI(5)
			};
			sc.HitTestable = true;
			AddChild(sc, DockStyle.Fill);
		}

		#endregion
		#endregion

		#region METHODS
		#region protected
		protected override void FinalizeUI()
		{
			base.FinalizeUI();
			// Takes the search box and scroll panel out of the element tree after the base cleanup
			// has run.
			Children.Clear();
		}
		#endregion
		#region private


		private void Filter()
		{
			// Every child of the column must be a FilterItem, because the foreach cast throws
			// InvalidCastException on any other element.
			foreach(FilterItem item in _colPanel.Children)
			{
				if (_headPanel.SearchText.Length > 0)
				{
					// Matches against the padded display Text, lowercased on both sides, so "ab"
					// finds "Cabinet". An empty search shows every item.
					item.Visible = ((FilterItem)item).Text.ToLower().Contains(_headPanel.SearchText.ToLower()); 
				}
				else
				{
					item.Visible = true;
				}
			}
		}
		#endregion
		#endregion

		#region PROPERTIES
		#region internal
		internal IEnumerable<string> CheckedNames => _colPanel.Children.Cast<FilterItem>().Where(x => x.Checked).Select(x => x.Name);
		#endregion
		#endregion

		#region play with CheckButtons only
		#region actions
		internal void SetItems(IEnumerable<string> source)
		{
			// An empty source leaves the current items in place rather than emptying the list.
			if (!source.Any()) return;
			_colPanel.Children.Clear();
			source.Select(x => new FilterItem(x)).ToList().ForEach(x =>
			{
				x.CheckedStateChanged += CheckedButton_CheckedChanged;
				_colPanel.Children.Add(x);
			});

			// Reapplies the current search text so the new items follow it at once. No
			// FilterUpdated is raised here.
			this.Filter();
		}		
		
		internal void ClearChecked()
		{
			// Returns at once if a check change is already being handled, so clearing can't run
			// inside that handler.
			if (_blockCheckedChanged) return;
			_blockCheckedChanged = true;
			
			var checkedItems = _colPanel.Children.Cast<FilterItem>().Where(x => x.Checked);
			
			// FilterUpdated fires only when at least one item was actually unchecked.
			if (checkedItems.Count() > 0)
			{
				foreach(var item in checkedItems)
					item.Checked=false;
				CheckedChanged();
			}
			
			_blockCheckedChanged = false;
		}
		
		#endregion
		#region event
		public event EventHandler FilterUpdated;
		
		private void CheckedChanged()
		{
			FilterUpdated?.Invoke(this, EventArgs.Empty);
		}
		
		private void CheckedButton_CheckedChanged(object sender, EventArgs e)
		{
			if (!_blockCheckedChanged)
			{
				_blockCheckedChanged = true;
				// Any modifier state other than Ctrl alone makes the click exclusive, including no
				// modifier and Ctrl+Shift. The flag keeps the unchecks done here from re-entering
				// this handler.
				if (Control.ModifierKeys != Keys.Control)	// remove checks from all items except clicked
				{
					foreach (var item in _colPanel.Children.Cast<FilterItem>().Where(x => x.Checked && !ReferenceEquals(x, sender)))
						item.Checked = false;
				}
				this.CheckedChanged();
				_blockCheckedChanged = false;
			}
		}

		private void _headPanel_SearchChanged(object sender, EventArgs e)
		{
			this.Filter();
		}	
		
		#endregion
		#endregion
		#region FIELDS		
		readonly ColumnPanel _colPanel;
		readonly SearchBox _headPanel;
		bool _blockCheckedChanged=false;
		#endregion
		#region helpers
		class SearchBox : RowPanel
		{
			public SearchBox() : base()
			{
				Style = new Style()
				{
					ForeColor = System.Drawing.Color.Black,
					Padding=4,
					Margins=1,
					BackColor=System.Drawing.Color.White,
					HorizontalAlignment = Alignment.LeftTop,
					VerticalAlignment = Alignment.CenterTop
				};
				_txtBoxElem = new TextBoxElement();
				_txtBoxElem.TextBox.TextChanged += onTextChanged;
				_txtBoxElem.Width = ScaleToDeviceDPI(130);
				_txtBoxElem.Height = ScaleToDeviceDPI(20);

				Children.Add(_txtBoxElem);
				this.imgSearch = IconElement.CreateElement(IconSetView.ResetIcon);
				//384714 MellaRa Scale is set incorrect for property grid on Windows source code
				imgSearch.Size = this.ScaleToDeviceDPI(new System.Drawing.Size(18,18));
				imgSearch.Style = new Style()
				{
					ForeColor = System.Drawing.Color.FromArgb(0x85,0x91,0xA2)
				};
				_imageElement = new ButtonElement();
				_imageElement.Children.Add(imgSearch);
				_imageElement.Click += onImageClicked;
				Children.Add(_imageElement);
			}
			
			protected override void FinalizeUI()
			{
				base.FinalizeUI();
				_imageElement.Children.Clear();
			}
			public string SearchText => _txtBoxElem.Text;

			#region events
			public event EventHandler SearchTextChanged;
			private void SearchChangedInvoke()
			{
				SearchTextChanged?.Invoke(this, EventArgs.Empty);
			}
			void onTextChanged(object sender, EventArgs e)
			{
				SearchChangedInvoke();
			}
			void onImageClicked(object sender, EventArgs e)
			{
				// Setting the text fires onTextChanged, so the list is refiltered to show all
				// items before the checks are cleared.
				_txtBoxElem.Text = string.Empty;
				(GetParentOfType(typeof(FilterPanel)) as FilterPanel)?.ClearChecked();
			}
			#endregion

			#region fields
			TextBoxElement _txtBoxElem;
			ButtonElement _imageElement;
			IconElement imgSearch;
			#endregion
		}

		class FilterItem : CheckButtonElement
		{
			public FilterItem(string name)
			{
				_name = name;
				// Text is padded to 50 characters, while Name keeps the original string that
				// CheckedNames returns.
				Text = name.PadRight(50);
				Style = new Style()
				{
					Padding = new Thickness(5, 4),
					Hot = new Style()
					{
						Padding = new Thickness(5, 4),
						BackColor = System.Drawing.Color.FromArgb(0x85, 0x91, 0xA2),
						ForeColor = System.Drawing.Color.White
					},
					Pressed = new Style()
					{
						Padding = new Thickness(5, 4),
						BackColor = System.Drawing.Color.FromArgb(0x85, 0x91, 0xA2),
						ForeColor = System.Drawing.Color.White
					},
					HorizontalAlignment = Alignment.LeftTop
				};
			}

			public event EventHandler CheckedStateChanged;

			protected override void OnCheckedChanged()
			{
				base.OnCheckedChanged();
				// Raised after the base handling for every change of Checked, whether it comes
				// from a click or from code.
				CheckedStateChanged?.Invoke(this, EventArgs.Empty);
			}

			public string Name => _name;

			string _name = "";
		}
		#endregion
	}
