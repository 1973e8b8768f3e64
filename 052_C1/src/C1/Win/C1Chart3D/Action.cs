/*
 * Holds one user-editable binding from a mouse button, modifier keys or a key character to an
 * ActionEnum, owned by an ActionCollection. Each setter that changes a value pushes it through
 * SyncWithInteraction(false) to the first EventMap in the view's interaction with the same mapped
 * action, and the input setters then ask the collection to rebuild its event maps.
 * SyncWithInteraction(true) copies such a map back into the action. IsTriggered tests the binding
 * against fixed gestures, and Serialize writes it as comma-separated text.
 */
using System.Windows.Forms;
using System.Drawing.Design;
using System.ComponentModel;
using System;

namespace C1.Win.C1Chart3D
{
	[TypeConverter(typeof(ActionTypeConverter))]
	public class Action
	{
		private Keys _modifier = Keys.None; // EN: e.g. "Shift"
		private char _key; // EN: e.g. "r"
		private MouseButtons _mouseButton;
		private ActionEnum _actionEnum;
		private bool _isKeyboard = false;
		private ActionCollection _coll;

		private string _name = "";
		private bool _enabled = true;

		internal Action(ActionCollection coll, string name, ActionEnum act, MouseButtons mouseButton, Keys modifier)
			: this(coll, name, act, mouseButton, modifier, '\0')
		{
		}

		internal Action(ActionCollection coll, string name, ActionEnum act, MouseButtons mouseButton, Keys modifier, char key)
		{
			_coll = coll;
			_name = name;
			_actionEnum = act;
			_mouseButton = mouseButton;
			_modifier = modifier;
			_key = key;
			// Whether the action is a keyboard action is decided once, here; later MouseButton
			// changes do not alter IsButtonless, which drives Serialize and the property grid.
			if (_mouseButton == MouseButtons.None)
				_isKeyboard = true;
		}

		internal bool IsButtonless { get { return _isKeyboard; } }

		#region Public Properties

		[LocalizedDescription("Gets the name of the action.")]
		public string Name
		{
			get { return _name; }
		}

		[DefaultValue(true), LocalizedDescription("Gets or sets whether the action is enabled.")]
		public bool Enabled
		{
			get { return _enabled; }
			// Unlike the input setters, Enabled does not rebuild the event maps.
			set { if (_enabled != value) { _enabled = value; Update(); } }
		}
		[DefaultValue(MouseButtons.None), LocalizedDescription("Gets or sets the mouse button that starts this action.")]
		public MouseButtons MouseButton
		{
			get { return _mouseButton; }
			set
			{
				// Update runs before RebuildEventMaps, and both are skipped when the value is
				// unchanged.
				if (_mouseButton != value)
				{ _mouseButton = value; Update(); if (_coll != null) _coll.RebuildEventMaps(); }
			}
		}

		[DefaultValue((char)0), LocalizedDescription("Gets or sets the key character.")]
		public char Keychar
		{
			get { return _key; }
			set
			{
				if (_key != value)
				{
					_key = value; Update(); if (_coll != null) _coll.RebuildEventMaps();
				}
			}
		}

		[DefaultValue(Keys.None), LocalizedDescription("Gets or sets the key modifier."),
		TypeConverter(typeof(ModifierKeysConverter)), Editor(typeof(CheckedFlagsEditor), typeof(UITypeEditor))]
		public Keys Modifier
		{
			get { return _modifier; }
			set
			{
				if (_modifier != value)
				{
					_modifier = value; Update(); if (_coll != null) _coll.RebuildEventMaps(); 
				}
			}
		}

		#endregion
		private void Update()
		{
			this.SyncWithInteraction(false);
		}

		internal void SyncWithInteraction(bool readBack)
		{
			// Does nothing without a collection, while the collection has updates disabled,
			// without a view, or when no map has the same action.
			if (_coll != null && _coll.IsUpdateEnabled)
			{
				Chart3DView view = _coll.ChartView;
				if (view != null)
				{
					EventMap target = null;
					EventMapCollection maps = view.Interaction.EventMaps;
					for (int i = 0; i < maps.Count; i++)
					{
						if (maps[i].MappedAction == _actionEnum)
						{
							target = maps[i];
							break;
						}
					}
					if (target != null)
					{
						if (readBack)
						{
							// Read-back writes the fields directly and bypasses the setters, so it
							// neither pushes the values back nor rebuilds the maps.
							_modifier = target.m_modifiers;
							_key = target.m_keychar;
							_enabled = target.IsEnabled;
							_mouseButton = target.m_button;
						}
						else
						{
							target.m_modifiers = _modifier;
							target.m_keychar = _key;
							target.IsEnabled = _enabled;
							target.m_button = _mouseButton;
						}
					}
				}
			}
		}

		internal bool IsTriggered()
		{
			// A disabled action is never triggered. Pointer actions need the left button with one
			// exact modifier, key actions need an upper-case letter, and unlisted actions always
			// report true; for example, Scale bound to Left with Shift returns false.
			if (!this.Enabled) return false;
			switch (this._actionEnum)
			{
				case ActionEnum.ZoomUpdate:
					return _mouseButton == MouseButtons.Left && _modifier == Keys.Alt;
				case ActionEnum.Scale:
					return _mouseButton == MouseButtons.Left && _modifier == Keys.Control;
				case ActionEnum.Rotate:
					return _mouseButton == MouseButtons.Left && _modifier == Keys.None;
				case ActionEnum.Translate:
					return _mouseButton == MouseButtons.Left && _modifier == Keys.Shift;
				case ActionEnum.Reset:
					return _key == 'R';
				case ActionEnum.SetAxisNone:
					return _key == 'N';
				case ActionEnum.SetAxisX:
					return _key == 'X';
				case ActionEnum.SetAxisY:
					return _key == 'Y';
				case ActionEnum.SetAxisZ:
					return _key == 'Z';
				default:
					return true;
			}
		}

		/// <summary>
		/// Keyboard actions write name, enabled and key; other actions write name, enabled, button
		/// and modifier. An enabled key action named Reset bound to 'R' gives "Reset,True,R".
		/// </summary>
		internal string Serialize() { if (this.IsButtonless) return string.Format("{0},{1},{2}", this.Name, this.Enabled, this.Keychar); else return string.Format("{0},{1},{2},{3}", this.Name, this.Enabled, this.MouseButton, this.Modifier); }
	}
}
