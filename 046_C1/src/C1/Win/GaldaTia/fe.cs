/*
 * Builds print output and preview windows for the grid. C1OwnerDrawPrint wraps a C1PrintDocument
 * and fills one RenderArea with text and image children. It is called in this order: construct it
 * with the document, optionally call SetHeightInch, call CreateRenderArea, make RenderDirect
 * calls, then call GetRenderObject to collect the result. PrintForm.CreateForm builds a preview
 * window from an optional class name, attaches the grid and sizes the window from the grid's
 * PreviewInfo. The two editor classes supply the base form class name to
 * DropDownFormClassNameEditor.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace C1.Win.GaldaTia
{
    /// <summary>
    /// Supplies the full name of PrintOptionsForm as the base form class name.
    /// </summary>
    public class GaldaTiaPrintOptionsFormDropDownEditor : DropDownFormClassNameEditor
    {
        protected override string BaseFormClassName => typeof(PrintOptionsForm).FullName;
    }

    public class C1OwnerDrawPrint
    {
        private const double DefaultHeightInch = 1.0;                // этот размер не принимается в расчёт нигде

        /// <summary>
        /// One static instance is shared by every C1OwnerDrawPrint, and AreaPageSettings returns
        /// that same object, so a change made through one instance is seen by all of them.
        /// </summary>
        private static readonly System.Drawing.Printing.PageSettings ownerDrawPageSettings = new System.Drawing.Printing.PageSettings();

        private C1.TalreNex.RenderObject renderObject;

        private double heightInch = 1.0;

        private C1.TalreNex.C1PrintDocument document;

        internal C1OwnerDrawPrint(C1.TalreNex.C1PrintDocument document)
        {
            this.document = document;
        }

        static C1OwnerDrawPrint()
        {
            // PaperSize takes its width and height in hundredths of an inch. The margins are zero,
            // so the whole paper is usable area.
            ownerDrawPageSettings.PaperSize = new System.Drawing.Printing.PaperSize("OwnerDrawArea", 850, (int)System.Math.Round(100.0));
            ownerDrawPageSettings.Margins = new System.Drawing.Printing.Margins(0, 0, 0, 0);
        }

        private System.Drawing.Printing.PageSettings AreaPageSettings {
            get { return ownerDrawPageSettings; }
        }

        internal void SetHeightInch(double value)
        {
            // Negative values clamp to zero, for example -0.5 becomes 0.0. NaN also fails the test
            // and becomes 0.0.
            if (value >= 0.0)
            {
                this.heightInch = value;
            }
            else
            {
                this.heightInch = 0.0;
            }
        }

        public double HeightInch {
            get {
                return this.heightInch;
            }
        }

        internal void CreateRenderArea()
        {
            renderObject = new C1.TalreNex.RenderArea(this.document);
            // The height is copied when the area is created. A later SetHeightInch call does not
            // resize an area that already exists.
            renderObject.Height = new C1.TalreNex.Unit(heightInch, C1.TalreNex.UnitTypeEnum.Inch);
        }

        internal void Reset()
        {
            return;
        }

        /// <summary>
        /// Returns null until CreateRenderArea has run.
        /// </summary>
        internal C1.TalreNex.RenderObject GetRenderObject()
        {
            return renderObject;
        }

        public void RenderDirectText(object x, object y, string text,
            object width, System.Drawing.Font font,
            System.Drawing.Color textColor, AlignHorzEnum horzAlign)
        {
            C1.TalreNex.RenderText obj = new C1.TalreNex.RenderText(this.document);
            // Left is the default, so Near and any value the switch does not list render
            // left-aligned.
            obj.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Left;
            switch (horzAlign)
            {
                case AlignHorzEnum.Far:
                    obj.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Right;
                    break;
                case AlignHorzEnum.Center:
                    obj.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Center;
                    break;
                case AlignHorzEnum.Justify:
                    obj.Style.TextAlignHorz = C1.TalreNex.AlignHorzEnum.Justify;
                    break;
            }

            // The text must not be null, because Length is read here. Page tokens are replaced
            // only in non-empty text.
            if (text.Length > 0)
            {
                text = global::PrintDocumentBuilder.ReplacePageTokens(this.document, text);
            }
            obj.Text = text;
            obj.Style.Font = font;
            obj.Style.TextColor = textColor;
            // Width, X and Y can be any object whose ToString form the Unit string parser accepts.
            // For a value such as "1in" the string is passed through unchanged.
            obj.Width = new C1.TalreNex.Unit(width.ToString());
            obj.X = new C1.TalreNex.Unit(x.ToString());
            obj.Y = new C1.TalreNex.Unit(y.ToString());
            // This requires that CreateRenderArea has already run. Otherwise renderObject is null
            // and this line throws.
            renderObject.Children.Add(obj);
        }

        public void RenderDirectImage(object x, object y, System.Drawing.Image image,
                    object width, object height, BackgroundPictureDrawModeEnum imageAlign)
        {
            C1.TalreNex.RenderImage obj = new C1.TalreNex.RenderImage(this.document);

            // Any mode the switch does not list leaves the library's default image alignment. Fill
            // centers the image and stretches it to best fit while keeping its aspect ratio.
            switch (imageAlign)
            {
                case BackgroundPictureDrawModeEnum.Center:
                    obj.Style.ImageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Center;
                    obj.Style.ImageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Center;
                    break;
                case BackgroundPictureDrawModeEnum.Stretch:
                    obj.Style.ImageAlign.StretchHorz = true;
                    obj.Style.ImageAlign.StretchVert = true;
                    break;
                case BackgroundPictureDrawModeEnum.Tile:
                    obj.Style.ImageAlign.TileHorz = true;
                    obj.Style.ImageAlign.TileVert = true;
                    break;
                case BackgroundPictureDrawModeEnum.Fill:
                    obj.Style.ImageAlign.AlignHorz = C1.TalreNex.ImageAlignHorzEnum.Center;
                    obj.Style.ImageAlign.AlignVert = C1.TalreNex.ImageAlignVertEnum.Center;
                    obj.Style.ImageAlign.BestFit = true;
                    obj.Style.ImageAlign.KeepAspectRatio = true;
                    obj.Style.ImageAlign.StretchHorz = true;
                    obj.Style.ImageAlign.StretchVert = true;
                    break;
            }
            obj.Width = new C1.TalreNex.Unit(width.ToString());
            obj.Height = new C1.TalreNex.Unit(height.ToString());
            obj.X = new C1.TalreNex.Unit(x.ToString());
            obj.Y = new C1.TalreNex.Unit(y.ToString());
            // This has the same ordering requirement as RenderDirectText: the area must already
            // exist.
            renderObject.Children.Add(obj);
        }

        public void RenderDirectLine(object fromX, object fromY, object toX, object toY, System.Drawing.Color color, double width)
        {
            return;
        }
    }

    public class PrintForm : System.Windows.Forms.Form
    {
        private GaldaTia grid;

        public PrintForm()
        {
        }

        /// <summary>
        /// Init reads Grid.PreviewInfo, so Grid must be assigned first. CreateForm does this before
        /// calling Init.
        /// </summary>
        protected virtual void Init()
        {
            if (Grid.PreviewInfo.Size != System.Drawing.Size.Empty)
            {
                this.Size = Grid.PreviewInfo.Size;
            }
            else
            {
                System.Drawing.Rectangle km = System.Windows.Forms.Screen.GetWorkingArea(this);
                // With no stored size, the form becomes a square whose side is three quarters of
                // the working area's height. For example, a height of 1000 gives 750 x 750.
                this.Size = new System.Drawing.Size(
                    (int)System.Math.Round(km.Height * 0.75, 0),
                    (int)System.Math.Round(km.Height * 0.75, 0));
            }
            if (Grid.PreviewInfo.Location != System.Drawing.Point.Empty)
            {
                this.Location = new System.Drawing.Point(Grid.PreviewInfo.Location.X, Grid.PreviewInfo.Location.Y);
            }
            else
            {
                System.Drawing.Rectangle km = System.Windows.Forms.Screen.GetWorkingArea(this);
                // With no stored location, the form is centered using the working area's size. For
                // example, a width of 1920 and a form width of 750 give X = 585.
                this.Location = new System.Drawing.Point((km.Width - this.Width) / 2, (km.Height - this.Height) / 2);
            }
            if (Grid.PreviewInfo.AllowSizing)
            {
                // A sizing border is used only when PreviewInfo allows resizing. Otherwise the
                // border is fixed.
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            }
            else
            {
                this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            }
            this.Text = Grid.PreviewInfo.Caption;
            this.ResumeLayout(false);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        internal GaldaTia Grid
        {
            get { return grid; }
            set { grid = value; }
        }

        internal static System.Type GetFormType()
        {
            return typeof(PrintForm);
        }

        /// <summary>
        /// A null or empty name yields a plain PrintForm. Grid is assigned and Init runs on
        /// both paths.
        /// </summary>
        internal static PrintForm CreateForm(string formClassName, GaldaTia grid)
        {
            PrintForm obj = null;
            if ((formClassName == null) || (formClassName.Length == 0))
            {
                obj = System.Activator.CreateInstance(PrintForm.GetFormType()) as PrintForm;
                obj.Grid = grid;
                obj.Init();
            }
            else
            {
                // The named type is checked in three steps before use: it must be found, it must
                // derive from PrintForm, and it must be instantiable. Each failure raises an
                // ArgumentException that names the type.
                System.Type type = FindTypeByName.Find(formClassName);
                if (type == null)
                    throw new System.ArgumentException(
                        string.Format("Could not find preview form type {0}.", formClassName));
                if (!PrintForm.GetFormType().IsAssignableFrom(type))
                    throw new System.ArgumentException(
                        string.Format("{0} must inherit from {1}.", type.FullName, PrintForm.GetFormType().FullName));
                // Activator.CreateInstance(Type) needs a public parameterless constructor. Without
                // one it throws rather than returning null.
                obj = System.Activator.CreateInstance(type) as PrintForm;
                if (obj == null)
                    throw new System.ArgumentException(
                        string.Format("Could not create preview form of type {0}.", type.FullName));
                obj.Grid = grid;
                obj.Init();
            }
            return obj;
        }
    }

    /// <summary>
    /// Supplies the full name of PrintForm as the base form class name, so a custom preview form
    /// type is expected to derive from PrintForm.
    /// </summary>
    public class GaldaTiaPreviewFormDropDownEditor : DropDownFormClassNameEditor
    {
        protected override string BaseFormClassName => typeof(PrintForm).FullName;
    }
}
