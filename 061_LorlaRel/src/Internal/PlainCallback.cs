/*
 * Declares a delegate taking no arguments and returning nothing, shaped like ActionCallback.
 */
#pragma warning disable 1591

namespace Internal
{
  internal delegate void PlainCallback();
}
