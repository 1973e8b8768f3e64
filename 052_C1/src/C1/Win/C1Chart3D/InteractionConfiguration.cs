/*
 * Maps user input to interactive chart actions. ActionCollection holds nine named actions created
 * by ResetDefaults. RebuildEventMaps turns each distinct mouse button and modifier pair into
 * ModifyStart/ModifyEnd maps on the view's interaction. Serialize and Deserialize carry action
 * settings as text, and Deserialize holds off map rebuilding until all entries are applied.
 * Interaction exposes the view's interactive flag and creates the collection lazily.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Drawing2D;
using System.Collections;
using System.ComponentModel;
using Design = System.Drawing.Design;
using System.Security.Permissions;
using System.Xml.Serialization;
using System.Drawing.Design;

using C1.Win.C1Chart3DBase;

namespace C1.Win.C1Chart3D
{
	/// <summary>
	/// A collection containing the chart interactivity actions.
	/// </summary>
	[Editor(typeof(ActionCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
	public class ActionCollection : System.Collections.ReadOnlyCollectionBase
	{
		private Chart3DView m_view;
		/// <summary>
		/// Setting the view resyncs each action and then rebuilds the event maps for the new view.
		/// </summary>
		internal Chart3DView ChartView { get { return m_view; } set { m_view = value;for(int i= 0;i<this.Count;i++) this[i].SyncWithInteraction(false);RebuildEventMaps();  } }

		internal bool IsUpdateEnabled = true;
		/// <summary>
		/// Cleared during Deserialize so that property changes do not rebuild the maps for each
		/// entry.
		/// </summary>
		private bool m_Lock = true;

		internal ActionCollection(Chart3DView chart3D)
		{
			// Defaults are created before the view is assigned, so the setter's sync loop sees all
			// nine actions.
			ResetDefaults();
			ChartView = chart3D;
		}

		/// <summary>
		/// Gets the Action with the given name from the collection.
		/// </summary>
		public Action this[string name] 
		{
			get
			{
				// Exact name match returning the first hit, or null when none match.
				for (int n = this.Count,i=0;i<n;i++)
					if (((Action)InnerList[i]).Name == name)
						return (Action)InnerList[i];
				return null;
			}
		}
		/// <summary>
		/// Gets the Action at the specified index in the collection.
		/// </summary>
		public Action this[int i] 
		{ 
			get{ return (Action)InnerList[i]; } 
		}

		internal void RebuildEventMaps()
		{
			if (!m_Lock)
				return;

			// Duplicates are filtered with ArrayList.Contains, so one start map exists per button
			// and modifier pair as judged by MouseDownEventMap.Equals.
			ArrayList zoomEvents = new ArrayList();
			for (int i =0;i<this.Count ;i++)
			{
				if (this[i].MouseButton != MouseButtons.None )
				{
					MouseDownEventMap e = new MouseDownEventMap(this[i].MouseButton,this[i].Modifier,ActionEnum.ModifyStart);
					if (!zoomEvents.Contains(e))
						zoomEvents.Add(e);
				}
			}

			if(m_view!=null)
			{
				EventMapCollection map = m_view.Interaction.EventMaps;
				// Matches are collected first and removed afterward, since removing while indexing
				// forward would skip entries.
				EventMap[] maps = new EventMap[map.Count];
				int n=0;
				for (int j=0;j<map.Count;j++)
				{
					EventMap em = map[j];
					if (em.MappedAction == ActionEnum.ModifyStart  
						|| em.MappedAction == ActionEnum.ModifyEnd )
						maps[n++]=em;
				}
				for (int j=0;j<n;j++)
					map.RemoveMap(maps[j]);
				foreach(MouseDownEventMap me in zoomEvents)
				{
					
					MouseUpEventMap mmEnd = new MouseUpEventMap(me.m_button,me.m_modifiers,ActionEnum.ModifyEnd);
					// Inserting at 0 puts each down map before its up map. Later pairs end up
					// first: for [A,B] the map starts B-down, B-up, A-down, A-up.
					map.InsertMap(0,mmEnd);
					map.InsertMap(0,me);

				}
			}
		}

		internal void ResetDefaults()
		{
			if (this.InnerList.Count >0)
				this.InnerList.Clear();

			// Four actions use the left button with Alt, Control, none or Shift; the other five
			// are keyed by R, N, X, Y or Z and have no button, so RebuildEventMaps skips them.
			this.InnerList.Add(new Action(this,"Zoom",ActionEnum.ZoomUpdate, MouseButtons.Left, Keys.Alt));
			this.InnerList.Add(new Action(this,"Scale",ActionEnum.Scale, MouseButtons.Left, Keys.Control));
			this.InnerList.Add(new Action(this,"Rotate",ActionEnum.Rotate, MouseButtons.Left, Keys.None));
			this.InnerList.Add(new Action(this,"Translate",ActionEnum.Translate, MouseButtons.Left, Keys.Shift));
			this.InnerList.Add(new Action(this,"Reset",ActionEnum.Reset, MouseButtons.None, Keys.None, 'R'));
			this.InnerList.Add(new Action(this,"SetFreeRotation",ActionEnum.SetAxisNone, MouseButtons.None, Keys.None, 'N'));
			this.InnerList.Add(new Action(this, "SetRotationAxisX", ActionEnum.SetAxisX, MouseButtons.None, Keys.None, 'X'));
			this.InnerList.Add(new Action(this,"SetRotationAxisY",ActionEnum.SetAxisY, MouseButtons.None, Keys.None, 'Y'));
			this.InnerList.Add(new Action(this,"SetRotationAxisZ",ActionEnum.SetAxisZ, MouseButtons.None, Keys.None, 'Z'));

		}
		internal string Serialize()
		{
			string str = "";
			foreach(Action act in this)
			{
				// Actions for which IsTriggered returns true are left out of the string.
				if(!act.IsTriggered())
				{
					if (str.Length > 0) str +=";";
					str += act.Serialize();
				}
			}
			return str;
		}

		internal void Deserialize(string data)
		{
			// Entries are split by ';' and fields by ','. After the name and an Enabled flag, a
			// buttonless action takes a key char. Otherwise the action takes a button name, and
			// every field after it is ORed into the modifier. For example,
			// "Rotate,False,Right,Control,Shift" disables Rotate and binds it to Right with
			// Control|Shift.
			IsUpdateEnabled = false;
			m_Lock = false;
			try
			{
                if (data!= null && data.Length >0)
				{
                    string[] strs = data.Split(';');
					
					if (strs != null && strs.Length >0)
					{
						for (int i=strs.Length,j=0;j<i;j++)
						{
							string[] str = strs[j].Split(',');
							if (str !=null && str.Length >0)
							{
								// Unknown names and entries with only a name are ignored.
								Action action = this[str[0]];
								if (action!=null && str.Length >1)
								{
									action.Enabled = bool.Parse(str[1]);
									if (str.Length > 2)
									{
										if(action.IsButtonless)
											action.Keychar = char.Parse(str[2]);
										else
										{
											action.MouseButton = (MouseButtons)Enum.Parse(typeof(MouseButtons),str[2]);
											if (str.Length >3 )
											{
												Keys keys = (Keys)Enum.Parse(typeof(Keys), str[3].Trim());
												if (str.Length >4)
													for (int iTemp = 4;iTemp<str.Length;iTemp++)
														keys |= (Keys)Enum.Parse(typeof(Keys),str[iTemp].Trim());
												action.Modifier = keys;
											}
										}
									}
								}
							}
						}
					}
				}
			}
			catch{}
			
			// A parse error stops further entries silently, but entries already applied stay, and
			// the maps are still rebuilt and the actions resynced.
			m_Lock = true;
			RebuildEventMaps();
			IsUpdateEnabled = true;

			if (m_view!=null)
				for (int n = this.Count,i=0;i<n;i++)
					this[i].SyncWithInteraction(false);
		}
	}

	/// <summary>
	/// This class is used to modify the chart 3D interaction configuration.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Interaction
	{
		private Chart3DView m_view;
		private ActionCollection m_action;
		internal Chart3DView ChartView { get { return m_view; }  set {  m_view = value; Actions.ChartView=value;} }

		/// <summary>
		/// Gets or sets whether the chart interaction is enabled.
		/// </summary>
		[LocalizedDescription("Gets or sets whether the chart interaction is enabled.")]
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.Repaint)]
		public bool Enabled
		{ 
			// Reads false and ignores writes while no view is attached.
			get { return m_view != null && m_view.IsInteractive; }
			set { if(m_view != null)  m_view.IsInteractive = value; } 
		}

		[LocalizedDescription("Gets the collection of actions.")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public ActionCollection Actions
		{
			get
			{
				// Created on first access with the current view; the ChartView setter reaches this
				// getter, so setting a view also creates the collection.
				if (m_action == null)
					m_action = new ActionCollection(m_view);
				return m_action;
			}
		}
	}
}
