using System;
using System.Collections;
using System.Windows.Forms;
using System.Drawing.Design;
using System.Xml.Serialization;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Resources;
using System.Security.Permissions;
using System.Runtime.Versioning;
using C1.Win.GaldaTia.Util.Xml.Serialization;
using C1.Win.GaldaTia.Localization;
using C1.Win.GaldaTia;
using C1.Win.GaldaTia.Util;
using C1.Win.GaldaTia.Design;

namespace C1.Win.GaldaTia
{
	/// <summary>
	/// Grid styles collection.
	/// <seealso cref="Style"/>
	/// </summary>
	[Editor(typeof(GridStyleCollectionEditor), typeof(UITypeEditor))]
	public class GridStyleCollection : CollectionBase
	{
		/// <summary>
		/// Owning frame; null when the collection is built with the parameterless constructor, in
		/// which case Add and OnInsert skip style registration.
		/// </summary>
		internal BaseGrid.Frame frame;
		/// <summary>
		/// Name-to-style lookup behind the string indexer; it is filled only by Add, Insert and
		/// AttachFrame, not by OnInsert.
		/// </summary>
		private Hashtable _stylesMap = new Hashtable();

		internal GridStyleCollection()
		{
		}

		/// <summary>
		/// Create grid style collection
		/// </summary>
		/// <param name="owner">Grid</param>
		public GridStyleCollection (BaseGrid.Frame owner)
		{
			this.frame = owner;
		}

		/// <summary>
		/// Binds styles created before a frame existed, adding any name not already in the lookup
		/// so duplicates are kept once.
		/// </summary>
		internal void AttachFrame(BaseGrid.Frame owner)
		{
			frame = owner;
			foreach (Style style in this)
			{
				style.AttachFrame(frame);
				if (!_stylesMap.Contains(style.Name))
					_stylesMap.Add(style.Name, style);
			}
		}

		protected override void OnInsert(int index, object value)
		{
			Style style = value as Style;
			// Only styles without a frame are registered; a clashing name is replaced with a
			// generated one rather than rejected.
			if(style.ownerFrame == null && this.frame != null)
			{
				style.ownerFrame = this.frame;
				StyleContext manager = this.frame.styleMap;
				
				if(manager.ContainsStyle(style.Name))
					style.store.Name = manager.GenerateStyleName();
				manager.RegisterStyle(style.store);
			}
		}

		public Style this[int index]
		{
			get
			{
				return (Style)(base.InnerList[index]);
			}
		}

		/// <summary>
		/// Returns null for an unknown name, since a Hashtable lookup miss yields null.
		/// </summary>
		public Style this[string name]
		{
			get
			{
				return (Style)_stylesMap[name];
			}
		}

		/// <summary>
		/// Add style to collection
		/// </summary>
		/// <param name="style">Style for add</param>
		/// <returns></returns>
		public int Add (Style style)
		{
			// Unlike OnInsert, a duplicate name here throws instead of being renamed.
			if(style.ownerFrame == null && this.frame != null)
			{
				style.ownerFrame = this.frame;
				StyleContext manager = this.frame.styleMap;
				if (manager.ContainsStyle(style.Name))
					throw new ArgumentException(Strings.StyleAlreadyExists);

				manager.RegisterStyle(style.store);
			}

			// Hashtable.Add throws on a duplicate name, so a style already in the lookup cannot be
			// added twice.
			_stylesMap.Add(style.Name, style);
			return base.InnerList.Add(style);
		}

		/// <summary>
		/// Insert style in collection
		/// </summary>
		/// <param name="index">Index in collections</param>
		/// <param name="style">Style for insert</param>
		public void Insert (int index, Style style)
		{
			// Registers with the frame's style map like Add; a duplicate name throws.
			if(style.ownerFrame == null && this.frame != null)
			{
				StyleContext manager = this.frame.styleMap;
				if (manager.ContainsStyle(style.Name))
					throw new ArgumentException(Strings.StyleAlreadyExists);

				manager.RegisterStyle(style.store);
			}
			style.ownerFrame = frame;
			_stylesMap.Add(style.Name, style);
			base.InnerList.Insert(index, style);
		}

		/// <summary>
		/// Return index of style in collection
		/// </summary>
		/// <param name="style"></param>
		/// <returns></returns>
		public int IndexOf(Style style)
		{
			return base.InnerList.IndexOf (style);
		}

		/// <summary>
		/// Remove style item from collection at specified index
		/// </summary>
		/// <param name="index">Index in collection</param>
		public new void RemoveAt (int index)
		{
			Style style = this[index];
			// Built-in styles can never be removed through this method.
			if (style.isBuiltIn)
			{
				throw new System.ArgumentException(Strings.CanNotRemoveBuiltInStyle);
			}
			_stylesMap.Remove(style.Name);
			if (frame != null)
				frame.styleMap.RemoveStyle(style.Name);

			base.RemoveAt(index);
		}
	}
}
