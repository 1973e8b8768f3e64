using Internal;
using System;
using System.IO.Compression;
using System.Linq;
using System.Windows.Forms;

#pragma warning disable 1591
#pragma warning disable 1573
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0108

namespace LorlaRel.RENNORIX
{
    ///<summary>
    ///    DRAROVEL_LinkEventArgs object that holds information about event.
    ///</summary>
    public class DRAROVEL_LinkEventArgs : EventArgs
    {
        ///<summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        ///</summary>
        internal DRAROVEL_ShapeArc FShape;

        ///<summary>
        ///  If the DRAROVEL_ShapeArc is accepted and this value is set to true
        ///  the shape will be process in revesed order.
        ///</summary>
        internal bool FReverse;

        ///<summary>
        ///  If the DRAROVEL_ShapeArc is accepted and this value is set to true
        ///  the shape will be processed in cross mode - from end to start.
        ///</summary>
        internal bool FCrossEnd;

        /// <summary>
        /// Initialize the instance with given values.
        /// </summary>
        /// <param name="_shape">
        /// DRAROVEL_ShapeArc needed to be checked.
        /// </param>
        /// <param name="_reverse">
        /// If the DRAROVEL_ShapeArc is accepted and this value is set to true
        ///  the shape will be process in revesed order.
        /// </param>
        /// <param name="_crossend">
        /// If the DRAROVEL_ShapeArc is accepted and this value is set to true
        ///  the shape will be processed in cross mode - from end to start.
        /// </param>
        public DRAROVEL_LinkEventArgs(DRAROVEL_ShapeArc _shape, bool _reverse, bool _crossend)
        {
            // The shape is fixed at construction; only the reverse and cross-end flags describe
            // how it will be walked.
            FShape = _shape;
            FReverse = _reverse;
            FCrossEnd = _crossend;
        }

        /// <summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        /// </summary>
        public DRAROVEL_ShapeArc Shape
        {
            get { return FShape; }
        }

        /// <summary>
        ///  If the DRAROVEL_ShapeArc is accepted and this value is set to true
        ///  the shape will be process in revesed order.
        /// </summary>
        public bool Reverse
        {
            // Read-only: a handler can inspect but not change the direction from these arguments.
            get { return FReverse; }
        }

        /// <summary>
        ///  If the DRAROVEL_ShapeArc is accepted and this value is set to true
        ///  the shape will be process in cross mode - from end to start.
        /// </summary>
        public bool CrossEnd
        {
            get { return FCrossEnd; }
        }
    }

    ///<summary>
    ///    DRAROVEL_LinkCostEventArgs object that holds information about event.
    ///</summary>
    public class DRAROVEL_LinkCostEventArgs : EventArgs
    {
        ///<summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        ///</summary>
        internal DRAROVEL_ShapeArc FShape;

        ///<summary>
        ///  Current Link cost valid for "standard" Link direction.
        ///</summary>
        internal double FCost;

        ///<summary>
        ///  Current Link cost valid for "reversed" Link direction.
        ///</summary>
        internal double FRevCost;

        /// <summary>
        /// Initialize the instance with given values.
        /// </summary>
        /// <param name="_shape">
        /// DRAROVEL_ShapeArc needed to be checked.
        /// </param>
        /// <param name="_cost">
        /// Current Link cost valid for "standard" Link direction.
        /// </param>
        /// <param name="_revcost">
        /// Current Link cost valid for "reversed" Link direction.
        /// </param>
        public DRAROVEL_LinkCostEventArgs(DRAROVEL_ShapeArc _shape, double _cost, double _revcost)
        {
            // Both directional costs start from the values passed in, and a handler may overwrite
            // them through Cost and RevCost.
            FShape = _shape;
            FCost = _cost;
            FRevCost = _revcost;
        }

        /// <summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        /// </summary>
        public DRAROVEL_ShapeArc Shape
        {
            get { return FShape; }
        }

        /// <summary>
        ///  Current Link cost valid for "standard" Link direction.
        /// </summary>
        public double Cost
        {
            get { return FCost; }
            // The setter lets an event handler replace the forward cost; the value stored here is
            // what Cost returns afterwards.
            set { FCost = value; }
        }

        /// <summary>
        ///  Current Link cost valid for "reversed" Link direction.
        /// </summary>
        public double RevCost
        {
            get { return FRevCost; }
            set { FRevCost = value; }
        }
    }

    ///<summary>
    ///    DRAROVEL_LinkDynamicEventArgs object that holds information about event.
    ///</summary>
    public class DRAROVEL_LinkDynamicEventArgs : EventArgs
    {
        ///<summary>
        ///  DRAROVEL_ShapeArc unique id needed to be checked.
        ///</summary>
        internal long FUid;

        ///<summary>
        ///  Current Link cost valid for "standard" Link direction.
        ///</summary>
        internal double FCost;

        ///<summary>
        ///  Current Link cost valid for "reversed" Link direction.
        ///</summary>
        internal double FRevCost;

        /// <summary>
        /// Initialize the instance with given values.
        /// </summary>
        /// <param name="_uid">
        /// DRAROVEL_ShapeArc unique id needed to be checked.
        /// </param>
        /// <param name="_cost">
        /// Current Link cost valid for "standard" Link direction.
        /// </param>
        /// <param name="_revcost">
        /// Current Link cost valid for "reversed" Link direction.
        /// </param>
        public DRAROVEL_LinkDynamicEventArgs(int _uid, double _cost, double _revcost)
        {
            // The constructor takes an int, which is widened into the long field, so uids beyond
            // the int range cannot be passed in here.
            FUid = _uid;
            FCost = _cost;
            FRevCost = _revcost;
        }

        /// <summary>
        ///  DRAROVEL_ShapeArc unique id needed to be checked.
        /// </summary>
        public long Uid
        {
            get { return FUid; }
        }

        /// <summary>
        ///  Current Link cost valid for "standard" Link direction.
        /// </summary>
        public double Cost
        {
            get { return FCost; }
            // The handler writes the adjusted forward cost here; the value is stored without any
            // range check.
            set { FCost = value; }
        }

        /// <summary>
        ///  Current Link cost valid for "reversed" Link direction.
        /// </summary>
        public double RevCost
        {
            get { return FRevCost; }
            set { FRevCost = value; }
        }
    }

    ///<summary>
    ///    DRAROVEL_LinkTypeEventArgs object that holds information about event.
    ///</summary>
    public class DRAROVEL_LinkTypeEventArgs : EventArgs
    {
        ///<summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        ///</summary>
        internal DRAROVEL_ShapeArc FShape;

        ///<summary>
        ///  Type to be returned.
        ///</summary>
        internal int FLinkType;

        /// <summary>
        /// Initialize the instance with given values.
        /// </summary>
        /// <param name="_shape">
        /// DRAROVEL_ShapeArc need to be checked.
        /// </param>
        /// <param name="_type">
        /// Return type
        /// </param>
        public DRAROVEL_LinkTypeEventArgs(DRAROVEL_ShapeArc _shape, int _type)
        {
            FShape = _shape;
            FLinkType = _type;
        }

        /// <summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        /// </summary>
        public DRAROVEL_ShapeArc Shape
        {
            get { return FShape; }
        }

        /// <summary>
        ///  Return type.
        /// </summary>
        public int LinkType
        {
            get { return FLinkType; }
            // Writable, so a handler can return the link type through this property.
            set { FLinkType = value; }
        }
    }

    ///<summary>
    ///    DRAROVEL_LinkLevelEventArgs object that holds information about event.
    ///</summary>
    public class DRAROVEL_LinkLevelEventArgs : EventArgs
    {
        ///<summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        ///</summary>
        internal DRAROVEL_ShapeArc FShape;

        ///<summary>
        ///  Return starting level.
        ///</summary>
        internal sbyte FFromLevel;

        ///<summary>
        ///  Return destination level.
        ///</summary>
        internal sbyte FToLevel;

        /// <summary>
        /// Initialize the instance with given values.
        /// </summary>
        /// <param name="_shape">
        /// DRAROVEL_ShapeArc needed to be checked.
        /// </param>
        /// <param name="_from">
        /// Return starting level.
        /// </param>
        /// <param name="_to">
        /// Return destination level.
        /// </param>
        public DRAROVEL_LinkLevelEventArgs(DRAROVEL_ShapeArc _shape, sbyte _from, sbyte _to)
        {
            // Levels are sbyte, so each is limited to -128 through 127.
            FShape = _shape;
            FFromLevel = _from;
            FToLevel = _to;
        }

        /// <summary>
        ///  DRAROVEL_ShapeArc needed to be checked.
        /// </summary>
        public DRAROVEL_ShapeArc Shape
        {
            get { return FShape; }
        }

        /// <summary>
        ///  Return starting level.
        /// </summary>
        public sbyte FromLevel
        {
            get { return FFromLevel; }
            // Writable, so a handler can report the starting level back through the event.
            set { FFromLevel = value; }
        }

        /// <summary>
        ///  Return destination level.
        /// </summary>
        public sbyte ToLevel
        {
            get { return FToLevel; }
            set { FToLevel = value; }
        }
    }

    ///<summary>
    ///    DRAROVEL_NodeHeuristicCostEventArgs object that holds information about event.
    ///</summary>
    public class DRAROVEL_NodeHeuristicCostEventArgs : EventArgs
    {
        ///<summary>
        ///  Current DRAROVEL_NetworkNode.
        ///</summary>
        internal DRAROVEL_NetworkNode FFromNode;

        ///<summary>
        ///  Destination DRAROVEL_NetworkNode.
        ///</summary>
        internal DRAROVEL_NetworkNode FToNode;

        ///<summary>
        ///  Current heuristic between the two nodes.
        ///</summary>
        internal double FCost;

        /// <summary>
        /// Initialize the instance with given values.
        /// </summary>
        /// <param name="_from">
        /// Current DRAROVEL_NetworkNode.
        /// </param>
        /// <param name="_to">
        /// Destination DRAROVEL_NetworkNode.
        /// </param>
        /// <param name="_cost">
        /// Current heuristic between the two nodes.
        /// </param>
        public DRAROVEL_NodeHeuristicCostEventArgs(DRAROVEL_NetworkNode _from,
                                               DRAROVEL_NetworkNode _to,
                                               double _cost)
        {
            // Both nodes are fixed at construction; only the cost can be changed afterwards.
            FFromNode = _from;
            FToNode = _to;
            FCost = _cost;
        }

        /// <summary>
        ///  Current Node.
        /// </summary>
        public DRAROVEL_NetworkNode FromNode
        {
            get { return FFromNode; }
        }

        /// <summary>
        ///  Destination Node.
        /// </summary>
        public DRAROVEL_NetworkNode ToNode
        {
            get { return FToNode; }
        }

        /// <summary>
        ///  Current cost between the two nodes.
        /// </summary>
        public double Cost
        {
            get { return FCost; }
            // A handler replaces the heuristic estimate through this setter, and no bounds are
            // enforced here.
            set { FCost = value; }
        }
    }

    /// <summary>
    /// Informtion about a single Link on the shortest path result.
    /// </summary>
    public class DRAROVEL_ShortestPathLink
    {
        /// <summary>
        /// Parent layer.
        /// </summary>
        protected internal DRAROVEL_LayerVector FLayer;

        /// <summary>
        /// Unique ID.
        /// </summary>
        protected internal long FUid;

        /// <summary>
        /// Name of the Link
        /// </summary>
        protected internal string FName;

        /// <summary>
        /// Azimuth with respect to North.
        /// </summary>
        protected internal double FCourse;

        /// <summary>
        /// Course converted to Compass.
        /// </summary>
        protected internal int FCompass;

        /// <summary>
        /// Cost (based on used Link parameters).
        /// </summary>
        protected internal double FCost;

        /// <summary>
        /// Length in current units.
        /// </summary>
        protected internal double FLength;

        /// <summary>
        /// Parent layer.
        /// </summary>
        public DRAROVEL_LayerVector Layer
        {
            get
            {
                // The fields are protected internal, so this record is filled in by code in the
                // same assembly or a subclass, while outside callers get read-only access.
                return FLayer;
            }
        }

        /// <summary>
        /// Unique ID.
        /// </summary>
        public long Uid
        {
            get
            {
                return FUid;
            }
        }

        /// <summary>
        /// Name of the Link.
        /// </summary>
        public string Name
        {
            get
            {
                return FName;
            }
        }

        /// <summary>
        /// Azimuth with respect to North.
        /// </summary>
        public double Course
        {
            get
            {
                // Course is the azimuth from north, and Compass holds its conversion; both are
                // stored as given and are not recomputed here.
                return FCourse;
            }
        }

        /// <summary>
        /// Course converted to Compass.
        /// </summary>
        public int Compass
        {
            get
            {
                return FCompass;
            }
        }

        /// <summary>
        /// Cost (based on used Link parameters).
        /// </summary>
        public double Cost
        {
            get
            {
                // The cost reflects the link parameters in use, so it can differ from Length.
                return FCost;
            }
        }

        /// <summary>
        /// Length in current units.
        /// </summary>
        public double Length
        {
            get
            {
                return FLength;
            }
        }
    }
}
