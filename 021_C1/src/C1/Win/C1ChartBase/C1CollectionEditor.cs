using System;
using System.Collections;
using System.ComponentModel.Design;
using System.Drawing;
using System.Reflection;
using System.ComponentModel;
using System.Windows.Forms;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Provides the base class editor for all C1Chart collections.
	/// </summary>
	public class c1CollectionEditor : System.ComponentModel.Design.CollectionEditor
	{
		/// <summary>
		/// Stored chart.
		/// </summary>
		protected string m_savedChart = string.Empty;

		/// <summary>
		/// Initializes a new instance of the <see cref="C1.Win.C1ChartBase.c1CollectionEditor" /> class.
		/// </summary>
		public c1CollectionEditor(System.Type type) : base(type)
		{}

		#region Overridables

		/// <summary>
		/// Gets a form's caption.
		/// </summary>
		/// <returns>
		/// A form's caption.
		/// </returns>
		protected virtual string getFormCaption()
		{
			return null;
		}

		/// <summary>
		/// Called when the edited object has changed.
		/// </summary>
		/// <param name="value">The edited object.</param>
		protected virtual void OnEditObjectChanged(object value)
		{
		}

		/// <summary>
		/// Creates a new instance of the <see cref="c1CollectionEditor" /> class.
		/// </summary>
		/// <returns>
		/// A CollectionForm object, which represents the instance of the 	<see cref="T:C1.Win.C1ChartBase.c1CollectionEditor" /> class.
		/// </returns>
		protected override CollectionEditor.CollectionForm CreateCollectionForm()
		{
			// The form's controls are found by their internal names; if a name is missing, Find
			// returns an empty array and indexing it throws.
			CollectionEditor.CollectionForm cf = base.CreateCollectionForm();

			string caption = getFormCaption();
			if (caption != null)
			{
				cf.Text = caption;
			}

			// remove old items
			if (m_removeOldItems)
			{
				m_collectionForm = cf;
			}

			//change Cancel button
			Control[] ctrls = cf.Controls.Find("cancelButton", true);
			if (ctrls!=null)
			{
				// Hooks Cancel so the chart can be reloaded from the snapshot taken in EditValue.
				ctrls[0].Click+=new EventHandler(this.OnCancelButtonClick);
			}
			//add help text
			ctrls = cf.Controls.Find("propertyBrowser", true);
			if (ctrls!=null)
			{
				(ctrls[0] as PropertyGrid).HelpVisible = true;
			}
			if (m_removeOldItems)
			{
				ctrls = cf.Controls.Find("removeButton", true);
				if (ctrls!=null)
				{
					ctrls[0].Click+=new EventHandler(this.OnRemoveButtonClick);
				}
			}
			return cf;
		}

		/// <summary>
		/// Edits the value of the specified object.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			Image oldbkimage = null;
			if (m_chart != null)
			{
				// Snapshot taken before editing so Cancel can restore the whole chart.
				m_savedChart = m_chart.SaveChartToString();
				oldbkimage = m_chart.BackgroundImage;
				// Change suppression is increased for the editor's lifetime and decreased after
				// it; both steps check m_isWeb so they stay balanced.
				if (!m_chart.m_isWeb)
				{
					m_chart.ChangeSuppressCount++;
				}
			}

			m_value = value;

			object val = base.EditValue(context, provider, value);

			OnEditObjectChanged(m_value);
			
			if (m_chart != null)
			{
				// The background image is put back after editing, whatever the editor did.
				if (oldbkimage != m_chart.BackgroundImage)
					m_chart.BackgroundImage = oldbkimage;

				if (!m_chart.m_isWeb)
				{
					m_chart.ChangeSuppressCount--;
				}
			}
		
			return val;
		}

		/// <summary>
		/// Destroys an instance of an object.
		/// </summary>
		/// <param name="inst">The instance of the item to destroy.</param>
		protected override void DestroyInstance(object inst)
		{
			// An ArgumentException from the base class is ignored, so removing an item still
			// notifies OnEditObjectChanged.
			try
			{
				base.DestroyInstance(inst);
			}
			catch (ArgumentException)
			{}

			OnEditObjectChanged(m_value);
		}

		/// <summary>
		/// Called when a "cancel" button has been clicked.
		/// </summary>
		protected virtual void OnCancelButtonClick(object sender, System.EventArgs e)
		{
			if (m_chart != null)
			{
				// The snapshot is used once and then cleared, so a second Cancel does nothing.
				if (m_savedChart.Length > 0)
				{
					m_chart.LoadChartFromString(m_savedChart);
					m_savedChart = string.Empty;
				}
			}
		}

		/// <summary>
		/// Called when a "remove" button has been clicked.
		/// </summary>
		void OnRemoveButtonClick(object sender, System.EventArgs e)
		{
			if (m_removeOldItems && (m_collectionForm != null))
			{
				// Reads the form's private removedItems list through reflection and removes those
				// items from the collection right away.
				System.Reflection.FieldInfo fi = m_collectionForm.GetType().GetField("removedItems", BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetField);
				ArrayList al = (ArrayList)fi.GetValue(m_collectionForm);
	
				if ((al != null) && (al.Count > 0))
				{
					CollectionBase coll = (CollectionBase)m_value;
					if (coll != null)
					{
						foreach (object obj in al)
						{
							int i = 0;
							// Finds the first item equal to the removed one; if none matches, i
							// equals Count and nothing is removed.
							foreach (object o in coll)
							{
								if (o.Equals(obj))
								{
									break;
								}
								i ++;
							}
							if (i < coll.Count)
							{
								coll.RemoveAt(i);
							}
						}
						al.Clear();
						// Nulls the form's list so the base form does not process the same
						// removals again.
						fi.SetValue(m_collectionForm, null);
					}
				}
			}
		}

		/// <summary>
		/// Called when an "OK" button has been clicked.
		/// </summary>
		protected virtual void OnOkButtonClick(object sender, System.EventArgs e)
		{
			// save chart (occurs only on Web version)
			if (m_chart != null && m_chart.m_isWeb)
			{
				m_savedChart = m_chart.SaveChartToString();
			}
		}
		
		/// <summary>
		/// Saves all chart items.
		/// </summary>
		/// <param name="value">An item to save.</param>
		protected virtual void SaveItems(object value)
		{
			IList list = value as IList;
			if (list != null)
			{
				int count = list.Count;
				// Items that are not ICloneable leave a null slot, and RestoreItems drops those
				// slots.
				m_objs = new Object[list.Count];
				for (int i=0; i<count; i++)
				{
					ICloneable obj = list[i] as ICloneable;
					if (obj != null)
					{
						m_objs[i] = obj.Clone();
					}
				}
			}
			else
			{
				m_objs = null;
			}
		}
		protected virtual void RestoreItems(object value)
		{
			if (m_objs != null)
			{
				IList list = value as IList;
				if (list != null)
				{
					// Replaces the list contents with the clones; the snapshot is used once.
					list.Clear();
					for (int i=0, count = m_objs.Length; i<count; i++)
					{
						if (m_objs[i] != null)
						{
							list.Add(m_objs[i]);
						}
					}
				}
				m_objs = null;
			}
		}


		#endregion

		#region Variables
		/// <summary>
		/// Editable CollectionEditor object
		/// </summary>
		protected object m_value;
		/// <summary>
		/// Common chart object
		/// </summary>
		protected baseChart m_chart;
		/// <summary>
		/// The subform of the form.
		/// </summary>
		protected System.ComponentModel.Design.CollectionEditor.CollectionForm m_collectionForm;
		/// <summary>
		/// Whether Remove Button was pressed.
		/// </summary>
		protected bool m_removeOldItems;
		/// <summary>
		/// All saved chart items.
		/// </summary>
		protected object[] m_objs;
		#endregion
	}
}
