using C1.Win.GaldaTia.Localization;
using System;
using System.ComponentModel;

namespace C1.Win.GaldaTia
{
  /// <summary>
  /// Encapsulates grouping-related information about a column.
  /// </summary>
  [TypeConverter(typeof (GenericTypeConverter))]
  public class GroupInfo
  {
    /// <summary>
    /// The owner must not be null, because the Position setter reads owner.grid without a check.
    /// </summary>
    private C1DataColumn owner;
    private GroupPositionEnum position;
    private OutlineModeEnum outlineMode;
    private GroupIntervalEnum interval;
    private bool columnVisible;
    /// <summary>
    /// Composite format string with two placeholders, so the caller must supply at least two
    /// arguments.
    /// </summary>
    private string headerText = "{1}: {0}";
    private string footerText = string.Empty;
    private string aggregatesText = "{0}";

    /// <summary>
    /// Occurs when the GroupInfo changes.
    /// </summary>
    internal event GroupInfoChangedHandler Changed;

    /// <summary>
    /// Of the setters here, only ColumnVisible raises this event.
    /// </summary>
    internal void OnChanged()
    {
      if (this.Changed == null)
        return;
      this.Changed((object) this, EventArgs.Empty);
    }

    /// <summary>
    /// Creates a GroupInfo for a column.
    /// </summary>
    /// <param name="owner">The <see cref="C1DataColumn" /> this GroupInfo belongs to.</param>
    public GroupInfo(C1DataColumn owner)
    {
      this.owner = owner;
    }

    /// <summary>
    /// Determines whether the grid should insert header and/or footer rows for the column being grouped.
    /// </summary>
    [DefaultValue(GroupPositionEnum.Header)]
    [C1Description("GroupInfo.Position", "Determines whether the grid should insert header and/or footer rows for the column being grouped.")]
    public GroupPositionEnum Position
    {
      get
      {
        return this.position;
      }
      set
      {
        // Returning early on an unchanged value avoids a needless refresh of the grid view.
        if (this.position == value)
          return;
        this.position = value;
        // A column not attached to a grid only stores the new position.
        if (this.owner.frame == null)
          return;
        ((GaldaTia) this.owner.frame).RefreshViewState();
      }
    }

    /// <summary>
    /// Sets or retrieves the initial state of the grouped rows (expanded or collapsed).
    /// </summary>
    [DefaultValue(OutlineModeEnum.StartCollapsed)]
    [C1Description("GroupInfo.OutlineMode", "Sets or retrieves the initial state of the grouped rows (expanded or collapsed).")]
    public OutlineModeEnum OutlineMode
    {
      get
      {
        return this.outlineMode;
      }
      set
      {
        // This stores the value without raising Changed or refreshing the grid.
        if (this.outlineMode == value)
          return;
        this.outlineMode = value;
      }
    }

    /// <summary>
    /// Sets or retrieves the text that is displayed in the group header rows.
    /// </summary>
    [DefaultValue("{1}: {0}")]
    [TypeConverter(typeof (global::FormatStringConverter))]
    [C1Description("GroupInfo.HeaderText", "Sets or retrieves the text that is displayed in the group header rows.")]
    public string HeaderText
    {
      get
      {
        return this.headerText;
      }
      set
      {
        // This and the other text setters accept any value and raise no event, so a malformed
        // format string is not rejected here.
        this.headerText = value;
      }
    }

    /// <summary>
    /// Sets or retrieves the text that is displayed in the group footer rows.
    /// </summary>
    [DefaultValue("")]
    [TypeConverter(typeof (global::FormatStringConverter))]
    [C1Description("GroupInfo.FooterText", "Sets or retrieves the text that is displayed in the group footer rows.")]
    public string FooterText
    {
      get
      {
        return this.footerText;
      }
      set
      {
        this.footerText = value;
      }
    }

    /// <summary>
    /// Sets or retrieves the text that is displayed near the aggregates value.
    /// </summary>
    [DefaultValue("")]
    [TypeConverter(typeof (global::FormatStringConverter))]
    [C1Description("GroupInfo.AggregatesText", "Sets or retrieves the text that is displayed near the aggregates value.")]
    public string AggregatesText
    {
      get
      {
        return this.aggregatesText;
      }
      set
      {
        this.aggregatesText = value;
      }
    }

    /// <summary>
    /// Sets or retrieves the way the rows are grouped.
    /// </summary>
    [DefaultValue(GroupIntervalEnum.Default)]
    [C1Description("GroupInfo.Interval", "Sets or retrieves the way rows are grouped.")]
    public GroupIntervalEnum Interval
    {
      get
      {
        return this.interval;
      }
      set
      {
        // This stores the value without raising Changed or refreshing the grid.
        this.interval = value;
      }
    }

    /// <summary>
    /// Sets or retrieves the visibility of a column when it is grouped.
    /// </summary>
    [DefaultValue(false)]
    [C1Description("GroupInfo.ColumnVisible", "Sets or retrieves the visibility of a Column when it's grouped.")]
    public bool ColumnVisible
    {
      get
      {
        return this.columnVisible;
      }
      set
      {
        // Changed fires only on an actual change, so setting the same value twice raises it once.
        if (this.columnVisible == value)
          return;
        this.columnVisible = value;
        this.OnChanged();
      }
    }

    /// <summary>
    /// Converts the value of this instance to its equivalent String representation.
    /// </summary>
    /// <returns>the <see cref="GroupPositionEnum" /> of the GroupInfo.</returns>
    public override string ToString()
    {
      // This shows the position only, so two GroupInfos with different texts can print the same.
      return this.Position.ToString();
    }

    internal delegate void GroupInfoChangedHandler(object sender, EventArgs e);
  }
}
