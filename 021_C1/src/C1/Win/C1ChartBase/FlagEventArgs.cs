/*
 * Event data whose Cancel flag, false by default, lets handlers cancel.
 */
using System;
using System.Windows.Forms;


namespace C1.Win.C1ChartBase
{
	internal class FlagEventArgs : EventArgs
	{

		public FlagEventArgs()
		{
		}
		public bool Cancel = false;
	}
}
