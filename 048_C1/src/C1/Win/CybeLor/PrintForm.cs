using System;
using System.Drawing;
using System.Windows.Forms;

using C1.Win.CybeLor;
using C1.Util;
using DropDownFormClassNameEditor = C1.Win.GaldaTia.DropDownFormClassNameEditor;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Represents a base class print preview form.
	/// </summary>
	public class PrintForm : System.Windows.Forms.Form
	{
		private CybeLor _grid;

		/// <summary>
		/// Initializes a new instance of the PrintForm class.
		/// </summary>
		public PrintForm()
		{
		}
		/// <summary>
		/// Initializes the PrintForm based on the CybeLor position.
		/// </summary>
		protected virtual void Init()
		{
            // An empty Size means no saved size, so a square is used instead.
            if (_grid.PreviewInfo.Size != Size.Empty)
                this.Size = _grid.PreviewInfo.Size;
            else
            {
                // The square's side is 75% of the working area height, so a 1000-pixel-high area
                // gives a 750 by 750 form.
                System.Drawing.Rectangle bounds = Screen.GetWorkingArea(this);
                int small = (int)Math.Round(bounds.Height * .75);
                this.Size = new Size(small, small);
            }
            // Point.Empty means no saved location, so a saved location of exactly 0,0 is also
            // centered.
            if (_grid.PreviewInfo.Location != Point.Empty)
                this.Location = new Point(_grid.PreviewInfo.Location.X, _grid.PreviewInfo.Location.Y);
            else
            {
                System.Drawing.Rectangle bounds2 = Screen.GetWorkingArea(this);
                // This centers the form using only the working area's width and height. For
                // example, a width of 1920 and a form width of 750 give X = 585.
                this.Location = new Point((bounds2.Width - this.Width) / 2, (bounds2.Height - this.Height) / 2);
            }
            if (_grid.PreviewInfo.AllowSizing)
                this.FormBorderStyle = FormBorderStyle.SizableToolWindow;
            else
                this.FormBorderStyle = FormBorderStyle.FixedToolWindow;

            this.Text = _grid.PreviewInfo.Caption;

            this.ResumeLayout(false);
		}
		/// <summary>
		/// Process a dispose event.
		/// </summary>
		/// <param name="disposing">True if resources below about to be disposed.</param>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}
		/// <summary>
		/// Gets or sets the current CybeLor object for the preview form.
		/// </summary>
		internal CybeLor Grid 
		{ 
			get { return _grid; }
			set { _grid = value; }
		}
		/// <summary>
		/// This type is both the default preview form and the base class that every named form must
		/// derive from.
		/// </summary>
		internal static Type GetFormType()
		{
            return typeof(C1.Win.CybeLor.PrintForm);
		}
		internal static PrintForm CreatePreviewForm(string previewFormName, CybeLor grid)
		{
			PrintForm form = null;
			if((previewFormName == null)||(previewFormName.Length == 0))
			{
                form = Activator.CreateInstance(PrintForm.GetFormType()) as PrintForm;
                form.Grid = grid;
                form.Init();
			}
			else
			{
				Type _newform = C1.Win.GaldaTia.FindTypeByName.Find(previewFormName);
				if(_newform == null)
					throw new ArgumentException(string.Format("Could not find preview form type {0}.", previewFormName));
				else if(!PrintForm.GetFormType().IsAssignableFrom(_newform))
					throw new ArgumentException(string.Format("{0} must inherit from {1}.", _newform.FullName, PrintForm.GetFormType().FullName));
				else
				{
					form = Activator.CreateInstance(_newform) as PrintForm;
					if(form == null)
						throw new ArgumentException(string.Format("Could not create preview form of type {0}.", _newform.FullName));
					// Grid must be set before Init, because Init reads _grid.PreviewInfo.
					form.Grid = grid;
					form.Init();
				}
			}
			return form;
		}
	}
	/// <summary>
	/// Provides an interface for visually selecting a derived form of PrintForm class.
	/// </summary>
	public class GaldaTiaPreviewFormDropDownEditor : DropDownFormClassNameEditor
	{
		/// <summary>
		/// Gets the form class name that the FormClassNameEditor derived editor is based on.
		/// </summary>
		protected override string BaseFormClassName
		{
			get	{ return typeof(PrintForm).FullName; }
		}
	}
    /// <summary>
    /// Represents the exception thrown when user clicks the Cancel button of print form.
    /// </summary>
    public class PrintCancelException : Exception
    {
        /// <summary>Initializes a new instance of the <see cref="PrintCancelException"/> exception.</summary>
        public PrintCancelException()
            : base("Cancelled by user")
        {
        }
    }
}
