/*
 * Event data carrying a column, set once by the constructor.
 */
using System;

internal class ColumnEventArgs : EventArgs
{
    private C1.Win.GaldaTia.C1DataColumn column;

    internal ColumnEventArgs(C1.Win.GaldaTia.C1DataColumn column)
	{
		this.column = column;
	}
}
