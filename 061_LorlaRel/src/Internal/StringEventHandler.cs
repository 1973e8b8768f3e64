/*
 * Event-style callback that takes a sender object and a string.
 */
namespace Internal {
    internal delegate void StringEventHandler ( object _sender, string _string ) ;
} // namespace
