namespace C1.Win.GaldaTia.Util
{
	/// <summary>
	/// drop down editor that lets user pick NumberFormat
	/// </summary>
	public class NumberFormatTypeEditor : System.Drawing.Design.UITypeEditor
	{
		/// <summary>
		/// Kept in a field so the list box click handler can close the drop-down.
		/// </summary>
		System.Windows.Forms.Design.IWindowsFormsEditorService edSvc;

		/// <summary>
		/// required Ctor
		/// </summary>
		public NumberFormatTypeEditor()
		{
		}

		/// <summary>
		/// use a drop down combobox editor
		/// </summary>
		public override System.Drawing.Design.UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{
			if ((context != null) && (context.Instance != null)) 
			{
				return System.Drawing.Design.UITypeEditorEditStyle.DropDown;
			}
			return base.GetEditStyle(context);
		}

		/// <summary>
		/// when the user clicks on the list box, close the drop down!
		/// </summary>
		public void OnListBoxClick(object sender, System.EventArgs e)
		{
			edSvc.CloseDropDown();
		}

		/// <summary>
		/// Edit the value
		/// </summary>
		public override object EditValue(System.ComponentModel.ITypeDescriptorContext context, System.IServiceProvider provider, object value)
		{
			// Without a context instance or the editor service the value is returned unchanged.
			if ((context != null) && (context.Instance != null) && (provider != null)) 
			{
				edSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)provider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
				if (edSvc != null) 
				{
					System.Windows.Forms.ListBox cb = new System.Windows.Forms.ListBox();
					cb.Click += new System.EventHandler(OnListBoxClick);
					cb.BorderStyle = System.Windows.Forms.BorderStyle.None;

					int index = -1;
					for (int k = 0; k < NumberFormatData.FormatNames.GetLength(0); k++) 
					{
						cb.Items.Add(NumberFormatData.FormatNames[k]);
						// Preselects the entry that exactly matches the current value; a
						// non-string value throws at the cast.
						if (NumberFormatData.FormatNames[k].CompareTo((string)value) == 0) 
							index = k;
					}

					if (index > -1) 
						cb.SelectedIndex = index;

					edSvc.DropDownControl(cb);

					// Closing the list without a choice keeps the old value.
					if (cb.SelectedItem == null) 
					{
						return (value);
					} 
					else 
					{
						return NumberFormatData.FormatNames[cb.SelectedIndex];
					}
				}
			}

			return value;
		}

	}
}
