using System;
using System.Drawing;
using System.Collections;
using System.Windows.Forms;
using C1.Util.Styles;
using C1.Util.Styles.Borders;

/// <summary>
/// Represents a style definition containing all possible attributes than can be customized.
/// </summary>
internal class Style2
{

	internal StyleContext Context;

	internal string Name;
	internal Style2 Parent;
	internal Hashtable Attributes;

	/// <summary>
	/// Initializes a new instance of the <see cref="Style2"/> class.
	/// </summary>
	/// <param name="context">The style context.</param>
	/// <param name="name">The unique style name.</param>
	/// <param name="parent">The parent style to inherit style attributes from.</param>
	public Style2(StyleContext context, string name, Style2 parent)
	{
		// A style can only be created inside an existing context, because attribute lookup and
		// change notification both go through it.
		if (context == null) {
			throw new ArgumentException(Localizer.GetString("Invalid context"));
		}
		// Names must be non-empty and unique within the context. A name already registered there
		// is rejected rather than replaced.
		if (name == null || name.Length == 0 || context.HasStyle(name)) {
			throw new ArgumentException(Localizer.GetString("Invalid name"));
		}
		// A parent from another context is rejected, so every lookup along the parent chain
		// resolves against the same base style.
		if (parent != null && parent.GetContext() != context) {
			throw new ArgumentException(Localizer.GetString("Invalid parent style"));
		}
		this.Context = context;
		this.Attributes = new Hashtable();
		this.Name = name;
		this.Parent = parent;
	}

	/// <summary>
	/// The style changed event handler. called each time a style or an attribute is changed.
	/// </summary>
	public event StateChangedHandler Changed;

	/// <summary>
	/// Raises the <see cref="Changed"/> event when a style or an attribute is changed.
	/// </summary>
	/// <param name="ea">A <see cref="ValueChangedEventArgs"/> that contains the event data.</param>
	public virtual void OnChanged(ValueChangedEventArgs ea) {
		// Local subscribers are notified first. The context is notified afterwards in every case,
		// even when nobody subscribed to this style.
		if (Changed != null){
			Changed(this, ea);
		}
		// The context hears every change raised here, including parent changes, removals and
		// clears.
		this.Context.OnStyleChanged(ea);
	}

	/// <summary>
	/// Raises the <see cref="Changed"/> event when a style or an attribute is changed.
	/// </summary>
	public virtual void NotifyAttributeChanged(string attrName, object oldvalue, object newvalue) {
		// The event data carries this style as the sender-side source, the attribute name, and the
		// old and new values.
		ValueChangedEventArgs ea = new ValueChangedEventArgs(this, attrName, oldvalue, newvalue);
		this.OnChanged(ea);
	}

	/// <summary>
	/// Gets the name of this style definition.
	/// </summary>
	public string GetName(){
		return Name;
	}

	/// <summary>
	/// Gets the parent style definition.
	/// </summary>
	public Style2 GetParent(){
		return Parent;
	}

	/// <summary>
	/// Sets the parent style definition.
	/// </summary>
	public void SetParentCore(Style2 style, bool raiseevent){
		// Re-assigning the current parent raises no event.
		if (style == Parent)
			return;
		// The base style is stored as a null parent. GetAttribute already falls back to the base
		// style when the chain ends, so the result is the same without an extra hop.
		if (style == this.Context.GetBaseStyle())
			style = null;
		Style2 oldvalue = Parent;
		Parent = style;
		if (raiseevent)
			this.NotifyAttributeChanged("Parent", oldvalue, Parent);
	}

	/// <summary>
	/// Sets the parent style definition.
	/// </summary>
	public void SetParent(Style2 parent){
		this.SetParentCore(parent, true);
	}

	/// <summary>
	/// Gets the <see cref="StyleContext"/> that contains this style definition.
	/// </summary>
	public StyleContext GetContext(){
		return Context;
	}

	/// <summary>
	/// Sets a style attribute value.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	/// <param name="value">The attribute value.</param>
	public void SetAttribute(string name, object value){
		// The base style defines which attribute names exist and their expected types. A name it
		// has no value for is rejected.
		object attrValue = this.Context.GetBaseStyle().GetAttribute(name);
		if (attrValue == null) { 
			throw new ArgumentException(Localizer.GetString("Invalid attribute name"));
		}
		// The new value's runtime type must be the base value's type or derive from it. For
		// example, a SolidBrush is accepted where the base holds a Brush, but a string is not.
		if (!attrValue.GetType().IsAssignableFrom(value.GetType())) {
			throw new ArgumentException(Localizer.GetString("Incompatible attribute value for") + " '" + name + "'");
		}
		// The old value is the one set locally, or null when the attribute was only inherited.
		object oldvalue = this.Attributes[name];
		this.Attributes[name] = value;
		this.NotifyAttributeChanged(name, oldvalue, value);
	}

	/// <summary>
	/// Sets a style attribute value.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	/// <param name="value">The attribute value.</param>
	public void SetAttribute(StyleAttributesEnum name, object value) {
		// The enum member name is used as the key, so enum members must match the string keys in
		// the base style.
		this.SetAttribute(name.ToString(), value);
	}

	/// <summary>
	/// Gets a style attribute value.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	/// <returns>Returns the attribute value.</returns>
	public object GetAttribute(string name){
		// Lookup order is local value, then the parent chain recursively, then the base style's
		// own table. A local null counts as "not set" and falls through to the parent.
		object obj = Attributes[name];
		// When the parent is null, the base table is read directly rather than through
		// GetAttribute. This ends the recursion on the base style itself.
		return obj != null ? obj : (Parent != null ? Parent.GetAttribute(name) : this.Context.GetBaseStyle().Attributes[name]);
	}

	/// <summary>
	/// Gets a style attribute value.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	/// <returns>Returns the attribute value.</returns>
	public object GetAttribute(StyleAttributesEnum name) {
		return this.GetAttribute(name.ToString());
	}

	/// <summary>
	/// Returns a value that indicates whether the specified attribute is set.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	/// <returns>Returns true if the attribute exists, otherwise false.</returns>
	public bool HasAttribute(string name){
		// Only local settings count here. An attribute inherited from a parent or from the base
		// style returns false, even though GetAttribute yields a value.
		return Attributes.Contains(name);
	}

	/// <summary>
	/// Checks if the specified style attribute is set.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	/// <returns>Returns true if the specified attribute is set, otherwise false.</returns>
	public bool HasAttribute(StyleAttributesEnum name) {
		return this.HasAttribute(name.ToString());
	}

	/// <summary>
	/// Removes a style attribute.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	public void RemoveAttribute(string name){
		// Removing a name that was never set is not an error, and the event is still raised.
		Attributes.Remove(name);
		// Both old and new values are reported as null whatever was stored before.
		this.NotifyAttributeChanged(name, null, null);
	}

	/// <summary>
	/// Removes a style attribute.
	/// </summary>
	/// <param name="name">The attribute name.</param>
	public void RemoveAttribute(StyleAttributesEnum name) {
		this.RemoveAttribute(name.ToString());
	}

	/// <summary>
	/// Clears this style definition.
	/// </summary>
	public void Clear(){
		Attributes.Clear();
		// "clear" is passed as the attribute name so listeners can tell a full reset from a single
		// attribute change.
		this.NotifyAttributeChanged("clear", null, null);
	}

	/// <summary>
	/// Clears the style definition attributes without raising an event.
	/// </summary>
	public void ClearQuietly () {
		// Listeners and the context are not told. Cached renderings based on the old attributes
		// are not invalidated by this call.
		Attributes.Clear();
	}

	/// <summary>
	/// Gets a list of the style attribute values.
	/// </summary>
	/// <returns>Returns a ICollection containing the style attribute values.</returns>
	public ICollection GetAttributeValues(){
		// This returns the table's live values collection. It reflects later changes and must not
		// be enumerated while attributes are being set.
		return Attributes.Values;
	}

	/// <summary>
	/// Gets the count of set attributes at this style definition.
	/// </summary>
	public int GetAttributeCount(){
		return Attributes.Count;
	}

	/// <summary>
	/// Gets a new <see cref="Style2"/> instance that is a clone of this one.
	/// </summary>
	/// <returns>Returns a new <see cref="Style2"/> instance.</returns>
	public Style2 Clone(){
		// The copy keeps the same parent and context but gets an empty name. It bypasses the
		// public constructor's uniqueness check.
		Style2 newStyle = new Style2(this.Context, this.Parent);
		// Hashtable.Clone is shallow, so attribute values such as brushes or fonts are shared with
		// this style, not duplicated.
		newStyle.Attributes = (Hashtable)Attributes.Clone();
		return newStyle;
	}

	/// <summary>
	/// This skips all validation, so copies can exist with an empty name without clashing with the
	/// names in the context.
	/// </summary>
	private Style2(StyleContext context, Style2 parentStyle) {
		this.Context = context;
		this.Attributes = new Hashtable();
		this.Name = "";
		this.Parent = parentStyle;
	}

	/// <summary>
	/// Gets a copy of this <see cref="Style2"/> instance without parent style, holding the resolved value of every attribute.
	/// </summary>
	/// <returns>Returns a new <see cref="Style2"/> instance.</returns>
	public Style2 Resolve(){
		// The result has no parent. Every base attribute is filled with this style's effective
		// value, so later changes to the old parent chain do not affect it.
		Style2 newStyle = new Style2(this.Context, null);
		foreach (string attrName in this.Context.GetBaseStyle().Attributes.Keys) {
			// Each key goes through the full lookup chain. A value set locally wins over one
			// inherited from the parent, which wins over the base default.
			newStyle.Attributes[attrName] = this.GetAttribute(attrName);
		}
		return newStyle;
	}

	/// <summary>
	/// Copies the locally set attributes of this style to the specified style.
	/// </summary>
	public void CopyAttributesTo(Style2 style){
		// Only local settings are copied, overwriting any existing entries in the target.
		// Inherited values are not copied, and the target raises no change event.
		if (this.Attributes.Count > 0) {
			foreach (object k in this.Attributes.Keys) {
				style.Attributes[k] = Attributes[k];
			}
		}
	}

	/// <summary>
	/// Gets the scaled value from the style context.
	/// </summary>
	/// <param name="value">The value to scale.</param>
	/// <returns>Returns the scaled value.</returns>
	internal int Scale(int value){
		return this.Context.Half(value);
	}

	/// <summary>
	/// Draws the specified text within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	/// <param name="text">The text to draw.</param>
	public void DrawText(Graphics g, Rectangle bounds, string text){
		this.Context.Draw(this, g, bounds, text);
	}

	/// <summary>
	/// Draws the specified image within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	/// <param name="im">The image to draw.</param>
	public void DrawImage(Graphics g, Rectangle bounds, Image im) {
		this.Context.Draw(this, g, bounds, im);
	}

	/// <summary>
	/// Draws the specified text and/or image within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	/// <param name="text">The text to draw.</param>
	/// <param name="im">The image to draw.</param>
	public void DrawTextAndImage(Graphics g, Rectangle bounds, string text, Image im) {
		this.Context.Draw(this, g, bounds, text, im);
	}

	/// <summary>
	/// Draws the specified text and/or image within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	/// <param name="text">The text to draw.</param>
	/// <param name="im">The image to draw.</param>
	/// <param name="angle">The rotation angle (degrees).</param>
	public void DrawTextImageAmount(Graphics g, Rectangle bounds, string text, Image im, double angle) {
		this.Context.Draw(this, g, bounds, text, im, angle);
	}

	/// <summary>
	/// Draws the specified text and/or image within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	/// <param name="text">The text to draw.</param>
	/// <param name="im">The image to draw.</param>
	/// <param name="angle">The rotation angle (degrees).</param>
	/// <param name="center">The rotation center point.</param>
	public void DrawTextImageAtPoint(Graphics g, Rectangle bounds, string text, Image im, double angle, PointF center) {
		this.Context.Draw(this, g, bounds, text, im, angle, center);
	}

	/// <summary>
	/// Draws the specified text and/or image within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	/// <param name="text">The text to draw.</param>
	/// <param name="im">The image to draw.</param>
	public void DrawTextImageFrame(Graphics g, Rectangle bounds, string text, Image im) {
		this.Context.DrawContent(this, g, bounds, text, im);
	}

	/// <summary>
	/// Draws the specified box model style within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	public void DrawBackground(Graphics g, Rectangle bounds){
		this.Context.DrawBorder(this, g, bounds);
	}

	/// <summary>
	/// Draws the box model with the specified text and/or image within the rectangle using the specified graphics context.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The layout rectangle.</param>
	/// <param name="text">The text to draw.</param>
	/// <param name="im">The image to draw.</param>
	public void DrawContent(Graphics g, Rectangle bounds, string text, Image im) {
		this.Context.DrawBox(this, g, bounds, text, im);
	}

	/// <summary>
	/// Measures the text and/or image with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="text">The text.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int MeasureText(Graphics g, string text, Image im) {
		return this.Context.MeasureWidthWithBorder(this, g, text, im);
	}

	/// <summary>
	/// Measures the text with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="text">The text.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int MeasureText(Graphics g, string text) {
		return this.Context.MeasureWidthWithBorder(this, g, text, null);
	}

	/// <summary>
	/// Measures the image with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int MeasureText(Graphics g, Image im) {
		return this.Context.MeasureWidthWithBorder(this, g, null, im);
	}

	/// <summary>
	/// Measures the text and/or image with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="text">The text.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int MeasureText(Graphics g, int limit, string text, Image im) {
		return this.Context.MeasureWidthWithBorder(this, g, limit, text, im);
	}

	/// <summary>
	/// Measures the text with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="text">The text.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int MeasureText(Graphics g, int limit, string text) {
		return this.Context.MeasureWidthWithBorder(this, g, limit, text, null);
	}

	/// <summary>
	/// Measures the image with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int MeasureText(Graphics g, int limit, Image im) {
		return this.Context.MeasureWidthWithBorder(this, g, limit, null, im);
	}

	/// <summary>
	/// Measures the text and/or image with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="text">The text.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int GetTextOffset(Graphics g, int limit, string text, Image im) {
		return this.Context.MeasureHeightWithBorder(this, g, limit, text, im);
	}

	/// <summary>
	/// Measures the text with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="text">The text.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int GetTextOffset(Graphics g, int limit, string text) {
		return this.Context.MeasureHeightWithBorder(this, g, limit, text, null);
	}

	/// <summary>
	/// Measures the image with this <see cref="Style2"/>, including the border.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int GetTextOffset(Graphics g, int limit, Image im) {
		return this.Context.MeasureHeightWithBorder(this, g, limit, null, im);
	}

	/// <summary>
	/// Gets the size of the box model at the specified <see cref="System.Drawing.Graphics"/> surface using the current resolution.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <returns>Returns the box model size.</returns>
	public virtual SizeF MeasureTextSize(Graphics g, SizeF bounds, string text, Image im) {
		return this.Context.MeasureSizeWithBorder(this, g, bounds, text, im);
	}

	/// <summary>
	/// Gets the size of the box model at the specified <see cref="System.Drawing.Graphics"/> surface using the current resolution.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <returns>Returns the box model size.</returns>
	public virtual SizeF MeasureTextSize(Graphics g, SizeF bounds, string text) {
		return this.Context.MeasureSizeWithBorder(this, g, bounds, text, null);
	}

	/// <summary>
	/// Gets the size of the box model at the specified <see cref="System.Drawing.Graphics"/> surface using the current resolution.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <returns>Returns the box model size.</returns>
	public virtual SizeF MeasureTextSize(Graphics g, SizeF bounds, Image im) {
		return this.Context.MeasureSizeWithBorder(this, g, bounds, null, im);
	}

	/// <summary>
	/// Measures the text and/or image with this <see cref="Style2"/>.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="text">The text.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int GetTextPosition(Graphics g, string text, Image im) {
		return this.Context.MeasureWidth(this, g, text, im);
	}

	/// <summary>
	/// Measures the text and/or image with this <see cref="Style2"/>.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="text">The text.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int GetTextPosition(Graphics g, int limit, string text, Image im) {
		return this.Context.MeasureWidth(this, g, limit, text, im);
	}

	/// <summary>
	/// Measures the text and/or image with this <see cref="Style2"/>.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="limit">The size limit.</param>
	/// <param name="text">The text.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured value.</returns>
	public virtual int GetTextExtent(Graphics g, int limit, string text, Image im) {
		return this.Context.MeasureHeight(this, g, limit, text, im);
	}

	/// <summary>
	/// Measures the size of the text and/or image with this <see cref="Style2"/>.
	/// </summary>
	/// <param name="g">The graphics context.</param>
	/// <param name="bounds">The available size.</param>
	/// <param name="text">The text.</param>
	/// <param name="im">The image.</param>
	/// <returns>Returns the measured size.</returns>
	public virtual SizeF MeasureTextExtent(Graphics g, SizeF bounds, string text, Image im) {
		return this.Context.MeasureSize(this, g, bounds, text, im);
	}

	/// <summary>
	/// Gets the content rectangle of the box model for a layout rectangle.
	/// </summary>
	/// <param name="bounds">The layout rectangle.</param>
	/// <returns>Returns the content rectangle.</returns>
	public virtual Rectangle GetContentRectangle(Rectangle bounds){
		return this.Context.GetContentRectangle(this, bounds);
	}

	/// <summary>
	/// Gets the horizontal alignment setting from this <see cref="Style2"/>.
	/// </summary>
	/// <param name="alignStr">The alignment setting string.</param>
	/// <returns>Returns the <see cref="AlignHorzEnum"/> setting.</returns>
	public virtual AlignHorzEnum GetHorizontalAlignment(string alignStr){
		// Only Far maps to Far. Near, Center and anything else the context returns all become
		// Near.
		if(Context.GetNumericAlignment(alignStr) == StringAlignment.Far){
			return AlignHorzEnum.Far;
		}
		return AlignHorzEnum.Near;
	}

	/// <summary>
	/// Gets the <see cref="StringFormat"/> corresponding to the <see cref="Style2"/> at the specified <see cref="Graphics"/> and with the specified <see cref="Font"/>.
	/// </summary>
	/// <param name="strFormat">The string format.</param>
	/// <param name="g">The graphics context.</param>
	/// <param name="font">The font.</param>
	/// <returns>Returns the StringFormat.</returns>
	public StringFormat CreateStringFormat(string strFormat, System.Drawing.Graphics g, Font font){
		return this.Context.GetStringFormat(this, strFormat, g, font);
	}

	/// <summary>
	/// Gets string representation of this instance.
	/// </summary>
	/// <returns>Returns a String containing information about the <see cref="Style2"/> instance.</returns>
	public override string ToString(){
		// The name is empty for copies made by Clone or Resolve.
		return "{Style: " + this.Name + "}";
	}

}
