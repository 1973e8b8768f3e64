/*
 * Unsafe callback that receives one raw data pointer and returns nothing.
 */
namespace Internal {
    internal unsafe delegate void DataCallback(void* _data);
} // namespace
