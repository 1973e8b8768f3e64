/*
 * Static helpers for editing data bindings: listing bindable field names of a data source through
 * a control's BindingContext, listing candidate data sources from the converter of the control's
 * DataSource property, and placing a popup form below a control within the screen's working area.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

internal class DataSourceHelper
{
	/// <summary>
	/// Needs a property named "DataSource" on the control; a null dataSource falls back to that
	/// property's current value. Float, double, DateTime, Int16/32/64, string and decimal
	/// properties are listed by display name. Any other property is treated as a nested list, and
	/// its scalar children are listed as "Parent.Child", for example "Orders.Amount". Returns null
	/// rather than an empty array.
	/// </summary>
	public static string[] GetDataFields(Control control, object dataSource)
	{
		ArrayList fieldNames = new ArrayList();

		if (control != null)
		{
			PropertyDescriptor dataSourcePD = TypeDescriptor.GetProperties(control)["DataSource"];

			if (dataSourcePD != null)
			{
				object refDataSource = dataSource == null ? dataSourcePD.GetValue(control) : dataSource;

				if (refDataSource != null) 
				{
					// NOTE: 
					// We want to allow display and assignment of data members
					// on any data type, not only DataSets!

					BindingManagerBase cm = control.BindingContext[refDataSource, ""];

					if (cm != null)
					{
						try
						{
							PropertyDescriptorCollection oPDC = cm.GetItemProperties();

							foreach (PropertyDescriptor oPD in oPDC)
							{
								try
								{
									if (oPD.PropertyType == typeof(float) ||
										oPD.PropertyType == typeof(double) ||
										oPD.PropertyType == typeof(DateTime) ||
										oPD.PropertyType == typeof(System.Int16) ||
										oPD.PropertyType == typeof(System.Int32) ||
										oPD.PropertyType == typeof(System.Int64) ||
										oPD.PropertyType == typeof(string) ||
										oPD.PropertyType == typeof(decimal))
									{
										fieldNames.Add(oPD.DisplayName);
										continue;
									}

									// If this lookup or cast throws, only the current property is
									// skipped and the rest keep being listed.
									PropertyDescriptorCollection oSubPDC = ((CurrencyManager)control.BindingContext[refDataSource, oPD.DisplayName]).GetItemProperties();

									foreach (PropertyDescriptor oSubPD in oSubPDC)
									{
										if (oSubPD.PropertyType == typeof(float) ||
											oSubPD.PropertyType == typeof(double) ||
											oSubPD.PropertyType == typeof(DateTime) ||
											oSubPD.PropertyType == typeof(System.Int16) ||
											oSubPD.PropertyType == typeof(System.Int32) ||
											oSubPD.PropertyType == typeof(System.Int64) ||
											oSubPD.PropertyType == typeof(string) ||
											oSubPD.PropertyType == typeof(decimal))
										{
											fieldNames.Add(oPD.DisplayName + "." + oSubPD.DisplayName);
										}
									}
								}
								catch
								{
									if (oPD.PropertyType == typeof(float) ||
										oPD.PropertyType == typeof(double) ||
										oPD.PropertyType == typeof(DateTime)  ||
										oPD.PropertyType == typeof(System.Int16) ||
										oPD.PropertyType == typeof(System.Int32) ||
										oPD.PropertyType == typeof(System.Int64) ||
										oPD.PropertyType == typeof(string) ||
										oPD.PropertyType == typeof(decimal))
									{
										fieldNames.Add(oPD.DisplayName);
									}
								}
							}
						}
						catch
						{
							// A failure outside the per-property handling discards every name
							// gathered, so the method returns null.
							fieldNames.Clear();
						}
					}
				}
			}
		}
		
		return fieldNames.Count > 0 ? (string[])fieldNames.ToArray(typeof(string)) : null;
	}
	
	/// <summary>
	/// Asks the DataSource property's type converter for its standard values in the given designer
	/// context; returns null when there are none.
	/// </summary>
	public static object[] GetDataSources(Control control, ITypeDescriptorContext context)
	{
		ArrayList dataSources = new ArrayList();

		if (control != null)
		{
			PropertyDescriptor dataSourcePD = TypeDescriptor.GetProperties(control)["DataSource"];

			if (dataSourcePD != null)
			{
				ICollection sources = dataSourcePD.Converter.GetStandardValues(context);
				
				if (sources != null)
				{
					dataSources.AddRange(sources);
				}
			}
		}

		return dataSources.Count > 0 ? (object[])dataSources.ToArray(typeof(object)) : null;
	}

	/// <summary>
	/// Places the form just below the control and moves it back inside the working area
	/// horizontally. If it would run past the bottom, it is flipped above the control: with the
	/// control's top at y=700, a form 200 high and the bottom at 768, the form goes to y=500.
	/// </summary>
	public static void RepositionToControl(Control control, Form form)
	{
		if (control != null)
		{
			// Position the form just under the combobox.
			form.Location = control.PointToScreen(new Point(0, control.Height));
			
			// Make sure it's in bounds.
			Rectangle wa = Screen.GetWorkingArea(control);
			
			if (form.Location.X < wa.Left) 
			{
				form.Location = new Point(wa.Left, form.Location.Y);
			}
			
			if (form.Location.X + form.Size.Width > wa.Right) 
			{
				form.Location = new Point(wa.Right - form.Size.Width, form.Location.Y);
			}
			
			if (form.Location.Y + form.Size.Height > wa.Bottom) 
			{
				Point pt = control.PointToScreen(new Point(0,0));
				form.Location = new Point(form.Location.X, pt.Y - form.Size.Height);
			}
		}
	}
}
