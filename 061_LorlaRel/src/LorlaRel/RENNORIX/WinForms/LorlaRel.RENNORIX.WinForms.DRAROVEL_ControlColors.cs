/*
 * DRAROVEL_ColorPreview is a double-buffered control that passes its color, bounds, cell size and
 * enabled state to draw_color, then frames the result in black, or in grey when disabled. When
 * Dialog is true, clicking it opens a DRAROVEL_ControlColor dialog, and on OK the chosen color
 * replaces the current one and DialogChange is raised. The Color and CellSize setters invalidate
 * the control so it repaints.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{

	
	/// <summary>
	/// ToolboxItem(false) hides the control from the designer toolbox.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	public class DRAROVEL_ColorPreview : System.Windows.Forms.Control
	{
	
		internal int cellSize ;
	  internal DRAROVEL_Color color ;
	  internal bool dialog ;
	  internal System.EventHandler dialogChange ;

		internal  int getCellSize(
		 )
		{
		  int Result = cellSize;
			return Result;
		}
		
		internal  void setCellSize(
			int Value
		)
		{
		  // Cell sizes below 2 are ignored and the old value is kept.
		  if(Value < 2)
		  {
				return;
			}
			cellSize = Value;
			Invalidate();
		}

	  internal DRAROVEL_Color getColor ()
	  {
		  DRAROVEL_Color Result = color;
		  return Result;
	  }

	  internal void setColor (DRAROVEL_Color Value)
	  {
			color = Value;
			Invalidate();
	  }

	  protected override void  OnClick(
		 System.EventArgs _e
		)
		{
			if(!Dialog)
			{
				return;
			}
 			var dlg = new DRAROVEL_ControlColor(this);
			// The color and DialogChange change only inside this callback, and only for an OK
			// result.
			dlg.Execute(
				Color,
				(_modal_result) =>
				{
					if(_modal_result == DRAROVEL_PvlModalResult.OK)
					{
						Color = dlg.Color;
						if(dialogChange!=null) dialogChange(this,_e);
					}
				}
				);
		}

		protected override void  OnPaint(
			PaintEventArgs _e
		)
		{
			__Global.draw_color(_e.Graphics, getColor(), 
				new Rectangle(0, 0, Width, Height), getCellSize(), Enabled);

			Pen p ;
			if(Enabled)
			  {
				p = new Pen(System.Drawing.Color.Black);
			  }
			else
			  {
				p = new Pen(System.Drawing.Color.FromArgb(136,136,136));
			}

			   // Width - 1 and Height - 1 keep the one-pixel frame inside the control, since
			   // DrawRectangle covers one pixel past the given size.
			   _e.Graphics.DrawRectangle(p, 0, 0, Width - 1, Height - 1);
			   p.Dispose();
		}

	  public DRAROVEL_ColorPreview()
	  {
		  DoubleBuffered = true;
		  cellSize = 8;
		  color = DRAROVEL_Color.White;
		  dialog = true;
	  }

	  public DRAROVEL_Color Color
	  {
		  get
		  {
			  return getColor();
		  }
		  set
		  {
			  setColor(value);
		  }
	  }

	  public event System.EventHandler DialogChange
	  {
		  add
		  {
			  dialogChange += value;
		  }
		  remove
		  {
			  dialogChange -= value;
		  }
	  }

	  public bool Dialog
	  {
		  get
		  {
			  return dialog;
		  }
		  set
		  {
			  dialog = value;
		  }
	  }

	  public int CellSize
	  {
		  get
		  {
			  return getCellSize();
		  }
		  set
		  {
			  setCellSize(value);
		  }
	  }

  }
}
