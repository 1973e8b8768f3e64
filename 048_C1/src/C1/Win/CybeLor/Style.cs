/*
 * Wraps one StyleEntry, a node in a StyleContext parent tree, and exposes its attributes as typed
 * properties for cells, rows, columns and headers. Most setters write into the entry and then call
 * NotifyAttrChange, which raises Modified with the AttributeFlags of the changed attribute. The
 * copy helpers build a flag mask, often by walking the entry's parent chain, and pass it to
 * CopyAttributes, which copies each flagged attribute. Cell conditions live as an ArrayList under
 * the CellCondition attribute and are searched level by level up the parents. After XML
 * deserialization the style holds only names and image indices, and AttachToFrame must run to
 * resolve them against the frame's StyleTable and ImageItems.
 */
using System;
using System.Drawing;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.Xml;
using System.Drawing.Drawing2D;
using System.Globalization;
using Microsoft.Win32;
using System.Drawing.Printing;
using System.Runtime.CompilerServices;
using System.Drawing.Imaging;
using System.Runtime.Versioning;
using System.Runtime.InteropServices.ComTypes;
using System.Security;
using C1.Win.CybeLor.Localization;
using AttributeFlags = C1.Win.GaldaTia.Styles.AttributeFlags;
using DrawCellFlags = C1.Win.GaldaTia.Styles.DrawCellFlags;

namespace C1.Win.CybeLor
{
    /// <summary>
    /// Defines the style settings that control the appearance of a cell, column, row, or header in the list control.
    /// </summary>
    [TypeConverter(typeof(GenericTypeConverter))]
    [Editor(typeof(StyleEditor), typeof(UITypeEditor))]
    public class Style : IDisposable
    {
        /// <summary>
        /// Raised only through NotifyAttrChange, with this style as sender and the changed
        /// attribute flag in the arguments; CopyAttributes and the internal setters that skip
        /// NotifyAttrChange do not raise it.
        /// </summary>
        internal event StyleChangedHandler Modified;

        /// <summary>
        /// Owning frame; drawing, the Font setter, image persistence and ApplyInherited all read
        /// it, so it must be assigned before those members are used.
        /// </summary>
        internal ListBase.Frame frame;

        /// <summary>
        /// When true the Name setter throws before any other check; Duplicate always produces a
        /// copy with this false.
        /// </summary>
        internal bool isBuiltIn;
        /// <summary>
        /// The attribute record every property reads and writes; Attributes returns this same
        /// reference, and the CellBorders object is built over it so border edits land in the same
        /// entry.
        /// </summary>
        internal StyleEntry data;
        /// <summary>
        /// Built over the same entry as data; its BorderModified event is forwarded as a Border
        /// change by OnBordersChanged where a constructor or AttachToFrame subscribed it.
        /// </summary>
        private CellBorders borders;
        /// <summary>
        /// Makes Dispose run its body at most once.
        /// </summary>
        private bool _disposed = false;
        /// <summary>
        /// NotifyAttrChange raises Modified only while this is true; every constructor that assigns
        /// it sets true.
        /// </summary>
        private bool _raiseAllEvents = true;
        /// <summary>
        /// Filled by the XML parent property during deserialization and read only by AttachToFrame
        /// to relink the entry's parent.
        /// </summary>
        internal string parentName = string.Empty;
        /// <summary>
        /// Filled by the XML SerializedName property and used by AttachToFrame to look up this
        /// style's entry in the frame's StyleTable.
        /// </summary>
        internal string styleName = string.Empty;
        /// <summary>
        /// Index into frame.ImageItems written by the backimgIdx property; 0 means no background
        /// image.
        /// </summary>
        private int _backimgIdx;
        /// <summary>
        /// Same scheme as _backimgIdx, for the foreground image.
        /// </summary>
        private int _forimgIdx;

        /// <summary>
        /// Initializes a new instance of the <see cref="Style"/> class.
        /// </summary>
        public Style() 
        {
            // A style built here has no frame, and its borders are not subscribed to
            // BorderModified, so border edits raise no Modified until AttachToFrame replaces them.
            data = new StyleEntry();
            this.borders = new CellBorders(data);
        }

        /// <summary>
        /// Leaves frame, data and borders unset; the style needs an entry assigned, for example
        /// through AttachToFrame, before any property is used.
        /// </summary>
        internal Style(ListBase.View v)
        {
        }
        /// <summary>
        /// Only the frame is set here; data and borders stay null until AttachToFrame looks up the
        /// entry by styleName.
        /// </summary>
        internal Style(ListBase.Frame f)
        {
            this.frame = f;
        }

        /// <summary>
        /// Wraps the given entry itself rather than a copy, so changes through this style are
        /// visible to every other holder of that entry.
        /// </summary>
        internal Style(StyleEntry aData, ListBase.Frame f)
        {
            this._raiseAllEvents = true;
            parentName = string.Empty;
            styleName = string.Empty;
            this.frame = f;
            this.data = aData;
            this.borders = new CellBorders(aData);
            this.borders.BorderModified += new BorderChangedHandler(OnBordersChanged);
        }

        /// <summary>
        /// Asks the source's context for a new unnamed entry, passing the source entry and its
        /// parent, so the copy belongs to the same context and sits under the same parent.
        /// </summary>
        internal Style(Style s)
        {
            this._raiseAllEvents = true;
            this.parentName = string.Empty;
            this.styleName = string.Empty;
            this.frame = s.frame;

            StyleEntry structFrom = s.data;
            StyleContext localStruct = structFrom.Context2;

            data = localStruct.Add(null, structFrom, structFrom.GetParent());
            // Border is copied explicitly only when the source has it set on its own entry.
            if (structFrom.HasAttribute(AttributeFlags.Border))
            {
                data.SetAttribute(AttributeFlags.Border, structFrom.GetAttribute(AttributeFlags.Border));
            }

            borders = new CellBorders(data);
            // Subscribed so border edits on the copy raise Modified with the Border flag.
            borders.BorderModified += new BorderChangedHandler(OnBordersChanged);
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        public void Dispose() 
        { 
            // Always the managed path; nothing else in this class calls Dispose(false).
            Dispose(true); 
        }

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        /// <param name="disposing">
        ///   true to release both managed and unmanaged resources; false to release only unmanaged resources.
        /// </param>
        public virtual void Dispose(bool disposing) 
        {
            // A second call does nothing, so the entry is removed from its context only once.
            if (!_disposed)
            {
                // Removes this style's entry from its owning context, then detaches the border
                // handler; with disposing false only the disposed mark is set.
                if ( disposing )
                {
                    // Dispose of managed resources
                    Attributes.Context2.Remove(Attributes);
                    this.borders.BorderModified -= new BorderChangedHandler(OnBordersChanged);
                }
                _disposed = true;
            }
        }

        /// <summary>
        /// Clones the entry instead of adding it to a context, builds borders over the clone
        /// through CreateBorders, and shares the frame; Modified subscribers of this style are not
        /// carried over to the copy.
        /// </summary>
        internal Style Duplicate()
        {
            Style c = new Style();
            c.frame = this.frame;
            c.data = Attributes.Clone();
            c.borders = this.borders.CreateBorders(c.data);
            c.isBuiltIn = false;
            return c;
        }

        /// <summary>
        /// Adds a named entry to p's context, passing p's own entry; CreateSibling differs only by
        /// passing p's parent entry instead.
        /// </summary>
        internal static Style CreateChild(string name, Style p)
        {
            StyleEntry ps = p.data;
            StyleContext col = (StyleContext)ps.Context2;
            StyleEntry ds = col.Add(name, ps);
            return new Style(ds, p.frame);
        }

        internal static Style CreateSibling(string name, Style p)
        {
            // p must have a parent entry, because its context is read from that parent.
            StyleEntry ps = p.Parent;
            StyleContext col = (StyleContext)ps.Context2;
            StyleEntry ds = col.Add(name, ps);
            return new Style(ds, p.frame);
        }

        /// <summary>
        ///	Returns an empty string.
        /// </summary>
		public override string ToString()
		{
			return "";
		}

        #region Internal Properties

        internal StyleEntry Attributes
        {
            get
            {
                return data;
            }
        }

        /// <summary>
        /// Reads and writes the entry's parent link; ApplyInherited, ApplyExcept,
        /// CollectDerivedAttributes and the condition lookups all walk this link.
        /// </summary>
        internal StyleEntry Parent
        {
            get
            {
                return data.GetParent();
            }
            set
            {
                data.SetParent(value);
            }
        }

        /// <summary>
        /// Measurement is delegated to the entry, which holds the font and other text settings.
        /// </summary>
        internal SizeF MeasureText(Graphics g, string str, SizeF layoutArea)
        {
            return Attributes.MeasureSize(g, str, layoutArea);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets the collection of <see cref="C1.Win.CybeLor.CellBorders"/> which specifies how the borders appear on a cell when this style is applied. The <see cref="C1.Win.CybeLor.CellBorders"/> class contains an <see cref="Overload:C1.Win.CybeLor.CellBorders.GetBorder"/>and <see cref="Overload:C1.Win.CybeLor.CellBorders.SetBorder"/> method to get or set the border width for each side.
        /// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public CellBorders Borders
        {
            get
            {
                return this.borders;
            }
        }

		/// <summary>
		/// ORs the Flags2 masks of every entry on the chain that has a parent, so the root entry's
		/// flags are left out. Example: for this entry A under B under root R, the result is
		/// A.Flags2 | B.Flags2, and R is skipped.
		/// </summary>
		private AttributeFlags CollectDerivedAttributes()
		{
            AttributeFlags result = 0;
            StyleEntry s = data;
            while (s != null)
            {
                StyleEntry parent = s.GetParent();
                if (parent != null)
                {
                    result |= s.Flags2;
                }
                s = parent;
            }
            return result;
		}

        internal void CopyFrom(Style s)
        {
            // Copies exactly the attributes the source has set in Flags2; CopyAttributes raises no
            // Modified by itself.
            AttributeFlags attributes = s.data.Flags2;

            this.CopyAttributes(s, attributes);

            // When the source has no background image, the image is cleared through the property
            // so it is not left over; the property raises Modified even when nothing was set.
            if ((attributes & AttributeFlags.BackgroundImage) == 0)
                this.BackgroundImage = null;

            if ((attributes & AttributeFlags.ForegroundImage) == 0)
                this.ForegroundImage = null;
        }

        /// <summary>
        /// Copies each of the 22 attributes whose bit is set in flags from the source entry into
        /// this entry, reading values with the source's GetAttribute; bits outside these 22 are
        /// ignored. Values go straight into the entry, so no Modified event, no font height caching
        /// and no ResetDimensions take place.
        /// </summary>
        internal void CopyAttributes(Style from, AttributeFlags flags)
        {
            StyleEntry fs = from.data;
            if ((flags & AttributeFlags.BackColor) != 0)
            {
                data.SetAttribute(AttributeFlags.BackColor, fs.GetAttribute(AttributeFlags.BackColor));
            }
            if ((flags & AttributeFlags.ForeColor) != 0)
            {
                data.SetAttribute(AttributeFlags.ForeColor, fs.GetAttribute(AttributeFlags.ForeColor));
            }
            if ((flags & AttributeFlags.Opaque) != 0)
            {
                data.SetAttribute(AttributeFlags.Opaque, fs.GetAttribute(AttributeFlags.Opaque));
            }
            if ((flags & AttributeFlags.Font) != 0)
            {
                data.SetAttribute(AttributeFlags.Font, fs.GetAttribute(AttributeFlags.Font));
            }
            if ((flags & AttributeFlags.Trimming) != 0)
            {
                data.SetAttribute(AttributeFlags.Trimming, fs.GetAttribute(AttributeFlags.Trimming));
            }
            if ((flags & AttributeFlags.Wrap) != 0)
            {
                data.SetAttribute(AttributeFlags.Wrap, fs.GetAttribute(AttributeFlags.Wrap));
            }
            if ((flags & AttributeFlags.Margins) != 0)
            {
                data.SetAttribute(AttributeFlags.Margins, fs.GetAttribute(AttributeFlags.Margins));
            }
            if ((flags & AttributeFlags.Padding) != 0)
            {
                data.SetAttribute(AttributeFlags.Padding, fs.GetAttribute(AttributeFlags.Padding));
            }
            if ((flags & AttributeFlags.Border) != 0)
            {
                data.SetAttribute(AttributeFlags.Border, fs.GetAttribute(AttributeFlags.Border));
            }
            if ((flags & AttributeFlags.AlignHorz) != 0)
            {
                data.SetAttribute(AttributeFlags.AlignHorz, fs.GetAttribute(AttributeFlags.AlignHorz));
            }
            if ((flags & AttributeFlags.AlignVert) != 0)
            {
                data.SetAttribute(AttributeFlags.AlignVert, fs.GetAttribute(AttributeFlags.AlignVert));
            }
            if ((flags & AttributeFlags.AlignImage) != 0)
            {
                data.SetAttribute(AttributeFlags.AlignImage, fs.GetAttribute(AttributeFlags.AlignImage));
            }
            if ((flags & AttributeFlags.Spacing) != 0)
            {
                data.SetAttribute(AttributeFlags.Spacing, fs.GetAttribute(AttributeFlags.Spacing));
            }
            if ((flags & AttributeFlags.BackgroundImage) != 0)
            {
                data.SetAttribute(AttributeFlags.BackgroundImage, fs.GetAttribute(AttributeFlags.BackgroundImage));
            }

            if ((flags & AttributeFlags.ForegroundImage) != 0)
            {
                data.SetAttribute(AttributeFlags.ForegroundImage, fs.GetAttribute(AttributeFlags.ForegroundImage));
            }

            if ((flags & AttributeFlags.ForegroundImagePos) != 0)
            {
                data.SetAttribute(AttributeFlags.ForegroundImagePos, fs.GetAttribute(AttributeFlags.ForegroundImagePos));
            }

            if ((flags & AttributeFlags.Locked) != 0)
            {
                data.SetAttribute(AttributeFlags.Locked, fs.GetAttribute(AttributeFlags.Locked));
            }

            // The condition list value is passed to SetAttribute as returned by GetAttribute, so
            // rule ordering comes with it.
            if ((flags & AttributeFlags.CellCondition) != 0)
            {
                data.SetAttribute(AttributeFlags.CellCondition, fs.GetAttribute(AttributeFlags.CellCondition));
            }

            if ((flags & AttributeFlags.Alpha) != 0)
            {
                data.SetAttribute(AttributeFlags.Alpha, fs.GetAttribute(AttributeFlags.Alpha));
            }

            if ((flags & AttributeFlags.GammaCorrection) != 0)
            {
                data.SetAttribute(AttributeFlags.GammaCorrection, fs.GetAttribute(AttributeFlags.GammaCorrection));
            }

            if ((flags & AttributeFlags.GradientMode) != 0)
            {
                data.SetAttribute(AttributeFlags.GradientMode, fs.GetAttribute(AttributeFlags.GradientMode));
            }

            if ((flags & AttributeFlags.BackColor2) != 0)
            {
                data.SetAttribute(AttributeFlags.BackColor2, fs.GetAttribute(AttributeFlags.BackColor2));
            }
        }

		internal bool HasAttribute(AttributeFlags attrsToTest)
		{
		    return Attributes.HasAttribute(attrsToTest);
		}

		/// <summary>
		/// Copies all attributes from src to this style, overwriting any which are currently set
		/// </summary>
		internal void CopyAllAttributes(Style src)
		{
			// Uses the source entry's Flags mask, where the other copy methods read Flags2.
			this.CopyAttributes(src, src.Attributes.Flags);
		}

		/// <summary>
		/// Copies attributes from src to this (overwriting current within the given scope)
		/// </summary>
		/// <param name="fullCopy">When false, the attributes of every derived level and of its named style are copied too.</param>
		internal void ApplyInherited(Style src, bool fullCopy)
		{
            // With fullCopy false, adds Flags2 of src and each ancestor that has a parent, and for
            // every such entry also the derived flags of the frame style with that entry's name.
            // With fullCopy true, only src's Flags2 plus the derived flags of the style named like
            // src are taken. In both cases the values are read from src's entry.
            AttributeFlags attrs = src.data.Flags2;
            StyleEntry s = src.data;
			if (fullCopy == false)
			{
				StyleEntry parent;
				while ((parent = s.GetParent()) != null)
				{
					attrs |= s.Flags2;
					// frame must be set, since each level looks up a style of the same name in
					// frame.GridStyles.
					Style dynParentStyle = frame.GridStyles[s.Name2];
					if (dynParentStyle != null)
					{
						attrs |= dynParentStyle.CollectDerivedAttributes();
					}
					s = parent;
				}
			}
			else
			{
				// The name is checked for null here before the lookup, and the lookup result for
				// null before use.
				if (s.Name2 != null && frame.GridStyles[s.Name2] != null)
				{
					attrs |= frame.GridStyles[s.Name2].CollectDerivedAttributes();
				}
			}
			CopyAttributes(src, attrs);
		}

		/// <summary>
		/// Builds a mask from src's Flags2 and each ancestor's Flags2 up to but not including the
		/// root; the first loop pass adds src again, which leaves the mask unchanged. Example: src
		/// sets BackColor, its parent sets Font, and this style already sets BackColor; with
		/// ignorePresent true only Font is copied.
		/// </summary>
		internal void ApplyExcept(Style src, bool ignorePresent)
		{
            AttributeFlags attrs = src.Attributes.Flags2;
            StyleEntry s = src.data;
            StyleEntry parent;
			while ((parent = s.GetParent()) != null)
			{
				attrs |= s.Flags2;
				s = parent;
			}
			if (ignorePresent)
			{
                // Removes the bits this entry sets itself, so with ignorePresent true its own
                // settings are kept.
                attrs &= ~Attributes.Flags2;
			}
			this.CopyAttributes(src, attrs);
		}

		internal Rectangle GetContentRectangle(Rectangle r)
		{
			// The rectangle computation is done entirely by the entry.
			return Attributes.ComputeRect(r);
		}

        internal Rectangle GetPaddedRectangle(Rectangle r)
        {
            // Same delegation as GetContentRectangle but through ComputeRectWithFlag with the flag
            // false.
            return Attributes.ComputeRectWithFlag(r, false);
        }

        /// <summary>
        /// Maps the horizontal and vertical alignments to one ContentAlignment: Center and Far
        /// choose the middle and right columns, any other horizontal value the left column.
        /// Example: Far with Center gives MiddleRight. A vertical value outside Top, Center and
        /// Bottom leaves the TopLeft start value for any horizontal.
        /// </summary>
        internal ContentAlignment CellContentAlignment
		{
			get
			{
				ContentAlignment cAlign = ContentAlignment.TopLeft;

				switch (HorizontalAlignment)
				{
					case AlignHorzEnum.Center:
						switch (VerticalAlignment)
						{
							case AlignVertEnum.Top:
								cAlign = ContentAlignment.TopCenter;
								break;
							case AlignVertEnum.Center:
								cAlign = ContentAlignment.MiddleCenter;
								break;
							case AlignVertEnum.Bottom:
								cAlign = ContentAlignment.BottomCenter;
								break;
						}
						break;
					case AlignHorzEnum.Far:
						switch (VerticalAlignment)
						{
							case AlignVertEnum.Top:
								cAlign = ContentAlignment.TopRight;
								break;
							case AlignVertEnum.Center:
								cAlign = ContentAlignment.MiddleRight;
								break;
							case AlignVertEnum.Bottom:
								cAlign = ContentAlignment.BottomRight;
								break;
						}
						break;
					default: //left
						switch (VerticalAlignment)
						{
							case AlignVertEnum.Top:
								cAlign = ContentAlignment.TopLeft;
								break;
							case AlignVertEnum.Center:
								cAlign = ContentAlignment.MiddleLeft;
								break;
							case AlignVertEnum.Bottom:
								cAlign = ContentAlignment.BottomLeft;
								break;
						}
						break;
				}
				return cAlign;
			}
		}

        /// <summary>
        /// Modified is raised only when events are enabled and at least one handler is attached.
        /// </summary>
        private void NotifyAttrChange(AttributeFlags attr)
		{
			if (_raiseAllEvents && this.Modified != null)
			{
                this.Modified(this, new AttributeFlagsEventArgs(attr));
			}
		}

		/// <summary>
		/// Every border edit through CellBorders is reported as a single Border change.
		/// </summary>
		private void OnBordersChanged(object sender, System.EventArgs e)
		{
			NotifyAttrChange(AttributeFlags.Border);
		}

        #region Conditions

        /// <summary>
        /// Linear search of the CellCondition list for the first rule where IsSameRule holds;
        /// returns -1 when there is no list or no match.
        /// </summary>
        private int GetConditionIndex(CellStyleRule cond)
		{
			ArrayList conds = (ArrayList)Attributes.GetAttribute(AttributeFlags.CellCondition);
			if (conds != null)
			{
				int n = conds.Count;
				for (int i = 0; i < n; i++)
				{
					if (((CellStyleRule)conds[i]).IsSameRule(cond))
					{
						return i;
					}
				}
			}
			return -1;
		}

		/// <summary>
		/// Ensures this entry has its own condition list, creating and storing an empty one when
		/// the attribute is not set. An existing equal rule is replaced in place, so it keeps its
		/// position. A new AllCells rule goes to the front and any other is appended. Example:
		/// adding SelectedRow then AllCells gives [AllCells, SelectedRow]. No Modified is raised.
		/// </summary>
		private void SetConditionNoChange(CellStyleRule cond)
		{
			int index;
			ArrayList _conds = null;
            if (Attributes.HasAttribute(AttributeFlags.CellCondition))
			{
                _conds = (ArrayList)Attributes.GetAttribute(AttributeFlags.CellCondition);
			}
			else
			{
				_conds = new ArrayList();
                Attributes.SetAttribute(AttributeFlags.CellCondition, _conds);
			}
			if ((index = GetConditionIndex(cond)) != -1)
			{
				_conds[index] = cond;
			}
			else
			{
                if (cond.Condition == CellStyleFlag.AllCells)
                {
                    _conds.Insert(0, cond);
                }
                else
                {
                    _conds.Add(cond);
                }
			}
		}

        internal void SetCondition(CellStyleFlag flag, Style value)
        {
            // The rule pairs the flag with the style applied when it matches.
            CellStyleRule ds_cond = new CellStyleRule(flag, value);
            SetConditionNoChange(ds_cond);
        }

        internal void SetTextCondition(CellStyleFlag flag, String reg_exp, Style value)
        {
            // Same as SetCondition, but the rule also carries the regular expression pattern text.
            RegexCellStyleRule ds_cond = new RegexCellStyleRule(flag, value, reg_exp);
            SetConditionNoChange(ds_cond);
        }

        /// <summary>
        /// Tries the rules in list order and returns on the first whose TryGetStyle succeeds, so
        /// AllCells rules, kept at the front, are tried first.
        /// </summary>
        private bool MatchCondition(out Style match, ArrayList conds, CellStyleFlag direct, String str)
		{
			match = null;
			int n = conds.Count;
			for (int i = 0; i < n; i++)
			{
				if (((CellStyleRule)conds[i]).TryGetStyle(out match, direct, str))
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// At each level, direct 0 runs one pass with 0; otherwise separate passes run for
		/// CurrentCell, MarqueeRow and SelectedRow in that order of priority, each only when its
		/// bit is set. Example: CurrentCell|SelectedRow tries a CurrentCell pass, then a
		/// SelectedRow pass. Only when nothing matches at this level does the search recurse to the
		/// parent; the root returns false.
		/// </summary>
		private bool GetMatchCondition(out Style match, StyleEntry aData, CellStyleFlag direct, String str)
		{
			match = null;
			if (aData.GetAttribute(AttributeFlags.CellCondition) != null)
			{
				ArrayList conds = (ArrayList)aData.GetAttribute(AttributeFlags.CellCondition);
				int n = conds.Count;
				// The 0 pass runs only when direct is exactly 0, so a call with any bit set never
				// tries rules under 0.
				if (direct == 0)
				{       // none based condition
					if (MatchCondition(out match, conds, direct, str))
					{
						return true;
					}
				}
				if ((direct & CellStyleFlag.CurrentCell) != 0)
				{
                    if (MatchCondition(out match, conds, CellStyleFlag.CurrentCell, str))
					{
						return true;
					}
				}
				if ((direct & CellStyleFlag.MarqueeRow) != 0)
				{
                    if (MatchCondition(out match, conds, CellStyleFlag.MarqueeRow, str))
					{
						return true;
					}
				}
				if ((direct & CellStyleFlag.SelectedRow) != 0)
				{
                    if (MatchCondition(out match, conds, CellStyleFlag.SelectedRow, str))
					{
						return true;
					}
				}
			}
			return (aData.GetParent() == null) ? false : GetMatchCondition(out match, aData.GetParent(), direct, str);
		}

		/// <summary>
		/// Starts the level-by-level search at this style's own entry.
		/// </summary>
		internal bool FindStyle(out Style match, CellStyleFlag direct, String str)
		{
			return GetMatchCondition(out match, Attributes, direct, str);
		}

		/// <summary>
		/// Removes every rule of the given kind, iterating from the end so RemoveAt does not shift
		/// rules still to be visited. Returns true when at least one was removed.
		/// </summary>
		private bool RemoveCond(CellConditionKind kind)
		{
			ArrayList conds = null;
            if (Attributes.GetAttribute(AttributeFlags.CellCondition) != null)
			{
				conds = (ArrayList)Attributes.GetAttribute(AttributeFlags.CellCondition);
			}
			if (conds == null)
			{
				return false;
			}
            bool result = false;
			int i = conds.Count;
			while (i-- != 0)
			{
				CellStyleRule cond = (CellStyleRule)conds[i];
                if (kind == cond.GetKind())
				{
					conds.RemoveAt(i);
					result = true;
				}
			}
			// An emptied list is removed entirely, so IsConditions no longer finds a condition at
			// this level.
			if (conds.Count == 0)
			{
                Attributes.RemoveAttribute(AttributeFlags.CellCondition);
			}
			return result;
		}

		/// <summary>
		/// AllCells removes every Simple rule at once. Any other flag builds a probe rule and
		/// removes only the first rule that IsSameRule matches; that branch leaves the list in
		/// place even when it becomes empty.
		/// </summary>
		internal bool RemoveCondition(CellStyleFlag flag)
		{
			if (flag == CellStyleFlag.AllCells)
			{
				return RemoveCond(CellConditionKind.Simple);
			}
			else
			{
				CellStyleRule ds_cond = new CellStyleRule(flag, this);
				int index;
				if ((index = GetConditionIndex(ds_cond)) != -1)
				{
					ArrayList conds = null;
                    if (Attributes.GetAttribute(AttributeFlags.CellCondition) != null)
					{
                        conds = (ArrayList)Attributes.GetAttribute(AttributeFlags.CellCondition);
					}
					CellStyleRule cond = (CellStyleRule)conds[index];
					conds.RemoveAt(index);
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// Four cases. AllCells with empty reg removes all regex rules; AllCells with a pattern
		/// removes regex rules whose non-empty pattern equals reg, ignoring case under the
		/// invariant culture, whatever their flag. Another flag with empty reg removes every rule
		/// with that flag, simple or regex; with a pattern, only the first rule matching a probe.
		/// reg must not be null, since its Length is read.
		/// </summary>
		internal bool RemoveTextCondition(CellStyleFlag flag, String reg)
		{
			ArrayList ds_conds = null;
            if (Attributes.GetAttribute(AttributeFlags.CellCondition) != null)
			{
                ds_conds = (ArrayList)Attributes.GetAttribute(AttributeFlags.CellCondition);
			}
            if (ds_conds == null)
			{
				return false;
			}

			bool result = false;

			if (flag == CellStyleFlag.AllCells)
			{        // remove all
				if (reg.Length == 0)
				{
					return RemoveCond(CellConditionKind.RegularExpression);
				}

				int i = ds_conds.Count;
				while(i-- != 0)
				{
					// The as cast filters out simple rules, so only regex rules are compared by
					// pattern.
					CellStyleRule o = ((CellStyleRule)ds_conds[i]) as RegexCellStyleRule;
					if (o != null)
					{
						RegexCellStyleRule ds_cond = (RegexCellStyleRule)o;
						if (ds_cond.patternText.Length > 0 && (String.Compare(reg, ds_cond.patternText, true, CultureInfo.InvariantCulture)) == 0)
						{
							ds_conds.RemoveAt(i);
							result = true;
						}
					}
				}
				return result;
			}
			else 
			{
				if (reg.Length == 0)
				{
					// Backward iteration keeps unvisited indices valid while rules are removed.
					int i = ds_conds.Count;
					while(i-- != 0)
					{
						CellStyleRule cond = (CellStyleRule)ds_conds[i];
						if (cond.Condition == flag)
						{
							ds_conds.RemoveAt(i);
							result = true;
						}
					}
					return result;
				}
				
				CellStyleRule ds_cond = new RegexCellStyleRule(flag, this, reg);
				int index;
				if ((index = GetConditionIndex(ds_cond)) != -1)
				{
					ds_conds.RemoveAt(index);
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		/// <summary>
		/// True as soon as this entry or any ancestor has its own CellCondition attribute.
		/// </summary>
		private bool IsConditions(StyleEntry s)
		{
			if (s.HasAttribute(AttributeFlags.CellCondition))
			{
				return true;
			}
			return (s.GetParent() == null) ? false : IsConditions(s.GetParent());
		}

		internal bool HasCellConditions()
		{
			return IsConditions(Attributes);
		}

		/// <summary>
		/// The getter needs a condition list on this entry; ArrayList.Clone is shallow, so the copy
		/// has its own order but shares the rule objects. The setter stores the caller's list as
		/// the attribute.
		/// </summary>
		internal ArrayList CellConditions
		{
			get 
			{
				return (ArrayList)((ArrayList)Attributes.GetAttribute(AttributeFlags.CellCondition)).Clone();
			}
			set
			{
				Attributes.SetAttribute(AttributeFlags.CellCondition, value);
			}
		}

		#endregion

		#region Utility Methods

		/// <summary>
		/// Passing a null image measures the text alone.
		/// </summary>
		internal int GetTextWidth(Graphics g, string str)
		{
            return Attributes.MeasureWidth(g, str, (Image)null);
		}

		/// <summary>
		/// Draws every part, with no clip rectangle.
		/// </summary>
		internal void DrawCell(Graphics g, Rectangle r, string str, bool cSelected, bool cCurrent)
		{
            DrawCellCore(g, r, str, cSelected, cCurrent, Rectangle.Empty, DrawCellFlags.All);
		}

        internal void DrawCellWithFlags(Graphics g, Rectangle r, string str, bool cSelected, bool cCurrent, DrawCellFlags flags)
        {
            DrawCellCore(g, r, str, cSelected, cCurrent, Rectangle.Empty, flags);
        }

        /// <summary>
        /// The clip rectangle matters only on the themed path, where it limits the header
        /// background.
        /// </summary>
        internal void DrawCellInBounds(Graphics g, Rectangle r, string str, bool cSelected, bool cCurrent, Rectangle cliprect)
        {
            DrawCellCore(g, r, str, cSelected, cCurrent, cliprect, DrawCellFlags.All);
        }

		/// <summary>
		/// Outside the themed path, cSelected, cCurrent and cliprect are not used and drawing goes
		/// entirely to the entry's DrawTextWithFlags.
		/// </summary>
		internal void DrawCellCore(Graphics g, Rectangle r, string str, bool cSelected, bool cCurrent, Rectangle cliprect, DrawCellFlags cdFlags)
		{
            // The themed path needs all of these: System flat mode with visual styles, a
            // SolidBrush back colour that is the system colour named Control, no background image,
            // and a non-null frame.Theme. A colour built from the same ARGB value fails
            // IsSystemColor and takes the normal path. Current takes precedence over Selected for
            // the header state.
            if (frame.FlatMode == FlatModeEnum.System && VisualStyleHelper.VisualStylesSupported)
            {
                Brush b = (Brush)data.GetAttribute(AttributeFlags.BackColor);
                Image image = (Image)data.GetAttribute(AttributeFlags.BackgroundImage);
                if (b is SolidBrush && image == null && frame.Theme != null)
                {
                    Color c = ((SolidBrush)b).Color;
                    if (c.IsSystemColor && c.IsNamedColor && c.Name == "Control")
                    {
                        ButtonDrawState ps = ButtonDrawState.Normal;
                        if (cCurrent)
                            ps = ButtonDrawState.Current;
                        else if (cSelected)
                            ps = ButtonDrawState.Selected;

                        // On the themed path the theme's header stands in for the style
                        // background; with a clip rectangle only the overlap of r and the clip is
                        // painted.
                        if ((cdFlags & DrawCellFlags.Background) != 0)
                        {
                            if (cliprect.IsEmpty)
                                frame.Theme.DrawHeader(g, r, ps);
                            else
                                frame.Theme.DrawHeader(g, Rectangle.Intersect(r, cliprect), ps);
                        }

                        Margins margin = (Margins)data.GetAttribute(AttributeFlags.Padding);
                        // Padding shrinks r before the text is drawn, so content is laid out
                        // inside the padded area.
                        r = StyleContext.Adjust(r, margin); //padding

                        if ((cdFlags & DrawCellFlags.Content) != 0)
                            data.Context.DrawString(data, g, r, str);

                        return;
                    }
                }
            }

            data.DrawTextWithFlags(g, r, str, cdFlags);
		}

        /// <summary>
        /// Image counterpart of DrawCell: all parts, no clip rectangle.
        /// </summary>
        internal void DrawImageCell(Graphics g, Rectangle r, Image image, bool cSelected, bool cCurrent)
        {
            DrawImageCellCore(g, r, image, cSelected, cCurrent, Rectangle.Empty, DrawCellFlags.All);
        }

        internal void DrawImageCellWithFlags(Graphics g, Rectangle r, Image image, bool cSelected, bool cCurrent, DrawCellFlags cdFlags)
        {
            DrawImageCellCore(g, r, image, cSelected, cCurrent, Rectangle.Empty, cdFlags);
        }

        /// <summary>
        /// Follows the same themed test as DrawCellCore, but draws the image through the context's
        /// DrawString with null text.
        /// </summary>
        internal void DrawImageCellCore(Graphics g, Rectangle r, Image image, bool cSelected, bool cCurrent, Rectangle cliprect, DrawCellFlags cdFlags)
        {
            if (frame.FlatMode == FlatModeEnum.System && VisualStyleHelper.VisualStylesSupported)
            {
                Brush b = (Brush)data.GetAttribute(AttributeFlags.BackColor);
                Image bImage = (Image)data.GetAttribute(AttributeFlags.BackgroundImage);
                if (b is SolidBrush && bImage == null && frame.Theme != null)
                {
                    Color c = ((SolidBrush)b).Color;
                    if (c.IsSystemColor && c.IsNamedColor && c.Name == "Control")
                    {
                        ButtonDrawState ps = ButtonDrawState.Normal;
                        if (cCurrent)
                            ps = ButtonDrawState.Current;
                        else if (cSelected)
                            ps = ButtonDrawState.Selected;

                        // When the right border width is 0 the header background is drawn 2 pixels
                        // wider. Example: width 100 paints the header at 102, and the width is
                        // restored to 100 before padding and content.
                        int extra = (Borders.Right == 0) ? 2 : 0;
                        r.Width += extra;

                        if ((cdFlags & DrawCellFlags.Background) != 0)
                        {
                            if (cliprect.IsEmpty)
                                frame.Theme.DrawHeader(g, r, ps);
                            else
                                frame.Theme.DrawHeader(g, Rectangle.Intersect(r, cliprect), ps);
                        }

                        // Restored before padding so the content rectangle uses the original
                        // width.
                        r.Width -= extra;

                        Margins margin = (Margins)Attributes.GetAttribute(AttributeFlags.Padding);
                        r = StyleContext.Adjust(r, margin); //padding

                        if ((cdFlags & DrawCellFlags.Content) != 0)
                            data.Context.DrawString(Attributes, g, r, (string)null, image);

                        return;
                    }
                }
            }

            data.DrawImageWithFlags(g, r, image, cdFlags);
        }

        /// <summary>
        /// Draws as neither selected nor current, so the themed header always uses the Normal
        /// state.
        /// </summary>
        internal void DrawCellWithFlagsOnly(Graphics g, Rectangle r, string str, DrawCellFlags cdFlags)
        {
            DrawCellWithFlags(g, r, str, false, false, cdFlags);
        }

        internal void DrawCellDefault(Graphics g, Rectangle r, string str)
        {
            DrawCellWithFlags(g, r, str, false, false, DrawCellFlags.All);
        }

        /// <summary>
        /// Calls the entry's Draw directly and never takes the themed header path.
        /// </summary>
        internal void DrawText(Graphics g, Rectangle r, String str)
        {
            this.data.Draw(g, r, str);
        }

        /// <summary>
        /// Unlike DrawText, this goes through DrawImageCellCore and so can take the themed path.
        /// </summary>
        internal void DrawImage(Graphics g, Rectangle r, Image image)
        {
            DrawImageCellWithFlags(g, r, image, false, false, DrawCellFlags.All);
        }

        internal void DrawImageWithFlags(Graphics g, Rectangle r, Image image, DrawCellFlags cdFlags)
        {
            DrawImageCellWithFlags(g, r, image, false, false, cdFlags);
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.BackColor" /> property to its default value.
        /// </summary>
        public void ResetBackColor()
        {
            // Removes only this entry's own setting, and raises Modified only when one was
            // present.
            if (Attributes.HasAttribute(AttributeFlags.BackColor))
            {
                Attributes.RemoveAttribute(AttributeFlags.BackColor);
                NotifyAttrChange(AttributeFlags.BackColor);
            }
        }

        /// <summary>
        /// Sets or retrieves the background color associated with a style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.BackColor", "Sets or retrieves the background color associated with a style.")
        ]
        public Color BackColor
        {
            // The stored value is cast to SolidBrush; the setter always stores a new SolidBrush. A
            // color from SystemColors.Control keeps its system name here, which DrawCellCore needs
            // to choose the themed path.
            get
            {
                SolidBrush sb = (SolidBrush)(Attributes.GetAttribute(AttributeFlags.BackColor)); 
                return sb.Color;
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.BackColor, new SolidBrush(value));
                NotifyAttrChange(AttributeFlags.BackColor);
            }
        }

        /// <summary>
        /// Sets or retrieves the background color associated with ending color of a linear gradient.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.BackColor2", "Sets or retrieves the background color that represents the ending color of a linear gradient.")
        ]
        public Color BackColor2
        {
            // Same SolidBrush storage as BackColor; a new brush is made on every set.
            get
            {
                SolidBrush sb = (SolidBrush)(data.GetAttribute(AttributeFlags.BackColor2));
                return sb.Color;
            }
            set
            {
                data.SetAttribute(AttributeFlags.BackColor2, new SolidBrush(value));
                NotifyAttrChange(AttributeFlags.BackColor2);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether gamma correction is enabled when a linear gradient style is rendered.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(false),
        C1Description("Style.GammaCorrection", "Gets or sets a value indicating whether gamma correction is enabled when a linear gradient style is rendered.")
        ]
        public bool GammaCorrection
        {
            get
            {
                // Unboxes the stored value, so it must be a bool.
                return (bool)data.GetAttribute(AttributeFlags.GammaCorrection);
            }
            set
            {
                data.SetAttribute(AttributeFlags.GammaCorrection, value);
                NotifyAttrChange(AttributeFlags.GammaCorrection);
            }
        }

        /// <summary>
        /// Specifies the direction of a linear gradient. 
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(GradientModeEnum.None),
        C1Description("Style.GradientMode", "Specifies the direction of a linear gradient.")
        ]
        public GradientModeEnum GradientMode
        {
            get
            {
                return (GradientModeEnum)data.GetAttribute(AttributeFlags.GradientMode);
            }
            set
            {
                data.SetAttribute(AttributeFlags.GradientMode, value);
                NotifyAttrChange(AttributeFlags.GradientMode);
            }
        }

        /// <summary>
        /// Gets or sets the alpha component when the style is rendered.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        DefaultValue(255),
        C1Description("Style.Alpha", "Gets or sets the alpha component when the style is rendered.")
        ]
        public int Alpha
        {
            get
            {
                return (int)data.GetAttribute(AttributeFlags.Alpha);
            }
            // Clamps into 0 to 255 before storing. Example: -5 is stored as 0, and 300 as 255.
            set
            {
                if (value < 0)
                    value = 0;
                if (value > 255)
                    value = 255;

                data.SetAttribute(AttributeFlags.Alpha, value);
                NotifyAttrChange(AttributeFlags.Alpha);
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.ForeColor" /> property to its default value.
        /// </summary>
        public void ResetForeColor()
        {
            // Raises Modified only when a foreground color was set on this entry.
            if (Attributes.HasAttribute(AttributeFlags.ForeColor))
            {
                Attributes.RemoveAttribute(AttributeFlags.ForeColor);
                NotifyAttrChange(AttributeFlags.ForeColor);
            }
        }

        /// <summary>
        /// Sets or retrieves the foreground color associated with a style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.ForeColor", "Sets or retrieves the foreground color associated with a style.")
        ]
        public Color ForeColor
        {
            get
            {
                SolidBrush sb = (SolidBrush)(Attributes.GetAttribute(AttributeFlags.ForeColor));
                return sb.Color;
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.ForeColor, new SolidBrush(value));
                NotifyAttrChange(AttributeFlags.ForeColor);
            }
        }

        /// <summary>
        /// Resets the Font property to its default value.
        /// </summary>
        public void ResetFont()
        {
            // Raises Modified only when a font was set on this entry.
            if (Attributes.HasAttribute(AttributeFlags.Font))
            {
                Attributes.RemoveAttribute(AttributeFlags.Font);
				NotifyAttrChange(AttributeFlags.Font);
			}
        }

        /// <summary>
        /// Sets or retrieves the font associated with a style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.Font", "Sets or retrieves the font associated with a style.")
        ]
        public Font Font
        {
            get
            {
                return (Font)(Attributes.GetAttribute(AttributeFlags.Font));
            }
            // Setting the same Font instance does nothing and raises no event. A non-null font
            // records its Height in the static table ListBase.Frame.FontHeightCache, keyed by name and then by
            // Size×100 truncated to int, so 8.25 pt gives 825 and 8.259 pt shares that key. The
            // first height stored for a key is kept, and a later font with the same name and size,
            // such as a bold one, does not replace it. A null font is stored without touching the
            // table.
            set
            {
                // Compares with what the getter returns, so a font instance equal to that value is
                // ignored.
                if (!object.ReferenceEquals(this.Font, value))
                {
                    if (value != null)
                    {
                        string name = value.Name;
                        int size = (int)(value.Size * 100);

                        Dictionary<int, int> sizes;
                        if (ListBase.Frame.FontHeightCache.TryGetValue(name, out sizes))
                        {
                            int height;
                            if (!sizes.TryGetValue(size, out height))
                            {
                                ListBase.Frame.FontHeightCache[name].Add(size, value.Height);
                            }
                        }
                        else
                        {
                            sizes = new Dictionary<int, int>();
                            sizes.Add(size, value.Height);
                            ListBase.Frame.FontHeightCache.Add(value.Name, sizes);
                        }
                    }
                    // save attribute
                    Attributes.SetAttribute(AttributeFlags.Font, value);

                    // ResetDimensions runs only when the frame is a CybeLorBase that is not itself
                    // changing font and whose cr_ is false. Other frames only get the Modified
                    // event.
                    C1.Win.CybeLor.ListBase.CybeLorBase grid = this.frame as C1.Win.CybeLor.ListBase.CybeLorBase;
                    if (grid != null)
                    {
                        if (!grid.IsFontChanging && !((ListBase.Frame)grid).m_serializing)
                            grid.ResetDimensions();
                    }

                    // Raised after ResetDimensions, so listeners see the recalculated dimensions.
                    NotifyAttrChange(AttributeFlags.Font);
                }
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.HorizontalAlignment" /> property to its default value.
        /// </summary>
        public void ResetHorizontalAlignment()
        {
            // Like the other Reset methods, removes only this entry's own value and stays silent
            // when there was none.
            if (Attributes.HasAttribute(AttributeFlags.AlignHorz))
            {
                Attributes.RemoveAttribute(AttributeFlags.AlignHorz);
                NotifyAttrChange(AttributeFlags.AlignHorz);
            }
        }

        /// <summary>
        /// Sets or retrieves the horizontal text alignment.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.HorizontalAlignment", "Sets or retrieves the horizontal text alignment.")
        ]
        public AlignHorzEnum HorizontalAlignment
        {
            get
            {
                return (AlignHorzEnum)(Attributes.GetAttribute(AttributeFlags.AlignHorz));
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.AlignHorz, value);
                NotifyAttrChange(AttributeFlags.AlignHorz);
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.VerticalAlignment" /> property to its default value.
        /// </summary>
        public void ResetVerticalAlignment()
        {
            if (Attributes.HasAttribute(AttributeFlags.AlignVert))
            {
                Attributes.RemoveAttribute(AttributeFlags.AlignVert);
                NotifyAttrChange(AttributeFlags.AlignVert);
            }
        }

        /// <summary>
        /// Sets or retrieves the vertical text alignment.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.VerticalAlignment", "Sets or retrieves the vertical text alignment.")
        ]
        public AlignVertEnum VerticalAlignment
        {
            get
            {
                return (AlignVertEnum)(Attributes.GetAttribute(AttributeFlags.AlignVert));
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.AlignVert, value);
                NotifyAttrChange(AttributeFlags.AlignVert);
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.BackgroundPictureDrawMode" /> property to its default value.
        /// </summary>
        public void ResetBackgroundPictureDrawMode()
        {
            if (Attributes.HasAttribute(AttributeFlags.AlignImage))
            {
                Attributes.RemoveAttribute(AttributeFlags.AlignImage);
                NotifyAttrChange(AttributeFlags.AlignImage);
            }
        }

        /// <summary>
        /// Sets or retrieves the background picture draw mode associated with a style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.BackgroundPictureDrawMode", "Sets or retrieves the background picture draw mode associated with a style.")
        ]
        public BackgroundPictureDrawModeEnum BackgroundPictureDrawMode
        {
            get
            {
                return (BackgroundPictureDrawModeEnum)(Attributes.GetAttribute(AttributeFlags.AlignImage));
            }
            set
            {
                // Stored as AlignImageEnum by numeric value and cast back in the getter, so each
                // BackgroundPictureDrawModeEnum member maps to the AlignImageEnum member with the
                // same number.
                Attributes.SetAttribute(AttributeFlags.AlignImage, (C1.Win.GaldaTia.Styles.AlignImageEnum)value);
                NotifyAttrChange(AttributeFlags.AlignImage);
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.BackgroundImage" /> property to its default value.
        /// </summary>
        public void ResetBackgroundImage()
        {
            // Clears through the property so Modified is raised, then calls the frame's saveImages
            // when a frame is set.
            if (Attributes.HasAttribute(AttributeFlags.BackgroundImage))
            {
                this.BackgroundImage = null;
                if (frame != null)
                    frame.saveImages();
            }
        }
        
        /// <summary>
        /// Sets or retrieves the background image associated with a style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        RefreshProperties(RefreshProperties.All), 
        C1Description("Style.BackgroundImage", "Sets or retrieves the background image associated with a style."),
        Editor("System.Drawing.Design.ImageEditor, System.Drawing.Design", typeof(UITypeEditor))
        ]
        public Image BackgroundImage
        {
            get
            {
                return (Image)(Attributes.GetAttribute(AttributeFlags.BackgroundImage));
            }
            set
            {
                // Null removes this entry's image; Modified is raised in every case, including a
                // null set when no image was present.
                if (value == null)
                {
                    if (Attributes.HasAttribute(AttributeFlags.BackgroundImage))
                    {
                        Attributes.RemoveAttribute(AttributeFlags.BackgroundImage);
                    }
                }
                else
                {
                    Attributes.SetAttribute(AttributeFlags.BackgroundImage, value);
                }
                NotifyAttrChange(AttributeFlags.BackgroundImage);
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.ForeGroundPicturePosition" /> property to its default value.
        /// </summary>
        public void ResetForeGroundPicturePosition()
        {
            if (Attributes.HasAttribute(AttributeFlags.ForegroundImagePos))
            {
                Attributes.RemoveAttribute(AttributeFlags.ForegroundImagePos);
                NotifyAttrChange(AttributeFlags.ForegroundImagePos);
			}
		}

        /// <summary>
        /// Sets or retrieves the foreground image position associated with a style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.ForeGroundPicturePosition", "Sets or retrieves the foreground image position associated with a style.")
        ]
        public ForeGroundPicturePositionEnum ForeGroundPicturePosition
        {
            get
            {
                return (ForeGroundPicturePositionEnum)(Attributes.GetAttribute(AttributeFlags.ForegroundImagePos));
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.ForegroundImagePos, value);
                NotifyAttrChange(AttributeFlags.ForegroundImagePos);
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.ForegroundImage" /> property to its default value.
        /// </summary>
        public void ResetForegroundImage()
        {
            // Removes the image directly, raises Modified, then calls the frame's saveImages when
            // a frame is set.
            if (Attributes.HasAttribute(AttributeFlags.ForegroundImage))
            {
                Attributes.RemoveAttribute(AttributeFlags.ForegroundImage);
                NotifyAttrChange(AttributeFlags.ForegroundImage);
                if (frame != null)
                    frame.saveImages();
            }
        }

        /// <summary>
        /// Sets or retrieves the foreground image associated with a style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.ForegroundImage", "Sets or retrieves the foreground image associated with a style."),
	    Editor("System.Drawing.Design.ImageEditor, System.Drawing.Design", typeof(UITypeEditor))
        ]
        public Image ForegroundImage
        {
            get
            {
                return (Image)(Attributes.GetAttribute(AttributeFlags.ForegroundImage));
            }
            set
            {
                // Same scheme as BackgroundImage: null removes the local image and Modified is
                // raised either way.
                if (value == null)
                {
                    if (Attributes.HasAttribute(AttributeFlags.ForegroundImage))
                    {
                        Attributes.RemoveAttribute(AttributeFlags.ForegroundImage);
                    }
                }
                else
                {
                    Attributes.SetAttribute(AttributeFlags.ForegroundImage, value);
                }
                NotifyAttrChange(AttributeFlags.ForegroundImage);
			}
		}

        /// <summary>
        /// Resets the Locked property to its default value.
        /// </summary>
        public void ResetLocked()
        {
            if (Attributes.HasAttribute(AttributeFlags.Locked))
            {
                Attributes.RemoveAttribute(AttributeFlags.Locked);
                NotifyAttrChange(AttributeFlags.Locked);
            }
        }

        /// <summary>
        /// Sets or retrieves whether data entry is permitted for the associated object.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.Locked", "Sets or retrieves whether data entry is permitted for the associated object.")
        ]
        internal bool IsLocked
        {
            get
            {
                // Unboxes the stored value, so it must be a bool.
                return (bool)(Attributes.GetAttribute(AttributeFlags.Locked));
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.Locked, value);
                // No need to NotifyAttrChange() here
            }
        }

        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.WrapText" /> property to its default value.
        /// </summary>
        public void ResetWrapText()
        {
            if (Attributes.HasAttribute(AttributeFlags.Wrap))
            {
                Attributes.RemoveAttribute(AttributeFlags.Wrap);
                NotifyAttrChange(AttributeFlags.Wrap);
            }
        }

        /// <summary>
        /// Sets or retrieves whether text is word-wrapped in the associated object.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.WrapText", "Sets or retrieves whether text is word-wrapped in the associated object.")
        ]
        public bool WrapText
        {
            get
            {
                return (bool)(Attributes.GetAttribute(AttributeFlags.Wrap));
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.Wrap, value);
                NotifyAttrChange(AttributeFlags.Wrap);
            }
        }

        /// <summary>
        /// Sets or retrieves the name of the style.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.Name", "Sets or retrieves the name of the style.")
        ]
        public string Name
        {
            get
            {
                // Returns the entry's Name2.
                return Attributes.Name2;
            }
            set
            {
                // The built-in check comes first; then IsNamed must accept the value, or the
                // setter throws.
                if (isBuiltIn)
                {
                    throw new System.ArgumentException("Can not renamed Built in Style");
                }

                if (!Attributes.IsNamed(value))
                {
                    throw new System.ArgumentException("Invalid or Duplicate name");
                }
            }
        }


        /// <summary>
        /// Resets the <see cref="P:C1.Win.CybeLor.Style.Trimming" /> property to its default value.
        /// </summary>
        public void ResetTrimming()
        {
            if (Attributes.HasAttribute(AttributeFlags.Trimming))
            {
                Attributes.RemoveAttribute(AttributeFlags.Trimming);
                NotifyAttrChange(AttributeFlags.Trimming);
            }
        }

        /// <summary>
        /// Gets or sets the spacing between cell content and its edges, in pixels.
        /// </summary>
		[
        C1Description("Style.Padding", "Gets or sets the spacing between cell content and its edges, in pixels."),
		Browsable(true), 
        RefreshProperties(RefreshProperties.Repaint), 
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)
        ]
        public Margins Padding
        {
            // DrawCellCore and DrawImageCellCore read this value to shrink the rectangle on the
            // themed path.
            get
            {
                return (Margins)(data.GetAttribute(AttributeFlags.Padding));
            }
            set
            {
                data.SetAttribute(AttributeFlags.Padding, value);
                // No need to NotifyAttrChange() here
            }
        }

        /// <summary>
        /// Sets or retrieves how to trim characters from a string that does not completely fit into a layout shape.
        /// </summary>
        [
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        C1Description("Style.Trimming", "Sets or retrieves how to trim characters from a string that does not completely fit into a layout shape.")
        ]
        public StringTrimming Trimming
        {
            get
            {
                return (StringTrimming)(Attributes.GetAttribute(AttributeFlags.Trimming));
            }
            set
            {
                Attributes.SetAttribute(AttributeFlags.Trimming, value);
                NotifyAttrChange(AttributeFlags.Trimming);
            }
        }

        /// <summary>
        /// Resets the State of the Style object to its default values.
        /// </summary>
        public void Reset()
        {
            // Clears every attribute of this entry, then raises one Modified carrying only the
            // Font flag, so a listener filtering on another flag does not see the reset.
            Attributes.ClearAttributes();
            NotifyAttrChange(AttributeFlags.Font);
        }

        #endregion

        #endregion

        #region Persistence
        
        /// <summary>
        /// Serialized as an XML attribute. The getter writes the live parent's name, or an empty
        /// string for a root entry; the setter only stores parentName for AttachToFrame.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute,
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        protected string parent
        {
            get
            {
                if (Attributes.GetParent() != null)
                    return Attributes.GetParent().Name2;
                else
                    return string.Empty;
            }
            set
            {
                this.parentName = value;
            }
        }

        /// <summary>
        /// Serialized under the XML attribute name "me"; reading gives the entry's name, and
        /// writing stores styleName for AttachToFrame.
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute("me"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        protected string SerializedName
        {
            get
            {
                return Attributes.Name2;
            }
            set
            {
                this.styleName = value;
            }
        }

        /// <summary>
        /// Persisted property, not for public use
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute,
        DefaultValue(0),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        protected int backimgIdx
        {
            // Each read adds the background image to frame.ImageItems and returns the index Add
            // gives; with no image it returns 0, so frame must be set whenever an image is
            // present.
            get
            {
                _backimgIdx = 0;
                if (Attributes.HasAttribute(AttributeFlags.BackgroundImage))
                {
                    Image img = (Image)Attributes.GetAttribute(AttributeFlags.BackgroundImage);
                    _backimgIdx = frame.ImageItems.Add(img);
                }
                return _backimgIdx;
            }
            // Only stores the index; AttachToFrame turns it back into an image.
            set
            {
                _backimgIdx = value;
            }
        }

        /// <summary>
        /// Persisted property, not for public use
        /// </summary>
        [Browsable(false), EditorBrowsable(EditorBrowsableState.Never), XmlAttribute,
        DefaultValue(0),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        protected int foreimgIdx
        {
            // Same scheme as backimgIdx, for the foreground image.
            get
            {
                _forimgIdx = 0;
                if (Attributes.HasAttribute(AttributeFlags.ForegroundImage))
                {
                    Image img = (Image)Attributes.GetAttribute(AttributeFlags.ForegroundImage);
                    _forimgIdx = frame.ImageItems.Add(img);
                }
                return _forimgIdx;
            }
            set
            {
                _forimgIdx = value;
            }
        }

        /// <summary>
        /// Order matters: frame and data are set first, then the parent is relinked by name,
        /// borders are rebuilt and subscribed, and only then are images assigned, because the image
        /// properties write into the resolved entry and raise Modified.
        /// </summary>
        internal void AttachToFrame(ListBase.Frame f)
        {
            this.frame = f;
            this.data = f.StyleTable.GetStyle(this.styleName);
            // The parent is relinked only when a parent name was read and the entry was found;
            // SetParentInternal is called with false.
            if (parentName.Length > 0 && data != null)
            {
                data.SetParentInternal(f.StyleTable.GetStyle(parentName), false);
            }
            this.borders = new CellBorders(this.Attributes);
            this.borders.BorderModified += new BorderChangedHandler(OnBordersChanged);
            // Index 0 means no image and is never restored, and an index at or past
            // frame.ImageItems.Count is ignored. Example: with 3 images, index 2 is restored and 3 is
            // skipped. The images go through the properties, so each one raises Modified.
            if (_forimgIdx > 0 && frame.ImageItems != null && _forimgIdx < frame.ImageItems.Count)
                this.ForegroundImage = (Image)frame.ImageItems[_forimgIdx];
            if (_backimgIdx > 0 && frame.ImageItems != null && _backimgIdx < frame.ImageItems.Count)
                this.BackgroundImage = (Image)frame.ImageItems[_backimgIdx];
        }

        #endregion
    }
}
