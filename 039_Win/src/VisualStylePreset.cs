/*
 * Maps each VisualStyle value to a fixed set of eight colors and a tooltip gradient for the split
 * container. The static constructor builds this table once, with one entry per preset. ApplyPreset
 * copies an entry onto a container. DetectPreset goes the other way: it finds the preset whose
 * nine values all equal the container's current ones, or returns Custom when none does. The
 * entries are filled only in the static constructor and read through their fields.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using C1.Win;
using C1.Win.C1SplitContainer;

internal class VisualStylePreset
{
    #region ** fields

    /// <summary>
    /// The table built by the static constructor, with one entry for each of the eight styles it
    /// lists.
    /// </summary>
    private static List<VisualStylePreset> styles;
    private VisualStyle visualStyle;

    // Control properties
    private Color backColor;
    private Color foreColor;
    private ToolTipGradient toolTipGradient;
    private Color collapsingAreaColor;
    private Color collapsingCueColor;
    private Color splitterColor;
    private Color fixedLineColor;
    private Color headerBackColor;
    private Color headerForeColor;

    #endregion ** fields

    #region ** methods

    /// <summary>
    /// Searches the table for the first entry with this style. A style with no entry, such as
    /// Custom, which the table does not contain, leaves the container unchanged.
    /// </summary>
    internal static void ApplyPreset(C1SplitContainer splitContainer, VisualStyle visualStyle)
    {            
        VisualStylePreset apr = null;            

        foreach (VisualStylePreset style in styles)
        {
            if (style.visualStyle == visualStyle)
            {
                apr = style;
                break;
            }
        }
        
        if (apr != null)
        {                
            // At runtime the properties are set directly. In design mode each one is set through
            // its PropertyDescriptor, so the designer is told about the change and can serialize
            // and undo it. Find is called with ignoreCase false, so each string must match the
            // property name exactly, including case.
            if (!splitContainer.IsInDesignMode)
            {
                splitContainer.BackColor = apr.backColor;
                splitContainer.ForeColor = apr.foreColor;
                splitContainer.ToolTipGradient = apr.toolTipGradient;
                splitContainer.CollapsingAreaColor = apr.collapsingAreaColor;
                splitContainer.CollapsingCueColor = apr.collapsingCueColor;
                splitContainer.SplitterColor = apr.splitterColor;
                splitContainer.FixedLineColor = apr.fixedLineColor;
                splitContainer.HeaderBackColor = apr.headerBackColor;
                splitContainer.HeaderForeColor = apr.headerForeColor;
            }
            else
            {
                TypeDescriptor.GetProperties(splitContainer).Find("BackColor", false).SetValue(splitContainer, apr.backColor);
                TypeDescriptor.GetProperties(splitContainer).Find("ForeColor", false).SetValue(splitContainer, apr.foreColor);
                TypeDescriptor.GetProperties(splitContainer).Find("ToolTipGradient", false).SetValue(splitContainer, apr.toolTipGradient);
                TypeDescriptor.GetProperties(splitContainer).Find("CollapsingAreaColor", false).SetValue(splitContainer, apr.collapsingAreaColor);
                TypeDescriptor.GetProperties(splitContainer).Find("CollapsingCueColor", false).SetValue(splitContainer, apr.collapsingCueColor);
                TypeDescriptor.GetProperties(splitContainer).Find("SplitterColor", false).SetValue(splitContainer, apr.splitterColor);
                TypeDescriptor.GetProperties(splitContainer).Find("FixedLineColor", false).SetValue(splitContainer, apr.fixedLineColor);
                TypeDescriptor.GetProperties(splitContainer).Find("HeaderBackColor", false).SetValue(splitContainer, apr.headerBackColor);
                TypeDescriptor.GetProperties(splitContainer).Find("HeaderForeColor", false).SetValue(splitContainer, apr.headerForeColor);
            }                
        }
    }

    internal static VisualStyle DetectPreset(C1SplitContainer splitContainer)
    {
        // Custom is returned when no entry matches.
        VisualStyle vStyle = VisualStyle.Custom;
        foreach (VisualStylePreset style in styles)
        {
            // All nine values must be equal, and the first matching entry wins. System.Drawing's
            // Color equality also compares a color's name and known-color state, not just its
            // ARGB. So Color.Black does not equal Color.FromArgb(255, 0, 0, 0), and a container
            // set to a named color will not match a preset with the same ARGB.
            if (style.backColor == splitContainer.BackColor &&
                style.foreColor == splitContainer.ForeColor &&
                style.toolTipGradient == splitContainer.ToolTipGradient &&
                style.collapsingAreaColor == splitContainer.CollapsingAreaColor &&
                style.collapsingCueColor == splitContainer.CollapsingCueColor &&
                style.splitterColor == splitContainer.SplitterColor &&
                style.fixedLineColor == splitContainer.FixedLineColor &&
                style.headerBackColor == splitContainer.HeaderBackColor &&
                style.headerForeColor == splitContainer.HeaderForeColor)
            {
                vStyle = style.visualStyle;
                break;
            }
        }
        return vStyle;
    }

    #endregion ** methods

    #region ** static

    static VisualStylePreset()
    {
        styles = new List<VisualStylePreset>();
        VisualStylePreset apr;
        
        #region ** System

        apr = new VisualStylePreset(VisualStyle.System);
        // The System preset turns SystemColors into plain ARGB colors. Their values are fixed
        // once, when the type is first initialized, and then compare equal to the colors that
        // ApplyPreset copied onto a container.
        apr.backColor = Color.FromArgb(SystemColors.Control.ToArgb());
        apr.foreColor = Color.FromArgb(SystemColors.ControlText.ToArgb());
        apr.toolTipGradient = ToolTipGradient.None;
        apr.collapsingAreaColor = SplitContainerTheme.BackgroundColor;
        apr.collapsingCueColor = SplitContainerTheme.ShadowColor;
        apr.fixedLineColor = SplitContainerTheme.FrameColor;
        apr.splitterColor = SplitContainerTheme.PanelBorderColor;
        // Color.Empty entries are copied as they are. For DetectPreset to match, the container's
        // value must also be Empty.
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.Empty;
        styles.Add(apr);

        #endregion ** System

        #region ** Office2007

        apr = new VisualStylePreset(VisualStyle.Office2007Black);
        apr.backColor = Color.FromArgb(255, 70, 70, 70);
        apr.foreColor = Color.FromArgb(255, 0, 0, 0);
        apr.toolTipGradient = ToolTipGradient.Vista;
        apr.collapsingAreaColor = Color.DimGray;
        apr.collapsingCueColor = Color.Empty;
        apr.splitterColor = Color.FromArgb(255, 197, 197, 197);
        // Each Office and Windows7 preset uses its splitter color for the fixed line, so applying
        // one of them makes the two colors equal.
        apr.fixedLineColor = apr.splitterColor;
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.FromArgb(255, 255, 255, 255);
        styles.Add(apr);

        apr = new VisualStylePreset(VisualStyle.Office2007Blue);
        apr.backColor = Color.FromArgb(255, 164, 195, 235);
        apr.foreColor = Color.FromArgb(255, 21, 66, 139);
        apr.toolTipGradient = ToolTipGradient.Blue;
        apr.collapsingAreaColor = Color.FromArgb(255, 221, 231, 238);
        apr.collapsingCueColor = Color.Empty;
        apr.splitterColor = Color.FromArgb(255, 119, 147, 185);
        apr.fixedLineColor = apr.splitterColor;
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.Empty;
        styles.Add(apr);

        apr = new VisualStylePreset(VisualStyle.Office2007Silver);
        apr.backColor = Color.FromArgb(255, 170, 174, 181);
        apr.foreColor = Color.FromArgb(255, 76, 83, 92);
        apr.toolTipGradient = ToolTipGradient.Silver;
        apr.collapsingAreaColor = Color.FromArgb(255, 156, 161, 168);
        apr.collapsingCueColor = Color.Empty;
        apr.splitterColor = Color.FromArgb(255, 235, 235, 235);
        apr.fixedLineColor = apr.splitterColor;
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.Empty;
        styles.Add(apr);

        #endregion ** Office2007

        #region ** Office2010

        apr = new VisualStylePreset(VisualStyle.Office2010Black);
        apr.backColor = Color.FromArgb(255, 139, 139, 139);
        apr.foreColor = Color.FromArgb(255, 0, 0, 0);
        apr.toolTipGradient = ToolTipGradient.Vista;
        apr.collapsingAreaColor = Color.FromArgb(255, 180, 180, 180);
        apr.collapsingCueColor = Color.Empty;
        apr.splitterColor = Color.FromArgb(255, 82, 82, 82);
        apr.fixedLineColor = apr.splitterColor;
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.FromArgb(255, 226, 226, 226);
        styles.Add(apr);

        apr = new VisualStylePreset(VisualStyle.Office2010Blue);
        apr.backColor = Color.FromArgb(255, 207, 221, 238);
        apr.foreColor = Color.FromArgb(255, 30, 57, 91);
        apr.toolTipGradient = ToolTipGradient.Blue;
        apr.collapsingAreaColor = Color.FromArgb(255, 240, 245, 250);
        apr.collapsingCueColor = Color.Empty;
        apr.splitterColor = Color.FromArgb(255, 145, 166, 194);
        apr.fixedLineColor = apr.splitterColor;
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.Empty;
        styles.Add(apr);

        apr = new VisualStylePreset(VisualStyle.Office2010Silver);
        apr.backColor = Color.FromArgb(255, 233, 237, 241);
        apr.foreColor = Color.FromArgb(255, 59, 59, 59);
        apr.toolTipGradient = ToolTipGradient.Silver;
        apr.collapsingAreaColor = Color.FromArgb(255, 248, 251, 255);
        apr.collapsingCueColor = Color.FromArgb(255, 160, 164, 168);
        apr.splitterColor = Color.FromArgb(255, 191, 195, 199);
        apr.fixedLineColor = apr.splitterColor;
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.Empty;
        styles.Add(apr);

        #endregion ** Office2010

        #region ** Windows7

        apr = new VisualStylePreset(VisualStyle.Windows7);
        apr.backColor = Color.FromArgb(255, 197, 207, 223);
        apr.foreColor = Color.FromArgb(255, 30, 57, 91);
        apr.toolTipGradient = ToolTipGradient.None;
        apr.collapsingAreaColor = Color.FromArgb(255, 225, 232, 237);
        apr.collapsingCueColor = Color.FromArgb(255, 119, 136, 153);
        apr.splitterColor = Color.FromArgb(255, 138, 156, 184);
        apr.fixedLineColor = apr.splitterColor;
        apr.headerBackColor = Color.Empty;
        apr.headerForeColor = Color.Empty;
        styles.Add(apr);
        #endregion ** Windows7
    }

    #endregion ** static

    #region ** object model

    /// <summary>
    /// Only the static constructor creates entries; it sets the style here and fills the other
    /// fields directly.
    /// </summary>
    private VisualStylePreset(VisualStyle visualStyle)
    {
        this.visualStyle = visualStyle;
    }

    /// <summary>
    /// These private accessors wrap the fields; ApplyPreset and DetectPreset read the fields
    /// directly.
    /// </summary>
    private VisualStyle VisualStyle
    {
        get { return this.visualStyle; }
    }

    private Color BackColor
    {
        get { return this.backColor; }
        set { this.backColor = value; }
    }

    private Color ForeColor
    {
        get { return this.foreColor; }
        set { this.foreColor = value; }
    }

    private ToolTipGradient ToolTipGradient
    {
        get { return this.toolTipGradient; }
        set { this.toolTipGradient = value; }
    }

    private Color CollapsingAreaColor
    {
        get { return this.collapsingAreaColor; }
        set { this.collapsingAreaColor = value; }
    }

    private Color CollapsingCueColor
    {
        get { return this.collapsingCueColor; }
        set { this.collapsingCueColor = value; }
    }

    private Color SplitterColor
    {
        get { return this.splitterColor; }
        set { this.splitterColor = value; }
    }

    private Color FixedLineColor
    {
        get { return this.fixedLineColor; }
        set { this.fixedLineColor = value; }
    }

    private Color HeaderBackColor
    {
        get { return this.headerBackColor; }
        set { this.headerBackColor = value; }
    }

    private Color HeaderForeColor
    {
        get { return this.headerForeColor; }
        set { this.headerForeColor = value; }
    }

    #endregion ** object model

}
