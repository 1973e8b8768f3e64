/*
 * Declares attributes that attach serialization settings to fields, properties and classes; each
 * one only stores its constructor arguments for later reflection. Most are empty markers whose
 * presence alone is the signal. SerializationTypeAttribute holds one enum value, and
 * SerializationOptionsAttribute and ClassSerializationAttribute each hold two flags, the former
 * also holding name/type pairs. SerializedNameAttribute holds either a name or an enabled flag
 * with a category. Every attribute here is internal, sealed, allowed once per target and hidden
 * from editor completion.
 */
using System;
using System.ComponentModel;
using C1.TalreNex.Serialization;

/// <summary>
/// Carries no data; only its presence on a field or property matters.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class PlainMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public PlainMarkerAttribute()
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class SerializationTypeAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public SerializationTypeAttribute(C1TypeSerializationEnum serializationType)
    {
        this.serializationType = serializationType;
    }

    /// <summary>
    /// Gives the name of the stored enum value.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public override string ToString()
    {
        return this.serializationType.ToString();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public C1TypeSerializationEnum SerializationType
    {
        get
        {
            return this.serializationType;
        }
    }

    private C1TypeSerializationEnum serializationType;
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class SerializationOptionsAttribute : Attribute
{
    /// <summary>
    /// Passes a null array through the params parameter, so Names and Types stay null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public SerializationOptionsAttribute(bool firstFlag, bool secondFlag) : this(firstFlag, secondFlag, null)
    {
    }

    /// <summary>
    /// Takes name/type pairs flattened into one array in name, type order: ("Width", typeof(int),
    /// "Height", typeof(float)) yields Names {"Width", "Height"} and Types {int, float}. An odd
    /// count throws ArgumentException, and an element in the wrong slot fails its cast with
    /// InvalidCastException. Null or empty input leaves both arrays null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public SerializationOptionsAttribute(bool firstFlag, bool secondFlag, params object[] namesAndTypes)
    {
        this.firstFlag = firstFlag;
        this.secondFlag = secondFlag;
        if (namesAndTypes != null && namesAndTypes.Length != 0)
        {
            if (namesAndTypes.Length % 2 != 0)
            {
                throw new ArgumentException();
            }
            this.names = new string[namesAndTypes.Length / 2];
            this.types = new Type[namesAndTypes.Length / 2];
            for (int i = 0; i < this.names.Length; i++)
            {
                this.names[i] = (string)namesAndTypes[i * 2];
                this.types[i] = (Type)namesAndTypes[i * 2 + 1];
            }
        }
    }

    /// <summary>
    /// Wraps a single name/type pair with both flags false, giving one-element Names and Types
    /// arrays even when name or type is null.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public SerializationOptionsAttribute(string name, Type type) : this(false, false, new object[]
    {
        name,
        type
    })
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool FirstFlag
    {
        get
        {
            return this.firstFlag;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool SecondFlag
    {
        get
        {
            return this.secondFlag;
        }
    }

    /// <summary>
    /// Returns the stored array itself, so changes made through it change the attribute's data; it
    /// is null when no pairs were given.
    /// </summary>
    public string[] Names
    {
        get
        {
            return this.names;
        }
    }

    /// <summary>
    /// Runs parallel to Names: the entry at each index is the type paired with the name at the same
    /// index.
    /// </summary>
    public Type[] Types
    {
        get
        {
            return this.types;
        }
    }

    private bool firstFlag;

    private bool secondFlag;

    private string[] names;

    private Type[] types;
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class MemberMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public MemberMarkerAttribute()
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
internal sealed class ClassSerializationAttribute : Attribute
{
    /// <summary>
    /// Leaves secondFlag at its default of false.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ClassSerializationAttribute(bool firstFlag)
    {
        this.firstFlag = firstFlag;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public ClassSerializationAttribute(bool firstFlag, bool secondFlag)
    {
        this.firstFlag = firstFlag;
        this.secondFlag = secondFlag;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool FirstFlag
    {
        get
        {
            return this.firstFlag;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool SecondFlag
    {
        get
        {
            return this.secondFlag;
        }
    }

    private bool firstFlag;

    private bool secondFlag;
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class FieldMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public FieldMarkerAttribute()
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class ValueMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public ValueMarkerAttribute()
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class IgnoreMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IgnoreMarkerAttribute()
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class FlagMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public FlagMarkerAttribute()
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class TagMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public TagMarkerAttribute()
    {
    }
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class SerializedNameAttribute : Attribute
{
    /// <summary>
    /// Leaves Name and Category null and IsEnabled false; each of the other constructors sets only
    /// the values it takes as arguments.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public SerializedNameAttribute()
    {
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public SerializedNameAttribute(string name)
    {
        this.name = name;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public SerializedNameAttribute(bool isEnabled, string category)
    {
        this.isEnabled = isEnabled;
        this.category = category;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public string Name
    {
        get
        {
            return this.name;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public bool IsEnabled
    {
        get
        {
            return this.isEnabled;
        }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public string Category
    {
        get
        {
            return this.category;
        }
    }

    private string name;

    private bool isEnabled;

    private string category;
}

[EditorBrowsable(EditorBrowsableState.Never)]
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Field, AllowMultiple = false)]
internal sealed class OptionMarkerAttribute : Attribute
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public OptionMarkerAttribute()
    {
    }
}
