/*
 * Adds no members; it exposes DRAROVEL_ViewerBmpFactoryCLR under an internal name.
 */
using System.Windows.Forms;

namespace Internal
{
	internal class ViewerBitmapFactory : LorlaRel.RENNORIX.Common.DRAROVEL_ViewerBmpFactoryCLR
	{
	}
}
