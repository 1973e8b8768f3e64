/*
 * On every resize, stretches the two assigned inner panels to this panel's width and gives each a
 * fixed fraction of its height. Nothing is resized until both panels have been assigned through
 * SetLeftPanel and SetRightPanel. The class is hidden from the designer toolbox.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
	/// Panel that sizes its two inner panels in proportion to its own height.
	/// </summary>
	[System.ComponentModel.ToolboxItem(false)]
	internal class SplitterPanel : System.Windows.Forms.Panel
	{

		#region Constructor and Destructor

		public SplitterPanel(
		)
			: base()
		{
		}

		#endregion Constructor and Destructor

		#region Overridden Methods
        protected override void OnResize(EventArgs a)
        {
            // Both panels must be set; if either is missing, the resize changes nothing.
            if (
                (this.GetLeftPanel() != null) &&
                (this.GetRightPanel() != null))
            {
                // For a height of 900, the left panel gets 0.2055… × 900 = 185 and the right panel
                // 0.3011… × 900 = 271. Both values go through RoundS and are cast to int.
                this.GetLeftPanel().Size = new System.Drawing.Size(this.Width, (int)__Global.RoundS(0.20555555555555555 * this.Height));
                this.GetRightPanel().Size = new System.Drawing.Size(this.Width, (int)__Global.RoundS(0.30111111111111111 * this.Height));
            }
        }

		#endregion Overridden Methods

#region DesignerStuff

        public System.Windows.Forms.Panel GetLeftPanel()
        {
                return lazarusSPLeft;
        }

        public void SetLeftPanel(System.Windows.Forms.Panel value)
        {
            lazarusSPLeft = value;
        }
        

        public System.Windows.Forms.Panel GetRightPanel()
        {
                return lazarusSPRight;
        }
       
        public void SetRightPanel(System.Windows.Forms.Panel value)
        {
            lazarusSPRight = value; 
        }
        
#endregion DesignerStuff

        private System.Windows.Forms.Panel lazarusSPLeft;
		private System.Windows.Forms.Panel lazarusSPRight;
		
	}
}
