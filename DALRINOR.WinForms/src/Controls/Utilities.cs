using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Drawing;
using System.Linq.Expressions;
using System.Reflection;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>The house look of forms and grids, and reflection helpers for labels of properties.</summary>
    public static class Utilities
    {
        /// <summary>The font every form and control uses.</summary>
        public static Font DefaultFormFont { get; set; } = SystemFonts.MessageBoxFont;

        public static void SetFontForAllControls(this Control control) => SetFontForAllControls(control, DefaultFormFont);

        /// <summary>The default font made larger (or smaller, for a negative change) by the given points.</summary>
        public static void SetFontForAllControls(this Control control, int sizeChange) =>
            SetFontForAllControls(control, new Font(DefaultFormFont.FontFamily, Math.Max(1f, DefaultFormFont.Size + sizeChange), DefaultFormFont.Style));

        /// <summary>Gives the control and each control within it the font (keeping each one's bold or italic style).</summary>
        public static void SetFontForAllControls(this Control control, Font font)
        {
            if (control == null || font == null)
            {
                return;
            }

            control.Font = control.Font.Style == font.Style ? font : new Font(font, control.Font.Style);
            foreach (Control child in control.Controls)
            {
                SetFontForAllControls(child, font);
            }
        }

        /// <summary>A read-only look: whole rows selected, no row headers, no adding or deleting rows, columns filling the width
        /// (frozen columns, which a grid can't size to fill, keep their width).</summary>
        public static void SetDataGridViewDefaults(this DataGridView grid)
        {
            SetCommonGridDefaults(grid);
            grid.AllowUserToResizeColumns = false;
            foreach (DataGridViewColumn column in grid.Columns)
            {
                if (column.Frozen && column.AutoSizeMode == DataGridViewAutoSizeColumnMode.NotSet)
                {
                    column.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                }
            }
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
        }

        /// <summary>As SetDataGridViewDefaults, but the user sizes the columns.</summary>
        public static void SetDataGridViewResizableDefaults(DataGridView grid)
        {
            SetCommonGridDefaults(grid);
            grid.AllowUserToResizeColumns = true;
            grid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.DisplayedCells;
        }

        private static void SetCommonGridDefaults(DataGridView grid)
        {
            grid.AllowUserToAddRows = false;
            grid.AllowUserToDeleteRows = false;
            grid.AllowUserToResizeRows = false;
            grid.RowHeadersVisible = false;
            grid.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
            grid.BackgroundColor = SystemColors.Window;
            grid.BorderStyle = BorderStyle.None;
            grid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            grid.Font = DefaultFormFont;
        }

        /// <summary>The [Display(Name)] or [DisplayName] of the object's property, else the property's name.</summary>
        public static string GetDisplayAttribute(this object obj, string propertyName)
        {
            var property = obj?.GetType().GetProperty(propertyName);
            if (property == null)
            {
                return propertyName;
            }

            return property.GetCustomAttribute<DisplayAttribute>()?.GetName()
                ?? property.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName
                ?? propertyName;
        }

        /// <summary>The [Description] or [Display(Description)] of the object's property, else "".</summary>
        public static string GetDescriptionAttribute(this object obj, string propertyName)
        {
            var property = obj?.GetType().GetProperty(propertyName);
            if (property == null)
            {
                return string.Empty;
            }

            return property.GetCustomAttribute<DescriptionAttribute>()?.Description
                ?? property.GetCustomAttribute<DisplayAttribute>()?.GetDescription()
                ?? string.Empty;
        }

        /// <summary>The name of the property the expression reads (x => x.Name gives "Name").</summary>
        public static string GetPropertyName<T>(Expression<Func<T, object>> expression)
        {
            var body = expression.Body is UnaryExpression unary ? unary.Operand : expression.Body;
            return ((MemberExpression)body).Member.Name;
        }

        /// <summary>The image scaled by the control's screen resolution (96 dpi = 100 %).</summary>
        public static Image RescaleImageForHighDPI(this Image image, Control control)
        {
            if (image == null || control == null)
            {
                return image;
            }

            float scale;
            using (var g = control.CreateGraphics())
            {
                scale = g.DpiX / 96f;
            }

            if (Math.Abs(scale - 1f) < 0.01f)
            {
                return image;
            }

            return new Bitmap(image, new Size((int)Math.Round(image.Width * scale), (int)Math.Round(image.Height * scale)));
        }

        /// <summary>Scales the images of the buttons, labels and tool strip items within the control to its resolution.</summary>
        public static void ScaleFormControlImages(Control control)
        {
            foreach (Control child in control.Controls)
            {
                if (child is ButtonBase button && button.Image != null)
                {
                    button.Image = RescaleImageForHighDPI(button.Image, control);
                }
                else if (child is Label label && label.Image != null)
                {
                    label.Image = RescaleImageForHighDPI(label.Image, control);
                }
                else if (child is ToolStrip strip)
                {
                    foreach (ToolStripItem item in strip.Items)
                    {
                        if (item.Image != null) item.Image = RescaleImageForHighDPI(item.Image, control);
                    }
                }

                ScaleFormControlImages(child);
            }
        }
    }
}
