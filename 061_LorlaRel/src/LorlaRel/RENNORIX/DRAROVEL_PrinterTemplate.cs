using System;
using System.Data.SqlTypes;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// ** Description **
	/// 
	/// Template based printing widget.
	/// </summary>
	/// <example>
	/// <code>
	///  DRAROVEL_PrinterTemplate pr = new DRAROVEL_PrinterTemplate(
	///  							   DRAROVEL_PrintUtils.A5,
	///  							   DRAROVEL_PrintUtils.DefaultMarginRect(
	///  								   DRAROVEL_PrintUtils.A5,
	///  								   72,
	///  								   90),
	///  							   72);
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
	public class DRAROVEL_PrinterTemplate : DRAROVEL_PrinterPreview
	{
		protected internal System.Drawing.Point FPageSize ;
		protected internal System.Drawing.Rectangle FPrintArea ;
		protected internal Int32 FPPI ;

		protected internal override Int32 fget_PageHeight()
		{
			// Template values are in FPPI units; rescaled to preview PPI with rounding, e.g. 720
			// at 72 PPI with 96 preview PPI gives 960. FPPI of zero gives a division by zero.
			return (Int32)RTL.__Global.RoundS( FPrintArea.Height * FPixelsPerInch / (Double)FPPI ) ;
		}

		protected internal override Int32 fget_PageWidth()
		{
			return (Int32)RTL.__Global.RoundS( FPrintArea.Width * FPixelsPerInch / (Double)FPPI ) ;
		}

		protected internal override Size fget_PageSize()
		{
			Size p = new Size() ;
			// Page size stays in the same units as the print area, so both scale together.
			p.Width = (Int32)RTL.__Global.RoundS( FPageSize.X * FPixelsPerInch / (Double)FPPI ) ;
			p.Height = (Int32)RTL.__Global.RoundS( FPageSize.Y * FPixelsPerInch / (Double)FPPI ) ;
			return p ;
		}

		protected internal override Rectangle fget_PrintArea()
		{
			// Edges are rounded separately, keeping Left and Top aligned with the page origin.
			return RTL.__Global.Rect( (Int32)RTL.__Global.RoundS( FPrintArea.Left * FPixelsPerInch / (Double)FPPI ),
									  (Int32)RTL.__Global.RoundS( FPrintArea.Top * FPixelsPerInch / (Double)FPPI ),
									  (Int32)RTL.__Global.RoundS( FPrintArea.Right * FPixelsPerInch / (Double)FPPI ),
									  (Int32)RTL.__Global.RoundS( FPrintArea.Bottom* FPixelsPerInch / (Double)FPPI )
									) ;
		}

		// Create a new instance.
		// Parameters:
		//  _pageSize  : page size (public units)
		//  _printArea : printarea (public units)
		//  _ppi       : PPI used by t public units
		public DRAROVEL_PrinterTemplate( Point _pageSize, Rectangle _printArea, Int32 _ppi )
			: base( null )
			{
				FPageSize = _pageSize ;
				FPrintArea = _printArea ;
				FPPI = _ppi ;
			}
	}
}
