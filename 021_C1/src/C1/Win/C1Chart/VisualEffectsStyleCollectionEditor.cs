using System;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Win.C1Chart;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.C1ChartBase;


namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides user interface for editing the VisualEffectsStyleCollection class.
	/// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
	public class VisualEffectsStyleCollectionEditor : c1PreorderedReadOnlyCollectionEditor
	{
		VisualEffectsStyleCollection visualEffectsStyleService;
		C1Chart chart;
		/// <summary>
		/// Keeps the serialized owner state from before editing; for web charts it is loaded back
		/// after editing, or after OK it is refreshed to the confirmed state first.
		/// </summary>
		string savedString = "";

		/// <summary>
		/// Initializes a new instance of a a VisualEffectsStyleCollectionEditor.
		/// </summary>
		/// <param name="type"></param>
		public VisualEffectsStyleCollectionEditor(Type type) : base(type) { }

		/// <summary>
		/// Edits the value of the specified object using the specified service provider and context.
		/// </summary>
		/// <param name="context">A System.ComponentModel.ITypeDescriptorContext that can be used to gain additional context information.</param>
		/// <param name="provider">A System.IServiceProvider that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the value of the object has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (value is VisualEffectsStyleCollection)
			{             				
				visualEffectsStyleService = (VisualEffectsStyleCollection)value;
				if (visualEffectsStyleService != null && visualEffectsStyleService.owner != null)
				{
					savedString = visualEffectsStyleService.owner.SaveToString();
					chart = visualEffectsStyleService.owner.chart;
					if (chart != null)
					{
						// Web charts forward each dirty event as ChartChanged while the dialog is
						// open. Other charts raise ChangeSuppressCount for the whole edit and
						// lower it afterwards, so the increment and decrement must stay paired.
						if (chart.m_isWeb)
						{
							visualEffectsStyleService.owner.ValueChanged += new EventHandler(owner_setDirty);
						}
						else
						{
							++chart.ChangeSuppressCount;
						}
					}
				}
			}

			object original_value=base.EditValue(context, provider, value);

			if (chart != null)
			{
				if (chart.m_isWeb)
				{
					if (visualEffectsStyleService != null && visualEffectsStyleService.owner != null)
					{
						if (savedString != null)
						{
							// For web charts the owner is always reloaded from savedString. After
							// OK it holds the confirmed state, and after cancel the state from
							// before editing, so both paths give the right result.
							visualEffectsStyleService.owner.LoadFromString(savedString);
						}
						visualEffectsStyleService.owner.ValueChanged -= new EventHandler(owner_setDirty);
						return original_value;
					}
				}
				else
				{
					--chart.ChangeSuppressCount;
				}
			}

			return original_value;
		}

		void owner_setDirty(object sender, EventArgs e)
		{
			if (chart != null)
				chart.RaiseChartChanged();
		}

		protected override void OnOkButtonClick(object sender, System.EventArgs e)
		{
			base.OnOkButtonClick(sender, e);
			if (this.chart != null && this.chart.m_isWeb)
			{
				// Saved after base OK handling so that the reload in EditValue keeps the accepted
				// edits.
				this.savedString = visualEffectsStyleService.owner.SaveToString();
			}
		}

		protected override void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			base.OnCancelButtonClick(sender, e);
			if (visualEffectsStyleService != null && visualEffectsStyleService.owner != null && savedString != null)
				visualEffectsStyleService.owner.LoadFromString(savedString);
		}

	}
}
