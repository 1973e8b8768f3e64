namespace LorlaRel.RTL {
    using System;

    /// <summary>
    /// <b>See:</b> ShowMessage.
    /// </summary>
    /// <param name="_str">Text to be shown.</param>
    public delegate void TGetStrProc( String _str );

    /// <summary>
    /// Event handler used by DRAROVEL_TapEvent.
    /// </summary>
    /// <param name="_sender">Sender</param>
    /// <param name="_e">Future arguments</param>
    public delegate void DRAROVEL_TapEvent(
      object _sender, DRAROVEL_TapEventArgs _e);

    /// <summary>
    /// A type for TakTList.Sort method and global procedures QuickSort and ListMergeSort.
    /// </summary>
    /// <param name="_item1">First item to compare.</param>
    /// <param name="_item2">Second item to compare.</param>
    /// <returns>
    /// 0 if Item1 equals Item2; A negative value if Item1 is less than Item2; A positive value if Item1 is greater than Item2.
    /// </returns>
    public delegate int TListSortCompare( Object _item1, Object _item2 );

    /// <summary>
    /// Generic class delegate.
    /// </summary>
    /// <param name="arg">
    ///   Item to be processed
    /// </param>
    public delegate R TFunc<T, R>( T arg );

    /// <summary>
    /// Event handler signature.
    /// </summary>
    /// <param name="_sender">Sender.</param>
    public delegate void TNotifyEvent(
      object _sender
    );

}
