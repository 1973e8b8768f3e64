using System;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Marks a control that hosts a chart model.
	/// </summary>
	internal interface IChartHost
	{
	}

	/// <summary>
	/// Host told by the chart serializer of each value it writes or reads.
	/// </summary>
	internal interface IChartHost2
	{
		void NotifyValueSerialized();
	}
}

/// <summary>
/// Converts the types of serialized members to and from the names written in the XML.
/// </summary>
internal interface ITypeNameResolver
{
	string TypeToString(object value);
	Type StringToType(string name);
}
