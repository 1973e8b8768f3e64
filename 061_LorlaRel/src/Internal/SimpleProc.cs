/*
 * Delegate for callbacks that take no arguments and return nothing.
 */
namespace Internal {
	internal delegate void SimpleProc();
}
