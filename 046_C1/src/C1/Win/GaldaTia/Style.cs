/*
 * Exposes one grid cell style as an object whose values all live in a backing GridStyle store,
 * keyed by Styles.AttributeFlags and linked into a parent chain. Most property setters write the
 * store and then call RaiseChanged, which turns off conditions and notifies Changed subscribers
 * unless the instance was built with notifications off. Conditional rules are kept as an ArrayList
 * under the CellCondition attribute; they are added, removed and looked up here, and lookup walks
 * the parent chain. The drawing entry points all lead to DrawCellCore or DrawImageCellCore.
 * Deserialization fills names and image indices first, and AttachFrame must then run to resolve
 * them against a frame.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using System.Xml.Serialization;

#pragma warning disable 1591

namespace C1.Win.GaldaTia
{
	[Editor("hw", typeof(System.Drawing.Design.UITypeEditor))]
	[TypeConverter(typeof(GenericTypeConverter))]
	public class Style : IDisposable
	{
		#region fields

		/// <summary>
		/// Frame that supplies the style collection, image collection, flat mode, design-mode state
		/// and renderer helper. The public parameterless constructor leaves it null, so members
		/// that dereference it need a frame attached first.
		/// </summary>
		internal C1.Win.GaldaTia.BaseGrid.Frame ownerFrame; // container
		/// <summary>
		/// When true, the Name setter throws instead of accepting a new name.
		/// </summary>
		internal bool isBuiltIn;
		/// <summary>
		/// Backing store for every attribute read or written by this class. The GridBorders object
		/// wraps this same store.
		/// </summary>
		internal GridStyle store;
		
		/// <summary>
		/// Border wrapper over the store. In the constructors that subscribe, and in AttachFrame,
		/// its BorderChangeNotified event is forwarded as a Border attribute change.
		/// </summary>
		private GridBorders borders;
		/// <summary>
		/// Image index captured by the serialization getter or set by the deserializer, and read
		/// back by AttachFrame. AttachFrame treats 0 as "no image" because it only restores indices
		/// greater than zero.
		/// </summary>
		private int backImageIndex;
		private int foreImageIndex;
		/// <summary>
		/// Guards Dispose(bool) so the store is deleted from its context at most once.
		/// </summary>
		private bool disposed;
		/// <summary>
		/// Backing delegate for the Changed event, updated without locks by the event accessors
		/// below.
		/// </summary>
		private StyleChangedHandler StyleChanged;
		/// <summary>
		/// Set to false on copies made by CloneStyle, so edits to such a copy raise no Changed
		/// notifications.
		/// </summary>
		private bool notifyEnabled = true;

		/// <summary>
		/// Parent style name recorded during deserialization or by SetParentName. AttachFrame
		/// re-parents the store only when this is non-empty.
		/// </summary>
		private string parentName = string.Empty; // undo operation uses this
		/// <summary>
		/// Name that AttachFrame uses to fetch the backing store from the frame's styleMap.
		/// </summary>
		internal string meName = string.Empty;
		/// <summary>
		/// Starts true. Every RaiseChanged call sets it to false, and Reset sets it back to true.
		/// </summary>
		private bool conditionsEnabled = true;

		/// <summary>
		/// Forwards a border edit as a Border attribute change, so subscribers see it like any
		/// other property change.
		/// </summary>
		private void OnBordersChanged(object a, EventArgs b)
		{
			this.RaiseChanged(Styles.AttributeFlags.Border);
		}
    
		/// <summary>
		/// Clears ConditionsEnabled before the notification check. A copy with notifyEnabled false
		/// therefore still ends up with conditions disabled, even though no event is raised.
		/// </summary>
		private void RaiseChanged(Styles.AttributeFlags a)
		{
			this.ConditionsEnabled = false;
			// Does nothing when notifications are off or nobody is subscribed.
			if(notifyEnabled && this.StyleChanged!=null)
				this.StyleChanged(this, new AttributeChangedEventArgs(a));
		}
		
		#endregion fields

		#region constructors		

		/// <summary>
		/// Creates a standalone style with its own fresh store and border wrapper. It has no frame
		/// and does not subscribe to border changes.
		/// </summary>
		public Style()
		{
			this.store = new GridStyle();
			this.borders = new GridBorders(this.store);
		}

		/// <summary>
		/// Leaves store and borders unset; CloneStyle fills both immediately after calling this
		/// constructor.
		/// </summary>
		internal Style(C1.Win.GaldaTia.BaseGrid.Frame a)
		{
			this.ownerFrame = a;
		}

		internal Style(C1.Win.GaldaTia.BaseGrid.View a)
		{
		}

		/// <summary>
		/// Wraps an existing store, for example one just registered by CreateChildStyle, and
		/// subscribes to border changes so border edits raise Changed.
		/// </summary>
		internal Style(GridStyle info, C1.Win.GaldaTia.BaseGrid.Frame p)
		{
			this.ownerFrame = p;
			this.store = info;
			this.borders = new GridBorders(info);
			this.borders.BorderChangeNotified += new ValueChangedHandler(this.OnBordersChanged);
		}

		// private for cloning only
		[EditorBrowsable(EditorBrowsableState.Never)]
		public Style(Style init)
		{
			// The copy shares the source's frame, but its store is a new one produced by the
			// source store's context.
			this.ownerFrame = init.ownerFrame;

			GridStyle src = init.store;
			StyleContext context = src.GetContext();

			// Passing the source's parent keeps the copy at the same place in the inheritance
			// chain as the original.
			this.store = context.CloneStyle(null, src, src.GetParent());

			// The Border value is copied separately when the source sets it locally, so the new
			// store holds the source's own border value.
			if(src.HasLocalAttribute(Styles.AttributeFlags.Border))
				this.store.SetAttribute(Styles.AttributeFlags.Border, src.GetAttribute(Styles.AttributeFlags.Border));
			this.borders = new GridBorders(this.store);
			this.borders.BorderChangeNotified += new ValueChangedHandler(this.OnBordersChanged);
		}

		/// <summary>
		/// Only records the name; it takes effect when AttachFrame later resolves it through the
		/// frame's styleMap.
		/// </summary>
		internal void SetParentName(string a)
		{
			this.parentName = a;
		}

		/// <summary>
		/// Builds a working copy from a cloned store and a border wrapper created over that store.
		/// Notifications are switched off and no border subscription is made, so edits to the copy
		/// reach no Changed subscribers.
		/// </summary>
		internal Style CloneStyle()
		{
			Style s = new Style(this.ownerFrame);
			s.store = this.store.Clone();
			s.borders = this.borders.Create(s.store);
			s.notifyEnabled = false;
			return s;
		}

		/// <summary>
		/// Registers a new store named a in b's context, with b's store as its parent. For example,
		/// CreateChildStyle("Highlight", normal) yields a style that falls back to normal for any
		/// attribute it does not set.
		/// </summary>
		internal static Style CreateChildStyle(string a, Style b)
		{
			GridStyle p = b.store;
			return new Style(p.GetContext().AddStyle(a, p), b.ownerFrame);
		}

		/// <summary>
		/// Registers the new store under b's parent rather than under b itself, so the result sits
		/// beside b in the hierarchy.
		/// </summary>
		internal static Style CreateSiblingStyle(string a, Style b)
		{
			return new Style(b.Parent.GetContext().AddStyle(a, b.Parent), b.ownerFrame);
		}
		#endregion constructors

		#region dispose


		/// <summary>
		/// Equivalent to Dispose(true); the store is removed from its context on the first call
		/// only.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
		}

		/// <summary>
		/// On the first call with disposing true, the store is deleted from its context and the
		/// border handler is detached. Any later call only sees the disposed flag and returns.
		/// </summary>
		public virtual void Dispose(bool disposing)
		{
			if(!this.disposed)
			{
				if(disposing)
				{
					this.store.GetContext().DeleteStyle(this.store);
					// A new delegate instance can be used for removal because delegate equality
					// compares the target and the method.
					this.borders.BorderChangeNotified -= new ValueChangedHandler(this.OnBordersChanged);
				}
				this.disposed = true;
			}
		}
		#endregion dispose

		#region convert to string

		public override string ToString()
		{			
			return "";
		}

		internal GridStyle GetStore()
		{
			return this.store;
		}

		/// <summary>
		/// Checks only the attributes set on this style's own store; values inherited from parents
		/// are not counted.
		/// </summary>
		internal bool HasAttribute(Styles.AttributeFlags x)
		{
			return this.store.HasLocalAttribute(x);
		}

		/// <summary>
		/// Copy the properties from one style class to another
		/// </summary>
		internal void CopyAttributesFrom(Style a)
		{
			// Copies exactly the attributes flagged as set on a's store, through ApplyAttributes.
			this.ApplyAttributes(a, a.GetStore().GetFlags());
		}

		/// <summary>
		/// Walks from this store up to the root and ORs in the flags of every level that has a
		/// parent, so the root's own flags are left out. For a chain child → mid → root, the result
		/// is the flags of child plus those of mid.
		/// </summary>
		private Styles.AttributeFlags GetInheritedFlags()
		{
			Styles.AttributeFlags b = (Styles.AttributeFlags)0;
			GridStyle a = store;
			while(a != null)
			{
				GridStyle p = a.GetParent();
				if(p != null)
				{
					b |= a.GetFlags(); // only include attributes that are set in parent
				}
				a = p;
			}
			return b;
		}


		/// <summary>
		/// For each flag present in xm, reads a's value through GetAttribute and writes it locally
		/// into this store. Flags not handled below are ignored. This method raises no Changed
		/// notification, so callers must refresh or notify themselves.
		/// </summary>
		internal void ApplyAttributes(Style a, Styles.AttributeFlags xm)
		{
			GridStyle b = a.store;

			if((xm & Styles.AttributeFlags.BackColor)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.BackColor, b.GetAttribute(Styles.AttributeFlags.BackColor));

			if((xm & Styles.AttributeFlags.ForeColor)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.ForeColor, b.GetAttribute(Styles.AttributeFlags.ForeColor));
            
			if((xm & Styles.AttributeFlags.Opaque)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.Opaque, b.GetAttribute(Styles.AttributeFlags.Opaque));

			if((xm & Styles.AttributeFlags.Font)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.Font, b.GetAttribute(Styles.AttributeFlags.Font));

			if((xm & Styles.AttributeFlags.Trimming)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.Trimming, b.GetAttribute(Styles.AttributeFlags.Trimming));
            
			if((xm & Styles.AttributeFlags.WrapText)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.WrapText, b.GetAttribute(Styles.AttributeFlags.WrapText));

			if((xm & Styles.AttributeFlags.Margins)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.Margins, b.GetAttribute(Styles.AttributeFlags.Margins));

			// Padding is copied with the store's dedicated padding accessors rather than the
			// generic attribute pair.
			if((xm & Styles.AttributeFlags.Padding)!=0)
                this.store.SetPadding(b.GetPadding());
            
			if((xm & Styles.AttributeFlags.Border)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.Border, b.GetAttribute(Styles.AttributeFlags.Border));

			if((xm & Styles.AttributeFlags.AlignHorz)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.AlignHorz, b.GetAttribute(Styles.AttributeFlags.AlignHorz));

			if((xm & Styles.AttributeFlags.AlignVert)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.AlignVert, b.GetAttribute(Styles.AttributeFlags.AlignVert));

			if((xm & Styles.AttributeFlags.AlignImage)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.AlignImage, b.GetAttribute(Styles.AttributeFlags.AlignImage));

			if((xm & Styles.AttributeFlags.Spacing)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.Spacing, b.GetAttribute(Styles.AttributeFlags.Spacing));

			if((xm & Styles.AttributeFlags.BackgroundImage)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.BackgroundImage, b.GetAttribute(Styles.AttributeFlags.BackgroundImage));

			if((xm & Styles.AttributeFlags.ForegroundImage)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.ForegroundImage, b.GetAttribute(Styles.AttributeFlags.ForegroundImage));

			if((xm & Styles.AttributeFlags.ForegroundImagePos)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.ForegroundImagePos, b.GetAttribute(Styles.AttributeFlags.ForegroundImagePos));

			if((xm & Styles.AttributeFlags.Locked)!=0)
				this.store.SetAttribute(Styles.AttributeFlags.Locked, b.GetAttribute(Styles.AttributeFlags.Locked));

			if((xm & Styles.AttributeFlags.CellCondition)!=0)
				this.store.SetAttribute(Styles.AttributeFlags.CellCondition, b.GetAttribute(Styles.AttributeFlags.CellCondition));

			if((xm & Styles.AttributeFlags.Alpha)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.Alpha, b.GetAttribute(Styles.AttributeFlags.Alpha));

			if((xm & Styles.AttributeFlags.GammaCorrection)!=0)
				this.store.SetAttribute(Styles.AttributeFlags.GammaCorrection, b.GetAttribute(Styles.AttributeFlags.GammaCorrection));

			if((xm & Styles.AttributeFlags.GradientMode)!=0)
				this.store.SetAttribute(Styles.AttributeFlags.GradientMode, b.GetAttribute(Styles.AttributeFlags.GradientMode));

			if((xm & Styles.AttributeFlags.BackColor2)!=0)
                this.store.SetAttribute(Styles.AttributeFlags.BackColor2, b.GetAttribute(Styles.AttributeFlags.BackColor2));

			if((xm & Styles.AttributeFlags.MarqueeBorderColor)!=0)
				this.store.SetAttribute(Styles.AttributeFlags.MarqueeBorderColor, b.GetAttribute(Styles.AttributeFlags.MarqueeBorderColor));
		}

		/// <summary>
		/// Builds a flag mask starting from a's own flags and then copies those attributes through
		/// ApplyAttributes. With b false, it walks a's parent chain and, at each level that has a
		/// parent, also adds the inherited flags of the same-named style in the frame's style
		/// collection. With b true, it looks up only a's own name. Both paths need ownerFrame to be
		/// set.
		/// </summary>
		internal void ApplyInheritedAttributes(Style a, bool b)
		{
			Styles.AttributeFlags xp = a.store.GetFlags();

			GridStyle xr = a.store;
			if(!b)
			{
				while(xr != null)
				{
					GridStyle xs = xr.GetParent();
					if(xs != null)
					{
						xp |= xr.GetFlags(); // only include attributes that set in parent
						// take string as styles can be changed from derived class
						Style s = this.ownerFrame.styleCollection[xr.GetName()];
						if(s != null)
							xp |= s.GetInheritedFlags();
					}
					xr = xs;
				}
			}
			else if(xr.GetName() != null && this.ownerFrame.styleCollection[xr.GetName()] != null)
				xp |= this.ownerFrame.styleCollection[xr.GetName()].GetInheritedFlags();
			this.ApplyAttributes(a, xp);
		}

		/// <summary>
		/// Collects a's own flags plus those of every level in its chain that has a parent, then
		/// copies them. When b is true, attributes already set locally here are excluded, so
		/// existing local values survive. For example, if a sets BackColor and Font and this style
		/// sets Font locally, b true copies only BackColor.
		/// </summary>
		internal void ApplyOwnAttributes(Style a, bool b)
		{
			Styles.AttributeFlags xp = a.store.GetFlags();

			GridStyle i = a.store;
			while(i != null)
			{
				GridStyle p = i.GetParent();
				if(p != null)
				{
					xp |= i.GetFlags(); // only include attributes that are set in parent
				}
				i = p;
			}

			if(b)
			{
				xp &= ~this.store.GetFlags();
			}
			this.ApplyAttributes(a, xp);
		}

		#endregion convert to string

		#region drawing

		#region layout parameters
		
		internal Rectangle GetCellRectangle(Rectangle r)
		{
			return this.store.GetBounds(r);
		}

		internal Rectangle GetContentRectangle(Rectangle r)
		{
            return this.store.GetAdjustedBounds(r, false);
		}

		/// <summary>
		/// Combines the two alignment properties into one ContentAlignment. Any horizontal value
		/// other than Center or Far maps to the left column, and a vertical value outside Top,
		/// Center and Bottom leaves the initial TopLeft. For example, Far with Center gives
		/// MiddleRight.
		/// </summary>
		internal ContentAlignment ContentAlignmentValue
		{
			get
			{
				ContentAlignment a = ContentAlignment.TopLeft;
				switch(this.HorizontalAlignment)
				{
					case AlignHorzEnum.Center:
						switch(this.VerticalAlignment)
						{
							case AlignVertEnum.Top:
								a = ContentAlignment.TopCenter;
								break;
							case AlignVertEnum.Center:
								a = ContentAlignment.MiddleCenter;
								break;
							case AlignVertEnum.Bottom:
								a = ContentAlignment.BottomCenter;
								break;
						}
						break;
					case AlignHorzEnum.Far:
						switch(this.VerticalAlignment)
						{
							case AlignVertEnum.Top:
								a = ContentAlignment.TopRight;
								break;
							case AlignVertEnum.Center:
								a = ContentAlignment.MiddleRight;
								break;
							case AlignVertEnum.Bottom:
								a = ContentAlignment.BottomRight;
								break;
						}
						break;
					default:
						switch(this.VerticalAlignment)
						{
							case AlignVertEnum.Top:
								a = ContentAlignment.TopLeft;
								break;
							case AlignVertEnum.Center:
								a = ContentAlignment.MiddleLeft;
								break;
							case AlignVertEnum.Bottom:
								a = ContentAlignment.BottomLeft;
								break;
						}
						break;
				}
				return a;
			}
		}

		#endregion layout parameters

		/// <summary>
		/// Add and remove retry Delegate.Combine or Delegate.Remove until CompareExchange confirms
		/// that no other thread replaced the delegate in between, so concurrent subscriptions are
		/// not lost.
		/// </summary>
		internal event StyleChangedHandler Changed
		{
			add
			{
				StyleChangedHandler current = this.StyleChanged;
				StyleChangedHandler yb;
				do
				{
					yb = current;
					StyleChangedHandler yc = (StyleChangedHandler)System.Delegate.Combine(yb, value);
					// CompareExchange returns the value it found. If that differs from the
					// snapshot yb, another thread changed the delegate and the loop retries with
					// the newer value.
					current = System.Threading.Interlocked.CompareExchange(ref this.StyleChanged, yc, yb);
				} while (current != yb);
			}
			remove
			{
				StyleChangedHandler current = this.StyleChanged;
				StyleChangedHandler yb;
				do
				{
					yb = current;
					StyleChangedHandler yc = (StyleChangedHandler)System.Delegate.Remove(yb, value);
					current = System.Threading.Interlocked.CompareExchange(ref this.StyleChanged, yc, yb);
				} while (current != yb);
			}
		}

		#region helper methods for dynamic style changes and text

		/// <summary>
		/// Returns the position of the first rule whose IsEquivalentTo matches a, or -1 when there
		/// is no CellCondition list or no match. The list is read through GetAttribute.
		/// </summary>
		private int FindRuleIndex(CellStyleRule a)
		{
			ArrayList ye = null;
			if(this.store.GetAttribute(Styles.AttributeFlags.CellCondition) != null)
				ye = (ArrayList)this.store.GetAttribute(Styles.AttributeFlags.CellCondition);
			if(ye != null)
			{
				int yf = ye.Count;
				for(int i=0;i<yf;i++)
				{
					if(((CellStyleRule)ye[i]).IsEquivalentTo(a))
						return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Guarantees that a list stored on this store itself exists before adding, so rules are
		/// never appended to a list that is only inherited. An equivalent rule that already exists
		/// is replaced at its current index, which keeps the priority order unchanged.
		/// </summary>
		private void AddRule(CellStyleRule a)
		{
			int yh;
			ArrayList ye = null;
			if(this.store.HasLocalAttribute(Styles.AttributeFlags.CellCondition))
				ye = (ArrayList)this.store.GetAttribute(Styles.AttributeFlags.CellCondition);
			else // create the arraylist
			{
				ye = new ArrayList();
				this.store.SetAttribute(Styles.AttributeFlags.CellCondition, ye);
			}

			if((yh = this.FindRuleIndex(a))!=-1)
				ye[yh] = a;
			else
			{
				// Example: adding an AllCells rule to [r1, r2] gives [all, r1, r2], while any
				// other rule gives [r1, r2, new].
				if(a.StyleFlags == CellStyleFlag.AllCells)
				{
					// the 'all cells' item needs to have the lowest priority
					// so that more specialized even styles override it
					ye.Insert(0, a); 
				}
				else
				{
					ye.Add(a);
				}
			}
		}

		internal void AddCellCondition(CellStyleFlag type, Style style)
		{
			// Wraps the flag and the target style in a plain cell rule and stores it through
			// AddRule, which handles replacement and ordering.
			CellStyleRule cr = new CellStyleRule(type, style);
			this.AddRule(cr);
		}

		internal void AddTextCondition(CellStyleFlag type, string text, Style style)
		{
			// Text conditions use the regex rule type, which carries the text as its pattern, but
			// go through the same AddRule ordering.
			RegexCellStyleRule ck = new RegexCellStyleRule(type, style, text);
			this.AddRule(ck);
		}

		/// <summary>
		/// This walks up xr's parent chain, reading each level's own rule list. The first rule
		/// that yields a style wins.
		/// </summary>
		private bool FindConditionStyle(out Style style, GridStyle xr, CellStyleFlag ct, string text)
		{
			// Rules within one level are tried in list order, so lower indices take precedence. A
			// style's own level is tried before any of its parents, and recursion stops at the
			// first level without a parent.
			style = null;
			if(xr.GetAttribute(Styles.AttributeFlags.CellCondition) != null)
			{
				ArrayList ye = (ArrayList)xr.GetAttribute(Styles.AttributeFlags.CellCondition);
				int yf = ye.Count;
				for(int i=0;i<yf;i++)
				{
					if(((CellStyleRule)ye[i]).TryGetStyle(out style, ct, text))
						return true;
				}
			}
			return ((xr.GetParent() != null) ? this.FindConditionStyle(out style, xr.GetParent(), ct, text) : false);
		}

		/// <summary>
		/// Starts the search at this style's own store.
		/// </summary>
		internal bool FindConditionStyle(out Style style, CellStyleFlag ct, string text)
		{
			return this.FindConditionStyle(out style, this.store, ct, text);
		}

		/// <summary>
		/// Iterates from the end so that RemoveAt never shifts an entry that has not been visited
		/// yet. Example: [Cell, Text, Cell] with kind Cell removes index 2 and then index 0,
		/// leaving [Text]. A list left empty causes the whole attribute to be cleared.
		/// </summary>
		private bool RemoveRulesOfKind(ToggleState yt)
		{
			ArrayList ye = null;
			if(this.store.GetAttribute(Styles.AttributeFlags.CellCondition) != null)
				ye = (ArrayList)this.store.GetAttribute(Styles.AttributeFlags.CellCondition);			

			if(ye == null)
				return false;

			bool ret = false;
			int i = ye.Count;
			while(i-- != 0)
			{
				CellStyleRule cr = (CellStyleRule)ye[i];
				if(yt == cr.GetRuleKind())
				{
					ye.RemoveAt(i);
					ret = true;
				}
			}
			
			// if no style anylonger, remove the attribute
			if(ye.Count == 0)
				this.store.ClearAttribute(Styles.AttributeFlags.CellCondition); 
			return ret;
		}

		/// <summary>
		/// AllCells removes every rule of the Cell kind. Any other flag builds a probe rule and
		/// relies on IsEquivalentTo to find and remove the first matching entry.
		/// </summary>
		internal bool RemoveCellCondition(CellStyleFlag a)
		{
			if(a == CellStyleFlag.AllCells)
			{
				return this.RemoveRulesOfKind(ToggleState.Cell);
			}
			else
			{
				CellStyleRule cr = new CellStyleRule(a, this);
				int yh;
				if((yh = this.FindRuleIndex(cr))!=-1)
				{
					ArrayList ye = null;
					if(this.store.GetAttribute(Styles.AttributeFlags.CellCondition) != null)
						ye = (ArrayList)this.store.GetAttribute(Styles.AttributeFlags.CellCondition);
					ye.RemoveAt(yh);
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Handles four cases. AllCells with empty text removes every Text-kind rule. AllCells with
		/// text removes each regex rule whose non-empty Pattern compares equal to b. Any other flag
		/// with empty text removes every rule carrying that flag. Any other flag with text removes
		/// the first rule equivalent to a probe regex rule. b must not be null, because b.Length is
		/// read.
		/// </summary>
		internal bool RemoveTextCondition(CellStyleFlag ct, string b)
		{
			ArrayList ye = null;
			if(this.store.GetAttribute(Styles.AttributeFlags.CellCondition) != null)
				ye = (ArrayList)this.store.GetAttribute(Styles.AttributeFlags.CellCondition);

			if(ye == null)
				return false;
			
			bool ret = false;
			if(ct == CellStyleFlag.AllCells)
			{
				if (b.Length == 0)
					return RemoveRulesOfKind(ToggleState.Text);
				int i = ye.Count;
				while(i-- != 0)
				{
					RegexCellStyleRule ck = ye[i] as RegexCellStyleRule;
					if(ck != null && ck.Pattern.Length > 0 && b.CompareTo(ck.Pattern) == 0)
					{
						ye.RemoveAt(i);
						ret = true;
					}
				}
			}
			else
			{
				// remove all filters with the type matched
				if (b.Length == 0)
				{
					int i = ye.Count;
					while (i-- != 0)
					{
						if (((CellStyleRule)ye[i]).StyleFlags == ct)
						{
							ye.RemoveAt(i);
							ret = true;
						}
					}
					return ret;
				}
					
				// The probe carries this style only so that a rule can be constructed; matching is
				// left to IsEquivalentTo.
				RegexCellStyleRule ck = new RegexCellStyleRule(ct, this, b);
				int k;
				if((k = this.FindRuleIndex(ck))!=-1)
				{
					ye.RemoveAt(k);
					return true;
				}
			}
			return ret;
		}

		/// <summary>
		/// Returns true as soon as any level of the chain, starting with this one, sets
		/// CellCondition locally.
		/// </summary>
		private bool HasConditionsIn(GridStyle xr)
		{
			if(xr.HasLocalAttribute(Styles.AttributeFlags.CellCondition))
				return true;
			else if(xr.GetParent() != null)
				return this.HasConditionsIn(xr.GetParent());
			return false;
		}

		internal bool HasConditions()
		{
			return this.HasConditionsIn(this.store);
		}

		/// <summary>
		/// Cleared by every RaiseChanged call and set back by Reset; the shown code never reads it.
		/// </summary>
		internal bool ConditionsEnabled
		{
			get
			{
				return this.conditionsEnabled;
			}
			set
			{
				this.conditionsEnabled = value;
			}
		}

		// get/set the arraylist
		internal ArrayList Conditions
		{
			get
			{
				// Returns a shallow copy, so callers can reorder or edit the returned list without
				// touching the stored one. The setter, by contrast, stores the given list itself
				// and raises no notification.
				return (ArrayList)((ArrayList)this.store.GetAttribute(Styles.AttributeFlags.CellCondition)).Clone();
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.CellCondition, value);
			}
		}
		#endregion helper methods for dynamic style changes and text

		#region style inheritance
		/// <summary>
		/// Reads or writes the store's parent link directly; changing it raises no Changed
		/// notification.
		/// </summary>
		internal GridStyle Parent  
		{
			get
			{
				return this.store.GetParent();
			}
			set
			{
				this.store.SetParent(value);
			}
		}
		#endregion style inheritance

		#region actually render style
		internal int MeasureTextHeight(Graphics g, string text)
		{
			// A null image is passed, so only the text contributes to the measured height.
			return this.store.MeasureText(g, text, (Image)null);
		}

		internal int MeasureTextHeightForWidth(Graphics g, int width, string text)
		{
			return this.store.MeasureCell(g, width, text, (Image)null);
		}

		internal void DrawCell(Graphics g, Rectangle r, string text, bool bIsHot, bool bIsSelected)
		{
			// Rectangle.Empty tells DrawCellCore that there is no clipping rectangle.
			this.DrawCellCore(g, r, text, bIsHot, bIsSelected, Rectangle.Empty, Styles.DrawCellFlags.All);
		}

		internal void DrawCellWithFlags(Graphics g, Rectangle r, string text, bool bIsHot, bool bIsSelected, Styles.DrawCellFlags flags)
		{
			this.DrawCellCore(g, r, text, bIsHot, bIsSelected, Rectangle.Empty, flags);
		}

		internal void DrawCellInRect(Graphics g, Rectangle r, string text, bool bIsHot, bool bIsSelected, Rectangle clipping)
		{
			this.DrawCellCore(g, r, text, bIsHot, bIsSelected, clipping, Styles.DrawCellFlags.All);
		}

		/// <summary>
		/// Takes the themed header path only when all of these hold: System flat mode, themed
		/// rendering supported, a SolidBrush background, no background image, and a renderer helper
		/// present. In addition, the border must be the flat ControlDark line, the style must not
		/// descend from RowSelector or ColumnSelector, and the back color must be the system
		/// Control color. Otherwise it falls through to the store's own drawing. ownerFrame must be
		/// set, because it is read first.
		/// </summary>
		internal void DrawCellCore(Graphics g, Rectangle r, string text, bool bIsHot, bool bIsSelected, Rectangle clipping, Styles.DrawCellFlags flags)
		{
			if(this.ownerFrame.flatModeValue == FlatModeEnum.System && ThemedRenderer.IsSupported)
			{
				// The hot state is suppressed in design mode, so design surfaces never show hover
				// highlighting.
				bIsHot &= !this.ownerFrame.IsInDesignMode();

				Brush defaultBackColor = (Brush)this.store.GetAttribute(Styles.AttributeFlags.BackColor);
				Image backgroundImage = (Image)this.store.GetAttribute(Styles.AttributeFlags.BackgroundImage);
				BorderBase border = (BorderBase)this.store.GetAttribute(Styles.AttributeFlags.Border);
				if(defaultBackColor is SolidBrush && backgroundImage == null && this.ownerFrame.rendererHelper != null)
				{
					Color c = ((SolidBrush)defaultBackColor).Color;
					Margins margins = border.GetMargins();
					// Matches only a flat border drawn as a single ControlDark line on the right
					// and bottom edges, with no line on the left or top.
					bool flat = border.BorderType == BorderTypeEnum.Flat && margins.Bottom == 1 && margins.Left == 0 && margins.Right == 1 && margins.Top == 0 && border.GetColor() == SystemColors.ControlDark;
					bool rowSelector = this.store.HasAncestorNamed("RowSelector");
					bool colSelector = this.store.HasAncestorNamed("ColumnSelector");
					if(!(rowSelector || colSelector) && c.IsSystemColor && c.IsNamedColor && c.Name == "Control" && flat)
					{
						// Selection takes precedence over hover: a selected hot cell is drawn in
						// the Disabled state, a hot unselected cell in Hot, and any other cell in
						// Normal.
						LicenseLevel state = LicenseLevel.Normal;
						if(bIsSelected)
							state = LicenseLevel.Disabled;
						else if(bIsHot)
							state = LicenseLevel.Hot;
						// Example: with Borders.Right 0 and a width of 80, the header background
						// is drawn 82 wide, and the width goes back to 80 before the content is
						// laid out.
						int adjustwidth = Borders.Right == 0 ? 2 : 0; //adjust for the column's last row - there will be no cell lines
						r.Width += adjustwidth;
						if((flags & Styles.DrawCellFlags.Background) != 0)
						{
							if(clipping.IsEmpty)
								this.ownerFrame.rendererHelper.DrawHeader(g, r, state);
							else
								this.ownerFrame.rendererHelper.DrawHeader(g, Rectangle.Intersect(r, clipping), state);
						}
						r.Width -= adjustwidth;
						Margins padding = this.store.GetPadding();
						// The content is drawn inside the padding, while the header background
						// fills the whole cell.
						r = StyleContext.DeflateRectangle(r, padding);
						if((flags & Styles.DrawCellFlags.Content) != 0)
							this.store.Context.DrawCellBody(this.store, g, r, text);
						return;
					}
				}
			}

            // When any padding is set, everything except Content is drawn over the full rectangle
            // first, and then Content is drawn in the shrunken one. Example: r (0,0,100,20) with
            // padding Left 2, Right 3, Top 1, Bottom 1 gives a content rectangle of (2,1,95,18).
            Margins pad = this.store.GetPadding();
            if (pad.Left != 0 || pad.Right != 0 || pad.Top != 0 || pad.Bottom != 0)
            {
                this.store.DrawCellText(g, r, text, flags & ~Styles.DrawCellFlags.Content);
                r = new Rectangle(r.X + pad.Left, r.Y + pad.Top, r.Width - (pad.Left + pad.Right), r.Height - (pad.Top + pad.Bottom));
                if ((flags & Styles.DrawCellFlags.Content) != 0)
                    this.store.DrawCellText(g, r, text, Styles.DrawCellFlags.Content);
            }
            else
                this.store.DrawCellText(g, r, text, flags);
        }

		internal void DrawImageCell(Graphics g, Rectangle r, Image image, bool bIsHot, bool bIsSelected)
		{
			this.DrawImageCellCore(g, r, image, bIsHot, bIsSelected, Rectangle.Empty, Styles.DrawCellFlags.All);
		}

		internal void DrawImageCellWithFlags(Graphics g, Rectangle r, Image image, bool bIsHot, bool bIsSelected, Styles.DrawCellFlags flags)
		{
			this.DrawImageCellCore(g, r, image, bIsHot, bIsSelected, Rectangle.Empty, flags);
		}

		/// <summary>
		/// Uses the same themed header branch as DrawCellCore but checks only the Control back
		/// color, with no border or selector test, and passes the image with null text. The
		/// fallback hands the image and flags to the store in one call without a padding split.
		/// </summary>
		internal void DrawImageCellCore(Graphics g, Rectangle r, Image image, bool bIsHot, bool bIsSelected, Rectangle clipping, Styles.DrawCellFlags flags)
		{
			if(this.ownerFrame.flatModeValue == FlatModeEnum.System && ThemedRenderer.IsSupported)
			{
				Brush defaultBackColor = (Brush)this.store.GetAttribute(Styles.AttributeFlags.BackColor);
				Image backgroundImage = (Image)this.store.GetAttribute(Styles.AttributeFlags.BackgroundImage);
				if(defaultBackColor is SolidBrush && backgroundImage == null && this.ownerFrame.rendererHelper != null)
				{
					Color c = ((SolidBrush)defaultBackColor).Color;
					if(c.IsSystemColor && c.IsNamedColor && c.Name == "Control")
					{
						//Fill the entire cell first.
						LicenseLevel state = LicenseLevel.Normal;
						if(bIsSelected)
							state = LicenseLevel.Disabled;
						else if(bIsHot)
							state = LicenseLevel.Hot;
						int adjustwidth = Borders.Right == 0 ? 2 : 0; //adjust for the column's last row - there will be no cell lines
						r.Width += adjustwidth;
						if((flags & Styles.DrawCellFlags.Background) != 0)
						{
							if(clipping.IsEmpty)
								this.ownerFrame.rendererHelper.DrawHeader(g, r, state);
							else
								this.ownerFrame.rendererHelper.DrawHeader(g, Rectangle.Intersect(r, clipping), state);
						}
						r.Width -= adjustwidth;
						Margins padding = this.store.GetPadding();
						r = StyleContext.DeflateRectangle(r, padding);
						if((flags & Styles.DrawCellFlags.Content) != 0)
							this.store.Context.DrawCellBody(this.store, g, r, (string)null, image);
						return;
					}
				}
			}
			this.store.DrawCellImage(g, r, image, flags);
		}

		/// <summary>
		/// Public entry point that always draws with every part enabled and with neither the hot
		/// nor the selected state.
		/// </summary>
		public void Render(Graphics g, Rectangle r, string s)
		{
			Render(g, r, s, Styles.DrawCellFlags.All);
		}

		public void Render(Graphics g, Rectangle r, string s, Styles.DrawCellFlags flags)
		{
			this.DrawTextCellWithFlags(g, r, s, flags);
		}

		internal void DrawTextCell(Graphics g, Rectangle r, string text)
		{
			this.DrawCellWithFlags(g, r, text, false, false, Styles.DrawCellFlags.All);
		}

		internal void DrawTextCellWithFlags(Graphics g, Rectangle r, string text, Styles.DrawCellFlags flags)
		{
			this.DrawCellWithFlags(g, r, text, false, false, flags);
		}

		/// <summary>
		/// Skips zero or negative sizes, then calls the store's DrawCell directly, bypassing the
		/// themed path and the padding split.
		/// </summary>
		internal void DrawTextBlock(Graphics g, Rectangle r, string text)
		{
            if (r.Height <= 0 || r.Width <= 0)
                return;

            this.store.DrawCell(g, r, text);
		}

		internal void DrawImageBlock(Graphics g, Rectangle r, Image image)
		{
			this.DrawImageCellWithFlags(g, r, image, false, false, Styles.DrawCellFlags.All);
		}

		internal void DrawImageBlockWithFlags(Graphics g, Rectangle r, Image image, Styles.DrawCellFlags flags)
		{
			this.DrawImageCellWithFlags(g, r, image, false, false, flags);
		}

		internal SizeF MeasureTextSize(Graphics g, string text, SizeF size)
		{
			return this.store.MeasureTextSize(g, text, size);
		}
		#endregion actually render style

		#endregion drawing

		#region style properties
		/// <summary>
		/// Gets the GridBorders this style renders.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.Borders", "Retrieves the GridBorders that this style renders.")]
		public GridBorders Borders 
		{
			get
			{
				return this.borders;
			}
		}

        /// <summary>
        /// Resets the background color associated with this style to its default value.
        /// </summary>
        public void ResetBackColor()
        {
            // Only a locally set value is cleared and reported. Resetting a value that is merely
            // inherited does nothing and raises nothing.
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.BackColor))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.BackColor);
                this.RaiseChanged(Styles.AttributeFlags.BackColor);
            }
        }

		/// <summary>
		/// Gets or sets the background color associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.BackColor", "Sets or retrieves the background color associated with a style.")]
        public Color BackColor
		{
			get
			{
				// Assumes the stored or inherited value is a SolidBrush. The setter always stores
				// one, wrapping the given color in a new brush.
				return ((SolidBrush)this.store.GetAttribute(Styles.AttributeFlags.BackColor)).Color;
			}
			set
			{
				SolidBrush sb = new SolidBrush(value);
				this.store.SetAttribute(Styles.AttributeFlags.BackColor, sb);
				this.RaiseChanged(Styles.AttributeFlags.BackColor);
			}
		}

		/// <summary>
		/// Gets or sets the background color that represents the ending color of a linear gradient.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.BackColor2", "Sets or retrieves the background color that represents the ending color of a linear gradient.")]
		public Color BackColor2
		{
			get
			{
				return ((SolidBrush)this.store.GetAttribute(Styles.AttributeFlags.BackColor2)).Color;
			}
			set
			{
				SolidBrush sb = new SolidBrush(value);
				this.store.SetAttribute(Styles.AttributeFlags.BackColor2, sb);
				this.RaiseChanged(Styles.AttributeFlags.BackColor2);
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether gamma correction is enabled when a linear gradient style is rendered.
		/// </summary>
		[DefaultValue(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.GammaCorrection", "Gets or sets a value indicating whether gamma correction is enabled when a linear gradient style is rendered.")]
		public bool GammaCorrection
		{
			get
			{
				return (bool)this.store.GetAttribute(Styles.AttributeFlags.GammaCorrection);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.GammaCorrection, value);
				this.RaiseChanged(Styles.AttributeFlags.GammaCorrection);
			}
		}

		/// <summary>
		/// Specifies the direction of a linear gradient.
		/// </summary>
		[DefaultValue(GradientModeEnum.None)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.GradientMode", "Specifies the direction of a linear gradient.")]
		public GradientModeEnum GradientMode
		{
			get
			{
				return (GradientModeEnum)this.store.GetAttribute(Styles.AttributeFlags.GradientMode);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.GradientMode, value);
				this.RaiseChanged(Styles.AttributeFlags.GradientMode);
			}
		}

		/// <summary>
		/// Gets or sets the alpha component when the style is rendered.
		/// </summary>
		[DefaultValue(255)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.Alpha", "Gets or sets the alpha component when the style is rendered.")]
		public int Alpha
		{
			get
			{
				return (int)this.store.GetAttribute(Styles.AttributeFlags.Alpha);
			}
			set
			{
				// Accepts 0 through 255 inclusive. A value such as 256 throws before the store is
				// touched, so no change is raised.
				if (value < 0 || value > 255)
				{
					throw new ArgumentOutOfRangeException(Localization.DesignStrings.ValueMustBetweenZeroAnd255);
				}

				this.store.SetAttribute(Styles.AttributeFlags.Alpha, value);
				this.RaiseChanged(Styles.AttributeFlags.Alpha);
			}
		}

		internal Brush BackColorBrush
		{
			get
			{
				// Exposes the stored brush itself, unlike BackColor, which returns only its color.
				return (Brush)this.store.GetAttribute(Styles.AttributeFlags.BackColor);
			}
		}

        /// <summary>
        /// Resets the foreground color associated with this style to its default value.
        /// </summary>
        public void ResetForeColor()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.ForeColor))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.ForeColor);
                this.RaiseChanged(Styles.AttributeFlags.ForeColor);
            }
        }

		/// <summary>
		/// Gets or sets the foreground color associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.ForeColor", "Sets or retrieves the foreground color associated with a style.")]
        public Color ForeColor
		{
			get
			{
				return ((SolidBrush)this.store.GetAttribute(Styles.AttributeFlags.ForeColor)).Color;
			}
			set
			{
				SolidBrush af = new SolidBrush(value);
				this.store.SetAttribute(Styles.AttributeFlags.ForeColor, af);
				this.RaiseChanged(Styles.AttributeFlags.ForeColor);
			}
		}

        /// <summary>
        /// Resets the font associated with this style to its default value.
        /// </summary>
        public void ResetFont()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.Font))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.Font);
                this.RaiseChanged(Styles.AttributeFlags.Font);
            }
        }

		/// <summary>
		/// Gets or sets the font associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.Font", "Sets or retrieves the font associated with a style.")]
        public Font Font
		{
			get
			{
				return (Font)this.store.GetAttribute(Styles.AttributeFlags.Font);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.Font, value);
				this.RaiseChanged(Styles.AttributeFlags.Font);
			}
		}

        /// <summary>
        /// Resets the horizontal text alignment to its default value.
        /// </summary>
        public void ResetHorizontalAlignment()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.AlignHorz))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.AlignHorz);
                this.RaiseChanged(Styles.AttributeFlags.AlignHorz);
            }
        }

		/// <summary>
		/// Gets or sets the horizontal text alignment of the associated object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.HorizontalAlignment", "Sets or retrieves the horizontal text alignment.")]
        public AlignHorzEnum HorizontalAlignment
		{
			get
			{
				return (AlignHorzEnum)this.store.GetAttribute(Styles.AttributeFlags.AlignHorz);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.AlignHorz, value);
				this.RaiseChanged(Styles.AttributeFlags.AlignHorz);
			}
		}

        /// <summary>
        /// Resets the vertical text alignment to its default value.
        /// </summary>
        public void ResetVerticalAlignment()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.AlignVert))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.AlignVert);
                this.RaiseChanged(Styles.AttributeFlags.AlignVert);
            }
        }

		/// <summary>
		/// Gets or sets the vertical text alignment of the associated object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.VerticalAlignment", "Sets or retrieves the vertical text alignment.")]
        public AlignVertEnum VerticalAlignment
		{
			get
			{
				return (AlignVertEnum)this.store.GetAttribute(Styles.AttributeFlags.AlignVert);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.AlignVert, value);
				this.RaiseChanged(Styles.AttributeFlags.AlignVert);
			}
		}

        /// <summary>
        /// Resets the background picture draw mode to its default value.
        /// </summary>
        public void ResetBackgroundPictureDrawMode()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.AlignImage))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.AlignImage);
                this.RaiseChanged(Styles.AttributeFlags.AlignImage);
            }
        }

		/// <summary>
		/// Gets or sets the background picture draw mode associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.BackgroundPictureDrawMode", "Sets or retrieves the background picture draw mode associated with a style.")]
        public BackgroundPictureDrawModeEnum BackgroundPictureDrawMode
		{
			get
			{
				return (BackgroundPictureDrawModeEnum)this.store.GetAttribute(Styles.AttributeFlags.AlignImage);
			}
			set
			{
				// The value is stored as Styles.AlignImageEnum and read back as
				// BackgroundPictureDrawModeEnum, both by plain casts, so the two enums are matched
				// by numeric value.
				this.store.SetAttribute(Styles.AttributeFlags.AlignImage, (Styles.AlignImageEnum)value);
				this.RaiseChanged(Styles.AttributeFlags.AlignImage);
			}
		}

        /// <summary>
        /// Resets the background image associated with this style to its default value.
        /// </summary>
        public void ResetBackgroundImage()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.BackgroundImage))
            {
                // Goes through the BackgroundImage setter, which clears the local value and raises
                // the change; the frame is then told that the component changed.
                BackgroundImage = null;
                if (ownerFrame != null) ownerFrame.NotifyComponentChanged();
            }
        }

		/// <summary>
		/// Gets or sets the background image associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[RefreshProperties(RefreshProperties.All)]
		[Localization.C1Description("Style.BackgroundImage", "Sets or retrieves the background image associated with a style.")]
		[Editor(typeof(System.Drawing.Design.ImageEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Image BackgroundImage
		{
			get
			{
				return (Image)this.store.GetAttribute(Styles.AttributeFlags.BackgroundImage);
			}
			set
			{
				// Null removes the local image instead of storing null, so an inherited image
				// becomes visible again. The change is raised even when nothing was set locally.
				if(value == null)
				{
					if(this.store.HasLocalAttribute(Styles.AttributeFlags.BackgroundImage))
						this.store.ClearAttribute(Styles.AttributeFlags.BackgroundImage);
				}
				else
					this.store.SetAttribute(Styles.AttributeFlags.BackgroundImage, value);
				this.RaiseChanged(Styles.AttributeFlags.BackgroundImage);
			}
		}

        /// <summary>
        /// Resets the foreground image position to its default value.
        /// </summary>
        public void ResetForeGroundPicturePosition()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.ForegroundImagePos))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.ForegroundImagePos);
                this.RaiseChanged(Styles.AttributeFlags.ForegroundImagePos);
            }
        }

		/// <summary>
		/// Gets or sets the foreground image position associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.ForeGroundPicturePosition", "Sets or retrieves the foreground image position associated with a style.")]
        public ForeGroundPicturePositionEnum ForeGroundPicturePosition
		{
			get
			{
				return (ForeGroundPicturePositionEnum)this.store.GetAttribute(Styles.AttributeFlags.ForegroundImagePos);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.ForegroundImagePos, value);
				this.RaiseChanged(Styles.AttributeFlags.ForegroundImagePos);
			}
		}

        /// <summary>
        /// Resets the foreground image associated with this style to its default value.
        /// </summary>
        public void ResetForegroundImage()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.ForegroundImage))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.ForegroundImage);
                this.RaiseChanged(Styles.AttributeFlags.ForegroundImage);
                // After the change event, the frame is notified too, as ResetBackgroundImage does.
                if (ownerFrame != null) ownerFrame.NotifyComponentChanged();
            }
        }

		/// <summary>
		/// Gets or sets the foreground image associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.ForegroundImage", "Sets or retrieves the foreground image associated with a style.")]
		[Editor(typeof(System.Drawing.Design.ImageEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public Image ForegroundImage
		{
			get
			{
				return (Image)this.store.GetAttribute(Styles.AttributeFlags.ForegroundImage);
			}
			set
			{
				if(value == null)
				{
					if(this.store.HasLocalAttribute(Styles.AttributeFlags.ForegroundImage))
						this.store.ClearAttribute(Styles.AttributeFlags.ForegroundImage);
				}
				else
					this.store.SetAttribute(Styles.AttributeFlags.ForegroundImage, value);
				this.RaiseChanged(Styles.AttributeFlags.ForegroundImage);
			}
		}

        /// <summary>
        /// Resets the locked state of the cell to its default value.
        /// </summary>
        public void ResetLocked()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.Locked))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.Locked);
                this.RaiseChanged(Styles.AttributeFlags.Locked);
            }
        }

		/// <summary>
		/// Gets or sets whether data entry is permitted for the associated object.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.Locked", "Sets or retrieves whether data entry is permitted for the associated object.")]
        public bool Locked
		{
			get
			{
				return (bool)this.store.GetAttribute(Styles.AttributeFlags.Locked);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.Locked, value);
				this.RaiseChanged(Styles.AttributeFlags.Locked);
			}
		}

        /// <summary>
        /// Resets the marquee border color to its default value.
        /// </summary>
        public void ResetMarqueeBorderColor()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.MarqueeBorderColor))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.MarqueeBorderColor);
                this.RaiseChanged(Styles.AttributeFlags.MarqueeBorderColor);
            }
        }

		/// <summary>
		/// Gets or sets the marquee border color associated with this style.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.MarqueeBorderColor", "Sets or retrieves the marquee border color associated with a style.")]
        public Color MarqueeBorderColor
		{
			get
			{
				return ((SolidBrush)this.store.GetAttribute(Styles.AttributeFlags.MarqueeBorderColor)).Color;
			}
			set
			{
				SolidBrush af = new SolidBrush(value);
				this.store.SetAttribute(Styles.AttributeFlags.MarqueeBorderColor, af);
				this.RaiseChanged(Styles.AttributeFlags.MarqueeBorderColor);
			}
		}

        /// <summary>
        /// Resets the word-wrapping state of the cell to its default value.
        /// </summary>
        public void ResetWrapText()
        {
            // Delegates to ResetWrap, because WrapText and Wrap share the WrapText attribute.
            this.ResetWrap();
        }

		/// <summary>
		/// Gets or sets a value indicating whether text is word-wrapped in the associated object.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.WrapText", "Sets or retrieves whether text is word-wrapped in the associated object.")]
        [Obsolete("Use Wrap property instead.", false)]
		public bool WrapText
		{
			get
			{
				// Reads true only for WrapWithOverflow; any other wrapping mode reads false.
				// Setting true stores WrapWithOverflow, and setting false stores NoWrap.
				return this.Wrap == TextWrapping.WrapWithOverflow;
			}
			set
			{
				if (value)
					this.Wrap = TextWrapping.WrapWithOverflow;
				else
					this.Wrap = TextWrapping.NoWrap;
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether text is wrapped when it does not fit into a layout shape.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.Wrap", "Gets or sets a value indicating whether text is wrapped when it does not fit into a layout shape.")]
        public TextWrapping Wrap
		{
			get
			{
				return (TextWrapping)this.store.GetAttribute(Styles.AttributeFlags.WrapText);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.WrapText, value);
				this.RaiseChanged(Styles.AttributeFlags.WrapText);
			}
		}

        /// <summary>
        /// Resets the word-wrapping state of the cell to its default value.
        /// </summary>
        public void ResetWrap()
        {
            if (this.store.HasLocalAttribute(Styles.AttributeFlags.WrapText))
            {
                this.store.ClearAttribute(Styles.AttributeFlags.WrapText);
                this.RaiseChanged(Styles.AttributeFlags.WrapText);
            }
        }
		
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.Name", "Sets or retrieves the name of the style.")]
		public string Name
		{
			get
			{
				return this.store.GetName();
			}
			set
			{
				// The built-in check comes first, so a built-in style throws even for a registered
				// name; after that, a name the store reports as not registered throws.
				if(isBuiltIn)
					throw new ArgumentException(Localization.DesignStrings.CanNotRenamedBuiltInStyle);
				if(!store.IsRegistered(value))
					throw new ArgumentException(Localization.DesignStrings.InvalidOrDuplicateName);
			}
		}

		/// <summary>
		/// Resets the Trimming property to its default value.
		/// </summary>
		public void ResetTrimming()
		{
			if (store.HasLocalAttribute(Styles.AttributeFlags.Trimming))
			{
				this.store.ClearAttribute(Styles.AttributeFlags.Trimming);
				this.RaiseChanged(Styles.AttributeFlags.Trimming);
			}
		}

		/// <summary>
		/// Gets how to trim characters from a string that does not completely fit into a layout shape.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Localization.C1Description("Style.Trimming", "Sets or retrieves how to trim characters from a string that does not completely fit into a layout shape.")]
		public StringTrimming Trimming
		{
			get
			{
				return (StringTrimming)this.store.GetAttribute(Styles.AttributeFlags.Trimming);
			}
			set
			{
				this.store.SetAttribute(Styles.AttributeFlags.Trimming, value);
			}
		}

        /// <summary>
        /// Gets or sets the spacing between cell content and its edges.
        /// </summary>
        [Localization.C1Description("Style.Padding", "Gets or sets the spacing between cell content and its edges, in pixels.")]
        [Browsable(true)]
        [RefreshProperties(RefreshProperties.Repaint)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Margins Padding
        {
            get
            {
                return store.GetPadding();
            }
            set
            {
                // Padding goes through the store's dedicated setter and is then reported with the
                // Padding flag.
                store.SetPadding(value);
                this.RaiseChanged(Styles.AttributeFlags.Padding);
            }
        }

        /// <summary>
        /// Resets the style to its default values.
        /// </summary>
        public void Reset()
        {
            // Clears every local attribute and raises one change notification. Conditions are
            // re-enabled afterwards because RaiseChanged has just disabled them; reversing these
            // two steps would leave conditions off.
            store.ClearAll();
            this.RaiseChanged(Styles.AttributeFlags.Font);
            ConditionsEnabled = true;
        }
		#endregion style properties

		#region style serialization/deserialization methods
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[XmlAttribute]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected string parent 
		{
			get
			{
                // The getter always reports the live parent's name, or an empty string at the
                // root. The setter only records the name for AttachFrame.
                if (this.store.GetParent() != null) return this.store.GetParent().GetName(); else return string.Empty;
			}
			set
			{
			    parentName = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[XmlAttribute]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected string MeName
		{
			get
			{
				// The getter reports the store's current name, while the setter only stores meName
				// so that AttachFrame can resolve it later.
				return this.store.GetName();
			}
			set
			{
				meName=value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[XmlAttribute]
		[DefaultValue(0)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected int backimgIdx 
		{
			get
			{
				// Recomputed on every read: 0 when no background image is set locally, otherwise
				// the image's position in the frame's image collection. The result is cached in
				// the field, and DefaultValue(0) lets the serializer omit it.
				this.backImageIndex = 0;
				if(this.store.HasLocalAttribute(Styles.AttributeFlags.BackgroundImage))
				{
					Image i = (Image)this.store.GetAttribute(Styles.AttributeFlags.BackgroundImage);
					this.backImageIndex = this.ownerFrame.imageCollection.IndexOfImage(i);
				}
				return this.backImageIndex;
			}
			set
			{
				this.backImageIndex = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[XmlAttribute]
		[DefaultValue(0)]
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		protected int foreimgIdx 
		{
			get
			{
				// Mirrors backimgIdx for the foreground image, and likewise needs ownerFrame to be
				// set whenever a local image exists.
				this.foreImageIndex = 0;
				if(this.store.HasLocalAttribute(Styles.AttributeFlags.ForegroundImage))
				{
					Image i = (Image)this.store.GetAttribute(Styles.AttributeFlags.ForegroundImage);
					this.foreImageIndex = this.ownerFrame.imageCollection.IndexOfImage(i);
				}
				return this.foreImageIndex;
			}
			set
			{
				this.foreImageIndex = value;
			}
		}

		/// <summary>
		/// Must run after deserialization has filled meName, parentName and the image indices. The
		/// store is looked up by name, and re-parenting happens only when a parent name was
		/// recorded. Borders are rebuilt and subscribed over the new store before the images are
		/// restored.
		/// </summary>
		internal void AttachFrame(C1.Win.GaldaTia.BaseGrid.Frame value)
		{	
			this.ownerFrame = value;
			this.store=value.styleMap.GetStyle(meName);
			if(parentName.Length > 0)
			{
				this.store.SetParentInternal(value.styleMap.GetStyle(parentName),false);
			}
			
			this.borders = new GridBorders(this.store);
			this.borders.BorderChangeNotified += new ValueChangedHandler(this.OnBordersChanged);


			// An index is restored only when it is greater than 0 and within the collection. For
			// example, with 3 images, index 2 is applied and index 3 is skipped. Restoring goes
			// through the property setter, so it raises a change.
			if (foreImageIndex>0 && ownerFrame.imageCollection.Count > foreImageIndex)
			{
				this.ForegroundImage = ownerFrame.imageCollection[foreImageIndex];
			}

			if (backImageIndex>0 && ownerFrame.imageCollection.Count > backImageIndex)
			{                
				this.BackgroundImage = ownerFrame.imageCollection[backImageIndex];
			}
		}
		#endregion style serialization/deserialization methods

		/// <summary>
		/// Signature of the Changed event; the event args carry the flag of the attribute that
		/// changed.
		/// </summary>
		internal delegate void StyleChangedHandler(object sender, AttributeChangedEventArgs e);
	}
}
