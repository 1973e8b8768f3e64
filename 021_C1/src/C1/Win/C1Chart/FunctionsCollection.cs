using System;
using System.Collections;
using System.ComponentModel;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Represents a collection of objects that inherit from the FunctionBase class.
	/// </summary>
	[
	Editor(typeof(FunctionsCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))
	]
	public class FunctionsCollection : System.Collections.CollectionBase, ITypeNameResolver
	{
		/// <summary>
		/// Reference to the chart's data object (needed for notification).
		/// </summary>
		private ChartData m_chartData = null;
		// end of private data

		#region C1ChartSerialization
		internal ChartData Owner
		{
			get { return m_chartData; }
			set 
			{ 
				// Attaching to chart data recompiles every function, because compiled code depends
				// on settings reachable through the owner.
				m_chartData = value;
				if (m_chartData != null)
					RecompileAll();
			}
		}

		/// <summary>
		/// Do create new instances, needed for Xml serialization.
		/// </summary>
		internal FunctionsCollection()
		{
		}

		#region conversion
		/// <summary>
		/// Converts typeof(member) to string. Called from internal serialization routine.
		/// </summary>
		/// <param name="member">Instance to convert.</param>
		/// <returns>String presentation of the series or empty string.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public string TypeToString(Object member)
		{
			// Only these two types are known to serialization. Any other type maps to an empty
			// string, and StringToType returns null for it.
			if (member is YFunction) return "YFunction";
			if (member is ParametricFunction) return "ParametricFunction";
			return string.Empty;
		}
		/// <summary>
		/// Converts series type's string presentation to its real type.
		/// </summary>
		/// <param name="memberType">Series type's string presentation.</param>
		/// <returns>Type presented by string.</returns>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Browsable(false)]
		public Type StringToType(string memberType)
		{
			switch (memberType)
			{
				case "YFunction": return typeof(YFunction);
				case "ParametricFunction": return typeof(ParametricFunction);
				default: return null;
			}
		}
		#endregion
		
		#endregion

		#region Helper Functions used when adding new items
		private string GetUniqueLabel()
		{
			string label = "";
			// Tries "Function 0", "Function 1" and so on until the label is unused.
			for(int i=0; ;i++)
			{
				string labelTest = "Function " + i.ToString();
				bool unique = true;
				// Every item is checked, including hidden ones, so a hidden function's label is
				// not reused.
				for (int j=0; j<Count; j++) // Get all items (even those not shown)
				{
					if ((this[j] != null) && (this[j].Label == labelTest))
					{
						unique = false;
						break;
					}
				}
				// After Int16.MaxValue attempts the label is accepted even if it is taken, so the
				// loop always ends.
				if (unique || (i>=Int16.MaxValue))
				{
					label = labelTest;
					break;
				}
			}
			return label;
		}
		#endregion

		#region List
		/// <summary>
		/// Gets or sets the FunctionBase at a particular index.
		/// </summary>
		/// <returns>The object of type FunctionBase at the specified index.</returns>
		public FunctionBase this[int i]
		{
			get{ return (FunctionBase)List[i]; }
		}
		/// <summary>
		/// Adds a FunctionBase to the end of the collection.
		/// </summary>
		/// <param name="f">The FunctionBase to be added to the end of the collection.</param>
		/// <returns>The position at wich the series is added in the collection.</returns>
		public int Add(FunctionBase f)
		{
			// An empty label is filled in automatically. A label that is set is kept even if it
			// duplicates another one.
			if (f.Label.Length==0)
				f.Label = GetUniqueLabel();
			return List.Add(f);
		}
		/// <summary>
		/// Inserts a FunctionBase into the collection at the specified index.
		/// </summary>
		/// <param name="index">The index of the position in the collection where the FunctionBase will be inserted.</param>
		/// <param name="f">The FunctionBase to be inserted.</param>
		public void Insert(int index, FunctionBase f)
		{
			// Insert does not assign a label, unlike Add.
			List.Insert(index, f);
		}
		/// <summary>
		/// Removes the first occurrence of a specific FunctionBase from the collection.
		/// </summary>
		/// <param name="f">The FunctionBase to remove from the collection.</param>
		public void Remove(FunctionBase f)
		{
			List.Remove(f);
		}
		/// <summary>
		/// Determines whether an element is in the collection.
		/// </summary>
		/// <param name="f">The FunctionBase to locate in the collection.</param>
		/// <returns>true if the series is found in the collection; otherwise, false.</returns>
		public bool Contains(FunctionBase f)
		{
			return List.Contains(f);
		}

		/// <summary>
		/// Copies the elements of the collection to an array.
		/// </summary>
		/// <param name="array">The one-dimensional array that is the destination of the elements copied from the collection.</param>
		/// <param name="index">The zero-based index of array at which copying begins.</param>
		public void CopyTo(FunctionBase[] array, int index)
		{
			List.CopyTo(array, index);
		}

		/// <summary>
		/// Returns the zero-based index of the first occurrence of a series in the collection.
		/// </summary>
		/// <param name="f">The FunctionBase to locate in the collection.</param>
		/// <returns>The zero-based index of the first occurrence of value within the entire, if found; otherwise, –1.</returns>
		public int IndexOf(FunctionBase f)
		{
			return List.IndexOf(f);
		}

		#endregion
		#region internal methods

		internal void PaintAll(System.Drawing.Graphics g)
		{
			foreach(object f in this)
				((FunctionBase)f).Draw(g);
		}

		internal void PaintByDataMode(System.Drawing.Graphics g, bool overdata)
		{
			// Called once for each layer: functions drawn over the data and functions drawn
			// beneath it.
			foreach (FunctionBase f in this)
				if (f.PlotOverData == overdata && f.Visible)
					f.Draw(g);
		}

		internal void RecompileAll()
		{
			foreach(object f in this)
				((FunctionBase)f).Recompile();
		}

		// attaches the inserted function to this collection
		protected override void OnInsert(int index, object value)
		{
			FunctionBase sb = value as FunctionBase;
			// Items are linked back to the collection before insertion; anything that is not a
			// FunctionBase is inserted without the link.
			if (sb != null)
				sb.Functions = this;
			base.OnInsert(index, value);
		}

		/// <summary>
		/// Performs additional custom processes when a new element is added to the collection.
		/// </summary>
		/// <remarks>
		/// <para>This method is called during execution of the Add methods.</para>
		/// </remarks>
		protected override void OnInsertComplete(int index, System.Object value)
		{
			base.OnInsertComplete(index, value);
			// Every change to the collection notifies the chart data. Nothing is notified while no
			// owner is attached.
			NotifyChanges();
		}

		/// <summary>
		/// Performs additional custom processes when removing a value from the collection.
		/// </summary>
		/// <remarks>
		/// <para>This method is called during execution of the Remove methods.</para>
		/// </remarks>
		protected override void OnRemoveComplete(int index, System.Object value)
		{
			base.OnRemoveComplete(index, value);
			NotifyChanges();
		}

		/// <summary>
		/// Performs additional custom processes when clearing the collection.
		/// </summary>
		/// <remarks>
		/// <para>This method is called during execution of the Clear method.</para>
		/// </remarks>
		protected override void OnClearComplete()
		{
			base.OnClearComplete();
			NotifyChanges();
		}

		/// <summary>
		/// Performs additional custom processes after replacing a value in the collection.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete(index, oldValue, newValue);
			NotifyChanges();
		}
		#endregion
		#region methods
		internal void NotifyChanges()
		{
			if (m_chartData!=null)
				m_chartData.NotifyChanges();
		}
		/// <summary>
		/// Creates a new YFunction and add it to the end of the collection.
		/// </summary>
		/// <returns>The newly created YFunction object.</returns>
		internal YFunction AddNewYFunction()
		{
			// The constructor argument is true when there is no web chart. This requires Owner to
			// be set, or the call throws.
			YFunction newObject = new YFunction(Owner.ParentChart.m_webChart == null);
			Add(newObject);
			return newObject;
		}
		/// <summary>
		/// Creates a new ParametricFunction and add it to the end of the collection.
		/// </summary>
		/// <returns>The newly created ParametricFunction object.</returns>
		internal ParametricFunction AddNewParametricFunction()
		{
			ParametricFunction newObject = new ParametricFunction(Owner.ParentChart.m_webChart == null);
			Add(newObject);
			return newObject;
		}
		/// <summary>
		/// Each function widens the bounds through ExpandRangeLog; the name refers to the x bounds.
		/// </summary>
		internal void ComputeXBounds(ref double xMin, ref double yMin, ref double xMax, ref double yMax)
		{
			foreach (object f in this)
				((FunctionBase)f).ExpandRangeLog(ref xMin, ref yMin, ref xMax, ref yMax);

			// NaN x bounds fall back to a one-unit range. For example, xMax 5 with a NaN xMin
			// gives 4..5, and when both are NaN the range is 0..1.
			if (double.IsNaN(xMin) && double.IsNaN(xMax))
			{
				xMin = 0;
				xMax = 1;
			}
			if (double.IsNaN(xMin))
				xMin = xMax - 1;
			if (double.IsNaN(xMax))
				xMax = xMin + 1;
			// Sentinel bounds that no function widened become 0.1..1, which stays positive, as
			// required by the log-range expansion used here.
			if (xMin == Double.MaxValue && xMax == Double.MinValue)
			{
				xMin = 0.1;
				xMax = 1;
			}
			if (yMin == Double.MaxValue && yMax == Double.MinValue)
			{
				yMin = 0.1;
				yMax = 1;
			}
		}
		/// <summary>
		/// This uses the linear ExpandRange. Here the y fallback is 0..1, since the range need not
		/// stay positive, and x sentinels are not replaced.
		/// </summary>
		internal void ComputeYBounds(ref double xMin, ref double yMin, ref double xMax, ref double yMax)
		{
			foreach (object f in this)
				((FunctionBase)f).ExpandRange(ref xMin, ref yMin, ref xMax, ref yMax);

			if (double.IsNaN(xMin) && double.IsNaN(xMax))
			{
				xMin = 0;
				xMax = 1;
			}
			if (double.IsNaN(xMin))
				xMin = xMax - 1;
			if (double.IsNaN(xMax))
				xMax = xMin + 1;
			if (yMin == Double.MaxValue && yMax == Double.MinValue)
			{
				yMin = 0;
				yMax = 1;
			}
		}
		#endregion
	}
}
