/*
 * Base WinForms form holding the state shared by toolkit window adapters: the linked toolkit form,
 * the owner control, a redraw lock count, the measured ppi and ppiFix, and an init flag.
 */
using System.Windows.Forms;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
	internal class PvlFormBase : System.Windows.Forms.Form
	{
			protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract pvlForm;
			protected internal System.Windows.Forms.Control ownerControl;
			protected internal int redrawLockCount;
			protected internal int ppi;
			protected internal float ppiFix;
			protected internal bool initialized;

			public PvlFormBase() : base()
			{
			}

	}
}
