using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using C1.Win.C1SplitContainer.Design;
using C1.Win.C1SplitContainer.Localization;

namespace C1.Win.C1SplitContainer
{
  /// <summary>
  /// Defines the display style for the close button on the panel.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class CloseButtonStyle : ButtonStyle, IDisposable
  {
    /// <summary>
    /// Hot and Pressed are created here and never replaced, so their getters never return null and
    /// Dispose, Reset and ShouldSerialize can call them unchecked.
    /// </summary>
    internal CloseButtonStyle()
    {
      Hot = new ButtonStyle();
      Pressed = new ButtonStyle();
    }

    /// <summary>
    /// Disposes of the resources (other than memory) used by an instance of the class <see cref="CloseButtonStyle"/>.
    /// </summary>
    public override void Dispose()
    {
      base.Dispose();
      Hot.Dispose();
      Pressed.Dispose();
    }

    /// <summary>
    /// Hooks this style and its Hot and Pressed sub-styles to the container's own close button
    /// style of the same state, which their Resolve methods fall back to for unset values.
    /// </summary>
    internal void AttachTo(C1SplitContainer splitContainer)
    {
      // With a null container the parent becomes null, so Resolve methods return only this style's
      // own values.
      Attach(splitContainer, splitContainer?.CloseButtonStyle);
      // Hot falls back to the container's Hot style, not to this style's normal state.
      Hot.Attach(splitContainer, splitContainer?.CloseButtonStyle.Hot);
      Pressed.Attach(splitContainer, splitContainer?.CloseButtonStyle.Pressed);
    }

    /// <summary>
    /// Gets the style displayed when the cursor is over the close button.
    /// </summary>
    [C1Description("CloseButtonStyle.Hot", "The style containing display attributes that determine the general appearance of element on the screen when the cursor is over it.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ButtonStyle Hot { get; }

    /// <summary>
    /// Determines whether the <see cref="Hot"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// Returns <b>true</b>, if the <see cref="Hot"/> property should be persisted; otherwise, <b>false</b>.
    /// </returns>
    protected bool ShouldSerializeHot()
    {
      return Hot.ShouldSerialize();
    }

    /// <summary>
    /// Resets the <see cref="Hot"/> property to its default value.
    /// </summary>
    protected void ResetHot()
    {
      Hot.Reset();
    }

    /// <summary>
    /// Gets the style displayed when the close button is pressed.
    /// </summary>
    [C1Description("CloseButtonStyle.Pressed", "The style containing display attributes that determine the general appearance of the pressed element on the screen.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
    public ButtonStyle Pressed { get; }

    /// <summary>
    /// Determines whether the <see cref="Pressed"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// Returns <b>true</b>, if the <see cref="Pressed"/> property should be persisted; otherwise, <b>false</b>.
    /// </returns>
    protected bool ShouldSerializePressed()
    {
      return Pressed.ShouldSerialize();
    }

    /// <summary>
    /// Resets the <see cref="Pressed"/> property to its default value.
    /// </summary>
    protected void ResetPressed()
    {
      Pressed.Reset();
    }

    /// <summary>
    /// Persisted when the normal state or either sub-state differs from its defaults, so a change
    /// only to Hot or Pressed is still saved.
    /// </summary>
    internal override bool ShouldSerialize()
    {
      return base.ShouldSerialize() || Hot.ShouldSerialize() || Pressed.ShouldSerialize();
    }

    internal override void Reset()
    {
      base.Reset();
      Hot.Reset();
      Pressed.Reset();
    }
  }

  /// <summary>
  /// Defines the display style of a button.
  /// </summary>
  [TypeConverter(typeof(ExpandableObjectConverter))]
  public class ButtonStyle : IDisposable
  {
    private Color imageColor = Color.Empty;
    private Color innerImageColor = Color.Empty;
    private Color backColor = Color.Empty;
    private Color borderColor = Color.Empty;
    private int border;

    private Color defaultImageColor = Color.Empty;
    private Color defaultInnerImageColor = Color.Empty;
    private Color defaultBackColor = Color.Empty;
    private Color defaultBorderColor = Color.Empty;
    private int defaultBorder;

    private C1SplitContainer splitContainer;
    private ButtonStyle parent;
    private Image image;

    /// <summary>
    /// The container the style is attached to; null until it is attached.
    /// </summary>
    internal C1SplitContainer Owner
    {
      get
      {
        return splitContainer;
      }
    }
    
    internal ButtonStyle Parent
    {
      get
      {
        return parent;
      }
      private set
      {
        parent = value;
      }
    }

    /// <summary>
    /// Each default is stored before its Reset call, because Reset copies the default into the live
    /// property; in the other order the old default would be applied.
    /// </summary>
    internal void SetDefaults(Color backColor, Color borderColor, int border, Color imageColor, Color innerImageColor)
    {
      defaultBackColor = backColor;
      ResetBackColor();
      defaultBorderColor = borderColor;
      ResetBorderColor();
      defaultBorder = border;
      ResetBorder();
      defaultImageColor = imageColor;
      ResetImageColor();
      defaultInnerImageColor = innerImageColor;
      ResetInnerImageColor();
    }
    
    internal void Attach(C1SplitContainer splitContainer, ButtonStyle parentStyle)
    {
      this.splitContainer = splitContainer;
      Parent = parentStyle;
    }

    /// <summary>
    /// The recoloured image is built lazily from the theme image and cached; any change to either
    /// image colour disposes it so the next read rebuilds it with the new colours.
    /// </summary>
    internal Image CloseImage
    {
      get
      {
        // Uses resolved colours, so an empty colour here takes the parent style's colour.
        if (image == null)
          image = ScUtil.Replace2Colors(SplitContainerTheme.CloseButtonImage, ResolveImageColor(), ResolveInnerImageColor());
        return image;
      }
    }

    /// <summary>
    /// Gets or sets the <see cref="Color"/> used to display the close button image.
    /// </summary>
    [C1Description("ButtonStyle.ImageColor", "The Color used to paint the close image.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color ImageColor
    {
      get
      {
        return imageColor;
      }
      set
      {
        // Skipping equal values avoids disposing the cached image and relaying out when nothing
        // changed.
        if (imageColor != value)
        {
          imageColor = value;
          DisposeImage();
          splitContainer?.RefreshLayout();
        }
      }
    }

    /// <summary>
    /// Determines whether the <see cref="ImageColor"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// <b>true</b>, if the <see cref="ImageColor"/> property should be persisted; otherwise, <b>false</b>.
    /// </returns>
    protected internal bool ShouldSerializeImageColor()
    {
      return ImageColor != defaultImageColor;
    }

    /// <summary>
    /// Resets the <see cref="ImageColor"/> property to its default value.
    /// </summary>
    protected internal void ResetImageColor()
    {
      ImageColor = defaultImageColor;
    }

    /// <summary>
    /// Color.Empty means unset: the parent's colour is used, but only one level up, so an empty
    /// parent colour stays empty.
    /// </summary>
    internal Color ResolveImageColor()
    {
      if (ImageColor.IsEmpty && Parent != null)
        return Parent.ImageColor;
      return ImageColor;
    }

    /// <summary>
    /// Gets or sets the <see cref="Color"/> used to display the inner part of the close button image.
    /// </summary>
    [C1Description("ButtonStyle.InnerImageColor", "The Color used to paint the inner part of the close image.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color InnerImageColor
    {
      get
      {
        return innerImageColor;
      }
      set
      {
        if (innerImageColor != value)
        {
          innerImageColor = value;
          DisposeImage();
          splitContainer?.RefreshLayout();
        }
      }
    }

    /// <summary>
    /// Setting this default does not reset InnerImageColor; only SetDefaults or
    /// ResetInnerImageColor apply it.
    /// </summary>
    internal Color DefaultInnerImageColor
    {
      get
      {
        return defaultInnerImageColor;
      }
      set
      {
        defaultInnerImageColor = value;
      }
    }

    /// <summary>
    /// Determines whether the <see cref="InnerImageColor"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// <b>true</b>, if the <see cref="InnerImageColor"/> property should be persisted; otherwise, <b>false</b>.
    /// </returns>
    protected internal bool ShouldSerializeInnerImageColor()
    {
      return InnerImageColor != defaultInnerImageColor;
    }

    /// <summary>
    /// Resets the <see cref="InnerImageColor"/> property to its default value.
    /// </summary>
    protected internal void ResetInnerImageColor()
    {
      InnerImageColor = defaultInnerImageColor;
    }

    internal Color ResolveInnerImageColor()
    {
      if (InnerImageColor.IsEmpty && Parent != null)
        return Parent.InnerImageColor;
      return InnerImageColor;
    }

    /// <summary>
    /// Gets or sets the <see cref="Color"/> used to display the button background.
    /// </summary>
    [C1Description("ButtonStyle.BackColor", "The Color used to paint the button background.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color BackColor
    {
      get
      {
        return backColor;
      }
      set
      {
        if (backColor != value)
        {
          backColor = value;
          splitContainer?.RefreshLayout();
        }
      }
    }

    /// <summary>
    /// Determines whether the <see cref="BackColor"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// <b>true</b>, if the <see cref="BackColor"/> property should be persisted; otherwise, <b>false</b>.
    /// </returns>
    protected internal bool ShouldSerializeBackColor()
    {
      return BackColor != defaultBackColor;
    }

    /// <summary>
    /// Resets the <see cref="BackColor"/> property to its default value.
    /// </summary>
    protected internal void ResetBackColor()
    {
      BackColor = defaultBackColor;
    }

    internal Color ResolveBackColor()
    {
      if (BackColor.IsEmpty && Parent != null)
        return Parent.BackColor;
      return BackColor;
    }

    /// <summary>
    /// Gets or sets the <see cref="Color"/> used to display the button border.
    /// </summary>
    [C1Description("ButtonStyle.BorderColor", "The Color used to draw the button border.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public Color BorderColor
    {
      get
      {
        return borderColor;
      }
      set
      {
        if (borderColor != value)
        {
          borderColor = value;
          splitContainer?.RefreshLayout();
        }
      }
    }

    /// <summary>
    /// Determines whether the <see cref="BorderColor"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// <b>true</b>, if the <see cref="BorderColor"/> property should be persisted; otherwise, <b>false</b>.
    /// </returns>
    protected internal bool ShouldSerializeBorderColor()
    {
      return BorderColor != defaultBorderColor;
    }

    /// <summary>
    /// Resets the <see cref="BorderColor"/> property to its default value.
    /// </summary>
    protected internal void ResetBorderColor()
    {
      BorderColor = defaultBorderColor;
    }

    internal Color ResolveBorderColor()
    {
      if (BorderColor.IsEmpty && Parent != null)
        return Parent.BorderColor;
      return BorderColor;
    }

    /// <summary>
    /// Gets or sets the border around the button.
    /// </summary>
    [C1Description("ButtonStyle.Border", "The border around the button.")]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public int Border
    {
      get
      {
        return border;
      }
      set
      {
        if (border != value)
        {
          border = value;
          splitContainer?.RefreshLayout();
        }
      }
    }

    /// <summary>
    /// Determines whether the <see cref="Border"/> property should be persisted.
    /// </summary>
    /// <returns>
    /// <b>true</b>, if the <see cref="Border"/> property should be persisted; otherwise, <b>false</b>.
    /// </returns>
    protected internal bool ShouldSerializeBorder()
    {
      return (Border != defaultBorder);
    }

    /// <summary>
    /// Resets the <see cref="Border"/> property to its default value.
    /// </summary>
    protected internal void ResetBorder()
    {
      Border = defaultBorder;
    }

    /// <summary>
    /// A border of 0 counts as unset and takes the parent's border, so an explicit 0 cannot
    /// override a non-zero parent border.
    /// </summary>
    internal int ResolveBorder()
    {
      if (Border == 0 && Parent != null)
        return Parent.Border;
      return Border;
    }

    // Returns true if it's necessary to persist any of the ButtonStyle properties.
    internal virtual bool ShouldSerialize()
    {
      return ShouldSerializeBorder()
        || ShouldSerializeBorderColor()
        || ShouldSerializeBackColor()
        || ShouldSerializeImageColor()
        || ShouldSerializeInnerImageColor();
    }

    // Resets all properties to their default values.
    internal virtual void Reset()
    {
      ResetBackColor();
      ResetBorder();
      ResetBorderColor();
      ResetImageColor();
      ResetInnerImageColor();
    }

    /// <summary>
    /// Disposes of the resources (other than memory) used by an instance of the class <see cref="ButtonStyle"/>.
    /// </summary>
    public virtual void Dispose()
    {
      DisposeImage();
    }

    /// <summary>
    /// Nulling the field makes a second call harmless and lets CloseImage rebuild the image.
    /// </summary>
    private void DisposeImage()
    {
      image?.Dispose();
      image = null;
    }
  }

  /// <summary>
  /// Represents a collection of <see cref="C1.Win.C1SplitContainer.C1SplitterPanel"/> objects.
  /// </summary>
  [Editor(typeof(PanelCollectionEditor), typeof(UITypeEditor))]
  [ListBindable(false)]
  public class PanelCollection : System.Collections.ObjectModel.Collection<C1SplitterPanel>
  {
    private C1SplitContainer owner;
    private int updateCount;

    internal PanelCollection(C1SplitContainer owner)
    {
      this.owner = owner;
    }

    /// <summary>
    /// True between BeginUpdate and the matching EndUpdate; RefreshLayout does nothing meanwhile.
    /// </summary>
    internal bool IsUpdating
    {
      get
      {
        return updateCount > 0;
      }
    }

    /// <summary>
    /// Suspends layout logic for the panel collection.
    /// </summary>
    public void BeginUpdate()
    {
      updateCount++;
    }

    /// <summary>
    /// Resumes layout logic for the panel collection.
    /// </summary>
    public void EndUpdate()
    {
      // Nested calls only decrement; the outermost call relays out once. An extra EndUpdate with
      // the count at 0 is ignored and does not go negative.
      if (updateCount > 1)
      {
        updateCount--;
        return;
      }
      else if (updateCount == 0)
        return;

      updateCount = 0;
      RefreshLayout();
    }

    internal C1SplitContainer Owner
    {
      get
      {
        return owner;
      }
    }

    /// <summary>
    /// Removes all elements from the collection.
    /// </summary>
    /// <param name="dispose">
    /// <b>true</b> to dispose of all member panels; <b>false</b> to merely remove them from the collection.
    /// </param>
    public void Clear(bool dispose)
    {
      // The panels are copied first because Clear empties the list; disposing runs after removal
      // so each panel is already detached when it is disposed.
      if (dispose)
      {
        var count1 = Count;
        if (count1 > 0)
        {
          // Make copy of list of panels.
          var clonedPanels = (C1SplitterPanel[])Array.CreateInstance(typeof(C1SplitterPanel), count1);
          Items.CopyTo(clonedPanels, 0);

          // Clear the list and dispose of the panels.
          Clear();
          for (var i = 0; i < count1; ++i)
            clonedPanels[i].Dispose();
        }
      }
      else
        Clear();
    }

    // Inserts the panel into the collection.
    protected override void InsertItem(int index, C1SplitterPanel panel)
    {
      if (panel == null)
        throw new ArgumentNullException("panel");

      // The panel is stored before it is attached, so it is already in the list when it joins the
      // container and layout runs.
      base.InsertItem(index, panel);

      panel.AttachToContainer(owner);
      AddToContainer(panel);

      RefreshLayout();
    }

    // Replaces the panel at the specified index.
    protected override void SetItem(int index, C1SplitterPanel panel)
    {
      if (panel == null)
        throw new ArgumentNullException("panel");

      // The replaced panel is detached and removed from the owner's controls before the new one
      // takes its slot.
      var oldPanel = Items[index];
      oldPanel.AttachToContainer(null);
      owner.Controls.Remove(oldPanel);

      base.SetItem(index, panel);

      panel.AttachToContainer(owner);
      AddToContainer(panel);

      RefreshLayout();
    }

    // Removes the panel at the specified index.
    protected override void RemoveItem(int index)
    {
      // The panel is read before removal, since the index no longer refers to it afterwards.
      var oldPanel = Items[index];

      base.RemoveItem(index);

      oldPanel.AttachToContainer(null);
      owner.Controls.Remove(oldPanel);

      RefreshLayout();
    }

    // Clears the list, detaches the panels and removes them from the owner's controls.
    protected override void ClearItems()
    {
      var count = Items.Count;
      var panels = (C1SplitterPanel[])Array.CreateInstance(typeof(C1SplitterPanel), count);
      Items.CopyTo(panels, 0);

      base.ClearItems();

      for (var i = 0; i < count; ++i)
      {
        panels[i].AttachToContainer(null);
        owner.Controls.Remove(panels[i]);
      }

      RefreshLayout();
    }

    internal void RefreshLayout()
    {
      if (updateCount == 0 && !owner.IsLoading)
        owner.RelayoutElements();
    }

    /// <summary>
    /// Registers panels added at run time in the designer container under a unique name; panels
    /// already sited, or added while the owner is loading, are left alone.
    /// </summary>
    internal void AddToContainer(C1SplitterPanel panel)
    {
      if (!owner.IsLoading && panel.Site == null)
      {
        var container = owner.Container;
        if (container != null)
          container.Add(panel, ScUtil.CreateUniqueName(container, panel.Name));
      }
    }
  }
}
