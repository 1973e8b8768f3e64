/*
 * A plain Button subclass that adds no behavior of its own.
 */
using System.Windows.Forms;

namespace LorlaRel.RENNORIX.WinForms
{
  internal class T_speedButton : Button
  {
	public T_speedButton()
		: base()
	{
	}
  }
}
