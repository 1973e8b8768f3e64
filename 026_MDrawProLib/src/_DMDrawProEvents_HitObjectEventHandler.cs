/*
 * Handler signature matching _DMDrawProEvents.HitObject, taking two int coordinates that carry no
 * pixel alias.
 */
namespace MDrawProLib
{
	[System.Runtime.InteropServices.ComVisible(false)]
	[System.Runtime.InteropServices.TypeLibType((short)16)]
	public delegate void _DMDrawProEvents_HitObjectEventHandler(
		[System.Runtime.InteropServices.In()] int X,
		[System.Runtime.InteropServices.In()] int Y);
}
