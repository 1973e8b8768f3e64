/*
 * Links a contour style collection to a color collection, so that choosing a predefined palette or
 * editing colors rebuilds the styles. The wrapper creates both collections and points each at the
 * other, and color edits call back into StylesOwner.Rebuild. The color collection remembers which
 * palette it was given. Each time that palette is read, it checks the contents again and falls
 * back to Custom once they no longer match. Colors and styles are written out only when they
 * differ from the default black-red pair or from the up-to-date state.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.Collections;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;

namespace C1.Win.C1Chart3D
{
	#region ** Chart3DContourStyles
	/// <summary>
	/// Contains the contour style collection
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Chart3DContourStyles
	{
		/// <summary>
		/// Created with the wrapper and never replaced; Styles and the indexer return this same
		/// instance.
		/// </summary>
		internal Chart3DContourStylesCollection StyleItems = new Chart3DContourStylesCollection();

		internal Chart3DColorsCollection ColorCollection = new Chart3DColorsCollection();

		#region ** ctor
		internal Chart3DContourStyles()
		{
			// Both links are needed: the styles read the colors when rebuilding, and the colors
			// call back into the styles when edited.
			StyleItems.Colors = ColorCollection;
			ColorCollection.StylesOwner = StyleItems;
		}
		#endregion

		#region ** object model
		/// <summary>
		/// Gets the color collection for the contour from the color set
		/// </summary>
		[LocalizedDescription("Gets colors collection for contour")]
		[RefreshProperties(RefreshProperties.Repaint)]
		[TypeReference(typeof(System.Drawing.Color))]
		public Chart3DColorsCollection Colors{get{return ColorCollection;}}

		/// <summary>Indicates whether the style collection should be serialized.</summary>
		/// <returns>true if the style collection should be serialized; otherwise, false.</returns>
		public bool ShouldSerializeColors()
		{
			// Colors are saved only when no named palette applies and the list differs from the
			// Black-then-Red pair that ResetToDefault restores.
			return ColorSet == ColorSetEnum.Custom && ColorCollection.IsBlackRedPair() == false;
		}

		/// <summary>
		/// Gets or sets the first contour gradient color to build the color set
		/// </summary>
		[LocalizedDescription("Gets or set first color for contour")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[XmlAttribute]
		internal Color Color1 {get{return StyleItems.MinColor;} set {StyleItems.MinColor = value;}}
		/// <summary>
		/// Gets or sets the second contour gradient color to build the color set
		/// </summary>
		[LocalizedDescription("Gets or set second color for contour")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[XmlAttribute]
		internal Color Color2 {get{return StyleItems.MaxColor;} set {StyleItems.MaxColor = value;}}
		/// <summary>
		/// Gets the contour style collection
		/// </summary>
		[LocalizedDescription("Gets contour style collection")]
		[RefreshProperties (RefreshProperties.Repaint)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeReference(typeof(Chart3DContourStyle))]
		public Chart3DContourStylesCollection Styles
		{get{return StyleItems;}}
		/// <summary>Indicates whether the style collection should be serialized.</summary>
		/// <returns>true if the style collection should be serialized; otherwise, false.</returns>
		public bool ShouldSerializeStyles()
		{
			return StyleItems.IsUpToDate == false;
		}

		/// <summary>
		/// Returns a single contour style by its index.
		/// </summary>
		public Chart3DContourStyle this [int i]{get{return Styles[i];}}

		/// <summary>
		/// Gets or sets the set of colors used by the contours 
		/// </summary>
		[LocalizedDescription("Gets or sets predefined colors for contour styles")]
		[XmlAttribute, RefreshProperties (RefreshProperties.Repaint), DefaultValue(ColorSetEnum.Custom)]
		public ColorSetEnum ColorSet
		{
			get
			{
				// Out-of-date styles are reported as Custom, whatever palette the color collection
				// still holds.
				if (StyleItems.IsUpToDate == false) return ColorSetEnum.Custom; 
				return ColorCollection.ColorSet;
			}
			set
			{
				ColorCollection.ColorSet = value;
				// A named palette always rebuilds the styles, while Custom rebuilds only with at
				// least two colors; for example, Custom with a single color leaves the styles
				// unchanged.
				if (value != ColorSetEnum.Custom || (value == ColorSetEnum.Custom && ColorCollection.Count > 1)) StyleItems.Rebuild();
			}
		}
		/// <summary>
		/// Reads the color collection's palette directly and skips the IsUpToDate check that
		/// ColorSet applies.
		/// </summary>
		internal ColorSetEnum InternalColorSet{get{return ColorCollection.ColorSet;}}

		#endregion

		/// <summary>
		/// Resets the collections to the default values
		/// </summary>
		public void Reset()
		{
			ColorCollection.ResetToDefault();
			Styles.Reset();
			if (StyleItems.Contour != null && StyleItems.Contour.Levels != null)
			{
				// Clears any style assigned to each level, then notifies the contour once; both
				// steps are skipped when no contour or no level list is attached.
				foreach (Chart3DContourLevel cl in StyleItems.Contour.Levels) cl.style = null;
				StyleItems.Contour.NotifyChanges();
			}
		}

		internal bool IsDefault()
		{
			return  !ShouldSerializeColors() && !ShouldSerializeStyles() && ColorSet == ColorSetEnum.Custom;
		}
	}
	#endregion

	#region ** Chart3DColorsCollection
	/// <summary>
	/// Contains the color collection
	/// </summary>
	[Editor(typeof(Chart3DColorsCollectionEditor), typeof(UITypeEditor))]
	public class Chart3DColorsCollection : System.Collections.CollectionBase
	{
		#region ** static members
		/// <summary>
		/// The ColorSet setter copies these into the list, and MatchesPalette compares against them
		/// element by element, so order matters: Rainbow and RevRainbow hold the same colors but do
		/// not match each other.
		/// </summary>
		internal static readonly Color[] RainbowPalette = {Color.Red, Color.Orange, Color.Yellow, Color.Green, Color.SkyBlue, Color.Blue, Color.Violet};
		internal static readonly Color[] RevRainbowPalette = {Color.Violet, Color.Blue, Color.SkyBlue, Color.Green, Color.Yellow, Color.Orange, Color.Red};
		internal static readonly Color[] BlackWhitePalette = {Color.Black, Color.White};
		internal static readonly Color[] WhiteBlackPalette = {Color.White, Color.Black};
		internal static readonly Color[] GreenBluePalette = {Color.Green, Color.Blue};
		internal static readonly Color[] RedWhitePalette = {Color.Red, Color.White};
		internal static readonly Color[] BluePinkPalette = {Color.Blue, Color.Pink};
		internal static readonly Color[] BlueWhiteRedPalette = {Color.Blue, Color.White, Color.Red};
		internal static readonly Color[] BlackRedYellowPalette = {Color.Black, Color.Red, Color.Yellow};
		internal static readonly Color[] GreenPurpleYellowPalette = {Color.Green, Color.Purple, Color.Yellow};
		#endregion
		/// <summary>
		/// The last palette requested, which can be stale after list edits; reads go through
		/// ColorSet, which checks it again.
		/// </summary>
		private ColorSetEnum colorSet = ColorSetEnum.Custom;

		/// <summary>
		/// Must be set before any color is replaced, because OnSetComplete calls Rebuild on it
		/// directly.
		/// </summary>
		internal Chart3DContourStylesCollection StylesOwner;

		/// <summary>
		/// Prevents OnColorsChanged from starting a second rebuild while Rebuild is already
		/// running.
		/// </summary>
		private bool isUpdating = false;

		private bool MatchesPalette(Color[] cls)
		{
			// Length and every color must match in order; for example, Rainbow with an eighth
			// color appended fails here.
			if (cls.Length != Count) return false;

			for (int i = 0; i < cls.Length; i++)
				if (cls[i].Equals(this[i]) == false)
					return false;
			return true;
		}

		private void ValidateColorSet()
		{
			// Custom needs no check. A named set whose colors no longer match drops to Custom, and
			// it never returns to a named set even if the colors match again later.
			switch (this.colorSet)
			{
				case ColorSetEnum.Rainbow:
					if (MatchesPalette(RainbowPalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.RevRainbow:
					if (MatchesPalette(RevRainbowPalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.BlackWhite:
					if (MatchesPalette(BlackWhitePalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.WhiteBlack:
					if (MatchesPalette(WhiteBlackPalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.BlackRedYellow:
					if (MatchesPalette(BlackRedYellowPalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.BluePink:
					if (MatchesPalette(BluePinkPalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.BlueWhiteRed:
					if (MatchesPalette(BlueWhiteRedPalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.GreenBlue:
					if (MatchesPalette(GreenBluePalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.GreenPurpleYellow:
					if (MatchesPalette(GreenPurpleYellowPalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;

				case ColorSetEnum.RedWhite:
					if (MatchesPalette(RedWhitePalette) == false) this.colorSet = ColorSetEnum.Custom;
					break;
			}
		}

		internal ColorSetEnum ColorSet
		{
			get
			{
				ValidateColorSet();
				return this.colorSet;
			}
			set
			{
				// Compares with the rechecked palette, so selecting the palette already in place
				// leaves the list untouched.
				if (value == this.ColorSet) return;
				this.colorSet = value;
				switch (value)
				{
					// Choosing Custom keeps the current colors as they are.
					case ColorSetEnum.Custom:
						break;

					case ColorSetEnum.Rainbow:
						// Clear and InnerList.AddRange skip the insert and remove hooks, so no
						// rebuild happens here; the wrapper's ColorSet setter rebuilds afterwards.
						this.Clear();
						this.InnerList.AddRange(RainbowPalette);
						break;

					case ColorSetEnum.RevRainbow:
						this.Clear();
						this.InnerList.AddRange(RevRainbowPalette);
						break;
						
					case ColorSetEnum.BlackWhite:
						this.Clear();
						this.InnerList.AddRange(BlackWhitePalette);
						break;

					case ColorSetEnum.WhiteBlack:
						this.Clear();
						this.InnerList.AddRange(WhiteBlackPalette);
						break;

					case ColorSetEnum.BlackRedYellow:
						this.Clear();
						this.InnerList.AddRange(BlackRedYellowPalette);
						break;

					case ColorSetEnum.BluePink:
						this.Clear();
						this.InnerList.AddRange(BluePinkPalette);
						break;

					case ColorSetEnum.BlueWhiteRed:
						this.Clear();
						this.InnerList.AddRange(BlueWhiteRedPalette);
						break;

					case ColorSetEnum.GreenBlue:
						this.Clear();
						this.InnerList.AddRange(GreenBluePalette);
						break;

					case ColorSetEnum.GreenPurpleYellow:
						this.Clear();
						this.InnerList.AddRange(GreenPurpleYellowPalette);
						break;

					case ColorSetEnum.RedWhite:
						this.Clear();
						this.InnerList.AddRange(RedWhitePalette);
						break;
				}
			}
		}
		#region ** ctor
		internal Chart3DColorsCollection(){}
		#endregion

		internal void EnsureMinimumColors()
		{
			// An empty list or a single color is replaced by Black then Red; List.Add runs the
			// insert hook, so the second add can trigger an automatic rebuild.
			if (this.Count < 2)
			{
				this.Clear();
				List.Add(Color.Black);
				List.Add(Color.Red);
			}
		}

		internal void ResetToDefault()
		{
			// Sets the field directly, without the setter's comparison, then refills through List
			// so the insert hooks run.
			this.colorSet = ColorSetEnum.Custom;
			this.Clear();
			List.Add(Color.Black);
			List.Add(Color.Red);
		}

		internal bool IsBlackRedPair()
		{
			if (this.Count == 2 && this[0].Equals(Color.Black) && this[1].Equals(Color.Red)) return true;
			return false;
		}

		#region ** object model
		/// <summary>
		/// The setter writes InnerList and then calls OnSetComplete itself, so a changed color
		/// rebuilds the styles and marks the palette Custom.
		/// </summary>
		public Color this [int i]
		{
			get
			{
				return (Color)this.InnerList[i];
			}
			set
			{
				Color oc = (Color)this.InnerList[i];
				this.InnerList[i] = value;
				OnSetComplete(i, oc, value);
			}
		}
		/// <summary>
		/// These members go through List, so each insert or removal runs OnColorsChanged.
		/// </summary>
		public int Add(Color clr)
		{
			return List.Add(clr);
		}
		public bool Contains(Color clr)
		{
			return List.Contains(clr);
		}
		public void CopyTo(Color[] array, int index)
		{
			List.CopyTo(array, index);
		}
		public int IndexOf(Color clr)
		{
			return List.IndexOf(clr);
		}
		public void Remove(Color clr)
		{
			List.Remove(clr);
		}
		public void Insert(int index, Color clr)
		{
			List.Insert(index, clr);
		}
		internal bool IsUpdating
		{
			get
			{
				return this.isUpdating;
			}
			set
			{
				this.isUpdating = value;
			}
		}
		#endregion

		/// <summary>
		/// Any exception while reading the owner or its contour, such as a missing owner, counts as
		/// auto rebuild being disabled.
		/// </summary>
		private bool IsAutoRebuildEnabled()
		{
			bool b = false;
			try
			{
				b = this.StylesOwner.Contour != null && this.StylesOwner.Contour.AutoDistribution;
			}
			catch { }
			return b;
		}

		private void OnColorsChanged()
		{
			// Needs auto distribution, no rebuild already in progress and at least two colors; for
			// example, removing colors down to one skips the rebuild.
			if (IsAutoRebuildEnabled() && this.IsUpdating == false && Count > 1)
			{
				this.IsUpdating = true;
				StylesOwner.Rebuild();
				this.colorSet = ColorSetEnum.Custom;
				this.IsUpdating = false;
			}
		}

		protected override void OnInsertComplete(int index, object value){base.OnInsertComplete (index, value);this.OnColorsChanged();}
		protected override void OnRemoveComplete(int index, object value){base.OnRemoveComplete (index, value);this.OnColorsChanged();}
		/// <summary>
		/// Unlike inserts and removals, replacing a color rebuilds whether or not auto distribution
		/// is on, but only when the new color differs from the old one.
		/// </summary>
		protected override void OnSetComplete(int index, object oldValue, object newValue)
		{
			base.OnSetComplete (index, oldValue, newValue);
			Color o = (Color)oldValue, n = (Color)newValue;
			if (o.Equals(n) == false)
			{
				StylesOwner.Rebuild();
				this.colorSet = ColorSetEnum.Custom;
			}
		}
	}
#endregion
}
