using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using C1.Util;
using C1.Util.VisualEffects;

namespace C1.Win.C1Chart
{
	/// <summary>
	/// The VisualEffects class is the base class for managing smart coloring effects.
	/// </summary>
	[Browsable(true)]
	[EditorBrowsable(EditorBrowsableState.Always)]
	public class VisualEffects : SmartPainter
	{
		#region Private Variables
		private VisualEffectsStyleCollection m_styles;
		internal C1Chart chart;
		#endregion

		#region Construction
		/// <summary>
		/// Fixed style set. The names must match the element names used by the dialog, for example
		/// "Header.Text".
		/// </summary>
		private void InitStyles()
		{
			m_styles = new VisualEffectsStyleCollection(this);
			m_styles.AddStyle(new VisualEffectsStyle(this, "Default"));
			m_styles.AddStyle(new VisualEffectsStyle(this, "Group0"));
			m_styles.AddStyle(new VisualEffectsStyle(this, "Group1"));
			m_styles.AddStyle(new VisualEffectsStyle(this, "Header"));
			m_styles.AddStyle(new VisualEffectsStyle(this, "Header.Text"));
			m_styles.AddStyle(new VisualEffectsStyle(this, "Footer"));
			m_styles.AddStyle(new VisualEffectsStyle(this, "Footer.Text"));
		}
		internal VisualEffects(SmartPainter2 owner, C1Chart chart) : base(owner)
		{
			this.chart = chart;
			InitStyles();
		}
		#endregion

		#region Public Properties
		/// <summary>
		/// Gets style by the specified index.
		/// </summary>
		[LocalizedDescription("Gets style by the specified index.")]
		public VisualEffectsStyle this[int i]
		{
			get
			{
				return m_styles[i];
			}
		}
		/// <summary>
		/// Gets style by the specified name.
		/// </summary>
		[LocalizedDescription("Gets style by the specified name.")]
		public VisualEffectsStyle this[string name]
		{
			get
			{
				return m_styles[name];
			}
		}
		/// <summary>
		/// Gets the styles.
		/// </summary>
		[LocalizedDescription("Gets the collection of the VisualEffectsStyle.")]
		public VisualEffectsStyleCollection Styles
		{
			get
			{
				return m_styles;
			}
		}
		#endregion
	}

	#region VisualEffectsStyleCollection
	/// <summary>
	/// Represents a collection of <see cref="VisualEffectsStyle"/>.
	/// </summary>
	[Editor(typeof(VisualEffectsStyleCollectionEditor), typeof(UITypeEditor))]
	public class VisualEffectsStyleCollection : ReadOnlyCollectionBase
	{
		/// <summary>
		/// Back reference to the owning VisualEffects.
		/// </summary>
		internal VisualEffects owner;

		internal VisualEffectsStyleCollection(VisualEffects owner)
		{
			this.owner = owner;
		}

		/// <summary>
		/// Styles are added only internally; the public collection is read-only.
		/// </summary>
		internal int AddStyle(VisualEffectsStyle style)
		{
			return InnerList.Add(style);
		}

		#region Properties
		/// <summary>
		/// Gets style by the specified index.
		/// </summary>
		[LocalizedDescription("Gets style by the specified index.")]
		public VisualEffectsStyle this[int i]
		{
			get
			{
				return (VisualEffectsStyle)InnerList[i];
			}
		}
		/// <summary>
		/// Gets style by the specified name.
		/// </summary>
		[LocalizedDescription("Gets style by the specified name.")]
		public VisualEffectsStyle this[string name]
		{
			// Linear, case-sensitive search that returns the first match. An unknown name throws
			// ArgumentException rather than returning null.
			get
			{
				foreach (VisualEffectsStyle style in InnerList)
				{
					if (style.Name == name)
					{
						return style;
					}
				}
				// not found?
				throw new ArgumentException();
			}
		}
		#endregion
	}
	#endregion
}
