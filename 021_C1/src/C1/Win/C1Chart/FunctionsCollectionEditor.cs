using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.C1Chart;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using C1.Win.C1ChartBase;
using ArrayList = System.Collections.ArrayList;


namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides user interface for editing the FunctionCollection class.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class FunctionsCollectionEditor : c1CollectionEditor
	{
		/// <summary>
		/// Initializes a new instance of a a FunctionCollectionEditor.
		/// </summary>
		public FunctionsCollectionEditor() : base(typeof(FunctionsCollection)) {}
		
		protected override Type[] CreateNewItemTypes()
		{
      // The dialog offers two item types: a Y function and a parametric function.
      return new Type[] { typeof(YFunction), typeof(ParametricFunction) };
		}
    /// <summary>
    /// Creates new instance of object
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    protected override object CreateInstance(Type type)
    {
      // For a FunctionsCollection the typed factory methods are used. Other owners are searched by
      // reflection for a non-public method of the same name, and the base factory is used when
      // none is found.
      if (m_value != null)
      {
        if (m_value is FunctionsCollection)
        {
          FunctionsCollection col = (FunctionsCollection)m_value;
          if (type.Equals(typeof(YFunction)))
            return col.AddNewYFunction();
          if (type.Equals(typeof(ParametricFunction)))
            return col.AddNewParametricFunction();
        }
        else
        {
          // Any type other than YFunction is treated as parametric here.
          string property_name = type.Equals(typeof(YFunction)) ? "AddNewYFunction" : "AddNewParametricFunction";
          MethodInfo mi = m_value.GetType().GetMethod(property_name, BindingFlags.NonPublic | BindingFlags.Instance);
          if (mi != null)
            return mi.Invoke(m_value, null);
        }
      }
      return base.CreateInstance(type);
    }

    public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider,
			object value)
		{
			// Takes a snapshot before the dialog opens; OnCancelButtonClick restores it.
			this.SaveItems(value);
			return base.EditValue (context, provider, value);
		}

		protected override void OnEditObjectChanged(object value)
		{
			if(value != null && value is FunctionsCollection)
				((FunctionsCollection)value).NotifyChanges();
		}

    protected override bool CanRemoveInstance(object inst)
    {
      // For chart designer we need update the Functions collection to have the designer work properly.
      if (Environment.Version.Major < 2 && m_value is FunctionsCollection && inst is FunctionBase)
        ((FunctionsCollection)m_value).Remove((FunctionBase)inst);

      // Always returns true, so every function can be removed.
      return true;
    }

    protected override void OnCancelButtonClick(object sender, System.EventArgs e)
    {
      RestoreItems(m_value);
    }

    /// <summary>
    /// Destroys the specified object instance when it is removed
    /// from the collection.
    /// </summary>
    /// <param name="inst">
    /// The object reference to destroy.
    /// </param>
    protected override void DestroyInstance(object inst)
    {
      base.DestroyInstance (inst);
      // Clears the label of a removed function.
      if(inst is FunctionBase)
        ((FunctionBase)inst).Label = "";
    }
	}
}
