/*
 * Event data with a public Handled flag that a handler can set.
 */
using System;

internal class SerializeEventArgs : EventArgs
{
	public SerializeEventArgs()
	{
	}
	public bool Handled;
}
