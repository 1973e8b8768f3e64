using System;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel;
using System.Reflection.Emit;
using System.Windows.Forms;
using System.Drawing.Design;
using System.CodeDom;
using System.CodeDom.Compiler;

namespace C1.Win.C1Chart.Designer
{
	#region Designer services

	/// <summary>
	/// Defines the interface to provide support for invocation the Chart Wizard.
	/// </summary>
	public interface IChartDesigner
	{
		/// <summary>
		/// The object that provides "Chart Wizard" UI.
		/// </summary>
		object DesignerUIObject{get;}

		/// <summary>
		/// Gets the selected data source.
		/// </summary>
		/// <param name="component">The component which properties holds data source.</param>
		/// <param name="DataSourceName">The name of the property that holds data source.</param>
		/// <returns>An instance of the data source if it retrievable otherwise null.</returns>
		object GetSelectedDataSource(IComponent component,string DataSourceName);

		/// <summary>
		/// Calls ShowDialog method of the Form object cast to PadDesignerMessageFilter type.
		/// </summary>
		/// <param name="parent">The owner object.</param>
		/// <param name="frm">The form to display.</param>
		/// <returns>Returns the dialog result.</returns>
		DialogResult ShowDialog(object parent, Form frm);

		/// <summary>
		/// Updates the chart designer UI accordingly to the selected group and series.
		/// </summary>
		/// <param name="groupOrder">The index of group from the Internal ObjectModel.</param>
		/// <param name="seriesIndex">The index of  series from a group in the Internal ObjectModel.</param>
		void UpdateDesignerUI(int groupOrder, int seriesIndex);
		
		/// <summary>
		/// Gets requested service from designer document.
		/// </summary>
		/// <param name="type">The type of service object being requested.</param>
		/// <returns>An instance of the requested service.</returns>
		object GetServiceInternal(Type type);
	}
	#endregion
}
