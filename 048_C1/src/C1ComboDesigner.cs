/*
 * Designer for C1Combo that works on the control's _dropDownList. It adds verbs to retrieve
 * fields, clear fields, open the column editor and show the about box, and it enables or disables
 * them each time the context menu opens. After every edit that changes the drop-down list's
 * columns, OnModified raises changing and changed events for the PropBag property, so the host
 * records the change. The smart-tag panel is a single lazily created C1ComboActionList.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms.Design;
using C1.Win.CybeLor;
using C1.Win.CybeLor.Localization;
using System.ComponentModel.Design;
using System.Reflection;
using System.Windows.Forms;

internal class C1ComboDesigner : System.Windows.Forms.Design.ControlDesigner
{
	#region private fields
	private Assembly m_assembly;
	private Control m_control;
			
	private DesignerVerb m_revrtAll, m_genFields, m_editColumns;
	
	private DesignerActionListCollection m_actions;
	#endregion

	#region Initialize
	internal C1ComboDesigner()
	{
	}

	/// <summary>
	/// Verbs are created after base.Initialize so that Control is available. They are kept in
	/// fields so that UpdateVerbState can toggle them later.
	/// </summary>
	public override void Initialize(System.ComponentModel.IComponent component)
	{
		base.Initialize (component);

		m_control = this.Control;

		m_assembly = Assembly.GetAssembly(component.GetType());
		m_genFields = new DesignerVerb(DesignStrings.RetrieveFields, new EventHandler(OnAutoGenerateFields));
		m_revrtAll = new DesignerVerb(DesignStrings.ClearFields, new EventHandler(OnClearFields));
		m_editColumns = new DesignerVerb(DesignStrings.Design, new EventHandler(OnShowGridEditor));

		Verbs.Add(m_genFields);
		Verbs.Add(m_revrtAll);
		Verbs.Add(m_editColumns);
		Verbs.Add(new DesignerVerb(DesignStrings.AboutC1Combo, new EventHandler(OnAboutClick)));

		UpdateVerbState();
	}
	#endregion

	#region ActionList
	/// <summary>
	/// Built on first access and cached, so the same list instance is returned afterwards.
	/// </summary>
	public override System.ComponentModel.Design.DesignerActionListCollection ActionLists
	{
		get
		{
			if(m_actions == null)
			{
				m_actions = new DesignerActionListCollection();
				m_actions.Add(new C1.Win.CybeLor.Design.C1ComboActionList(this, (C1Combo)Control));
			}
			return m_actions;
		}		
	}
	#endregion

	/// <summary>
	/// Retrieve is disabled by default and enabled only when the drop-down list has a DataSource.
	/// Clear is set to enabled only when a drop-down list exists; otherwise it keeps its previous
	/// state.
	/// </summary>
	internal void UpdateVerbState()
	{
		m_genFields.Enabled = false;
		C1Combo combo = Control as C1Combo;
		if(combo != null)
		{
			DropDownList dc = combo._dropDownList as DropDownList;
			if(dc != null)
			{
				m_genFields.Enabled = dc.DataSource != null;
				m_revrtAll.Enabled = true;
			}
		}
	}

	/// <summary>
	/// Refreshes verb states just before the menu appears, so they match the current data source.
	/// </summary>
	protected override void OnContextMenu(int x, int y)
	{
		UpdateVerbState();
		base.OnContextMenu(x,y);
	}

	#region public CybeLor Events
	private void OnAboutClick(Object sender, System.EventArgs e)
	{
		C1.Util.Licensing.ProviderInfo.ShowAboutBox(m_control);
	}

	/// <summary>
	/// RebuildColumns regenerates the drop-down list's columns; the verbs are then re-evaluated and
	/// the change is reported.
	/// </summary>
	private void OnAutoGenerateFields(Object sender, System.EventArgs e)
	{
		C1Combo combo = Control as C1Combo;
		if(combo != null)
		{
			DropDownList dc = combo._dropDownList as DropDownList;
			if(dc != null)
			{
				dc.RebuildColumns();
			}

			UpdateVerbState();
			OnModified();
		}
	}

	private void OnClearFields(object sender, EventArgs e)
	{
		C1Combo combo = Control as C1Combo;
		if(combo != null)
		{
			DropDownList dc = combo._dropDownList as DropDownList;
			if(dc != null)
			{
				dc.ClearFields(); 
			}

			UpdateVerbState();
			OnModified();
		}
	}
	
	/// <summary>
	/// Opens the column editor dialog, as the Design verb does.
	/// </summary>
	internal void RefreshVerbs()
	{
		this.OnShowGridEditor(this, new System.EventArgs());
	}

	private void OnShowGridEditor(Object sender, System.EventArgs e)
	{
		C1Combo combo = Control as C1Combo;

		if(combo == null)
			return;

		CybeLor c1 = combo._dropDownList;
		if(c1 != null)
		{
			C1.Win.CybeLor.Design.GridColumnEditorForm2 dlg = new C1.Win.CybeLor.Design.GridColumnEditorForm2(c1); 
			DialogResult res = dlg.ShowDialog(); 
			if(res == DialogResult.OK)
			{
				OnModified();
			}
		}
	}

	#endregion

	#region Notify changes
	/// <summary>
	/// Pairs OnComponentChanging with OnComponentChanged on PropBag, passing null old and new
	/// values. This marks the combo as changed for serialization without describing the exact edit.
	/// </summary>
	private void OnModified()
	{
		IComponentChangeService cs = (IComponentChangeService)GetService(typeof(IComponentChangeService));
		if(cs != null)
		{
			PropertyDescriptor propDesc = TypeDescriptor.GetProperties(typeof(C1Combo))["PropBag"];

			cs.OnComponentChanging(m_control, propDesc);
			cs.OnComponentChanged(m_control, propDesc, null, null);
		}
	}
	#endregion

}
