using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace C1.Win.BrataRel.Design
{
	/// <summary>
	/// The designer of <see cref="BrataRel"/>: sets up the panel's design context on the design
	/// surface and names the kinds of components the panel's editors offer.
	/// </summary>
	public class BrataRelDesigner : ControlDesigner
	{
		private static readonly Dictionary<NewItemType, Image> _itemImages = new Dictionary<NewItemType, Image>();
		private InputPanelDesignContext _context;

		/// <summary>Sets up the design context once the panel sits on a design surface.</summary>
		public override void Initialize(IComponent component)
		{
			base.Initialize(component);
			_context = InputPanelDesignContext.Create((BrataRel)component, this);
		}

		/// <summary>The design context, or null when the surface lacks a service it needs.</summary>
		internal InputPanelDesignContext Context
		{
			get { return _context; }
		}

		/// <summary>Shows an exception's message through the design surface (or a message box without one).</summary>
		internal void DisplayExceptionMessage(Exception e)
		{
			IUIService ui = GetService(typeof(IUIService)) as IUIService;
			if (ui != null)
				ui.ShowError(e);
			else
				MessageBox.Show(e.Message);
		}

		/// <summary>
		/// The 16x16 image of a kind of component. The product's item images are not in the sources,
		/// so each kind gets a blank placeholder.
		/// </summary>
		internal static Image GetItemImage(NewItemType itemType)
		{
			Image image;
			if (!_itemImages.TryGetValue(itemType, out image))
				_itemImages[itemType] = image = new Bitmap(16, 16);
			return image;
		}

		/// <summary>A kind of component as the palette and the collection editor list it.</summary>
		internal class TypeItem
		{
			private readonly NewItemType _itemType;

			internal TypeItem(NewItemType itemType)
			{
				_itemType = itemType;
			}

			/// <summary>The kind.</summary>
			internal NewItemType ItemType
			{
				get { return _itemType; }
			}

			/// <summary>The component class of the kind (the kinds are named after their classes).</summary>
			internal Type Type
			{
				get { return typeof(BrataRel).Assembly.GetType(typeof(BrataRel).Namespace + "." + _itemType, true); }
			}

			/// <summary>The name shown for the kind.</summary>
			internal string TypeName
			{
				get { return _itemType.ToString(); }
			}

			/// <summary>The image shown for the kind.</summary>
			internal Image TypeImage
			{
				get { return GetItemImage(_itemType); }
			}

			public override string ToString()
			{
				return TypeName;
			}
		}
	}
}
