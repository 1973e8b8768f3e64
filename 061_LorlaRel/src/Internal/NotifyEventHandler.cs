/*
 * Event handler signature that takes a sender object and EventArgs.
 */
namespace Internal
{
    using System;

    internal delegate void NotifyEventHandler(object _sender,System.EventArgs _args);
}
