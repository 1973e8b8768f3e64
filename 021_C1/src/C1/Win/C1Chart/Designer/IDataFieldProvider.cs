using System;
using System.ComponentModel;


namespace C1.Win.C1Chart.Designer
{
	/// <summary>
	/// Defines interface that may be used to provide string representations of data fields from data source.
	/// </summary>
	[Browsable(false), EditorBrowsable(EditorBrowsableState.Never)]
	public interface IDataFieldProvider
	{
		/// <summary>
		/// Gets an array of field names for passed datasource.
		/// </summary>
		/// <param name="dataSource">Provides structure with field names.</param>
		/// <returns>Array of field names.</returns>
		/// <remarks>When data source is not specified or not a connected object then the Fields collection of the parent group is used.</remarks>
		string[] GetFieldNames(object dataSource);

		/// <summary>
		/// Should be called every time data source was bound new fields.
		/// </summary>
		void FieldNamesChanged();
	}
}
