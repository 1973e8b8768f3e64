using System;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Collections;

using C1.Util.Styles;

/// <summary>
/// Named style whose attributes are inherited from a parent style and from the root style of its sheet.
/// </summary>
internal class Style2
{

	/// <summary>
	/// Sheet owning this style.
	/// </summary>
	internal StyleManager		Sheet;

	// Style name.
	internal string				Name;

	// Parent style.
	internal Style2				Parent;

	// The Style attribute map.
	internal System.Collections.Hashtable Attributes;

	#region Constructors.

	#region "Public" constructors.

	/// <summary>
	/// Style constructor specifying the sheet, 
	/// the unique name and a parent style.
	/// </summary>
	/// <param name="cntx">Owning sheet.</param>
	/// <param name="name">Unique style name.</param>
	/// <param name="parent">Parent style or null.</param>
	public Style2(StyleManager cntx, string name, Style2 parent)
	{
		// We must always have a sheet.
		if (cntx == null)
		{
			throw new ArgumentException(Localizer.GetString("Invalid context"));
		}

		// Check the uniqueness of the name.
		if (name == null || name.Length == 0 || cntx.ContainsStyle(name))
		{
			// An empty name is refused here because the private constructor used by Clone and
			// Flatten gives copies an empty name, which keeps them apart from registered styles.
			throw new ArgumentException(Localizer.GetString("Invalid name"));
		}

		// Check the parents sheet if parent specified.
		if (parent != null && parent.GetSheet() != cntx)
		{
			// A parent from another sheet would make lookups fall back to a root style other than
			// this sheet's.
			throw new ArgumentException(Localizer.GetString("Invalid parent style"));
		}

		// The sheet is stored only after every check passes, so a rejected style never holds a
		// reference to it.
		Sheet = cntx;

		Attributes = new System.Collections.Hashtable();

		Name = name;
		Parent = parent;
	}

	#endregion "Public" constructors end.

	#endregion Constructors end.

	#region "Public" accessor methods.

	#region Event handling.

	// Delegate for the StyleChanged event.
	StyleChangedHandler StyleChanged;

	#region Style changed event.

	/// <summary>
	/// Occurs when the style changes.
	/// </summary>
	public event StyleChangedHandler StyleChanged3
	{
		add { StyleChanged += value; }
		remove { StyleChanged -= value; }
	}

	#endregion Style changed event end.

	/// <summary>
	/// Signals the Style changed event with the given event argument.
	/// </summary>
	/// <param name="e">Event argument.</param>
	public virtual void OnStyleChanged(DataEventArgs e)
	{
		// Signal local(Style) event listeners
		if (StyleChanged != null)
		{
			// Local listeners are called before the sheet's listeners, so a sheet handler sees the
			// change after the style's own handlers have run.
			StyleChanged(this, e);
		}

		// Signal sheet event listeners
		this.Sheet.OnStyleChanged(e);
	}

	/// <summary>
	/// Call this function when derived class want to send event notification.
	/// </summary>
	/// <param name="name">Attribute name.</param>
	/// <param name="oldv">Old value.</param>
	/// <param name="newv">New value.</param>
	public virtual void RaiseAttributeChanged(string name, Object oldv, Object newv)
	{
		DataEventArgs e = new DataEventArgs(this, name, oldv, newv);
		this.OnStyleChanged(e);
	}

	#endregion Event handling end.

	#region Style Properties.

	/// <summary>
	/// Read-only access to the style name.
	/// </summary>
	public string GetName() { return Name; }

	/// <summary>
	/// Read-only access to the parent style.
	/// </summary>
	public Style2 GetParent() { return Parent; }

	/// <summary>
	/// Sets the parent style.
	/// </summary>
	/// <param name="s">New parent style.</param>
	/// <param name="fireEv">True to notify listeners.</param>
	public void SetParent(Style2 s, bool fireEv)
	{
		// Returns before the root check, so passing the root when Parent is already null still
		// stores null and raises an event with null as both old and new value.
		if (s == Parent)
		{
			return;
		}
		// A parent equal to the root style of the sheet
		// is stored as null.
		if (s == Sheet.GetRootStyle())
		{
			// Null indicates derived from the root style.
			s = null;
		}
		// Store the orginal value.
		Object oldParent = this.Parent;
		// Store the new parent.
		this.Parent = s;
		// Notify change.
		if (fireEv)
		{
			RaiseAttributeChanged("Parent", oldParent, this.Parent);
		}
	}

	/// <summary>
	/// Set the parent style and notify listeners.
	/// </summary>
	/// <param name="s">New parent style.</param>
	public void Reparent(Style2 s)
	{
		SetParent(s, true);
	}

	/// <summary>
	/// Returns the style sheet.
	/// </summary>
	public StyleManager GetSheet() { return Sheet; }

	#endregion Style Properties end.

	#region Attribute methods.

	/// <summary>
	/// Sets the value for an attribute in this style.
	/// </summary>
	/// <param name="name">Attribute name.</param>
	/// <param name="attr">Attribute value.</param>
	public void SetAttribute(string name, Object attr)
	{
		// The root style defines the valid attribute names and their types: a name with no root
		// value is rejected, and the new value must be of the root value's type or derived from
		// it.
		Object prev = Sheet.GetRootStyle().GetAttribute(name);

		if (prev == null)
		{
			throw new ArgumentException(Localizer.GetString("Invalid attribute name"));
		}

		// attr must not be null, since its type is read here; to clear a value use
		// RemoveAttribute.
		if (!prev.GetType().IsAssignableFrom(attr.GetType()))
		{
			throw new ArgumentException(Localizer.GetString("Incompatible attribute value for") + " '" + name + "'");
		}

		Object before = Attributes[name];
		Attributes[name] = attr;
		// The event carries this style's own earlier value, which is null when the attribute was
		// only inherited before.
		RaiseAttributeChanged(name, before, attr);
	}

	/// <summary>
	/// Sets an attribute with specified name.
	/// </summary>
	/// <param name="name">Attribute.</param>
	/// <param name="attr">Attribute value.</param>
	public void SetAttribute(StyleAttributesEnum name, Object attr)
	{
		SetAttribute(name.ToString(), attr);
	}

	/// <summary>
	/// Returns a requested attribute.
	/// </summary>
	/// <param name="name">Attribute name.</param>
	public Object GetAttribute(string name)
	{
		Object obj;
		// A value stored as null in this map counts as absent, so lookup goes on to the parent as
		// if the key were missing.
		if ((obj = Attributes[name]) != null)
		{
			return obj;
		}
		else if (Parent != null)
		{
			return Parent.GetAttribute(name);
		}
		else
		{
			// With no parent the root map is read directly instead of recursing, which ends the
			// chain even when this style is the root.
			return (Sheet.GetRootStyle().Attributes)[name];
		}
	}

	/// <summary>
	/// Returns a requested attribute.
	/// </summary>
	/// <param name="name">Attribute.</param>
	public Object GetAttribute(StyleAttributesEnum name)
	{
		return GetAttribute(name.ToString());
	}

	/// <summary>
	/// Check if an attribute is specified in this style.
	/// </summary>
	/// <param name="name">Attribute name.</param>
	public bool HasAttribute(string name)
	{
		return Attributes.Contains(name);
	}

	/// <summary>
	/// Check if an attribute is specified in this style.
	/// </summary>
	/// <param name="name">Attribute.</param>
	public bool HasAttribute(StyleAttributesEnum name)
	{
		return HasAttribute(name.ToString());
	}

	/// <summary>
	/// Removes the specified attribute from this style.
	/// </summary>
	/// <param name="name">Attribute name.</param>
	public void RemoveAttribute(string name)
	{
		Attributes.Remove(name);
		// Listeners are notified even when the name was not present in this style.
		RaiseAttributeChanged(name, null, null);
	}

	/// <summary>
	/// Removes the specified attribute from this style.
	/// </summary>
	/// <param name="name">Attribute.</param>
	public void RemoveAttribute(StyleAttributesEnum name)
	{
		RemoveAttribute(name.ToString());
	}

	/// <summary>
	/// Removes all attributes associated with this style and notifies listeners with the "clear" event.
	/// </summary>
	public void ClearAttributes()
	{
		Attributes.Clear();
		RaiseAttributeChanged("clear", null, null);
	}

	/// <summary>
	/// Removes all attributes associated with this style, without notifying listeners of its removal.
	/// </summary>
	public void ResetAttributes()
	{
		// Unlike ClearAttributes, no event is raised, so listeners keep whatever state they
		// derived from the old values.
		Attributes.Clear();
	}

	/// <summary>
	/// Returns a list of all the attribute values (entries in the attribute map).
	/// </summary>
	public ICollection GetAttributeValues()
	{
		return Attributes.Values;
	}

	/// <summary>
	/// Returns the number of attributes explicitly specified in this style.
	/// </summary>
	public int GetAttributeCount()
	{
		return Attributes.Count;
	}

	/// <summary>
	/// Creates a copy of this style with a zero length name. 
	/// </summary>
	public Style2 Clone()
	{
		// The copy shares the parent and sheet but gets an empty name, so it is not registered
		// with the sheet under any name.
		Style2 s = new Style2(Sheet, Parent);
		// The map is copied shallowly: attribute objects such as fonts or brushes are shared with
		// the original.
		s.Attributes = (Hashtable)Attributes.Clone();
		return s;
	}

	/// <summary>
	/// Private constructor, for Clone().
	/// </summary>
	/// <param name="cntx">Owning sheet.</param>
	/// <param name="parent">Parent style.</param>
	private Style2(StyleManager cntx, Style2 parent)
	{
		Sheet = cntx;

		Attributes = new System.Collections.Hashtable();

		Name = "";
		Parent = parent;
	}

	/// <summary>
	/// Produce a self sufficient copy of this style.
	/// </summary>
	public Style2 Flatten()
	{
		// The copy has no parent, so later changes to parents of this style no longer reach it.
		Style2 s = new Style2(Sheet, (Style2)null);

		// Only names defined on the root are copied, each resolved through the full inheritance
		// chain of this style.
		foreach(string attrName in Sheet.GetRootStyle().Attributes.Keys)
		{
			s.Attributes[attrName] = GetAttribute(attrName);
		}

		return s;
	}

	/// <summary>
	/// Copy attributes and values of this style to a given style.
	/// </summary>
	/// <param name="to">Target style.</param>
	public void CopyAttributesTo(Style2 to)
	{
		if (Attributes.Count > 0)
		{
			// Entries already on the target that this style lacks are kept, and no change event is
			// raised on the target.
			foreach(Object strKey in Attributes.Keys)
			{
				// Copy the attribut&value.
				to.Attributes[strKey] = Attributes[strKey];
			}
		}
	}

	/// <summary>
	/// Returns the sheet's half of the given value.
	/// </summary>
	internal int ScaleValue(int drawsTo)
	{
		return Sheet.Half(drawsTo);
	}

	#endregion Attribute methods end.

	#region Graphics.

	#region Paint methods.

	public void DrawText(Graphics g, Rectangle r, string text) 
	{
		Sheet.Draw(this, g, r, text);
	}
	
	public void DrawImage(Graphics g, Rectangle r, Image img)
	{
		Sheet.Draw(this, g, r, img);
	}

	public void DrawTextAndImage(Graphics g, Rectangle r, string text, Image img)
	{
		Sheet.Draw(this, g, r, text, img);
	}

	public void DrawRotatedTextAndImage(Graphics g, Rectangle r, string text, Image img, double angle) 
	{
		Sheet.Draw(this, g, r, text, img, angle);
	}

	public void DrawBackground(Graphics g, Rectangle r) 
	{
		Sheet.DrawBorder(this, g, r);
	}

	public void DrawRotatedContent(Graphics g, Rectangle r, string text, Image img, double angle, PointF p)
	{
		Sheet.Draw(this, g, r, text, img, angle, p);
	}

	public void DrawContent(Graphics g, Rectangle r, string text, Image img)
	{
		Sheet.DrawContent(this, g, r, text, img);
	}

	public void DrawFrame(Graphics g, Rectangle r, string text, Image img)
	{
		Sheet.DrawCell(this, g, r, text, img);
	}

	#endregion Paint methods end.

	public virtual int MeasureText(Graphics g, string text, Image img)
	{
		return Sheet.MeasureWidthWithBorder(this, g, text, img);
	}
			
	public virtual int MeasureText(Graphics g, string text)
	{
		return Sheet.MeasureWidthWithBorder(this, g, text, null);
	}

	public virtual int MeasureText(Graphics g, Image img)
	{
		return Sheet.MeasureWidthWithBorder(this, g, null, img);
	}

	public virtual int MeasureTextAt(Graphics g, int length, string text, Image img)
	{
		return Sheet.MeasureWidthWithBorder(this, g, length, text, img);
	}

	public virtual int MeasureTextAt(Graphics g, int length, string text)
	{
		return Sheet.MeasureWidthWithBorder(this, g, length, text, null);
	}

	public virtual int MeasureTextAt(Graphics g, int length, Image img)
	{
		return Sheet.MeasureWidthWithBorder(this, g, length, null, img);
	}

	public virtual int MeasureTextWidth(Graphics g, int length, string text, Image img)
	{
		return Sheet.MeasureHeightWithBorder(this, g, length, text, img);
	}

	public virtual int MeasureTextWidth(Graphics g, int length, string text)
	{
		return Sheet.MeasureHeightWithBorder(this, g, length, text, null);
	}

	public virtual int MeasureTextWidth(Graphics g, int length, Image img)
	{
		return Sheet.MeasureHeightWithBorder(this, g, length, null, img);
	}

	public virtual SizeF MeasureContentSize(Graphics g, SizeF size, string text, Image img)
	{
		return Sheet.MeasureSizeWithBorder(this, g, size, text, img);
	}

	public virtual SizeF MeasureContentSize(Graphics g, SizeF size, string text)
	{
		return Sheet.MeasureSizeWithBorder(this, g, size, text, null);
	}

	public virtual SizeF MeasureContentSize(Graphics g, SizeF size, Image img)
	{
		return Sheet.MeasureSizeWithBorder(this, g, size, null, img);
	}

	public virtual int MeasureTextExtent(Graphics g, string text, Image img)
	{
		return Sheet.MeasureWidth(this, g, text, img);
	}

	public virtual int MeasureTextExtentAt(Graphics g, int length, string text, Image img)
	{
		return Sheet.MeasureWidth(this, g, length, text, img);
	}

	public virtual int CalculateTextFit(Graphics g, int length, string text, Image img)
	{
		return Sheet.MeasureHeight(this, g, length, text, img);
	}

	public virtual SizeF MeasureContentFit(Graphics g, SizeF size, string text, Image img)
	{
		return Sheet.MeasureSize(this, g, size, text, img);
	}

	public virtual Rectangle GetContentRectangle(Rectangle r)
	{
		return Sheet.GetInnerRectangle(this, r);

	}

	/// <summary>
	/// Returns the horizontal alignment of the text line.
	/// </summary>
	/// <param name="text">Text.</param>
	public virtual AlignHorzEnum GetHorizontalAlignment(string text)
	{
		// Retrieve the horizontal alignment.
		if (Sheet.GetNumericAlignment(text) == StringAlignment.Far) 
		{
			return AlignHorzEnum.Far;
		}
		else 
		{
			// StringAlignment.Near.
			return AlignHorzEnum.Near;
		}
	}

	#endregion Graphics end.

	#region Helper methods.

	public StringFormat CreateStringFormat(string s, Graphics g, Font f) 
	{
		return Sheet.GetStringFormat(this, s, g, f);
	}

	#endregion  Helper methods end.

	#region "Overrides"

	/// <summary>
	/// Returns the Style name
	/// </summary>
	public override string ToString() 
	{ 
		return "{Style: " + GetName() + "}"; 
	}

	#endregion

	#endregion "Public" accessor methods end.
}
