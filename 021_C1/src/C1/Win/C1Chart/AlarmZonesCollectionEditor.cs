/*
 * Collection editor for AlarmZonesCollection that creates and removes items through the edited
 * collection itself. It can also put back the chart's images on cancel. EditValue records the
 * owning chart and snapshots its images before the dialog opens. New AlarmZone items come from
 * AddNewZone, destroyed ones are removed from the collection, and each edit change calls
 * NotifyChanges. Cancel runs the base handling first and then restores the saved images.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing;
using C1.Win.C1Chart;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using C1.Win.C1ChartBase;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// Provides user interface for editing the AlarmZonesCollection class.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never), Browsable(false)]
	public class AlarmZonesCollectionEditor : c1CollectionEditor
	{
		private	Image[] saved_images;
		
		/// <summary>
		/// Initializes a new instance of a a AlarmZonesCollectionEditor.
		/// </summary>
		/// <param name="type"></param>
		public AlarmZonesCollectionEditor(Type type) : base (type)
		{
			base.m_removeOldItems = true;
		}

		/// <summary>
		/// Removes the specified item from the collection.
		/// </summary>
		/// <param name="inst"></param>
		protected override void DestroyInstance(object inst)
		{
			base.DestroyInstance (inst);
			// A direct cast: an instance that is not an AlarmZone throws here rather than reaching
			// the null check.
			AlarmZone zone = (AlarmZone)inst;
			if (zone != null && this.m_value != null)
			{
				AlarmZonesCollection col = m_value as AlarmZonesCollection;
				if (col != null)
					col.Remove(zone);
			}
		}

		protected override object CreateInstance(Type type)
		{
			// Only AlarmZone requests are sent to AddNewZone, and only while the edited value is
			// an AlarmZonesCollection. Any other type, or any other value, falls back to the base
			// creation.
			if(type.Equals(typeof(AlarmZone)) && m_value!=null)
			{
				AlarmZonesCollection azc = m_value as AlarmZonesCollection;
				if(azc!=null)
					return azc.AddNewZone();
			}
			return base.CreateInstance (type);
		}

		protected override void OnEditObjectChanged(object value)
		{
			if(value is AlarmZonesCollection)
				((AlarmZonesCollection)value).NotifyChanges();
		}
		
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider,
			object value)
		{
			if (value is AlarmZonesCollection)
			{
				AlarmZonesCollection col = (AlarmZonesCollection)value;
				this.m_chart = col.Owner.ChartControl;
				// The image snapshot is taken on every EditValue call for this collection type. It
				// is restored on cancel only while both it and m_chart are set.
				saved_images=ChartHelpers.GetChartImages((C1Chart)this.m_chart);
			}
			return base.EditValue(context, provider, value);
		}

		protected override void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			base.OnCancelButtonClick (sender, e);
			if (saved_images != null && this.m_chart != null)
			{
				ChartHelpers.SetChartImages((C1Chart)this.m_chart, saved_images);
			}
		}
	}
}
