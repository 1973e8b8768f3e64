using System;
using System.Collections;
using System.Text;
using System.Drawing;
namespace C1.Util.Styles
{
	/// <summary>
	/// A Style object names a set of attributes, used to control the appearance
	/// of text and graphic objects. Each attribute has a name and a value. A 
	/// particular value may be referenced via its name. The value of a given
	/// attribute can be overridden using the owner context or by using a derived
	/// Style. New attributes can also be defined in the context.
	/// This class also defines several methods used to draw text and formatting 
	/// instructions in a rectangle.
	/// </summary>
	internal class Style
	{
		#region ** fields
		internal StyleContext	m_Context;	// the context

		internal string			m_Name;		// the name
		internal Style			m_Parent;   // the parent

		/// <summary>
		/// Keys are attribute names and values are stored locally only. A missing key reads back as
		/// null, so GetAtt treats null as "not set here" and keeps searching.
		/// </summary>
		internal Hashtable		m_Atts;		// uses inheritance from parent

		#endregion

		/// <summary>
		/// Constructs a named style. A particular style can later be found passing
		/// the name of the style.
		/// </summary>
		/// <param name="context">The parent context it belongs to</param>
		/// <param name="name">The style's name</param>
		/// <param name="parent">The style's parent if any</param>
		public Style(StyleContext context, string name, Style parent)
		{
			// Every lookup, notification and render call dereferences the context, so a style
			// cannot exist without one.
			if (context == null) 
				throw new ArgumentException(C1.Util.Localization.C1Localizer.GetString("Invalid context"));
			// Names must be non-empty and unique within the context, because styles are later
			// found by name.
			if (name == null || name.Length == 0 || context.Exists(name)) 
				throw new ArgumentException(C1.Util.Localization.C1Localizer.GetString("Invalid name"));
			// The parent must belong to the same context so the whole inheritance chain ends in
			// the same defaults table.
			if (parent != null && parent.Context != context) 
				throw new ArgumentException(C1.Util.Localization.C1Localizer.GetString("Invalid parent style"));

			m_Context = context;
			m_Atts = new Hashtable();
			m_Name = name;
			m_Parent = parent;
		}

		#region ** events

		/// <summary>
		/// Occurs when the <see cref="Style"/> is changed.
		/// </summary>
		public event StyleEventHandler StyleChanged;

		/// <summary>
		/// Raises the <see cref="StyleChanged"/> event.
		/// </summary>
		/// <param name="e">A <see cref="StyleEventArgs"/> that contains the event data.</param>
		public virtual void OnStyleChanged(StyleEventArgs e)
		{
			// fire this style's changed
			if (StyleChanged != null)
				StyleChanged(this, e);

			// fire context's changed
			this.m_Context.OnStyleChanged(e);
		}

		/// <summary>
		/// Creates an instance of the <see cref="StyleEventArgs"/> and calls <see cref="OnStyleChanged"/>.
		/// </summary>
		public virtual void OnStyleChanged(string name, object oldValue, object newValue)
		{
			// The args carry this style as the source, so context-level listeners can tell which
			// style changed.
			StyleEventArgs e = new StyleEventArgs(this, name, oldValue, newValue);
			OnStyleChanged(e);
		}
	
		#endregion

		#region ** Name, Parent, Context

		/// <summary>
		/// Gets this style name.
		/// </summary>
		public string Name
		{
			// Empty for styles produced by Clone or Copy.
			get { return m_Name; }
		}

		/// <summary>
		/// Gets this style parent. If null then the style is not derived from any other
		/// but the default one, that being, it is directly defined in this context.
		/// </summary>
		public Style Parent
		{
			// Null here means the style inherits straight from the context defaults.
			get { return m_Parent; }
		}

		/// <summary>
		/// Sets the parent of (derives) this artwork from another. If attribute not
		/// found for this style, the search continues with parent's attributes' values.
		/// </summary>
		/// <param name="parent">The new parent</param>
		/// <param name="fireCh">True to raise the changed event</param>
		public void SetParent(Style parent, bool fireCh)
		{
			// no change
			if (parent == m_Parent)
				return;
			// the default style is synonim for implicit parent
			if (parent == m_Context.Defaults)
				parent = null;

			// raise event
			object oldP = m_Parent;
			// The defaults style was mapped to null above, so Parent never returns the defaults
			// object itself, and null means "inherit from defaults".
			m_Parent = parent;
			// Passing false lets a caller relink parents without listeners or the context hearing
			// about it.
			if (fireCh)
				OnStyleChanged("Parent", (object)oldP, (object)m_Parent);
		}
		/// <summary>
		/// Sets the parent of (derives) this artwork from another. 
		/// If attribute not found for this style, the search continues with parent's 
		/// attributes' values.
		/// </summary>
		/// <param name="parent">The new parent</param>
		public void SetParent(Style parent)
		{
			// Always notifies listeners when the parent actually changes.
			SetParent(parent, true);	
		}

		/// <summary>
		/// Gets this style owner context.
		/// </summary>
		public StyleContext Context
		{
			// Fixed at construction and never reassigned.
			get { return m_Context; }
		}

		#endregion

		#region ** fields access
		/// <summary>
		/// Sets the value represented by the given name.
		/// </summary>
		/// <param name="aname">The attribute name</param>
		/// <param name="avalue">The new value</param>
		public void SetAtt(string aname, object avalue)
		{
			// check that the attribute exists
			object p = m_Context.Defaults.GetAtt(aname);
			// The set of legal attribute names is whatever the context defaults hold. An unknown
			// name is rejected before anything is stored or any event is raised.
			if (p == null)
				throw new ArgumentException(C1.Util.Localization.C1Localizer.GetString("Invalid attribute name"));
			
			// check that the value is compatible with the defualt's type
			if (p.GetType().IsAssignableFrom(avalue.GetType()) == false)
				throw new ArgumentException(C1.Util.Localization.C1Localizer.GetString("Incompatible attribute value for") + " '" + aname + "'");

            // set value
			object old = m_Atts[aname];
			// Only this style's own table is written, so the parent and the defaults keep their
			// values. The old value is null whenever the name was only inherited before, even if
			// an ancestor had a value for it.
			m_Atts[aname] = avalue;
			OnStyleChanged(aname, old, avalue);
		}
		/// <summary>
		/// Sets the value represented by the given StyleAttributeEnum.
		/// </summary>
		/// <param name="name">The attribute name</param>
		/// <param name="value">The new value</param>
		public void SetAtt(StyleAttributesEnum name, object value)
		{
			// The enum member name is used as the key verbatim, so it must match the defaults' key
			// spelling exactly, because Hashtable string keys are case-sensitive.
			SetAtt(name.ToString(), value);
		}
		/// <summary>
		/// Gets the object representing the requested value. If not found
		/// the context default styles are searched followed by the
		/// ancestors in the inheritance chain.
		/// </summary>
		/// <param name="aname">The attribute name</param>
		/// <returns>The object representing the value if any</returns>
		public object GetAtt(string aname)
		{
			// look in this artwork
			object p = m_Atts[aname];
			// Lookup order is own table, then the parent chain (recursively), then the context
			// defaults, so the nearest definition wins. For example, if the child lacks
			// text_color, the parent holds Red and the defaults hold Black, the result is Red.
			if (p != null)
				return p;			
			// else look in the parent (or upper context)
			else if (m_Parent != null)
				return m_Parent.GetAtt(aname);
			// else look in defaults
			else 
				return m_Context.Defaults.m_Atts[aname];
		}
		/// <summary>
		/// Gets the object representing the requested value. If not found
		/// the context default styles are searched followed by the
		/// ancestors in the inheritance chain.
		/// </summary>
		/// <param name="name">The attribute name</param>
		/// <returns>The object representing the value if any</returns>
		public object GetAtt(StyleAttributesEnum name)
		{
			// Same resolution order as the string overload: local, then parent chain, then
			// defaults.
			return GetAtt(name.ToString());
		}
		/// <summary>
		/// Determines if given name has a value in this style. Does not look in
		/// any parent or context defaults.
		/// </summary>
		/// <param name="aname">The attribute name</param>
		/// <returns>True or false depending if any value exists</returns>
		public bool HasAtt(string aname)
		{
			// True only for a local entry. An inherited or default value still gives false.
			return m_Atts.Contains(aname);
		}
		/// <summary>
		/// Determines if given name has a value in this style. Does not look in
		/// any parent or context defaults.
		/// </summary>
		/// <param name="name">The attribute name</param>
		/// <returns>True or false depending if any value exists</returns>
		public bool HasAtt(StyleAttributesEnum name)
		{
			// Delegates to the string overload using the enum member's name as the key.
			return HasAtt(name.ToString());
		}
		/// <summary>
		/// Removes the value represented by the given name from this style.
		/// The value is then searched for in the ancestors or finally in the
		/// context.
		/// </summary>
		/// <param name="aname">The attribute name</param>
		public void RemoveAtt(string aname)
		{
			m_Atts.Remove(aname);
			// The event is raised even when the name had no local value. Old and new are both
			// null, so listeners cannot learn the removed value from the event.
			OnStyleChanged(aname, null, null);
		}
		/// <summary>
		/// Removes the value represented by the given name from this style.
		/// The value is then searched for in the ancestors or finally in the
		/// context.
		/// </summary>
		/// <param name="name">The attribute name</param>
		public void RemoveAtt(StyleAttributesEnum name)
		{
			// Raises the changed event just like the string overload.
			RemoveAtt(name.ToString());
		}
		/// <summary>
		/// Removes all values for this style and raises the changed event. This is 
		/// different from <see cref="ClearAttributes"/> which does not raise the event.
		/// </summary>
		public void Clear()
		{
			// clear all
			m_Atts.Clear();
			// "clear" is a pseudo attribute name signalling that every local value went at once.
			OnStyleChanged("clear", null, null);
		}
		/// <summary>
		/// Removes all this style attachned values without raising the changed event.
		/// </summary>
		public void ClearAttributes()
		{
			// No notification is raised, so dependants of this style will not refresh on their
			// own.
			m_Atts.Clear();
		}
		/// <summary>
		/// Gets all values defined in this style, token by tokens, in no special order.
		/// </summary>
		/// <returns>An unordered set of values</returns>
		public ICollection GetAttributes()
		{
			// this style only
			return m_Atts.Values;
		}
		/// <summary>
		/// Gets the number of values attached to this style. This number might not
		/// compare with the one dislayed by the Enumerator returned by the 
		/// <see cref="GetAttributes"/> because of the parent/ancestor/context defaults 
		/// issues. If no default values are present in the parent the counter displays 
		/// 0 as well.
		/// </summary>
		/// <returns>A count of values in this style</returns>
		public int Count
		{
			// This counts local entries only, so a fresh style reports 0 even though GetAtt
			// resolves every default attribute for it.
			get { return m_Atts.Count; }
		}
		/// <summary>
		/// Clone the style, CreateStyle a new one and copy everythig into the new style.
		/// The parent's reference and the context are the same. Very usefull
		/// when needed to capture a copy of the current style, modify
		/// it and put it back. For example to display a text in red italic one might
		/// write:
		/// <code>
		/// Rectangle rc = new Rectangle();
		/// Style s = t.GetStyle("MyText").Clone();
		/// s.SetAtt("font_desc", "italic")
		/// s.SetAtt("text_color", Color.Red);
		/// s.Render(pg, rc, "Hey!", 0);
		/// </code>
		/// </summary>
		/// <returns>A copy of this style</returns>
		public Style Clone()
		{
			// The private constructor skips the name checks. The clone has an empty name, is not
			// registered in the context, and keeps the same parent reference. Hashtable.Clone is
			// shallow, so reference-typed values such as fonts or images are shared between the
			// two styles.
			Style sty = new Style(m_Context, m_Parent);
			sty.m_Atts = (Hashtable)this.m_Atts.Clone();
			return sty;
		}
		private Style(StyleContext context, Style parent)
		{
			m_Context = context;
			m_Atts = new Hashtable();
			// The public constructor rejects an empty name, so an empty name here marks a style
			// built by Clone or Copy rather than one created by name.
			m_Name = "";
			m_Parent = parent;
		}
		/// <summary>
		/// Copies the current values including parent's into a new style. The parent of
		/// the new style is the context default. This method always copy parents' values to
		/// protect from later changes.
		/// </summary>
		/// <returns>A copy of this style</returns>
		public Style Copy()
		{
			// create
			Style sty = new Style(m_Context, (Style)null);
			// copy defaults
			foreach (string ds in m_Context.Defaults.m_Atts.Keys)
				sty.m_Atts[ds] = this.GetAtt(ds);
			// done
			return sty;
		}
		/// <summary>
		/// Merges the current values into a giving style. No parents are resolved so each
		/// attribute present in this style will override the given one. This is a usefull, for
		/// example, to modify the current style values adding new attributes or overriding
		/// the old ones with some new values.
		/// </summary>
		/// <param name="src">The style to merge the current attributes in</param>
		public void MergeInto(Style src)
		{
			// copy current values into given
			if (m_Atts.Count > 0)
			{
				// Only this style's local entries are copied, and inherited values are not
				// resolved. Keys already in src are overwritten and its other keys stay. No
				// changed event is raised on src.
				foreach (object ds in m_Atts.Keys)
					src.m_Atts[ds] = this.m_Atts[ds];
			}
		}
		#endregion

		#region ** operations

		/// <summary>
		/// Determines the horizontal alignment for the given measure using the context.
		/// </summary>
		/// <param name="measure">The measure</param>
		internal int GetHorzAlignment(int measure)
		{
			// Alignment depends only on the context, not on this style's attributes.
			return m_Context.GetHorzAlignment(measure);
		}


		#endregion

		#region ** pulished methods

		/// <summary>
		/// Renders the given text within the given rectangle. Neither the text nor the
		/// rectangle is changed by this function. The text is simply drawn within the
		/// designated rectangle using the alignments present in the current style. 
		/// Rotation is not supported.
		/// </summary>
		/// <param name="g">The graphics device to draw into</param>
		/// <param name="rect">The target rectangle</param>
		/// <param name="text">The text to draw</param>
		public void Render(Graphics g, Rectangle rect, string text)
		{
			// All drawing is delegated to the context, which reads the attributes back through
			// this style.
			m_Context.Render(this, g, rect, text);
		}
		/// <summary>
		/// Renders the given image within the given rectangle. Neither the image nor the
		/// rectangle is changed by this function.
		/// Rotation is not supported.
		/// </summary>
        /// <param name="g">The graphics device to draw into</param>
		/// <param name="rect">The target rectangle</param>
		/// <param name="img">The image</param>
		public void Render(Graphics g, Rectangle rect, Image img)
		{
			// The text argument is omitted, so only the image is drawn.
			m_Context.Render(this, g, rect, img);
		}
		/// <summary>
		/// Renders the given text within the given rectangle. Neither the text nor the
		/// rectangle is changed by this function. The text is simply drawn within the
		/// designated rectangle using the alignments present in the current style. 
		/// </summary>
		/// <param name="g">The graphics device to draw into</param>
		/// <param name="rect">The target rectangle</param>
		/// <param name="text">The text to draw</param>
		/// <param name="img">An image or null</param>
		public void Render(Graphics g, Rectangle rect, string text, Image img)
		{
			// img may be null, per the parameter notes, to draw text only.
			m_Context.Render(this, g, rect, text, img);
		}
		/// <summary>
		/// Renders the given text within the given rectangle rotated by angle. 
		/// Neither the text nor the rectangle is changed by this function. The text is 
		/// simply drawn within the designated rectangle using the alignments 
		/// present in the current style. 
		/// </summary>
		/// <param name="g">The graphics device to draw into</param>
		/// <param name="rect">The target rectangle</param>
		/// <param name="text">The text to draw</param>
		/// <param name="img">An image or null</param>
		/// <param name="angle">The rotation angle</param>
		public void Render(Graphics g, Rectangle rect, string text, 
			Image img, double angle)
		{
			// The angle is passed through unchanged, and the context decides its units and pivot.
			m_Context.Render(this, g, rect, text, img, angle);
		}
		/// <summary>
		/// Renders the given text within the given rectangle rotated by angle. 
		/// Neither the text nor the rectangle is changed by this function. The text is 
		/// simply drawn within the designated rectangle using the alignments 
		/// present in the current style. 
		/// </summary>
		/// <param name="g">The graphics device to draw into</param>
		/// <param name="rect">The target rectangle</param>
		/// <param name="text">The text to draw</param>
		/// <param name="img">An image or null</param>
		/// <param name="angle">The rotation angle</param>
		/// <param name="pivot">The rotation angle center point</param>
		public void Render(Graphics g, Rectangle rect, string text, 
			Image img, double angle, PointF pivot)
		{
			// Same as the angle overload, but with an explicit centre of rotation.
			m_Context.Render(this, g, rect, text, img, angle, pivot);
		}
		/// <summary>
		/// Renders the given image within the given rectangle. Neither the image nor the
		/// rectangle is changed by this function.
		/// </summary>
		/// <param name="g">The graphics device to draw into</param>
		/// <param name="rect">The target rectangle</param>
		/// <param name="text">The text</param>
		/// <param name="img">The image</param>
		public void RenderImage(Graphics g, Rectangle rect, string text, Image img)
		{
			// Delegated with both the text and the image, unlike the image-only Render overload.
			m_Context.RenderImage(this, g, rect, text, img);
		}
		/// <summary>
		/// Renders the background of the given rectangle applying all decoration
		/// attributes contained in this style. The method passes a rectangle that
		/// is initially inflated by the border width found in the current style and
		/// the borders are drawn outside of this enlarged rectangle.
		/// </summary>
		/// <param name="g">The graphics</param>
		/// <param name="rect">The target native client coordinates rectangle</param>
		public void Render(Graphics g, Rectangle rect)
		{
			// The border inflation described above is done by the context, and the rect argument
			// itself is not changed.
			m_Context.Render(this, g, rect);
		}
		/// <summary>
		/// Renders the background of the given rectangle applying all decoration
		/// attributes contained in this style. The method assumes the passed rectangle
		/// was already inflated outside by the background outside decorations and the
		/// size of the borders is incorporated in the current style.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="rect">The target rectangle</param>
		/// <param name="text">The text to decorate the background with</param>
		/// <param name="img">The iamge to decorate the background with</param>
		public void RenderBackground(Graphics g, Rectangle rect, string text, 
			Image img)
		{
			// Unlike Render(g, rect), the rectangle is expected to be inflated already by the
			// caller.
			m_Context.RenderBackground(this, g, rect, text, img);
		}

	
		/// <summary>
		/// Measures the given text according to this style returning its width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="text">The text</param>
		/// <param name="img">An image to draw</param>
		/// <returns>The total width taken by the text and imag</returns>
		public virtual int Measure(Graphics g, string text, Image img)
		{
			// The width is computed by the context from this style's resolved attributes.
			return m_Context.Measure(this, g, text, img);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="text">The text</param>
		/// <returns>The width of text</returns>
		public virtual int Measure(Graphics g, string text)
		{
			// A null image means the width covers the text alone.
			return m_Context.Measure(this, g, text, null);
		}

		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="img">An image to measure</param>
		/// <returns>The width of image</returns>
		public virtual int Measure(Graphics g, Image img)
		{
			// A null text means the width covers the image alone.
			return m_Context.Measure(this, g, null, img);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxWidth">The maximum width the text can use</param>
		/// <param name="text">The text</param>
		/// <param name="img">An image to draw</param>
		/// <returns>The total width taken by the text and imag</returns>
		public virtual int Measure(Graphics g, int maxWidth, string text, Image img)
		{
			// maxWidth is forwarded so the context can apply it when measuring wrapped text.
			return m_Context.Measure(this, g, maxWidth, text, img);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxWidth">The maximum width the text can use</param>
		/// <param name="text">The text</param>
		/// <returns>The width of text</returns>
		public virtual int Measure(Graphics g, int maxWidth, string text)
		{
			// Text-only form of the maxWidth measure.
			return m_Context.Measure(this, g, maxWidth, text, null);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxWidth">The maximum width the text can use</param>
		/// <param name="img">An image to measure</param>
		/// <returns>The width of image</returns>
		public virtual int Measure(Graphics g, int maxWidth, Image img)
		{
			// Image-only form of the maxWidth measure.
			return m_Context.Measure(this, g, maxWidth, null, img);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total height. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxWidth">The maximum width the text can use</param>
		/// <param name="text">The text</param>
		/// <param name="img">An image to draw</param>
		/// <returns>The total height taken by the text and imag</returns>
		public virtual int MeasureHeight(Graphics g, int maxWidth, string text, Image img)
		{
			// Height counterpart of the maxWidth measure, with the same null conventions for text
			// and image.
			return m_Context.MeasureHeight(this, g, maxWidth, text, img);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total height. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxWidth">The maximum width the text can use</param>
		/// <param name="text">The text</param>
		/// <returns>The height of text</returns>
		public virtual int MeasureHeight(Graphics g, int maxWidth, string text)
		{
			// Text-only height.
			return m_Context.MeasureHeight(this, g, maxWidth, text, null);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total height. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxWidth">The maximum width the text can use</param>
		/// <param name="img">An image to measure</param>
		/// <returns>The height of image</returns>
		public virtual int MeasureHeight(Graphics g, int maxWidth, Image img)
		{
			// Image-only height.
			return m_Context.MeasureHeight(this, g, maxWidth, null, img);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxSize">The maximum size the text can use</param>
		/// <param name="text">The text</param>
		/// <param name="img">An image to draw</param>
		/// <returns>The total size taken by the text and image</returns>
		public virtual SizeF Measure(Graphics g, SizeF maxSize, string text, Image img)
		{
			// A size-bounded measure that returns both dimensions as floats.
			return m_Context.Measure(this, g, maxSize, text, img);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxSize">The maximum size the text can use</param>
		/// <param name="text">The text</param>
		/// <returns>The size of text</returns>
		public virtual SizeF Measure(Graphics g, SizeF maxSize, string text)
		{
			// Text-only form of the size-bounded measure.
			return m_Context.Measure(this, g, maxSize, text, null);
		}
		/// <summary>
		/// Measures the given text according to this style returning its total width. Use
		/// computed width to assign to the bound rect of rounded tokens.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxSize">The maximum size the text can use</param>
		/// <param name="img">An image to measure</param>
		/// <returns>The size of image</returns>
		public virtual SizeF Measure(Graphics g, SizeF maxSize, Image img)
		{
			// Image-only form of the size-bounded measure.
			return m_Context.Measure(this, g, maxSize, null, img);
		}

		/// <summary>
		/// Measures given text rotated 90 degrees.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="text">The text</param>
		/// <param name="img">An image</param>
		public virtual int MeasureRotated(Graphics g, string text, Image img)
		{
			// Rotated by 90 degrees, so the value returned corresponds to the unrotated height.
			return m_Context.MeasureRotated(this, g, text, img);
		}

		/// <summary>
		/// Measures rotated 90 degrees, the given text within the allocated height.
		/// </summary>
		/// <param name="g">The drawing surface spot</param>
		/// <param name="maxWidth">The maximum width of the text</param>
		/// <param name="text">The text to draw</param>
		/// <param name="img">An image to draw</param>
		/// <returns>The width occupied</returns>
		public virtual int MeasureRotated(Graphics g, int maxWidth, string text, Image img)
		{
			// Rotated form with a width limit, passed straight to the context.
			return m_Context.MeasureRotated(this, g, maxWidth, text, img);
		}

		/// <summary>
		/// Measures rotated 90 degrees, the height taken by the given text.
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxWidth">The maximum width of the text</param>
		/// <param name="text">The text</param>
		/// <param name="img">An image</param>
		/// <returns>The height occupied</returns>
		public virtual int MeasureRotatedHeight(Graphics g, int maxWidth, string text, Image img)
		{
			// Rotated height counterpart, passed straight to the context.
			return m_Context.MeasureRotatedHeight(this, g, maxWidth, text, img);
		}

		/// <summary>
		/// Measures the given text according to this style returning its total size. 
		/// </summary>
		/// <param name="g">The drawing surface</param>
		/// <param name="maxSize">The maximum size the text can use</param>
		/// <param name="text">The text</param>
		/// <param name="img">An image to draw</param>
		/// <returns>The total size taken by the text and image</returns>
		public virtual SizeF MeasureRotated(Graphics g, SizeF maxSize, string text, Image img)
		{
			// Size-bounded rotated measure, handled entirely by the context.
			return m_Context.MeasureRotated(this, g, maxSize, text, img);
		}

		/// <summary>
		/// Shrinks a rectangle by the decoration attributes found in the current style.
		/// The result means the available space using considering the drawing attributes.
		/// </summary>
		/// <param name="rect">The bound rectangle in normalized coordinates</param>
		/// <returns>A new rectangle in normalized coordinates representing the nested available
		/// space</returns>
		public virtual Rectangle Deflate(Rectangle rect)
		{
			// The input rectangle is not modified, and a new deflated rectangle is returned.
			return m_Context.Deflate(this, rect);
		}
		/// <summary>
		/// Determines the text horizontal alignment by the current style.
		/// </summary>
		/// <returns>The AlignHorzEnum</returns>
		public virtual AlignHorzEnum HorzAlignment(string txt)
		{
			// Far maps to Far and Center to Center; anything else comes back as Near.
			if (m_Context.GetAlignment(txt) == StringAlignment.Far)
			{
				return AlignHorzEnum.Far;
			}
			if (m_Context.GetAlignment(txt) == StringAlignment.Center)
			{
				return AlignHorzEnum.Center;
			}
			return AlignHorzEnum.Near;
		}

		/// <summary>
		/// Creates a string format based on this style alignments and trimming settings.
		/// </summary>
		/// <param name="text">The text</param>
		/// <param name="g">The graphics</param>
		/// <param name="ft">The font</param>
		/// <returns>The new string format instance</returns>
		public StringFormat GetStringFormat(string text, Graphics g, Font ft)
		{
			// A new StringFormat is created on each call.
			return m_Context.GetStringFormat(this, text, g, ft);
		}
		#endregion

		#region object model

		public override string ToString()
		{
			// Unnamed clones and copies print as "{Style: }".
			return "{Style: " + this.Name + "}";
		}
		#endregion
	}
}
