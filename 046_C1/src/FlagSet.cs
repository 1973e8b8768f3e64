/*
 * Stores up to 128 boolean flags in two 64-bit halves, can express them as one decimal number, and
 * passes both halves to the native serializer.
 */
using System;
using C1.TalreNex.NativeSerialization;

/// <summary>
/// Because this is a value type, calling Set or RemoveAll on a copy, such as one returned from a
/// property, leaves the original unchanged.
/// </summary>
internal struct FlagSet : IC1NativeSerializable
{
    ulong _v1;
    ulong _v2;

    const int CURRENT_VERSION = 1;
    const int LIC_PROP_V1 = 1;
    const int LIC_PROP_V2 = 2;

    // used in native serialization
    internal bool ShouldSerialize()
    {
        return _v1 != 0 || _v2 != 0;
    }

    public override string ToString()
    {
        return GetInternalValue().ToString();
    }

    public void RemoveAll()
    {
        _v1 = 0;
        _v2 = 0;
    }

    /// <summary>
    /// Indexes 0 to 63 address _v1 and indexes from 64 up address _v2; for example, index 70 tests
    /// bit 6 of _v2.
    /// </summary>
    public bool IsSet(int index)
    {
        if (index >= 64)
        {
            return ((long)_v2 & ((long)1 << (index - 64))) != 0;
        }

        return ((long)_v1 & ((long)1 << index)) != 0;
    }

    public void Set(int index, Boolean newVal)
    {
        if (index >= 64)
        {
            if (newVal)
            {
                _v2 |= (ulong)1 << (index - 64);
            }
            else
            {
                _v2 &= ~((ulong)1 << (index - 64));
            }
        }
        else
        {
            if (newVal)
            {
                _v1 |= (ulong)1 << index;
            }
            else
            {
                _v1 &= ~((ulong)1 << index);
            }
        }
    }

    /// <summary>
    /// Example: with _v2 = 1 and _v1 = 5 this returns ulong.MaxValue + 5.
    /// </summary>
    public decimal GetInternalValue()
    {
        if (_v2 > 0)
        {
            // v1 + ulong.MaxValue * v2

            return ((decimal)_v1) + decimal.Multiply((decimal)_v2, ulong.MaxValue);
        }

        return (decimal)_v1;
    }

    /// <summary>
    /// Inverse of GetInternalValue: for ulong.MaxValue + 5, the division truncates to 1 when cast
    /// and the remainder is 5.
    /// </summary>
    public void SetInternalValue(decimal newValue)
    {
        if (newValue > ulong.MaxValue)
        {
            // upper default.
            _v2 = (ulong)(newValue / ulong.MaxValue);
            _v1 = (ulong)(newValue % ulong.MaxValue);
        }
        else
        {
            // lower default
            _v2 = 0;
            // Values up to ulong.MaxValue fit in _v1 alone; the cast drops any fractional part.
            _v1 = (ulong)newValue;
        }
    }

    void IC1NativeSerializable.Serialize(NativeWriter w)
    {
        // Field 1 holds _v1 and field 2 holds _v2, the same numbers Deserialize switches on.
        w.WriteUInt64FieldIfChanged(LIC_PROP_V1, _v1, 0);
        w.WriteUInt64FieldIfChanged(LIC_PROP_V2, _v2, 0);
    }

    /// <summary>
    /// Reads fields until the flag is false. A half that is not present keeps its current value.
    /// </summary>
    void IC1NativeSerializable.Deserialize(NativeReader r)
    {
        while (r.ReadFlag())
        {
            switch (r.Position)
            {
                case LIC_PROP_V1:
                    _v1 = r.ReadUInt64();
                    break;
                case LIC_PROP_V2:
                    _v2 = r.ReadUInt64();
                    break;
            }
        }
    }
}
