#pragma warning disable 1591
namespace Internal
{

  [System.CLSCompliant(false)]
  internal struct InfoQueryParams
  {
    /// <summary>
    /// The fields from ParamName to ReturnedSizePtr mirror the arguments of a native device
    /// information query, in call order.
    /// </summary>
    internal uint  ParamName;      /** Type of device information to get. */
    internal System.IntPtr  Device;      /** Device for which information is queried. */
    /// <summary>
    /// ValueSize bounds the write through Value, so the buffer at Value must be at least this many
    /// bytes.
    /// </summary>
    internal uint  ValueSize;      /** Size in bytes of the param_value field. */
    internal System.IntPtr  Value;      /** Memory address where the call is expected to return device information;
                           if NULL the call ignores this field. */
    internal uint  ReturnedSize;      /** Actual size in bytes of data copied to param_value. */
    /// <summary>
    /// ReturnedSize receives the byte count actually written, which may be smaller than ValueSize.
    /// </summary>
    internal System.IntPtr  ReturnedSizePtr;         /** Memory address where the call is expected to return the actual size in bytes of data copied to param_value;
                                        if NULL the call ignores this field. */
    internal uint  Param1;
    /// <summary>
    /// Each ParamN value is stored directly before its matching PointerN value, following the same
    /// size/pointer layout as the query fields above.
    /// </summary>
    internal System.IntPtr  Pointer1;
    internal uint  Param2;
    internal System.IntPtr  Pointer2;
    internal uint  Param3;
    internal System.IntPtr  Pointer3;
    internal uint  Param4;
    internal System.IntPtr  Pointer4;
  }
}
