using System.Windows.Forms;
using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	// EN: EventMap is a class used to encapsulate an input kind, 'Keys'
	// EN: and an 'ActionEnum' together.
	public abstract class EventMap
	{
		// EN: EventType of the EventMap
		internal DisplayMode InputKind;
		// EN: Action associated with the Input
		internal ActionEnum MappedAction;
		protected internal MouseButtons m_button;
		protected internal Keys m_modifiers;
		protected internal char m_keychar;  // EN: if not case sensitive, it should be the uppercase of the character of KeyEventArgs.KeyChar
		protected internal bool isCaseSensitive; // EN: whether the key char is case sensitive
		internal bool IsEnabled = true;

		internal EventMap() { }
		internal EventMap(DisplayMode eventType, MouseButtons button, ActionEnum action)
		{
			this.InputKind = eventType;
			this.MappedAction = action;
			this.m_button = button;
		}
		internal EventMap(DisplayMode eventType, MouseButtons button, Keys modifiers, ActionEnum action)
		{
			this.InputKind = eventType;
			this.MappedAction = action;
			this.m_button = button;
			this.m_modifiers = modifiers;
		}
		internal EventMap(DisplayMode eventType, Keys modifiers, ActionEnum action)
		{
			this.InputKind = eventType;
			this.MappedAction = action;
			this.m_modifiers = modifiers;
		}
		internal EventMap(DisplayMode eventType, char keychar, ActionEnum action)
		{
			this.InputKind = eventType;
			this.MappedAction = action;
			// isCaseSensitive is still false at this point, so characters are always stored in
			// upper case by this constructor.
			if (this.isCaseSensitive)
				this.m_keychar = keychar;
			else
				this.m_keychar = System.Char.ToUpper(keychar, System.Globalization.CultureInfo.CurrentCulture);
		}
		private bool ModifiersMatch(InputContext context)	// check whether modifier meets
		{
			// A map without modifiers matches any modifier state; otherwise the whole modifier set
			// has to be equal.
			return (this.m_modifiers == Keys.None) || (this.m_modifiers == context.Modifiers);
		}

		public override bool Equals(object o)  // EN: This overrides the default Object.Equals()
		{
			EventMap e = o as EventMap;
			return e != null && (
				e.InputKind == this.InputKind && e.m_button == this.m_button && e.m_modifiers == this.m_modifiers && e.IsEnabled == this.IsEnabled && e.MappedAction == this.MappedAction && e.m_keychar == this.m_keychar && e.isCaseSensitive == this.isCaseSensitive);
		}
		public override int GetHashCode()
		{
			// The fields are packed into bit groups; wide keychars or modifier flags shift past
			// the int width and overlap, so distinct maps can share a hash, which is allowed.
			return ((((((int)this.m_keychar << 1 | (this.isCaseSensitive ? 1 : 0)) << 1 | (this.IsEnabled ? 1 : 0)) << 4 | (int)this.MappedAction) << 2 | (int)this.m_modifiers) << 2 | (int)this.m_button) << 3 | (int)this.InputKind;
		}
		internal ActionEnum Resolve(InputContext controllerEventArgs)	// EN: returns the mapped action when the input matches
		{
			if (this.IsEnabled && InputKind == controllerEventArgs.Kind)
			{
				switch (InputKind)
				{
					case DisplayMode.Default:
					case DisplayMode.Expanded:
						{
							MouseEventArgs mea = null;
							if (controllerEventArgs.Args is MouseEventArgs)
								mea = (MouseEventArgs)controllerEventArgs.Args;
							if (mea != null && this.m_button == mea.Button && this.ModifiersMatch(controllerEventArgs))
								// EN: button and modifier meets
								return MappedAction;
							break;
						}
					case DisplayMode.Compact:
						{
							MouseEventArgs mea = null;
							if (controllerEventArgs.Args is MouseEventArgs)
								mea = (MouseEventArgs)controllerEventArgs.Args;
							// Unlike button maps, move maps demand an exact modifier match, so
							// Keys.None here means no modifier held.
							if (mea != null && this.m_modifiers == controllerEventArgs.Modifiers && this.m_button == mea.Button)
								// EN: button and modifier meets
								return MappedAction;
							break;
						}
					case DisplayMode.Custom:
						{
							KeyPressEventArgs kpea = null;
							if (controllerEventArgs.Args is KeyPressEventArgs)
								kpea = (KeyPressEventArgs)controllerEventArgs.Args;
							if (kpea != null)
							{
								if (this.isCaseSensitive)
								{
									if (this.m_keychar == kpea.KeyChar) return MappedAction;
								}
								else
								{
									// Both sides are compared in upper case under the current
									// culture, so 'r' and 'R' both trigger a map stored as 'R'.
									if (this.m_keychar == System.Char.ToUpper(kpea.KeyChar,
										System.Globalization.CultureInfo.CurrentCulture)) return MappedAction;
								}
							}
							break;
						}
				}
			}
			return ActionEnum.None;
		}
	}
}
