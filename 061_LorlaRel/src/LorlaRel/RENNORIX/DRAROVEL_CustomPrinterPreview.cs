using System;
using System.Drawing;
using System.Drawing.Printing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// ** Description **
	/// 
	/// Custom printer preview using pre-configured printer template.
	/// </summary>
	/// <example>
	/// <code>
	///  // run as command in LorlaRel Viewer for first time only!
	///  DRAROVEL_PrintUtils.InstallMem1Printer();
	///  DRAROVEL_CustomPrinter pr= new DRAROVEL_CustomPrinter( DRAROVEL_Printer.PrintDocument,
	///											  DRAROVEL_PrinterMemory.FormatMem1) ;
	///  
	///  pr.BeginDoc();
	///  pr.Title = "Custom printer";
	/// 
	///  maplayout.Fill(0.0, 0.0, maplayout.Width, maplayout.Height, 0, 0, 0, 0, 0, pr);
	/// 
	///  pr.EndDoc();
	/// 
	///  pr.Dispose();
	/// </code>
	/// </example>	
	public class DRAROVEL_CustomPrinterPreview : DRAROVEL_PrinterPreview
	{
		internal bool FRotate = false;

		internal void SetFormat( String _format)
		{
			// Cleared first so an empty or unresolved format leaves the page unrotated.
			FRotate = false;
			if ( RTL.__Global.IsStringEmpty( _format ) )
				return;

			DRAROVEL_CustomPrinterSettings format=
				DRAROVEL_PrintUtils.ResolveCustomPrinterSettings( _format );


			if(format == null)
				return;

			// Taken from the base class so the check sees the unrotated page orientation.
			Size WorkingPage=base.fget_PageSize();

			// Rotate when the preset orientation disagrees with the page shape; a square page
			// counts as landscape, so a portrait preset rotates it.
			if (((format.Landscape &&
					WorkingPage.Width<WorkingPage.Height
				) ||
				(format.Portrait && !(WorkingPage.Width<WorkingPage.Height))))
			{
				FRotate=true;
			}


			object obj = format;
			RTL.__Global.FreeObject(ref obj);
			format = (DRAROVEL_CustomPrinterSettings)obj;

		}

		protected internal override int fget_PageHeight()
		{
			if(FRotate)
				return base.fget_PageWidth();
			else
				return base.fget_PageHeight();
		}

		protected internal override int fget_PageWidth()
		{
			if(FRotate)
				return base.fget_PageHeight();
			else
				return base.fget_PageWidth();
		}

		protected internal override Size fget_PageSize()
		{
			Size sz=base.fget_PageSize();
			if(FRotate)
			{
				// Width and height swap to match the rotated orientation.
				sz=new Size(sz.Height, sz.Width);
			}
			return sz;
		}
		
		protected internal override Rectangle fget_PrintArea()
		{
			Rectangle a=base.fget_PrintArea();

			if(FRotate)
			{
				// Swapping coordinates transposes the rectangle about the diagonal, so margins
				// move with the rotated axes.
				a=RTL.__Global.Rect(a.Top, a.Left, a.Bottom, a.Right);
			}

			return a;
		}

		/// <summary>
		/// Create a new instance.
		/// </summary>
		/// <param name="_printer">
		/// PrintDocument used to print
		/// </param>
		/// <param name="_customFormat">
		/// Machine value of a format (eg. GIS_FM_MEM1 for DRAROVEL_PrinterMemory.FormatMem1)
		/// </param>
		public DRAROVEL_CustomPrinterPreview( PrintDocument _printer, String _customFormat )
			: base(_printer)
		{
			// Called after the base constructor so base page size is available when orientation is
			// decided.
			this.SetFormat( _customFormat ) ;
		}
	}
}
