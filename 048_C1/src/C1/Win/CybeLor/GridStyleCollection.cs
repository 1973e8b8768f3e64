using System;
using System.Windows.Forms;
using System.Collections;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Xml.Serialization;
using C1.Win.CybeLor.Design;
using System.Drawing.Design;
using C1.Win.CybeLor.Localization;

namespace C1.Win.CybeLor
{
	/// <summary>
	/// Collection of named styles.
	/// </summary><!--UndocumentedClass-->
	[Editor(typeof(GridStyleCollectionEditor), typeof(UITypeEditor))]
	public class GridStyleCollection : System.Collections.CollectionBase
	{
        private Hashtable stylesByName = new Hashtable();
		internal C1.Win.CybeLor.ListBase.Frame frame;
        internal GridStyleCollection() { }

		/// <summary>
		/// Creates a new GridStyleCollection .
		/// </summary>
		public GridStyleCollection(C1.Win.CybeLor.ListBase.Frame owner)
		{
			this.frame = owner;
		}

		internal void AttachFrame(C1.Win.CybeLor.ListBase.Frame ownr)
		{
			this.frame = ownr;
			foreach (Style ws in this)
			{
				ws.AttachToFrame(frame);
                // Hashtable.Add throws on a duplicate name, so attaching a frame twice, or having
                // two styles with one name, fails.
                this.stylesByName.Add(ws.Name, ws);
			}
		}

		protected override void OnInsert(int index, object value)
		{
			Style ws = value as Style;
			if (ws.frame == null && frame != null)
			{
				ws.frame = frame;
				StyleContext context = frame.StyleTable;
                // A name that is already in the table gets an unused one, so the new style does
                // not replace the existing one.
                if (context.Contains(ws.Name))
                {
                    ws.Attributes.Name = context.GetUnusedStyleName();
                }
				context.Add(ws.Attributes);
			}
		}

		/// <summary>
		/// Gets the style at the indicated index.
		/// </summary>
		public Style this[int index]
		{
			get { return (Style)base.InnerList[index]; }
		}

		/// <summary>
		/// Gets the style for the specified name.
		/// </summary>
		public Style this[string name] 
		{
            // Unknown names return null.
            get { return (Style)this.stylesByName[name]; }
		}
		
		///<exclude/>
		public int Add(Style style)
		{
			style.frame = frame;
            // The name is added before the list, so a duplicate name throws before the list is
            // changed. OnInsert does not run here, so registration is left to OnInsert calls made
            // through the base collection.
            this.stylesByName.Add(style.Name, style);
            return base.InnerList.Add(style);
		}
		
		///<exclude/>
		public void Insert(int index, Style style)
		{
			style.frame = frame;
            this.stylesByName.Add(style.Name, style);
            base.InnerList.Insert(index, style);
		}

		///<exclude/>
		public int IndexOf(Style style)
		{
			return InnerList.IndexOf(style);
		}
		
		///<exclude/>
		public void Remove(string name)
		{
			RemoveAt(IndexOf(this[name]));
		}

		///<exclude/>
		public new void RemoveAt(int index)
		{
			Style ws = this[index];
			if (ws.isBuiltIn)
				throw new ArgumentException("Can not remove built in Style");
			// The name stays in stylesByName, so indexing by that name still returns the removed
			// style and adding the name again throws.
			frame.StyleTable.Remove(ws.Name);
			base.RemoveAt(index);
		}
	}
}
