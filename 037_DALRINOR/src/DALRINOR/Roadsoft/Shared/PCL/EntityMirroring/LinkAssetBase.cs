/*
 * Defines the shared base for linear network assets, whose location is a single-link line
 * reference and which carry a stored calculated length. The asset's linear-referenced state is
 * read from the line reference, and the line-reference setter keeps a change subscription so that
 * state is re-announced whenever the reference changes. The length unit is a per-table setting.
 * Changing it rescales the stored column, then raises a static event that every live instance
 * handles by converting its in-memory length and saving. On save, the line reference is written
 * before the asset itself.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;
using System.Reflection;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Roadsoft.Shared.Length;
using VELVATEC.Roadsoft.Shared.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Base class for all Roadsoft Desktop Linear Network Asset Types.
    /// </summary>
    public abstract class LinkAssetBase<T,TProject,TWorkOrder,TInspection>
                                        : NetworkAssetBase<T, TProject, TWorkOrder, TInspection>
                                        , ILinkAsset<TProject, TWorkOrder, TInspection>
        where TProject : ProjectBase<TProject>, new()
        where TWorkOrder : WorkOrderBase<TWorkOrder>, new()
        where TInspection : InspectionBase<TInspection,TWorkOrder>, new()
        where T: LinkAssetBase<T,TProject,TWorkOrder,TInspection>,INetworkAsset, IMirrorableShapeEntity, new()
    {
        //======== Public Properties ==================================================================

        #region Public Properties



        /// <summary>
        /// Indicate whether the asset is linear referenced or not.
        /// </summary>
        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [DisplayName("Is Linear Referenced")]
        [Abbreviation("LinRefd")]
        [Column("IsLinearReferenced", SqlDbType.Bit)]
        [Display(Order=20)]
        [Description("Indicates whether the asset is linear referened (associated with a road, intersection, and milepoint) or not.")]
        [BooleanDisplayStrings("Yes", "No",false)]
        public override bool IsLinearReferenced
        {
            // The value is derived from the current line reference, so it changes only when that
            // reference does.
            get
            {
                return LineReference.HasLinearReference;
            }

            // Assignments are accepted and ignored, because the state cannot be set independently
            // of the line reference.
            set
            {
            }
        }
        #endregion

        #region External VIEW Properties

        /// <summary>
        /// This is a display heading, replaced with the layer-specific text in
        /// DatabaseStateInitialized.
        /// </summary>
        [Browsable(false),
         View(ViewType.JustTitle)]
        public string LineReferenceCategoryName
        { get; set; } = "Location";

        #endregion

        protected LinkAssetBase(RoadsoftShapeDBSet<T> dbSet) : base(dbSet)
        {
            // The event is static and shared by every instance of this closed generic type. Each
            // constructed asset subscribes through a weak reference and its handler removes itself
            // once the asset has been collected, so every live instance of the type converts and
            // saves on one unit change.
            WeakReference<T> weakSelf = new WeakReference<T>((T)this);
            EventHandler<ScalarUnitChangedEventArgs> handler = null;
            handler = (sender, args) =>
            {
                T self;
                // If the asset has been collected, the handler detaches itself and does nothing
                // else.
                if (!weakSelf.TryGetTarget(out self))
                {
                    CalculatedUnitChanged -= handler;
                    return;
                }

                try
                {
                    // Conversion happens only when an old unit ID is known. Either way the asset
                    // is still saved below.
                    if (args.OldLookupValueID != 0)
                    {
                        // The current magnitude is read in the old unit and re-expressed in the
                        // new one. For example, 100 in one unit becomes 100 times the conversion
                        // factor to the other.
                        Length scalarLength =
                            Length
                            .FromDouble(self.CalculatedLength, (GlobalLengthUnit)args.OldLookupValueID);

                        self.CalculatedLength = (double)(scalarLength.ToNewUnits((GlobalLengthUnit)args.NewLookupValueID)).Magnitude;
                    }

                    self.Save();
                }
                catch(Exception e)
                {
                    // The exception is caught here so it does not escape the multicast invocation,
                    // which would stop the remaining instances' handlers from running.
                    PortableUtils.DisplayException(e);
                }
            };
            CalculatedUnitChanged += handler;

            // Assigning through the property setter attaches the change subscription to the
            // default reference.
            LineReference = LineSingleLinkReference.DefaultValue;
        }

        public override void DatabaseStateInitialized()
        {
            // The category heading and the reference's layer type are set before the base
            // initialization runs.
            LineReferenceCategoryName = _RSDBSet.RoadsoftLayerType.Name + " Location";
            LineReference.LayerTypeID = _RSDBSet.RoadsoftLayerType.ID;
            base.DatabaseStateInitialized();
        }

        #region Shape Rendering

        /// <summary>
        /// Linear Reference - Navigatable Property
        /// </summary>
        [Browsable(false)]
        public virtual LineSingleLinkReference LineReference
        {
            get
            {
                return (LineSingleLinkReference)this.LinearReference;
            }

            set
            {
                // The handler is moved from the old reference to the new one, so only the current
                // reference can raise IsLinearReferenced notifications.
                if (this.LinearReference != null)
                {
                    this.LinearReference.PropertyChanged -= LinearReference_PropertyChanged; ;
                }

                this.LinearReference = value;

                if (this.LinearReference != null)
                {
                    this.LinearReference.PropertyChanged += LinearReference_PropertyChanged;
                }
            }
        }
        public override void Save()
        {
            // The line reference is persisted before the asset row.
            LineReference.Save();

            base.Save();
        }

        private void LinearReference_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Any property change on the reference is reported as a change of IsLinearReferenced,
            // since that value is derived from it.
            OnPropertyChanged("IsLinearReferenced");
        }

        private double _CalculatedLength;
        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [Column("CalculatedLength", SqlDbType.Decimal, Precision = 19, Scale = 4)]
        [DisplayName("Calculated Length")]
        [Range(-1, Double.MaxValue)]
        public double CalculatedLength
        {
            get
            {
                return _CalculatedLength;
            }

            set
            {
                // Changes within 1e-7 are treated as equal and raise no notification. For example,
                // going from 10.0 to 10.00000005 differs by 5e-8, so it is ignored.
                if (Math.Abs(_CalculatedLength - value) > 1e-7)
                {
                    _CalculatedLength = value;
                    OnPropertyChanged("CalculatedLength");
                }
            }
        }

        /// <summary>
        /// Carries the old and new length-unit lookup IDs, which the handlers cast to
        /// GlobalLengthUnit.
        /// </summary>
        private class ScalarUnitChangedEventArgs : EventArgs
        {
            public int OldLookupValueID { get; }
            public int NewLookupValueID { get; }

            public ScalarUnitChangedEventArgs(int oldLookupValueID, int newLookupValueID)
            {
                this.OldLookupValueID = oldLookupValueID;
                this.NewLookupValueID = newLookupValueID;
            }
        }

        /// <summary>
        /// The event is raised with a null sender. Subscriptions are added in the constructor and
        /// removed by the handler itself.
        /// </summary>
        private static event EventHandler<ScalarUnitChangedEventArgs> CalculatedUnitChanged;

        [DALRINOR.Common.Extensions.PCL.ReadOnly]
        [DisplayName("Calculated Length Unit")]
        [LookupProperty("LengthUnitLookup", false)]
        [Parent("CalculatedLength")]
        [View(ViewType.Lookup, XAppend = PropertyGridAppendRule.WithPrevious)]
        public LengthUnitLookupValue CalculatedLengthUnit
        {
            get
            {
                try
                {
                    // The unit comes from the entity settings and defaults to Feet's ID when the
                    // setting is absent.
                    int lvID = _DBSet.EntitySettings.GetCustomSetting<int>("CalculatedLengthUnit", LengthUnitLookupValue.Feet.ID);

                    // First throws when no lookup value has this ID. The catch below reports the
                    // error and falls back to Feet.
                    return LengthUnitLookup.First(lv => lv.ID == lvID);
                }
                catch (Exception e)
                {
                    PortableUtils.DisplayException(e);
                    return LengthUnitLookupValue.Feet;
                }
            }

            set
            {
                // The value must be non-null, since its ID is read directly. Setting the same unit
                // that is already stored does nothing.
                int oldUnit = _DBSet.EntitySettings.GetCustomSetting<int>("CalculatedLengthUnit", LengthUnitLookupValue.Feet.ID);

                if (oldUnit != value.ID)
                {
                    // The new unit is stored first. Then the whole stored CalculatedLength column
                    // is multiplied by the old-to-new scaling factor, but only when the old unit
                    // was defined.
                    _DBSet.EntitySettings.SetCustomSetting<int>("CalculatedLengthUnit", value.ID);

                    GlobalLengthUnit moveFrom = (GlobalLengthUnit)oldUnit;

                    if (moveFrom != GlobalLengthUnit.Undefined)
                    {
                        decimal scalingMultiplier = VELVATEC.Roadsoft.Shared.Length.SharedUtilsPCL.Convert.GetScalingMultiplier(moveFrom, (GlobalLengthUnit)value.ID);

                        _DBSet.ScaleFieldValueByMultiplier(_DBSet.EntityInitializer.Type.GetRuntimeProperty("CalculatedLength"),scalingMultiplier);
                    }

                    OnPropertyChanged("CalculatedLengthUnit");

                    if (moveFrom != GlobalLengthUnit.Undefined)
                    {
                        // The broadcast follows the column rescale, so loaded instances convert
                        // their in-memory values too. It is skipped for an undefined old unit,
                        // just like the rescale.
                        OnCalculatedUnitChanged(new ScalarUnitChangedEventArgs(oldUnit, value.ID) );
                    }
                }
            }
        }

        private static void OnCalculatedUnitChanged(ScalarUnitChangedEventArgs e)
        {
            // The null-conditional call makes raising the event a no-op when nothing is
            // subscribed.
            CalculatedUnitChanged?.Invoke(null, e);
        }

        /// <summary>
        /// The Project-Road-PR number of the asset associated with where this asset lyes
        /// </summary>
        [Browsable(false)]
        public PR PRNo
        {
            get
            {
                // A zero CorridorID means no corridor, which yields PR.NULL_PRNo. Otherwise the
                // first PR retrieved for that corridor is returned.
                return LineReference.CorridorID != 0 ? PR.RetrivePRs(new List<int> { LineReference.CorridorID }).First() : PR.NULL_PRNo;
            }
        }

        #endregion
    }
}
