/*
 * Control that keeps a back-link to its owning context and collects the toolkit controls handed to
 * AddControl in a list created by the constructor.
 */
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal class PvlControlHost : System.Windows.Forms.Control 
	{
			
			public PvlControlHost(System.Windows.Forms.Control parent)
			{
				pvlControls = new TObjectList<object>() ;
			}

			public void AddControl(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl control)
			{
				pvlControls.Add(control);
			}

			internal PvlContextWinForms context ;
			internal LorlaRel.RTL.TObjectList<object> pvlControls;

	}

}
