/*
 * Base type for theme background brushes that round-trip through a line-based text form. A static
 * registry maps each concrete brush type to a name and each name to a factory. GetThemeName writes
 * that name first and then lets the subclass write its fields. TryParseBrush reads the name back,
 * builds a brush through the factory and lets it read the remaining lines.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

internal abstract class ThemeBrush : ICloneable
{
	/// <summary>
	/// Filled once in the static constructor and only read afterwards. The two tables must stay in
	/// step, or a name that was written could not be parsed back.
	/// </summary>
	private static readonly Dictionary<Type, string> BrushTypeNames = new Dictionary<Type, string>();
	private static readonly Dictionary<string, BrushFactory> BrushCreators = new Dictionary<string, BrushFactory>();

	private delegate ThemeBrush BrushFactory();

	static ThemeBrush()
	{
		AddBrush(typeof(ThemeSolidBrush), "ThemeSolidBrush",
			delegate { return new ThemeSolidBrush(); });
		AddBrush(typeof(LinearGradientSettings), "ThemeTwoColorLinearBrush",
			delegate { return new LinearGradientSettings(); });
		AddBrush(typeof(InterpolatedLinearGradientSettings), "ThemeMultiColorLinearBrush",
			delegate { return new InterpolatedLinearGradientSettings(); });
		AddBrush(typeof(RadialGradientSettings), "ThemeTwoColorRadialBrush",
			delegate { return new RadialGradientSettings(); });
		AddBrush(typeof(InterpolatedRadialGradientSettings), "ThemeMultiColorRadialBrush",
			delegate { return new InterpolatedRadialGradientSettings(); });
	}

	/// <summary>
	/// Dictionary.Add throws on a repeated type or name. Inside the static constructor, that
	/// surfaces as a TypeInitializationException on first use.
	/// </summary>
	private static void AddBrush(Type brushType, string brushTypeName, BrushFactory creator)
	{
		BrushTypeNames.Add(brushType, brushTypeName);
		BrushCreators.Add(brushTypeName, creator);
	}

	/// <summary>
	/// Activator needs a public parameterless constructor on every concrete brush. State is then
	/// copied by the subclass's CopyFrom.
	/// </summary>
	public ThemeBrush CloneBrush()
	{
		var clone = (ThemeBrush)Activator.CreateInstance(GetType());
		clone.CopyFrom(this);
		return clone;
	}

	object ICloneable.Clone()
	{
		return CloneBrush();
	}

	#region Serialization

	#region Serialize

	/// <summary>Serializes this object to a string.</summary>
	/// <returns>string value.</returns>
	public string GetThemeName()
	{
		var sb = new SettingsTextBuffer();
		// A subclass that is not registered in the static constructor throws KeyNotFoundException
		// here.
		sb.Add(BrushTypeNames[GetType()]);
		WriteTo(sb);
		return sb.GetText();
	}

	protected abstract void WriteTo(SettingsTextBuffer sb);
	#endregion Serialize

	#region Deserialize

	/// <summary>Creates a brush from its serialized string.</summary>
	/// <param name="s">String to be deserialized.</param>
	/// <param name="brush">The deserialized brush, or null on failure.</param>
	/// <returns>True if the string was parsed successfully.</returns>
	public static bool TryParseBrush(string s, out ThemeBrush brush)
	{
		// brush stays null on every failure path: no first line, an unknown name, or a ReadFrom
		// that rejects the rest.
		brush = null;
		var reader = new SettingsTextBuffer(s);
		if (!reader.ReadLine())
		{
			return false;
		}
		BrushFactory creator;
		if (!BrushCreators.TryGetValue(reader.CurrentLine, out creator))
		{
			return false;
		}
		var b = creator();
		if (!b.ReadFrom(reader))
		{
			return false;
		}
		brush = b;
		return true;
	}

	protected abstract bool ReadFrom(SettingsTextBuffer reader);
	#endregion Deserialize

	#endregion Serialization

	public abstract void CopyFrom(ThemeBrush brush);

	public abstract System.Drawing.Brush CreateBrush(Rectangle bounds);

	public abstract bool IsGradient();

	#region Comparison
	/// <summary>
	/// Two nulls are equal and a single null is unequal. Otherwise the subclass's Equals decides.
	/// </summary>
	public static bool AreEqual(ThemeBrush a, ThemeBrush b)
	{
		if (a == null && b == null)
		{
			return true;
		}
		if ((a == null && b != null) || (a != null && b == null))
		{
			return false;
		}
		// both a and b are not null here
		return a.Equals(b);
	}
	#endregion Comparison
}

internal abstract class ThemeGradientBrush : ThemeBrush
{
	public override bool IsGradient()
	{
		return true;
	}
}
