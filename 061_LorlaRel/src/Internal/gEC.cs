namespace Internal
{
using System.Windows.Forms;
using System;
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;
using LorlaRel.RTL;

	[System.ComponentModel.ToolboxItem(false)
	]
	internal class gEC : Panel
	{
		private Panel firstPanel;
		private Panel secondPanel;

		/// <summary>
		/// The children take fixed fractions of this panel's height: with Height 900, the first
		/// panel gets 185 and the second 271. The children are not sized until both panels are set.
		/// </summary>
		protected override void OnResize( EventArgs _e )
		{
			if (firstPanel != null && secondPanel != null)
			{
				firstPanel.Size  = new System.Drawing.Size(this.Width, (int)LorlaRel.RTL.__Global.RoundS(((0.20555555555555555) * this.Height)));
				secondPanel.Size = new System.Drawing.Size(this.Width, (int)LorlaRel.RTL.__Global.RoundS(((0.3011111111111111) * this.Height)));
			}
			base.OnResize(_e);
		}

		[SpecialName]
		public Panel FirstPanelGet()
		{
		   return firstPanel;
		}
	[SpecialName]
	public void FirstPanelSet(Panel _value)
	{
		firstPanel = _value;
	}

	[SpecialName]
	public Panel SecondPanelGet()
	{
	   return secondPanel;
	}
	[SpecialName]
	public void SecondPanelSet(Panel _value)
	{
		secondPanel = _value;
	}
	#region Constructors
	public gEC()
	{
	}
	#endregion Constructors
	}
}
