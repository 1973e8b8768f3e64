/*
 * Stores a grid style's attribute values in a hashtable keyed by AttributeFlags, alongside a Flags
 * bitmask that marks which attributes are set on this style itself. Lookups that miss locally
 * climb the Parent chain and finally read the context's root style, so a value set once high in
 * the chain applies to every descendant that leaves it unset. Each style belongs to one
 * StyleContext, which SetAttribute, ClearAttribute and ClearAll notify after each change, and
 * which does all drawing and measuring for the style. Parent links are mirrored in the parent's
 * Children table, which the constructor and SetParentInternal keep in step.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Security;
using System.Collections;
using C1.Win.GaldaTia.Styles;

/// <summary>
/// GridStyle class represents a style of a grid object.
/// </summary>
internal class GridStyle
{
	internal StyleContext		Context;
	internal string				Name;
	internal GridStyle			Parent;
	internal Hashtable			Values;
	/// <summary>
	/// Bitmask of locally set attributes; GetAttribute tests this bit, not Values, to decide
	/// whether to answer locally.
	/// </summary>
	internal AttributeFlags		Flags;
	/// <summary>
	/// Keyed by the child style, with the child's name as the value.
	/// </summary>
	internal Hashtable			Children = new Hashtable();
	Margins						_padding = new Margins(0,0,0,0);

	/// <summary>
	/// GridStyle ctor
	/// </summary>
	internal GridStyle()
	{
		Context = new StyleContext();
		Parent = null;
		Values = new Hashtable();
		Name = Context.GenerateStyleName();
	}

	/// <summary>
	/// Used only by Clone: it leaves Name null and does not add the copy to the parent's Children.
	/// </summary>
	private GridStyle(StyleContext context, GridStyle parent)
	{
		Context = context;
		Parent = parent;
		Values = new Hashtable();
	}

	/// <summary>
	/// GridStyle ctor
	/// </summary>
	/// <param name="context">StyleContext to add to</param>
	/// <param name="name">Name of style</param>
	/// <param name="parent">Optional - parent style</param>
	internal GridStyle(StyleContext context, string name, GridStyle parent)
	{
		if(context == null)
			throw new System.ArgumentException(global::C1.Win.GaldaTia.Localization.Strings.InvalidContext);
		if(name == null || name.Length == 0 || context.ContainsStyle(name))
			throw new System.ArgumentException(global::C1.Win.GaldaTia.Localization.Strings.InvalidName);
		// The parent must belong to the very same context object, so the check compares
		// references.
		if(parent != null && (object)parent.GetContext() != (object)context)
			throw new System.ArgumentException(global::C1.Win.GaldaTia.Localization.Strings.InvalidParentStyle);

		Context = context;
		Parent = parent;
		Values = new Hashtable();
		Name = name;

		if(parent != null)
			parent.Children.Add (this, Name);
	}

	internal string GetName()
	{
		return Name;
	}

	internal bool IsRegistered(string nm)
	{
		return Context.RenameStyle (this, nm);
	}		

	internal GridStyle GetParent()
	{
		return Parent;
	}

	/// <summary>
	/// Walks the whole parent chain after checking its own name; for a chain C -&gt; B -&gt; A,
	/// C.HasAncestorNamed("A") returns true after two steps up.
	/// </summary>
	internal bool HasAncestorNamed(string fnm)
	{
		if(Name == fnm) return true;
		if(Parent == null) return false;
		if(Parent.Name == fnm) return true;
		GridStyle ps = Parent;
		while(ps.Parent != null)
		{
			ps = ps.Parent;
			if(ps.Name == fnm) return true;
		}
		return false;
	}

	internal Margins GetPadding()
	{
		return (Margins)GetAttribute(AttributeFlags.Padding);
	}

	internal void SetPadding(Margins fv)
	{
		_padding = fv;
		SetAttribute(AttributeFlags.Padding, fv);
	}

	internal void SetParentInternal(GridStyle fp, bool fa)
	{
		if((object)fp == (object)Parent) return;
		// The root is stored as a null parent, because GetAttribute already falls back to the root
		// when Parent is null.
		if((object)fp == (object)Context.GetRootStyle ())
			fp = null;
		// Detach from the old parent's Children before linking to the new one, so a style is
		// listed under only one parent.
		if(Parent != null && Parent.Children.Contains (this))
			Parent.Children.Remove (this);
		Parent = fp;
		if(fp != null)
			fp.Children.Add (this, Name);
		if(fa)
			Context.NotifyStyleChanged(this);
	}
	internal void SetParent(GridStyle fp)
	{
		SetParentInternal (fp, true);
	}

	internal StyleContext GetContext()
	{
		return Context;
	}

	internal GridStyle Clone()
	{
		GridStyle c = new GridStyle(Context, this);
		c.Values = (Hashtable)Values.Clone ();
		c.Flags = Flags;

		c.SetPadding (GetPadding ());
		return c;
	}

	internal void SetAttribute(AttributeFlags a, object b)
	{
		Flags |= a;
		// On the root style, the first value for an attribute is added without a type check, since
		// there is no default yet to compare it against.
		if((object)Context.GetRootStyle () == this && !Values.Contains (a))
		{
			Values.Add (a, b);
			Context.NotifyStyleChanged (this);
			return;
		}
		// A value must be assignable to the type of the root's value for that attribute; for
		// example, if the root's Padding is a Margins, passing a string throws.
		object def = Context.GetRootStyle().GetAttribute(a);
		if(def != null && !def.GetType().IsAssignableFrom (b.GetType()))
			throw new System.ArgumentException(string.Format(global::C1.Win.GaldaTia.Localization.Strings.IncompatibleAttributeValue, a.ToString()));
		Values[a] = b;
		Context.NotifyStyleChanged (this);
	}

	internal AttributeFlags GetFlags()
	{
		return Flags;
	}

	internal object GetAttribute(AttributeFlags a)
	{
		// A locally flagged attribute wins even when its stored value is null.
		if((Flags & a) != 0)
			return Values[a];

		if(Parent != null)
			return Parent.GetAttribute (a);
		else
			return Context.GetRootStyle().Values[a];
	}

	/// <summary>
	/// Skips this style's own value and returns the first ancestor's locally set value that differs
	/// from fs. The walk stops after the style named fft, and ft is the result if nothing
	/// qualifies. Example: parents B(value 5) then A(value 3) with fs = 5 returns 3.
	/// </summary>
	internal T FindInheritedAttribute<T>(AttributeFlags fn, T fs, T ft, string fft)
	{
		GridStyle ps;
		for(ps = this.Parent; ps != null; ps = ps.GetParent())
		{
			if((ps.Flags & fn) != 0 && !ps.Values[fn].Equals(fs))
				return (T)ps.Values[fn];
			if(ps.Name == fft)
				break;
		}
		return ft;
	}

	internal bool HasLocalAttribute(AttributeFlags a)
	{
		return Values.Contains (a);
	}

	internal void ClearAttribute(AttributeFlags a)
	{
		Flags &= ~a;
		Values.Remove (a);
		Context.NotifyStyleChanged (this);
	}

	internal void ClearAll()
	{
		Flags = 0;
		Values.Clear();
		Context.NotifyStyleChanged (this);
	}

	internal System.Collections.ICollection GetAttributeKeys()
	{
		return Values.Keys;
	}

	internal void DrawCell(Graphics g, Rectangle rc, string ss)
	{
		if((bool)(GetAttribute (AttributeFlags.Opaque)))
		{
			Brush bt = Context.GetBackgroundBrush(this, rc);
			g.FillRectangle (bt, rc);
		}
		
		// Padding is applied after the background fill, so the background covers the whole cell
		// while the text is inset.
		Margins m = GetPadding();
		rc = StyleContext.DeflateRectangle (rc, m);
		Context.DrawCellText(this, g, rc, ss);
	}

	internal void DrawCellText(Graphics g, Rectangle rc, string s, DrawCellFlags flags)
	{
		Context.DrawCellContent (this, g, rc, s, flags);
	}
	
	internal void DrawCellImage(Graphics g, Rectangle rc, Image im, DrawCellFlags flags)
	{
		Context.DrawCellContent (this, g, rc, im, flags);
	}		

	internal virtual int MeasureText(Graphics g, string s, Image i)
	{
		return Context.MeasureCellWidth(this, g, s, i);
	}

	internal virtual SizeF MeasureTextSize(Graphics g, string s, SizeF sz)
	{
		return Context.MeasureCellSize (this, g, sz, s, null);
	}

	internal virtual int MeasureText(Graphics g, string s)
	{
		return Context.MeasureCellWidth(this, g, s, null);
	}

	internal virtual int MeasureImage(Graphics g, Image i)
	{
		return Context.MeasureCellWidth(this, g, null, i);
	}

	internal virtual int MeasureCell(Graphics g, int w, string s, Image i)
	{
		return Context.MeasureCellHeight (this, g, w, s, i);
	}

	internal virtual int MeasureCell(Graphics g, int w, string s)
	{
		return Context.MeasureCellHeight (this, g, w, s, null);
	}

	internal virtual int MeasureCell(Graphics g, int w, Image i)
	{
		return Context.MeasureCellHeight (this, g, w, null, i);
	}

	internal Rectangle GetBounds(Rectangle rc)
	{
		return Context.GetInnerRectangle (this, rc);
	}

	internal Rectangle GetAdjustedBounds(Rectangle rc, bool calcMarginsOnly)
	{
		return Context.GetContentRectangle (this, rc, calcMarginsOnly);
	}

	internal Rectangle GetBoundsFor(Graphics g, Rectangle rc)
	{
		return Context.GetInnerRectangle (this, g, rc);
	}

	public override string ToString()
	{
		return "{Style: " + GetName () + "}";
	}
	internal void WriteDebugInfo()
	{
		Console.WriteLine("Style: {0}", GetName ());

		GridStyle ps = GetParent ();
		if(ps != null)
			Console.WriteLine(" (inherits from {0})", ps.GetName ());
		foreach(object key in GetAttributeKeys ())
		{
			Console.WriteLine(" {0} {1}", key, Values[key].ToString());
		}
	}
}
