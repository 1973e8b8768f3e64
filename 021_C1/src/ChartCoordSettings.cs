/*
 * Captures a coordinate holder's X and Y arrays as ';'-joined number strings, and the two column
 * types as a ';'-separated list of names. Constructing it from a holder takes the snapshot.
 * ApplyTo writes the arrays back wholesale, replacing the existing ones, and restores the types.
 */
using System;
using System.ComponentModel;
using C1.Win.C1Chart;

/// <summary>
/// Holds the data of a coordinate series as strings for serialization.
/// </summary>
[TypeConverter(typeof(C1.Win.C1ChartBase.c1ChartTypeConverter))]
internal class ChartCoordSettings
{
    /// <summary>
    /// Removed when names are stored and added back to names without a dot, so "System.Double"
    /// round-trips as "Double".
    /// </summary>
    private const string SystemPrefix = "System.";

    /// <summary>
    /// Holds only the X and Y type names. ApplyTypes writes only as many slots as there are names,
    /// so the PointF slot keeps its value.
    /// </summary>
    private string _types_ = string.Empty;
    private string _string_ = string.Empty;
    private string _string2_ = string.Empty;

    public ChartCoordSettings()
    {
    }

    public ChartCoordSettings(ChartCoordHolder series)
    {
        if (series == null)
            return;

        ChartCoordData data = (ChartCoordData)series.CoordData;
        if (data != null)
        {
            XValues = data.xValues;
            YValues = data.yValues;
            StoreTypes(data);
        }
    }

    public void ApplyTo(ChartCoordHolder series)
    {
        if (series == null)
            return;

        ChartCoordData data = (ChartCoordData)series.CoordData;
        if (data != null)
        {
            data.xValues = XValues;
            data.yValues = YValues;
            ApplyTypes(data);
        }
    }

    private string TypeToName(Type t)
    {
        string name = t.ToString();
        if (name.StartsWith(SystemPrefix))
            name = name.Substring(SystemPrefix.Length);
        return name;
    }

    private Type NameToType(string name)
    {
        string fullName = name;
        if (fullName.IndexOf('.') < 0)
            fullName = SystemPrefix + name;
        // Type.GetType without an assembly-qualified name only finds types in the calling assembly
        // or the core library, and returns null otherwise.
        return Type.GetType(fullName);
    }

    private void ApplyTypes(ChartCoordData data)
    {
        if (_types_ != null && !_types_.Equals(string.Empty))
        {
            string[] names = _types_.Split(new char[] { ';' });
            for (int i = 0; i < names.Length; i++)
            {
                if (i < data.dataTypes.Length)
                    data.dataTypes[i] = NameToType(names[i]);
            }
        }
    }

    private void StoreTypes(ChartCoordData data)
    {
        Type[] types = data.dataTypes;
        _types_ = TypeToName(types[0]) + ";" + TypeToName(types[1]);
    }

    [DefaultValue("")]
    public string XValuesSerialized
    {
        get
        {
            return _string_;
        }
        set
        {
            _string_ = value;
        }
    }

    [DefaultValue("")]
    public string YValuesSerialized
    {
        get
        {
            return _string2_;
        }
        set
        {
            _string2_ = value;
        }
    }

    private string DoubleArrayToString(double[] a)
    {
        return ChartMath.JoinDoubles(a, ';');
    }
    private double[] ToDoubleArray(string s)
    {
        return ChartMath.SplitDoubles(s, ';');
    }

    /// <summary>
    /// Each read parses the string again and returns a new array.
    /// </summary>
    internal double[] XValues
    {
        get
        {
            return ToDoubleArray(_string_);
        }
        set
        {
            _string_ = DoubleArrayToString(value);
        }
    }

    internal double[] YValues
    {
        get
        {
            return ToDoubleArray(_string2_);
        }
        set
        {
            _string2_ = DoubleArrayToString(value);
        }
    }
}
