/*
 * Builds a filterable list of named presets: a bold header, a search box, and a vertically
 * scrolling column of check buttons, one per string passed to LoadItems. Typing in the search box
 * raises SearchChanged2, which makes the panel hide every button whose text does not contain the
 * typed text, ignoring case. Checking a button unchecks the others unless Ctrl alone is held, then
 * raises FilterChanged2; callers read the selection from CheckedNames. The m_isUpdating flag is
 * shared by ClearChecked and SampleButton_CheckedChanged, so Checked changes the panel makes
 * itself do not re-enter the handler. LayoutChildren relies on the constructor's child order:
 * header, search box, scroll panel.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using C1.Framework;
using C1.Win.Ribbon.Localization;

internal class IconFilterPanel : BasePanel, IDisposable
{
    /// <summary>
    /// Row made of a text box and a clear button; clearing empties the text and also unchecks every
    /// item of the enclosing IconFilterPanel.
    /// </summary>
    private class IconSearchBox : RowPanel
    {
        private TextBoxElement m_TextBox;
        private ButtonElement m_CloseButton;
        private IconElement m_IconElement;

        public IconSearchBox()
        {
            Style = new Style
            {
                ForeColor = Color.Black,
                Padding = 4,
                Margins = 1,
                BackColor = Color.White,
                HorizontalAlignment = Alignment.Stretch,
                VerticalAlignment = Alignment.Near
            };
            m_TextBox = new TextBoxElement();
            m_TextBox.TextBox.TextChanged += TextBox_TextChanged;
            // Width and height are passed through ScaleToDeviceDPI, as is the icon size below,
            // rather than set as raw pixel values.
            m_TextBox.Width = ScaleToDeviceDPI(130);
            m_TextBox.Height = ScaleToDeviceDPI(20);
            Children.Add(m_TextBox);

            m_IconElement = IconElement.CreateElement(IconSetView.ResetIcon);
            m_IconElement.Size = ScaleToDeviceDPI(new Size(18, 18));
            m_IconElement.Style = new Style
            {
                // 8591a2
                ForeColor = Color.FromArgb(133, 145, 162)
            };
            m_CloseButton = new ButtonElement();
            // The icon is the button's only child, so the button shows just the reset glyph.
            m_CloseButton.Children.Add(m_IconElement);
            m_CloseButton.Click += CloseButton_Click;
            Children.Add(m_CloseButton);
        }

        protected override void FinalizeUI()
        {
            base.FinalizeUI();
            // After base finalization the icon element is detached from the close button.
            this.m_CloseButton.Children.Clear();
        }

        public string SearchText
        {
            get
            {
                return m_TextBox.Text;
            }
        }

        /// <summary>
        /// Raised on every text change, including the one CloseButton_Click causes by emptying the
        /// text, so clearing also makes every item visible again.
        /// </summary>
        public event EventHandler SearchChanged2;
        private void OnSearchChanged()
        {
            SearchChanged2?.Invoke(this, EventArgs.Empty);
        }

        private void TextBox_TextChanged(object sender, EventArgs e)
        {
            OnSearchChanged();
        }

        private void CloseButton_Click(object sender, EventArgs e)
        {
            m_TextBox.Text = string.Empty;
            // Walks up to the enclosing IconFilterPanel; outside one, only the text is cleared.
            var p = GetParentOfType(typeof(IconFilterPanel)) as IconFilterPanel;
            if (p != null)
            {
                p.ClearChecked();
            }
        }
    }

    /// <summary>
    /// Checkable button for one preset; ItemName keeps the name as given, while Text holds a padded
    /// copy for display.
    /// </summary>
    private class IconFilterItem : CheckButtonElement
    {
        public event EventHandler ItemCheckedChanged;
        private readonly string m_sampleText = "";

        public IconFilterItem(string sampleText)
        {
            this.m_sampleText = sampleText;
            // PadRight(50) pads to at least 50 characters: "Arrow" gets 45 trailing spaces, and a
            // name longer than 50 is left as is. UpdateFilter matches against this padded Text.
            Text = sampleText.PadRight(50);
            Style = new Style
            {
                Padding = new Thickness(5, 4),
                Hot = new Style
                {
                    Padding = new Thickness(5, 4),
                    // 8591a2
                    BackColor = Color.FromArgb(133, 145, 162),
                    ForeColor = Color.White
                },
                Pressed = new Style
                {
                    Padding = new Thickness(5, 4),
                    // 8591a2
                    BackColor = Color.FromArgb(133, 145, 162),
                    ForeColor = Color.White
                },
                HorizontalAlignment = Alignment.Stretch
            };
        }

        /// <summary>
        /// Forwards every Checked change, whether from a click or from code, to ItemCheckedChanged;
        /// the panel's m_isUpdating flag decides whether it reacts.
        /// </summary>
        protected override void OnCheckedChanged()
        {
            base.OnCheckedChanged();
            if (ItemCheckedChanged != null)
            {
                ItemCheckedChanged(this, EventArgs.Empty);
            }
        }

        public string ItemName
        {
            get
            {
                return this.m_sampleText;
            }
        }
    }

    private readonly ColumnPanel m_SampleTextContainer;
    private readonly IconSearchBox m_SearchBar;
    /// <summary>
    /// True while the panel itself is changing Checked states; ClearChecked and
    /// SampleButton_CheckedChanged both do nothing while it is set.
    /// </summary>
    private bool m_isUpdating;

    internal IconFilterPanel()
        : base()
    {
        Style = new Style
        {
            Padding = new Padding
            {
                Left = 5,
                Right = 5,
                Bottom = 0,
                Top = 0
            }
        };
        var header = new TextElement()
        {
            Text = DesignStrings.MiscStrings.IconsPreset,
            Style = new Style
            {
                Font = new Font(Style.DefaultStyle.Font.FontFamily, 10, FontStyle.Bold),
                Margins = new Thickness(5, 2)
            }
        };
        Children.Add(header);  // title

        m_SearchBar = new IconSearchBox();
        // Search changes only refilter visibility; they do not raise FilterChanged2.
        m_SearchBar.SearchChanged2 += (s, e) => { UpdateFilter(); };
        Children.Add(m_SearchBar);

        m_SampleTextContainer = new ColumnPanel
        {
            Style = new Style
            {
                HorizontalAlignment = Alignment.Stretch,
                Padding = 3,
                BackColor = Color.WhiteSmoke,
            }
        };

        // The item column scrolls vertically inside this panel, which becomes Children[2], the
        // child LayoutChildren stretches over the remaining height.
        var m_ScrollBarPanel = new ScrollBarPanel
        {
            ContentElement = m_SampleTextContainer,
            ScrollBars = ScrollBars.Vertical,
            HitTestable = true
        };
        Children.Add(m_ScrollBarPanel);
    }

    /// <summary>
    /// Goes two levels deep: the style of each child and of each of that child's children is
    /// disposed.
    /// </summary>
    public void Dispose()
    {
        if (HasChildren)
        {
            foreach (Element child in Children)
            {
                if (child.HasChildren)
                {
                    foreach (Element subChild in child.Children)
                    {
                        subChild.Style?.Dispose();
                    }
                }
                child.Style?.Dispose();
            }
        }
    }

    /// <summary>
    /// Sizes itself to the parent first, so the children are laid out against the final Width and
    /// Height, then clears the dirty flag, so later calls do nothing until the panel is marked
    /// dirty again.
    /// </summary>
    public override void Layout(Graphics g)
    {
        if (IsDirty)
        {
            this.SizeToParent();
            LayoutChildren(g);
            SetDirty(false);
        }
    }

    /// <summary>
    /// Stacks the children top to bottom. Example: with Height 300, a 20-pixel header and a
    /// 30-pixel search bar, the bar spans 20 to 50, and the scroll panel gets y 50 and height 250.
    /// </summary>
    protected override void LayoutChildren(Graphics g)
    {
        // Children[0] is the header because the constructor adds it first.
        var headerElement = Children[0];
        headerElement.Layout(g);
        headerElement.SetBounds(g, new Rectangle(0, 0, Width, headerElement.Height));
        this.m_SearchBar.Layout(g);
        this.m_SearchBar.SetBounds(g, new Rectangle(0, headerElement.Bounds.Bottom, Width, this.m_SearchBar.Height));
        var height = Height - this.m_SearchBar.Bounds.Bottom;
        this.Children[2].SetBounds(g, new Rectangle(0, m_SearchBar.Bounds.Bottom, Width, height));
    }

    public event EventHandler FilterChanged2;
    private void OnFilterChanged()
    {
        FilterChanged2?.Invoke(this, EventArgs.Empty);
    }

    /// <summary>
    /// Sets only Visible, never Checked, so a hidden item can stay checked and still appear in
    /// CheckedNames. Both sides are lowercased, so "arr" matches "Arrow", and an empty search shows
    /// every item.
    /// </summary>
    private void UpdateFilter()
    {
        // The foreach cast requires every child of the container to be an IconFilterItem, which
        // LoadItems keeps true.
        foreach (IconFilterItem sampleButton in this.m_SampleTextContainer.Children)
        {
            if (m_SearchBar.SearchText.Length > 0)
            {
                sampleButton.Visible = sampleButton.Text.ToLower().Contains(m_SearchBar.SearchText.ToLower());
            }
            else
            {
                sampleButton.Visible = true;
            }
        }
    }

    /// <summary>
    /// Each old item loses its handler and style before the list is cleared, so it can no longer
    /// raise events into this panel. Duplicate names give duplicate buttons. The closing
    /// UpdateFilter applies any search text already typed to the new items.
    /// </summary>
    internal void LoadItems(IEnumerable<string> samples)
    {
        foreach (IconFilterItem sampleButton in this.m_SampleTextContainer.Children)
        {
            sampleButton.Style?.Dispose();
            sampleButton.ItemCheckedChanged -= SampleButton_CheckedChanged;
        }
        this.m_SampleTextContainer.Children.Clear();

        samples.Select(x => new IconFilterItem(x)).ToList().ForEach(x =>
        {
            x.ItemCheckedChanged += SampleButton_CheckedChanged;
            this.m_SampleTextContainer.Children.Add(x);
        });

        UpdateFilter();
    }

    /// <summary>
    /// A lazy query: the check states are read when the result is enumerated, not when the property
    /// is read. It yields the names as given, without the padding.
    /// </summary>
    internal IEnumerable<string> CheckedNames
    {
        get
        {
            return m_SampleTextContainer.Children.Cast<IconFilterItem>().Where(x => x.Checked).Select(x => x.ItemName);
        }
    }

    /// <summary>
    /// Raises FilterChanged2 once, and only if at least one item was checked; the flag makes each
    /// Checked = false below skip the item handler.
    /// </summary>
    internal void ClearChecked()
    {
        if (!this.m_isUpdating)
        {
            this.m_isUpdating = true;
            // The query is lazy, so Count() and the foreach each run it again over the children.
            var checkedSampleButtons = from ch in this.m_SampleTextContainer.Children.Cast<IconFilterItem>() where ch.Checked select ch;
            if (checkedSampleButtons.Count() > 0)
            {
                foreach (var item in checkedSampleButtons)
                {
                    item.Checked = false;
                }
                OnFilterChanged();
            }
            this.m_isUpdating = false;
        }
    }

    #region Event Handlers
    /// <summary>
    /// Without Ctrl this acts as single selection: checking "A" while "B" is checked leaves only
    /// "A". The comparison is exact, so Ctrl+Shift gives Control|Shift, not Control, and still
    /// unchecks the others. FilterChanged2 is raised once per user change, including when an item
    /// is unchecked.
    /// </summary>
    private void SampleButton_CheckedChanged(object sender, EventArgs e)
    {
        if (!this.m_isUpdating)
        {
            this.m_isUpdating = true;
            if (Control.ModifierKeys != Keys.Control)
            {
                foreach (var item in from ch in this.m_SampleTextContainer.Children.Cast<IconFilterItem>() where ch.Checked && ch != sender select ch)
                {
                    item.Checked = false;
                }
            }
            OnFilterChanged();
            this.m_isUpdating = false;
        }
    }

    private void search_textChanged(object s, EventArgs e)
    {
        UpdateFilter();
    }
    #endregion
}
