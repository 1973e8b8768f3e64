/*
 * Declares an unsafe delegate that receives one untyped data pointer and returns nothing.
 */
#pragma warning disable 1591

namespace Internal
{
  internal unsafe delegate void DataCallback( void*   _data );
}
