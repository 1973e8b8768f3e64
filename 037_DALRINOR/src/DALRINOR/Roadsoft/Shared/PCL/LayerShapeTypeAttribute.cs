/*
 * Attributes that attach a Roadsoft layer shape type, an OM shape type or a linear network ID to
 * the code they annotate, plus an enum naming the linear networks by component type.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class RoadsoftLayerShapeTypeAttribute : Attribute
    {
        public RoadsoftLayerShapeType ShapeType { get; }

        public RoadsoftLayerShapeTypeAttribute(RoadsoftLayerShapeType shapeType)
        {
            this.ShapeType = shapeType;
        }
    }

    public class OMShapeTypeAttribute : Attribute
    {
        public OMShapeType ShapeType { get; }

        public OMShapeTypeAttribute(OMShapeType shapeType)
        {
            this.ShapeType = shapeType;
        }
    }

    /// <summary>
    /// Limited to classes; the ID is fixed at construction.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class LinearNetworkComponentAttribute : Attribute
    {
        public LinearNetworkComponentAttribute(int linearNetworkID)
        {
            LinearNetworkID = linearNetworkID;
        }
        public int LinearNetworkID { get; }
    }

    /// <summary>
    /// The linear networks by the kind of component that lies on them; the values are the
    /// Network.Network IDs.
    /// </summary>
    public enum LinearNetworkComponentType
    {
        /// <summary>
        /// Casting a member to int yields its network ID; for example,
        /// (int)LinearNetworkComponentType.Pipe equals RoadsoftNetwork.DRAINAGE_NETWORK_ID.
        /// </summary>
        Pipe = RoadsoftNetwork.DRAINAGE_NETWORK_ID,
        Line = RoadsoftNetwork.CUSTOM_NETWORK_ID
    }
}
