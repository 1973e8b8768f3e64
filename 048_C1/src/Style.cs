/*
 * Stores named styles as attribute tables that inherit along a parent chain and fall back to a
 * context's Normal style. Drawing and measuring are forwarded to that context. An attribute counts
 * as set on an entry only when its flag bit is on. Lookups climb Parent links until one is found,
 * and each change calls Context.UpdateStyleTable. Small event argument classes and delegates carry
 * either one changed attribute flag or one changed entry.
 */
using System;
using System.Collections;
using System.Drawing;

using Win = System.Windows.Forms;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;
using C1.Win.CybeLor;

#region Support Types

internal class AttributeFlagsEventArgs : EventArgs
{
	internal AttributeFlags Flag;

	internal AttributeFlagsEventArgs(AttributeFlags flag)
	{
		this.Flag = flag;
	}
}

internal class StyleEventArgs : EventArgs
{
	internal readonly StyleEntry Style;

	internal StyleEventArgs(StyleEntry style)
	{
		this.Style = style;
	}
}

/// <summary>Handles a change of one attribute of a list style.</summary>
internal delegate void StyleChangedHandler(object sender, AttributeFlagsEventArgs e);

/// <summary>Handles a change of a style in a style table.</summary>
internal delegate void StyleChangedHandler2(object sender, StyleEventArgs e);
#endregion 

#region StyleEntry

/// <summary>
/// Internal CoreStyle.
/// </summary>
internal class StyleEntry
{
	/// <summary>
	/// GetAttribute trusts Flags, while HasAttribute reads only the Attributes table. Code that
	/// edits either one directly must keep the other in step.
	/// </summary>
	internal StyleContext Context;
	internal string Name;
	internal StyleEntry Parent;
	internal Hashtable Attributes;
	internal AttributeFlags Flags;

	#region Construction

	/// <summary>
	/// Creates a parentless entry with its own new context and a name that context reports as
	/// unused.
	/// </summary>
	internal StyleEntry()
	{
		this.Context = new StyleContext();

		this.Parent = null;
		this.Attributes = new Hashtable();

		this.Name = Context.GetUnusedStyleName();
	}

	/// <summary>
	/// Used by Clone; this constructor leaves Name unset.
	/// </summary>
	private StyleEntry(StyleContext ctx, StyleEntry parent) 
	{
		this.Context = ctx;

		this.Parent = parent;
		this.Attributes = new Hashtable(); 
	}

	/// <summary>
	/// Rejects a null context, a null or empty name, and a parent belonging to a different context,
	/// so a parent chain stays inside one context.
	/// </summary>
	internal StyleEntry(StyleContext ctx, string name, StyleEntry parent) 
	{
		if ((object)ctx == null)
		{
			throw new ArgumentException("Invalid context");
		}
		if (name == null || name.Length == 0)
		{
			throw new ArgumentException("Invalid name");
		}
		if ((parent != null) && ((object)parent.Context2 != (object)ctx))
		{
			throw new ArgumentException("Invalid parent style");
		}
					
		this.Context = ctx; 

		this.Parent = parent; 
		this.Attributes = new Hashtable(); 

		this.Name = name;
	}

	#endregion 

	#region Methods

	internal string Name2
	{
		get
		{
			return Name;
		}
	}

	/// <summary>
	/// Delegates to the context's Rename with this entry and s, and returns its answer unchanged.
	/// </summary>
	internal bool IsNamed(string s)
	{
		return Context.Rename(this, s);
	}

	#region Hierarchy

	internal StyleEntry GetParent()
	{
		return this.Parent;
	}

	/// <summary>
	/// Setting the current parent again returns early without broadcasting. Choosing the context's
	/// Normal style is stored as null; GetAttribute resolves that the same way, because a
	/// parentless entry falls back to Normal. The style table is updated only when broadcast is
	/// true.
	/// </summary>
	internal void SetParentInternal(StyleEntry aParent, bool broadcast)
	{
		if ((object)aParent == (object)this.Parent)
		{
			return;
		}
		if ((object)aParent == (object)Context.GetNormal())
		{
			aParent = null;
		}
		this.Parent = aParent;
		if (broadcast)
		{
			Context.UpdateStyleTable(this);
		}
	}

	internal void SetParent(StyleEntry aParent)
	{
		SetParentInternal(aParent, true);
	}

	#endregion

	internal StyleContext Context2
	{
		get
		{
			return this.Context;
		}
	}

	internal AttributeFlags Flags2
	{
		get
		{
			return this.Flags;
		}
	}

	/// <summary>
	/// The copy shares the context, gets the same flags and a shallow copy of the attribute table
	/// (the values themselves are not copied), and takes this entry as its Parent.
	/// </summary>
	internal StyleEntry Clone()
	{
		StyleEntry clone = new StyleEntry(Context, this);
		clone.Attributes = (Hashtable)this.Attributes.Clone();
		clone.Flags = this.Flags;
		return clone;
	}

	/// <summary>
	/// Resolves a value by walking up: this entry if its flag bit for a is on, else the parent
	/// chain, else the Normal style's table. The Normal lookup yields null if Normal has no value
	/// either. Example: a parentless entry that never set BackColor returns Normal's BackColor.
	/// </summary>
	internal object GetAttribute(AttributeFlags a) 
	{
		if ((this.Flags & a) != 0)
		{
			return this.Attributes[a];
		}
		if (this.Parent != null) 
		{
			return this.Parent.GetAttribute(a);
		}
		return Context.GetNormal().Attributes[a];
	}

	/// <summary>
	/// Marks the flag first. On the Normal style, a key not yet present is added with no type
	/// check, which is how Normal's values become the reference types. Any other set must give a
	/// value whose type is assignable to Normal's current value for that key, or ArgumentException
	/// is thrown.
	/// </summary>
	internal void SetAttribute(AttributeFlags a, object v) 
	{
		this.Flags |= a;

		if (((object)Context.GetNormal() == (object)this) && !this.Attributes.Contains(a))
		{
			this.Attributes.Add(a, v);
			Context.UpdateStyleTable(this);
			return;
		}

		object var = Context.GetNormal().GetAttribute(a);
		if (var != null && !var.GetType().IsAssignableFrom(v.GetType()))
		{
			throw new ArgumentException("Incompatible attribute value for '" + a.ToString() + "'");
		}

		this.Attributes[a] = v;
		Context.UpdateStyleTable(this);
	}

	/// <summary>
	/// Checks only this entry's own table, not parents or Normal, so an inherited value reports
	/// false.
	/// </summary>
	internal bool HasAttribute(AttributeFlags a) 
	{
		return this.Attributes.Contains(a);
	}

	/// <summary>
	/// Clears both the flag and the key so later lookups fall through to the parent chain, then
	/// notifies the context.
	/// </summary>
	internal void RemoveAttribute(AttributeFlags a) 
	{
		this.Flags &= ~a;
		this.Attributes.Remove(a);
		Context.UpdateStyleTable(this);
	}

	internal void ClearAttributes() 
	{
		this.Flags =  0;
		this.Attributes.Clear();
		Context.UpdateStyleTable(this);
	}

	internal ICollection GetAttributeKeys() 
	{
		return this.Attributes.Keys;
	}

	#region Drawing

	/// <summary>
	/// Fills the background only when the resolved Opaque attribute is true, then the context draws
	/// the cell content.
	/// </summary>
	internal void Draw(Graphics g, Rectangle r, string text)
	{
		if ((bool)this.GetAttribute(AttributeFlags.Opaque))
		{
			Brush b = Context.GetBackgroundBrush(this, r);
			var solidBrush = b as SolidBrush;
			if (solidBrush != null)
			{
				// A solid brush with alpha below 255 is laid over a window-colored fill first. A
				// translucent back color then blends with the window color instead of whatever was
				// painted there before.
				if (solidBrush.Color.A != 255)
				{
					g.FillRectangle(SystemBrushes.Window, r);
				}
			}
			g.FillRectangle(b, r);
		}

		Context.DrawCell(this, g, r, text);
	}

	internal void DrawText(Graphics g, Rectangle r, string text)
	{
		this.DrawTextWithFlags(g, r, text, DrawCellFlags.All);
	}

	internal void DrawImage(Graphics g, Rectangle r, Image image)
	{
		this.DrawImageWithFlags(g, r, image, DrawCellFlags.All);
	}

	internal void DrawTextWithFlags(Graphics g, Rectangle r, string text, DrawCellFlags flags)
	{
		Context.DrawCell(this, g, r, text, flags);
	}

	internal void DrawImageWithFlags(Graphics g, Rectangle r, Image image, DrawCellFlags flags)
	{
		Context.DrawCell(this, g, r, image, flags);
	}

	internal virtual int MeasureWidth(Graphics g, string text, Image image)
	{
		return Context.MeasureStringWidth(this, g, text, image);
	}

	internal virtual SizeF MeasureSize(Graphics g, string value, SizeF extent)
	{
		return Context.MeasureString(this, g, extent, value, null);
	}

	internal virtual int MeasureWidth(Graphics g, string text)
	{
		return Context.MeasureStringWidth(this, g, text, null);
	}

	internal virtual int MeasureWidth(Graphics g, Image image)
	{
		return Context.MeasureStringWidth(this, g, null, image);
	}

	/// <summary>
	/// All three overloads return the context's MeasureStringHeight for the given limit, passing
	/// null for whichever of text or image is left out.
	/// </summary>
	internal virtual int MeasureWidthAt(Graphics g, int limit, string text, Image image)
	{
		return Context.MeasureStringHeight(this, g, limit, text, image);
	}

	internal virtual int MeasureWidthAt(Graphics g, int limit, string text)
	{
		return Context.MeasureStringHeight(this, g, limit, text, null);
	}

	internal virtual int MeasureWidthAt(Graphics g, int limit, Image image)
	{
		return Context.MeasureStringHeight(this, g, limit, null, image);
	}

	internal Rectangle ComputeRect(Rectangle r)
	{
		return Context.GetClientRectangle(this, r);
	}

	internal Rectangle ComputeRectWithFlag(Rectangle r, bool preferInside)
	{
		return Context.Adjust(this, r, preferInside);
	}

	internal Rectangle ComputeRectFor(Graphics g, Rectangle r)
	{
		return Context.GetClientRectangle(this, g, r);
	}
	#endregion Drawing

	public override string ToString()
	{
		return "{Style: " + this.Name2 + "}";
	}

	/// <summary>
	/// Writes the name, the parent's name if any, and each of this entry's own attribute keys with
	/// its value to the console; inherited values are not listed.
	/// </summary>
	internal void DumpToConsole() 
	{
		System.Console.WriteLine("Style: {0}", this.Name2);
		StyleEntry nm = this.GetParent();
		if (nm != null) 
		{
			System.Console.WriteLine(" (inherits from {0})", nm.Name2);
		}

		System.Console.WriteLine("Contains Attributes:");
		foreach (object n in this.GetAttributeKeys()) 
		{
			System.Console.WriteLine(" {0} {1}", n, this.Attributes[n].ToString());
		}
	}
	#endregion
}
#endregion
