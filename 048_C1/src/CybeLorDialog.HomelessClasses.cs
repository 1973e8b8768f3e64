/*
 * Two small holders: StringPair keeps two strings side by side, and ColumnEventArgs carries the
 * column that C1DataColumn passes when it raises its change event.
 */
using System;

internal class StringPair
{
    internal string First;
    internal string Second;
    internal StringPair(string first, string second) {
        this.First = first;
        this.Second = second;
    }
}

internal class ColumnEventArgs : EventArgs
{
    private C1.Win.CybeLor.C1DataColumn column;
    
    internal ColumnEventArgs(C1.Win.CybeLor.C1DataColumn column) {
        this.column = column;
    }
}
