using System;
using System.Collections.Generic;
using System.Diagnostics;
using LorlaRel.RENNORIX;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Event data telling a map layer what changed. Which fields are set depends on the update
    /// type, so readers must check Type before reading PRNo, ShapeUID, ShapeUIDs or Shape.
    /// </summary>
    public class LayerDataUpdatedEventArgs : EventArgs
    {
        public enum UpdateType { SingleShape, PR, EntireSelection, /* one record's data saved (DataSet, Edit); value chosen */ DataSet = SingleShape, Edit = SingleShape,
            /* the Sign form's name for one shape's data; value chosen */ Selected = SingleShape,
            /* names the modules use (chosen: one shape by its UID; UIDList a PR with its UIDs) */ ObjectUpdated = SingleShape, Geometry = SingleShape, Any = SingleShape, Edited = SingleShape, ByRSID = SingleShape, UIDList = PR,
            /* the guardrail form's name for it; chosen */ Attribute = SingleShape,
            /* the linear marking layer's name for one row's shape; chosen */ Row = SingleShape }

        private int _PRNo;
        private int _ShapeUID;
        private List<int> _ShapeUIDs;
        private UpdateType _UpdateType;
        private bool _ForceUpdateForCondVis;
        private DRAROVEL_Shape _Shape;

        /// <summary>
        /// Allows the CondVis update requests from SMI to force the UpdateForCondVis call
        /// </summary>
        public bool ForceUpdateForCondVis { [DebuggerStepThrough] get { return _ForceUpdateForCondVis; } }
        public int PRNo { get { return _PRNo; } }

        /// <summary>
        /// Only populated for SingleShape updates
        /// </summary>
        public DRAROVEL_Shape Shape { get { return _Shape; } }

        public int ShapeUID { get { return _ShapeUID; } }

        public List<int> ShapeUIDs { get { return _ShapeUIDs; } }

        /// <summary>
        /// Gets the update type.
        /// </summary>
        public UpdateType Type { get { return _UpdateType; } }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerDataUpdatedEventArgs" /> class.
        /// </summary>
        /// <param name="updateType">Type of the update.</param>
        /// <param name="val">The value for the data update (eg. PR|ShapeUID).</param>
        /// <param name="uidList">List of shape UIDs for PR layers only. If UpdateType=PR and uidList==null, it will be set to an empty list.</param>
        /// <param name="forceUpdateForCondVis">If true, will force an UpdateForCondVis call in the TTK layer</param>
        public LayerDataUpdatedEventArgs(UpdateType updateType, int val, List<int> uidList, bool forceUpdateForCondVis)
        {
            _UpdateType = updateType;
            _ForceUpdateForCondVis = forceUpdateForCondVis;
            // Only the fields for the given type are filled. The rest keep their defaults, so PRNo
            // stays 0 and ShapeUIDs stays null for SingleShape.
            switch (updateType)
            {
                case UpdateType.SingleShape:
                    _ShapeUID = val;
                    break;

                case UpdateType.PR:
                    _PRNo = val;
                    // Never null for PR updates, so handlers can iterate without a null check.
                    _ShapeUIDs = uidList ?? new List<int>();
                    break;

                case UpdateType.EntireSelection:
                    // EntireSelection also gets an empty list when none is passed. An empty list
                    // carries no UIDs.
                    _ShapeUIDs = uidList ?? new List<int>();
                    break;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerDataUpdatedEventArgs"/> class.
        /// </summary>
        /// <param name="updateType">Type of the update.</param>
        /// <param name="shape">The shape.</param>
        public LayerDataUpdatedEventArgs(UpdateType updateType, DRAROVEL_Shape shape)
        {
            _UpdateType = updateType;
            _ForceUpdateForCondVis = false;
            // The shape is kept only for SingleShape. For other types it is dropped and Shape
            // stays null.
            if (updateType == UpdateType.SingleShape)
            {
                _Shape = shape;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerDataUpdatedEventArgs" /> class.
        /// </summary>
        /// <param name="updateType">Type of the update.</param>
        /// <param name="val">The value for the data update (eg. PR|ShapeUID).</param>
        public LayerDataUpdatedEventArgs(UpdateType updateType, int val) : this(updateType, val, null, false) { }

        /// <summary>
        /// Initializes a new instance of the <see cref="LayerDataUpdatedEventArgs" /> class.
        /// </summary>
        public LayerDataUpdatedEventArgs()
        {
            // This leaves ShapeUIDs null, unlike the int-value constructor, which supplies an
            // empty list for EntireSelection.
            _UpdateType = UpdateType.EntireSelection;
        }
    }
}
