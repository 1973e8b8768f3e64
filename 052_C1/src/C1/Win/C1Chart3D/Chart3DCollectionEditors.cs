using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.Reflection;
using System.ComponentModel;
using System.Drawing.Design;
using System.ComponentModel.Design;
using System.Windows.Forms.Design.Behavior;
using System.Resources;

using C1.Win.C1Chart3D;
using C1.Win.C1Chart3DBase;

namespace C1.Win.C1Chart3D {
	/// <summary>
	/// Provides a user interface for <see cref="BarColorCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class BarColorCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="BarColorCollectionEditor"/> class using the specified type of the <see cref="BarColor"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="BarColor"/> class.</param>
		public BarColorCollectionEditor(Type type)
			: base(type) {
		}
		/// <summary>
		/// Called when the editing operation is finished.
		/// </summary>
		/// <param name="inst">The instance of the <see cref="BarColorCollection"/> class that user works with.</param>
		protected override void DestroyInstance(object inst) {
			// After the base removal, the instance's non-public NotifyChanges is called through
			// reflection so the chart sees the deletion. An instance without that method causes a
			// NullReferenceException.
			base.DestroyInstance(inst);
			Type instType = inst.GetType();
			BindingFlags bFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			instType.GetMethod("NotifyChanges", bFlags).Invoke(inst, null);
		}
		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object value) {
			// A snapshot of the items is taken before the dialog opens; OnCancelButtonClick
			// restores from it.
			SaveItems(value);
			return base.EditValue(context,provider,value);
		}
		/// <summary>
		/// Restores <see cref="BarColorCollection"/> settings on canceling of editing.
		/// </summary>
		/// <param name="sender">Cancel button.</param>
		/// <param name="e">The EventArgs event data.</param>
		protected override void OnCancelButtonClick(object sender, System.EventArgs e) {
			// Cancel puts the items saved in EditValue back instead of using the base cancel
			// behavior.
			RestoreItems(m_value);
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DDataLabelsCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DDataLabelsCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DDataLabelsCollectionEditor"/> class using specified type of the <see cref="Chart3DDataLabel"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Chart3DDataLabel"/> class.</param>
		public Chart3DDataLabelsCollectionEditor(Type type)
			: base(type) {
		}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object value) {
			// The snapshot is taken before the suspend count is raised, so Cancel can restore it.
			SaveItems(value);
			Chart3DDataLabelsCollection collection=value as Chart3DDataLabelsCollection;
			if(collection!=null) {
				Chart3DGroups groups=(Chart3DGroups)(collection.owner as Chart3DGroups);
				if(groups!=null) {
					C1.Win.C1Chart3DBase.baseChart ch=groups.Chart;
					// Chart change events are suspended while the dialog is open, for desktop
					// charts only. The decrement below is not in a finally block, so an exception
					// during editing leaves the count raised.
					if(!(ch.m_isWeb)) ch.chartChangeSuspendCount ++;
					
					object obj=base.EditValue(context,provider,value);

					if(!(ch.m_isWeb)) ch.chartChangeSuspendCount --;
					return obj;
				}
			}
			// A collection with no chart-group owner is edited without suspending chart changes.
			return base.EditValue(context,provider,value);
		}
		/// <summary>
		/// Restores the <see cref="Chart3DDataLabelsCollection"/> settings on canceling of editing.
		/// </summary>
		/// <param name="sender">Cancel button.</param>
		/// <param name="e">The EventArgs event data.</param>
		protected override void OnCancelButtonClick(object sender, System.EventArgs e) {
			RestoreItems(m_value);
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DAxisLabelsCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DAxisLabelsCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DAxisLabelsCollectionEditor"/> class using specified type of the <see cref="Label"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Label"/> class.</param>
		public Chart3DAxisLabelsCollectionEditor(Type type)
			: base(type) {
		}

		/// <summary>
		/// Called when the editing operation is finished.
		/// </summary>
		/// <param name="inst">The instance of the <see cref="Chart3DAxisLabelsCollection"/> class that user works with.</param>
		protected override void DestroyInstance(object inst) {
			// Same reflective NotifyChanges call as in BarColorCollectionEditor, so removed labels
			// update the chart.
			base.DestroyInstance(inst);
			Type instType=inst.GetType();
			BindingFlags bFlags= BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			instType.GetMethod("NotifyChanges", bFlags).Invoke(inst, null);
		}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object value) {
			// The items are saved before the dialog opens so Cancel can put them back.
			SaveItems(value);
			return base.EditValue(context,provider,value);
		}
		/// <summary>
		/// Restores the <see cref="Chart3DAxisLabelsCollection"/> settings on canceling of editing.
		/// </summary>
		/// <param name="sender">Cancel button.</param>
		/// <param name="e">The EventArgs event data.</param>
		protected override void OnCancelButtonClick(object sender, System.EventArgs e) {
			RestoreItems(m_value);
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DStylesCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DStylesCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DStylesCollectionEditor"/> class using specified type of the <see cref="Chart3DStyle"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Chart3DStyle"/> class.</param>
		public Chart3DStylesCollectionEditor(Type type) : base(type) {}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider, object value) {
			// The base editor needs m_chart. The owner can be the chart groups or, failing that,
			// Owner2; if neither is set, m_chart keeps its earlier value.
			if(value is Chart3DStylesCollection) {
				Chart3DStylesCollection collection=(Chart3DStylesCollection)value;
				Chart3DGroups groups=(Chart3DGroups)(((NotifiersCollection)collection).Owner as Chart3DGroups);
				if(groups!=null) {
					m_chart=groups.Chart;
				} else if(collection.Owner2!=null) {
					m_chart=collection.Owner2.Chart;
				}
			}
			return base.EditValue(context,provider,value);
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DColorsCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DColorsCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DColorsCollectionEditor"/> class using the specified type of the <see cref="Chart3DLabel"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Chart3DLabel"/> class.</param>
		public Chart3DColorsCollectionEditor(Type type)
			: base(type) {
		}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="obj">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="obj"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object obj) {
			if(obj is Chart3DColorsCollection) {
				Chart3DColorsCollection collection=(Chart3DColorsCollection)obj;
				// The chart is reached through the styles owner's contour and group chain; any
				// missing link throws before the dialog opens.
				m_chart=collection.StylesOwner.Contour.Group.Owner.Chart;
			}
			object res=base.EditValue(context, provider, obj);

			Chart3DColorsCollection colres=null;
			if(res is Chart3DColorsCollection) colres=(Chart3DColorsCollection)res;
			// After editing, including a cancelled edit, the owning styles are rebuilt so the new
			// colors take effect.
			if(colres!=null) colres.StylesOwner.Rebuild();
			return res;
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DContourStylesCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DContourStylesCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DContourStylesCollectionEditor"/> class using the specified type of the <see cref="Chart3DContourStyle"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Chart3DContourStyle"/> class.</param>
		public Chart3DContourStylesCollectionEditor(Type type)
			: base(type) {
		}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="obj">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="obj"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object obj) {
			if(obj is Chart3DContourStylesCollection) {
				Chart3DContourStylesCollection collection=(Chart3DContourStylesCollection)obj;
				// The chart comes from the contour's group and its group collection, which must
				// all be present.
				m_chart=collection.Contour.Group.Owner.Chart;
			}
			return base.EditValue(context,provider,obj);
		}
	}	

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DGroupsCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DGroupsCollectionEditor : c1PreorderedReadOnlyCollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DGroupsCollectionEditor"/> class using the specified type of the <see cref="Chart3DGroup"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Chart3DGroup"/> class.</param>
		public Chart3DGroupsCollectionEditor(Type type)
			: base(type) {
		}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			if (value is Chart3DGroupsCollection) {
				Chart3DGroupsCollection collection = (Chart3DGroupsCollection)value;
				// The base editor needs the owning chart to find the chart it works on.
				m_chart = collection.Owner.Chart;
			}
			return base.EditValue(context, provider, value);
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="ActionCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class ActionCollectionEditor : c1PreorderedReadOnlyCollectionEditor {
		/// <summary>
		/// Stores the edited <see cref="ActionCollection"/>.
		/// </summary>
		private ActionCollection actions;
		/// <summary>
		/// The collection's serialized form, taken when editing starts; Cancel rebuilds the
		/// collection from it.
		/// </summary>
		private string savedState;

		/// <summary>
		/// Initializes a new instance of the <see cref="ActionCollectionEditor"/> class using the specified type of the <see cref="c1Action"/> class.
		/// </summary>
		/// <param name="type">The <see cref="System.Type"/> object which specifies the type of the <see cref="c1Action"/> class.</param>
		public ActionCollectionEditor(Type type) : base(type) {}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			actions = value as ActionCollection;
			if (actions != null) {
				// Saved only for an ActionCollection; other values have nothing to restore on
				// Cancel.
				savedState = actions.Serialize();
			}
			return base.EditValue(context, provider, value);
		}

		/// <summary>
		/// Restores the <see cref="ActionCollection"/> settings on canceling of editing.
		/// </summary>
		/// <param name="sender">Cancel button.</param>
		/// <param name="e">The EventArgs event data.</param>
		protected override void OnCancelButtonClick(object sender, EventArgs e) {
			if (actions != null && savedState != null) {
				// Defaults are restored before deserializing, so entries missing from the saved
				// text do not keep their edited values.
				actions.ResetDefaults();
				actions.Deserialize(savedState);
			}
			// Cleared after each cancel, so a stale snapshot cannot be applied again.
			savedState = null;
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DAxisCollection"/> editing.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
	public class Chart3DAxisCollectionEditor : c1PreorderedReadOnlyCollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DAxisCollectionEditor"/> class using the specified type of the <see cref="Chart3DAxis"/> class.
		/// </summary>
		/// <param name="type">The <see cref="System.Type"/> object which specifies the type of the <see cref="Chart3DAxis"/> class.</param>
		public Chart3DAxisCollectionEditor(Type type) : base(type) {}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			if (value is Chart3DAxisCollection) {
				Chart3DAxisCollection collection = (Chart3DAxisCollection)value;
				// The chart is reached through the axis collection's parent area.
				m_chart = collection.ParentArea.Chart;
			}
			return base.EditValue(context, provider, value);
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DLabelsCollection"/> editing.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
	public class Chart3DLabelsCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DLabelsCollectionEditor"/> class using the specified type of the <see cref="Chart3DLabel"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Chart3DLabel"/> class.</param>
		public Chart3DLabelsCollectionEditor(Type type)
			: base(type) {
		}

		/// <summary>
		/// Called when the editing operation is finished.
		/// </summary>
		/// <param name="inst">The instance of the <see cref="Chart3DLabelsCollection"/> class that user works with.</param>
		protected override void DestroyInstance(object inst) {
			// Removing a label notifies the chart, disposes the label and clears its name, all
			// through reflection. Calling Dispose before clearing the name means the name setter
			// must accept a disposed label.
			base.DestroyInstance(inst);
			Type instType = inst.GetType();
			BindingFlags bFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			instType.GetMethod("NotifyChanges", bFlags).Invoke(inst, null);
			instType.GetMethod("Dispose").Invoke(inst, null);
			instType.GetProperty("Name", bFlags).SetValue(inst, "", null);
		}

		/// <summary>
		/// Creates a new instance of the <see cref="Chart3DLabel"/> class.
		/// </summary>
		/// <param name="type">The type of the <see cref="Chart3DLabel"/> object.</param>
		/// <returns>A new instance of <see cref="Chart3DLabel"/> object.</returns>
		protected override object CreateInstance(Type type) {
			// New labels are made by the edited collection so they are attached to it. Other
			// types, or having no collection, fall back to the base creation.
			if (type.Equals(typeof(Chart3DLabel)) && m_value != null) {
				Chart3DLabelsCollection cbf = m_value as Chart3DLabelsCollection;
				if (cbf != null) {
					return cbf.AddNewLabel();
				}
			}
			return base.CreateInstance(type);
		}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value) {
			if (value is Chart3DLabelsCollection) {
				Chart3DLabelsCollection collection = (Chart3DLabelsCollection)value;
				// skipDispose is set while the collection is open in the editor, and set again on
				// every edit-object change below.
				collection.skipDispose = true;
				m_chart = collection.ParentChart;
			}
			return base.EditValue(context, provider, value);
		}

		/// <summary>
		/// Changes <see cref="System.Boolean"/> property of the <see cref="Chart3DLabelsCollection"/> object to true.
		/// </summary>
		/// <param name="value">The instance of the <see cref="Chart3DLabelsCollection"/> object.</param>
		protected override void OnEditObjectChanged(object value) {
			if (value != null && value is Chart3DLabelsCollection) {
				((Chart3DLabelsCollection)value).skipDispose = true;
			}
			base.OnEditObjectChanged(value);
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DContourLevelsCollection"/> editing.
	/// </summary>
	[System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never), System.ComponentModel.Browsable(false)]
	public class Chart3DContourLevelsCollectionEditor : c1PreorderedReadOnlyCollectionEditor {
		/// <summary>
		/// Set only by the Cancel button. EditValue reads it after the modal dialog closes to
		/// decide whether to restore.
		/// </summary>
		private bool IsCancel = false;
		private Chart3DContourLevelsCollection _lCollection = null;
		private Chart3DContourStyle[] _lStyle = null;
		private double[] _lValues = null;
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DContourLevelsCollectionEditor"/> class using the specified type of the <see cref="Chart3DContourLevel"/> class.
		/// </summary>
		/// <param name="type">The <see cref="System.Type"/> object which specifies the type of the <see cref="Chart3DContourLevel"/> class.</param>
		public Chart3DContourLevelsCollectionEditor(Type type) : base(type) {}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="obj">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="obj"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object obj) {
			// Cleared on each open so a cancel from an earlier session has no effect.
			IsCancel = false;
			if (obj is Chart3DContourLevelsCollection) {				
				_lCollection = (Chart3DContourLevelsCollection)obj;
				int cnt = _lCollection.Count;
				_lStyle = new Chart3DContourStyle[cnt];
				_lValues = new double[cnt];
				for (int cnt2 = 0; cnt2 < cnt; cnt2++) {
					// Styles are cloned so later edits to the live styles do not change the
					// snapshot. Levels are doubles and are copied by value.
					_lStyle[cnt2] = (Chart3DContourStyle)((ICloneable)_lCollection[cnt2].Style).Clone();					
					_lValues[cnt2] = _lCollection[cnt2].Level;
				}
			}
			object res = base.EditValue(context, provider, obj);
			if (IsCancel && _lCollection != null && _lStyle != null) {
				// Only the shorter of the two lengths is restored, which keeps the loop inside
				// both arrays if the count changed during editing.
				int cnt = Math.Min(_lCollection.Count, _lStyle.Length);
				for (int cnt2 = 0; cnt2 < cnt; cnt2++) {
					// Only fill color, line color, pattern, thickness and level value are
					// restored; other style members keep their edited values.
					_lCollection[cnt2].Style.FillColor = _lStyle[cnt2].FillColor;
					_lCollection[cnt2].Style.LineStyle.Color = _lStyle[cnt2].LineStyle.Color;
					_lCollection[cnt2].Style.LineStyle.Pattern = _lStyle[cnt2].LineStyle.Pattern;
					_lCollection[cnt2].Style.LineStyle.Thickness = _lStyle[cnt2].LineStyle.Thickness;
					_lCollection[cnt2].LevelValue = _lValues[cnt2];
				}
			}
			Chart3DContourLevelsCollection colres = null;
			if (res is Chart3DContourLevelsCollection) colres = (Chart3DContourLevelsCollection)res;
			// The chart is notified after every edit, whether it was cancelled or not.
			if (colres != null) colres.NotifyChanged();
			return res;
		}

		/// <summary>
		/// Sets the <see cref="Chart3DContourLevelsCollectionEditor.IsCancel"/> field to true.
		/// </summary>
		/// <param name="sender">Cancel button.</param>
		/// <param name="e">The EventArgs event data.</param>
		protected override void OnCancelButtonClick(object sender, EventArgs e) {
			// Only records the cancel. The restore runs in EditValue after the dialog returns, and
			// the base cancel handling is skipped.
			IsCancel = true;
		}
	}

	/// <summary>
	/// Provides a user interface for <see cref="Chart3DPointSeriesCollection"/> editing.
	/// </summary>
	[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(EditorBrowsableState.Never)]
	public class Chart3DPointSeriesCollectionEditor : c1CollectionEditor {
		/// <summary>
		/// Initializes a new instance of the <see cref="Chart3DPointSeriesCollectionEditor"/> class using the specified type of the <see cref="Chart3DPointSeries"/> class.
		/// </summary>
		/// <param name="type">A <see cref="Type"/> object which specifies the type of the <see cref="Chart3DPointSeries"/> class.</param>
		public Chart3DPointSeriesCollectionEditor(Type type) : base(type) {}

		/// <summary>
		/// Changes the <see cref="Chart3DPointSeriesCollection"/> settings.
		/// </summary>		
		/// <param name="value">The instance of the <see cref="Chart3DPointSeriesCollection"/> object.</param>
		protected override void OnEditObjectChanged(object value){
			// Each change to the edited collection updates the owning group's series and notifies
			// it. The base handler is not called.
			if(value!=null && value is Chart3DPointSeriesCollection){
				Chart3DPointSeriesCollection coll=(Chart3DPointSeriesCollection)value;
				if(coll.Owner!=null) {
					coll.Owner.RebuildPoints();
					coll.Owner.NotifyChanges();
				}
			}
		}

		/// <summary>
		/// An implementation derived from the base EditValue method.
		/// </summary>
		/// <param name="context">An <see cref="ITypeDescriptorContext"/> that can be used to gain additional context information.</param>
		/// <param name="provider">An <see cref="IServiceProvider"/> that this editor can use to obtain services.</param>
		/// <param name="value">The object to edit.</param>
		/// <returns>The new value of the object. If the <paramref name="value"/> has not changed, this should return the same object it was passed.</returns>
		public override object EditValue(ITypeDescriptorContext context,IServiceProvider provider,object value) {
			if(value is Chart3DPointSeriesCollection) {
				Chart3DPointSeriesCollection collection=(Chart3DPointSeriesCollection)value;
                // The chart is found through the owner's parent groups; the collection must have
                // an owner here, or this throws.
                m_chart = collection.Owner.OwnerData.Chart;
			}
			return base.EditValue(context,provider,value);
		}

		/// <summary>
		/// Clearing of the <see cref="Chart3DPointSeries"/> object.
		/// </summary>
		/// <param name="inst">The instance of the <see cref="Chart3DPointSeries"/> object that user works with.</param>
		protected override void DestroyInstance(object inst) {
			// A removed series has its label text cleared after the base destruction.
			base.DestroyInstance (inst);
			if(inst is Chart3DPointSeries) {
				((Chart3DPointSeries)inst).LabelText="";
			}
		}
	}
}
