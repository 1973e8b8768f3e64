/*
 * A collection of Style items that belongs to a Style. Add creates each new Style for the owning
 * Style's own owner and appends it.
 */
using System;
namespace C1.TalreNex
{
    internal class StyleCollection : OwnedCollectionBase
	{
		#region Constructors

		internal StyleCollection() : base()
		{
		}

		internal StyleCollection(Style owner) : base(owner)
		{
		}

		#endregion

		#region Public members

		public Style Add()
		{
            // Both levels of owner must be set, because the new Style is constructed for
            // Owner.Owner rather than for the owning Style.
            if (this.Owner == null || this.Owner.Owner == null)
				throw new Exception("StyleCollection object has no owner.");
			Style style = new Style(this.Owner.Owner);
			base.AddItem(style);
			return style;
		}

		#endregion

        #region Public properties

        public Style Owner
		{
            get { return (Style)base.Owner3; }
		}

        public Style this[int index]
		{
			get { return (Style)this.InnerList[index]; }
		}

		#endregion
    }
    }
