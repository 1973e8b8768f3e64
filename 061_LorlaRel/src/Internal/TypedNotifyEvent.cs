/*
 * Notification delegate carrying an int type code along with standard EventArgs.
 */
using System;
using System.Windows.Forms;

namespace Internal {
	internal delegate void TypedNotifyEvent (
		int _type ,
		System.EventArgs _args
	) ;
}
