/*
 * Keeps one shared instance of each bridge lookup list, built the first time its property is read
 * and cached in a private static field, so every caller in the process gets the same object. The
 * list box editors in this document read their lists through these properties. When their static
 * ItemsUpdated flag is set, they call Refresh on the shared instance, then fill their list boxes
 * from it, so a refresh made through one caller is seen by every other. Two factory methods return
 * a fresh, uncached lookup on each call for lists that take an argument.
 */
using DALRINOR.SmartPropertyGrid;
using DALRINOR.WinForms.Controls;
using System;

namespace VELVATEC.Roadsoft.Bridge.OM
{
    /// <summary>
    /// Being static, the cached lookups live as long as the process. No member clears or replaces a
    /// cached field once it is set, so data is reloaded through the lookup's own Refresh rather
    /// than by creating a new instance.
    /// </summary>
    public static class Lookups
    {
        #region Class Data

        #region Member variables

        /// <summary>
        /// Each field starts null and is assigned only inside its matching property getter; nothing
        /// else in the class writes to it.
        /// </summary>
        private static RALLANEXProjClassLookup _RALLANEXProjClassLookup;
        private static RALLANEXTreatTypeLookup _RALLANEXTreatTypeLookup;

        private static WaterwayAdequacyLookup _WaterwayAdequacyLookup;
        private static RailRatingLookup _RailRatingLookup;
        private static PaintRatingLookup _PaintRatingLookup;
        private static CulvertRatingLookup _CulvertRatingLookup;
        private static DeckRatingLookup _DeckRatingLookup;
        private static SurfaceTypeLookup _SurfaceTypeLookup;
        private static ChannelRatingLookup _ChannelRatingLookup;
        private static CustodianLookup _CustodianLookup;
        private static MaterialLookup _MaterialLookup;
        private static DesignLookup _DesignLookup;
        private static SteelTypeLookup _SteelTypeLookup;
        private static RailTypeLookup _RailTypeLookup;
        private static RailPostTypeLookup _RailPostTypeLookup;
        private static DeckTypeLookup _DeckTypeLookup;
        private static MembraneTypeLookup _MembraneTypeLookup;
        private static ProtectionLookup _ProtectionLookup;
        private static NavigationControlLookup _NavigationControlLookup;
        private static HistoricalSignificanceLookup _HistoricalSignificanceLookup;
        private static MedianLookup _MedianLookup;
        private static DesignLoadLookup _DesignLoadLookup;
        private static LoadRatingTypeLookup _LoadRatingTypeLookup;
        private static PostingLookup _PostingLookup;
        private static ApprSurfTypeLookup _ApprSurfTypeLookup;
        private static ServTypeOnLookup _ServTypeOnLookup;
        private static ServTypeUnderLookup _ServTypeUnderLookup;
        private static OpenPostedClosedLookup _OpenPostedClosedLookup;
        private static RatingLookup _RatingLookup;
        private static NavPierProtLookup _NavPierProtectionLookup;
        private static SectionLossRatingLookup _SectionLossRatingLookup;
        #endregion

        #region Properties

        public static RALLANEXProjClassLookup RALLANEXProjClassLookup
        {
            get
            {
                // The null check makes creation lazy: the first get builds the lookup and later
                // gets return that same object. For example, two reads in a row return one
                // reference, so a change made through either read shows in both.
                if (_RALLANEXProjClassLookup == null)
                    _RALLANEXProjClassLookup = new RALLANEXProjClassLookup();
                return _RALLANEXProjClassLookup;
            }
        }

        public static RALLANEXTreatTypeLookup RALLANEXTreatTypeLookup
        {
            get
            {
                // This cached instance is built with the parameterless constructor; the factory
                // below builds instances for a given project class and never touches this field.
                if (_RALLANEXTreatTypeLookup == null)
                    _RALLANEXTreatTypeLookup = new RALLANEXTreatTypeLookup();
                return _RALLANEXTreatTypeLookup;
            }
        }

        /// <summary>
        /// Returns a new RALLANEXTreatTypeLookup for the given project class on every call. Unlike the
        /// property above, it isn't cached.
        /// </summary>
        public static RALLANEXTreatTypeLookup RALLANEXTreatTypeLookupFactory(int ProjClass)
        {
            return new RALLANEXTreatTypeLookup(ProjClass);
        }

        public static WaterwayAdequacyLookup WaterwayAdequacyLookup
        {
            get
            {
                if (_WaterwayAdequacyLookup == null)
                    _WaterwayAdequacyLookup = new WaterwayAdequacyLookup();
                return _WaterwayAdequacyLookup;
            }
        }


        /// <summary>
        /// Same lazy pattern as the properties above; the lookup is not built until something first
        /// reads this property.
        /// </summary>
        public static RailRatingLookup RailRatingLookup
        {
            get
            {
                if (_RailRatingLookup == null)
                    _RailRatingLookup = new RailRatingLookup();
                return _RailRatingLookup;
            }
        }

        public static PaintRatingLookup PaintRatingLookup
        {
            get
            {
                if (_PaintRatingLookup == null)
                    _PaintRatingLookup = new PaintRatingLookup();
                return _PaintRatingLookup;
            }
        }

        public static CulvertRatingLookup CulvertRatingLookup
        {
            get
            {
                if (_CulvertRatingLookup == null)
                    _CulvertRatingLookup = new CulvertRatingLookup();
                return _CulvertRatingLookup;
            }
        }

        public static DeckRatingLookup DeckRatingLookup
        {
            get
            {
                if (_DeckRatingLookup == null)
                    _DeckRatingLookup = new DeckRatingLookup();
                return _DeckRatingLookup;
            }
        }

        public static SurfaceTypeLookup SurfaceTypeLookup
        {
            get
            {
                if (_SurfaceTypeLookup == null)
                    _SurfaceTypeLookup = new SurfaceTypeLookup();
                return _SurfaceTypeLookup;
            }
        }

        public static ChannelRatingLookup ChannelRatingLookup
        {
            get
            {
                if (_ChannelRatingLookup == null)
                    _ChannelRatingLookup = new ChannelRatingLookup();
                return _ChannelRatingLookup;
            }
        }

        public static CustodianLookup CustodianLookup
        {
            get
            {
                if (_CustodianLookup == null)
                    _CustodianLookup = new CustodianLookup();
                return _CustodianLookup;
            }
        }

        /// <summary>
        /// MaterialLookupListBoxEditor fills its list box from this instance in its order, then
        /// uses IndexOf on it as the list box index. The selected index is right only while the
        /// list box holds this instance's items in the same order, which the shared cached object
        /// makes possible.
        /// </summary>
        public static MaterialLookup MaterialLookup
        {
            get
            {
                if (_MaterialLookup == null)
                    _MaterialLookup = new MaterialLookup();
                return _MaterialLookup;
            }
        }

        /// <summary>
        /// DesignLookup's query sorts by description, so the dropdown shows entries alphabetically,
        /// and that order is also the index order its editor relies on.
        /// </summary>
        public static DesignLookup DesignLookup
        {
            get
            {
                if (_DesignLookup == null)
                    _DesignLookup = new DesignLookup();
                return _DesignLookup;
            }
        }

        /// <summary>
        /// Read by DesignLoadLookupListBoxEditor both to fill its list and, when that editor's
        /// ItemsUpdated flag is set, to Refresh before filling again.
        /// </summary>
        public static DesignLoadLookup DesignLoadLookup
        {
            get
            {
                if (_DesignLoadLookup == null)
                    _DesignLoadLookup = new DesignLoadLookup();
                return _DesignLoadLookup;
            }
        }

        public static SteelTypeLookup SteelTypeLookup
        {
            get
            {
                if (_SteelTypeLookup == null)
                    _SteelTypeLookup = new SteelTypeLookup();
                return _SteelTypeLookup;
            }
        }

        public static RailTypeLookup RailTypeLookup
        {
            get
            {
                if (_RailTypeLookup == null)
                    _RailTypeLookup = new RailTypeLookup();
                return _RailTypeLookup;
            }
        }

        public static RailPostTypeLookup RailPostTypeLookup
        {
            get
            {
                if (_RailPostTypeLookup == null)
                    _RailPostTypeLookup = new RailPostTypeLookup();
                return _RailPostTypeLookup;
            }
        }

        /// <summary>
        /// DeckTypeLookupListBoxEditor sizes its dropdown from this lookup's Count, capped at ten
        /// rows, so this getter runs at the latest when that editor is constructed.
        /// </summary>
        public static DeckTypeLookup DeckTypeLookup
        {
            get
            {
                if (_DeckTypeLookup == null)
                    _DeckTypeLookup = new DeckTypeLookup();
                return _DeckTypeLookup;
            }
        }


        public static MembraneTypeLookup MembraneTypeLookup
        {
            get
            {
                if (_MembraneTypeLookup == null)
                    _MembraneTypeLookup = new MembraneTypeLookup();
                return _MembraneTypeLookup;
            }
        }

        public static ProtectionLookup ProtectionLookup
        {
            get
            {
                if (_ProtectionLookup == null)
                    _ProtectionLookup = new ProtectionLookup();
                return _ProtectionLookup;
            }
        }

        public static NavigationControlLookup NavigationControlLookup
        {
            get
            {
                if (_NavigationControlLookup == null)
                    _NavigationControlLookup = new NavigationControlLookup();
                return _NavigationControlLookup;
            }
        }

        /// <summary>
        /// HistoricalSignificanceLookup's query selects DISTINCT rows with no ORDER BY, so unlike
        /// the sorted lookups its entries come in whatever order the database returns. Its editor's
        /// index matching still holds because the list box is filled from this same instance in
        /// that order.
        /// </summary>
        public static HistoricalSignificanceLookup HistoricalSignificanceLookup
        {
            get
            {
                if (_HistoricalSignificanceLookup == null)
                    _HistoricalSignificanceLookup = new HistoricalSignificanceLookup();
                return _HistoricalSignificanceLookup;
            }
        }

        /// <summary>
        /// MedianLookup is defined in MedianLookupValue.cs with a query ordered by description.
        /// </summary>
        public static MedianLookup MedianLookup
        {
            get
            {
                if (_MedianLookup == null)
                    _MedianLookup = new MedianLookup();
                return _MedianLookup;
            }
        }

        /// <summary>
        /// Shared with LoadRatingTypeLookupListBoxEditor, which refreshes this instance in place
        /// rather than replacing it.
        /// </summary>
        public static LoadRatingTypeLookup LoadRatingTypeLookup
        {
            get
            {
                if (_LoadRatingTypeLookup == null)
                    _LoadRatingTypeLookup = new LoadRatingTypeLookup();
                return _LoadRatingTypeLookup;
            }
        }

        public static PostingLookup PostingLookup
        {
            get
            {
                if (_PostingLookup == null)
                    _PostingLookup = new PostingLookup();
                return _PostingLookup;
            }
        }

        /// <summary>
        /// Like RALLANEXTreatTypeLookupFactory, builds a new RailPostTypeLookup from its argument
        /// on each call and leaves the cached RailPostTypeLookup instance untouched. Callers that
        /// need the argument-specific list must keep their own reference to it.
        /// </summary>
        public static RailPostTypeLookup RailPostTypeLookupFactory(Int32 rail)
        {
            return new RailPostTypeLookup(rail);
        }

        public static ApprSurfTypeLookup ApprSurfTypeLookup
        {
            get
            {
                if (_ApprSurfTypeLookup == null)
                    _ApprSurfTypeLookup = new ApprSurfTypeLookup();
                return _ApprSurfTypeLookup;
            }
        }

        public static ServTypeOnLookup ServTypeOnLookup
        {
            get
            {
                if (_ServTypeOnLookup == null)
                    _ServTypeOnLookup = new ServTypeOnLookup();
                return _ServTypeOnLookup;
            }
        }

        public static ServTypeUnderLookup ServTypeUnderLookup
        {
            get
            {
                if (_ServTypeUnderLookup == null)
                    _ServTypeUnderLookup = new ServTypeUnderLookup();
                return _ServTypeUnderLookup;
            }
        }

        public static OpenPostedClosedLookup OpenPostedClosedLookup
        {
            get
            {
                if (_OpenPostedClosedLookup == null)
                    _OpenPostedClosedLookup = new OpenPostedClosedLookup();
                return _OpenPostedClosedLookup;
            }
        }

        public static RatingLookup RatingLookup
        {
            get
            {
                if (_RatingLookup == null)
                    _RatingLookup = new RatingLookup();
                return _RatingLookup;
            }
        }
        /// <summary>
        /// The property and field names spell out NavPierProtection while the type is
        /// NavPierProtLookup, so a search by type name won't find the property name.
        /// </summary>
        public static NavPierProtLookup NavPierProtectionLookup
        {
            get
            {
                if (_NavPierProtectionLookup == null)
                    _NavPierProtectionLookup = new NavPierProtLookup();
                return _NavPierProtectionLookup;
            }
        }
        /// <summary>
        /// A new lookup added to this class follows the same pattern: a private static field plus a
        /// getter that creates the lookup when the field is null.
        /// </summary>
        public static SectionLossRatingLookup SectionLossRatingLookup
        {
            get
            {
                if (_SectionLossRatingLookup == null)
                    _SectionLossRatingLookup = new SectionLossRatingLookup();
                return _SectionLossRatingLookup;
            }
        }
        #endregion

        #endregion Class Data
    }
}
