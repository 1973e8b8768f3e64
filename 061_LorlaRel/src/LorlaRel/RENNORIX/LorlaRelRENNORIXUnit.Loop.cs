namespace LorlaRel.RENNORIX
{
    using global::System; 
    using global::System.Collections.Generic;
    using global::System.Drawing; 
    using global::System.Runtime.CompilerServices;
    using global::System.Runtime.InteropServices;
    using global::System.Text;
    using ADODB;
    using global::LorlaRel.RTL;


    /// <summary>
    /// _abort is passed by ref so the handler's assignment is seen by the caller after the call
    /// returns.
    /// </summary>
    public delegate void DRAROVEL_ForEachLayerEvent (DRAROVEL_Layer _layer, ref bool _abort);

    /// <summary>
    /// _abort is passed by ref so the handler's assignment is seen by the caller after the call
    /// returns.
    /// </summary>
    public delegate void DRAROVEL_ForEachShapeEvent (DRAROVEL_Shape _shp, ref bool _abort);

    public delegate void DRAROVEL_GetLayerExtentEvent (object _sender, DRAROVEL_GetLayerExtentEventArgs _e);

    public delegate void DRAROVEL_GetLayerLastShapeUidEvent (object _sender, DRAROVEL_GetLayerLastShapeUidEventArgs _e);

    public delegate void DRAROVEL_GetShapeFieldEvent (object _sender, DRAROVEL_GetShapeFieldEventArgs _e);

    public delegate void DRAROVEL_GetShapeGeometryEvent (object _sender, DRAROVEL_GetShapeGeometryEventArgs _e);

    public delegate void DRAROVEL_GetShapeObjectEvent (object _sender, DRAROVEL_GetShapeObjectEventArgs _e);

    public delegate void DRAROVEL_HelpEvent (object _sender, DRAROVEL_HelpEventArgs _e);


    /// <summary>
    /// val and Iter are references shared between copies of this iterator state.
    /// </summary>
    public struct DRAROVEL_JSONIter
    {
        public string key;
        public DRAROVEL_JSONObject val;
        public DRAROVEL_JSONIterator Iter;
    } // DRAROVEL_JSONIter

    /// <summary>
    /// curState and lastState are both kept so the state before the current one can be known. The
    /// object fields are references shared between copies.
    /// </summary>
    public struct DRAROVEL_JSONToken
    {
        public DRAROVEL_JSONTokenerState curState;
        public DRAROVEL_JSONTokenerState lastState;
        public DRAROVEL_JSONObject obj;
        public DRAROVEL_JSONObject currentObj;
        public string fieldName;
        public DRAROVEL_JSONObject parentObj;
    } // DRAROVEL_JSONToken

    public delegate void DRAROVEL_LayerDWGExtendedDataEvent (object _sender, DRAROVEL_LayerDWGExtendedDataEventArgs _e);

    public delegate void DRAROVEL_LayerDXFExtendedDataEvent (object _sender, DRAROVEL_LayerDXFExtendedDataEventArgs _e);

    public delegate void DRAROVEL_LayerEofEvent (object _sender, DRAROVEL_LayerEofEventArgs _e);

    public delegate void DRAROVEL_LayerEvent (object _sender, DRAROVEL_LayerEventArgs _e);

    public delegate void DRAROVEL_LayerMoveFirstEvent (object _sender, DRAROVEL_LayerMoveFirstEventArgs _e);

    public delegate void DRAROVEL_LayerMoveNextEvent (object _sender, DRAROVEL_LayerMoveNextEventArgs _e);

    public delegate void DRAROVEL_LinkCostEvent (object _sender, DRAROVEL_LinkCostEventArgs _e);

    public delegate void DRAROVEL_LinkDynamicEvent (object _sender, DRAROVEL_LinkDynamicEventArgs _e);

    public delegate void DRAROVEL_LinkEvent (object _sender, DRAROVEL_LinkEventArgs _e);

    public delegate void DRAROVEL_LinkLevelEvent (object _sender, DRAROVEL_LinkLevelEventArgs _e);

    public delegate void DRAROVEL_LinkTypeEvent (object _sender, DRAROVEL_LinkTypeEventArgs _e);

    public delegate void DRAROVEL_NetworkLinkEvent (object _sender, DRAROVEL_NetworkLinkEventArgs _e);

    public delegate void DRAROVEL_NodeHeuristicCostEvent (object _sender, DRAROVEL_NodeHeuristicCostEventArgs _e);




    public delegate void DRAROVEL_PaintEvent (object _sender, DRAROVEL_PaintEventArgs _e);


    public delegate void DRAROVEL_PipelineOperationEvent (DRAROVEL_PipelineOperationAbstract _operation);

    /// <summary>
    /// _abort is by ref so the handler's assignment reaches the caller. _data is passed through as
    /// an untyped object.
    /// </summary>
    public delegate void DRAROVEL_QuadTreeForEachItemEvent (DRAROVEL_QuadTreeItem _itm, object _data, ref bool _abort);


    /// <summary>
    /// RecordNumber is 64-bit while ContentLength is 32-bit. Contents is a reference, shared by
    /// every copy of the record.
    /// </summary>
    public struct DRAROVEL_RecordSHP
    {
        public long RecordNumber;
        public int ContentLength;
        public DRAROVEL_ShapeType ShapeType;
        public int ShapeTypeEx;
        public DRAROVEL_DimensionType Dimension;
        public DRAROVEL_Bytes Contents;
    } // DRAROVEL_RecordSHP

    public struct DRAROVEL_Renderer3DDemLayerInfo
    {
        public DRAROVEL_LayerPixel Lx;
        public double Zu;
        public double Nz;
        public bool Shd;
    } // DRAROVEL_Renderer3DDemLayerInfo

    /// <summary>
    /// ShpInfo and SelIdx are references. Copies of this struct share the same lists, so a change
    /// made through one copy is visible in all of them.
    /// </summary>
    public struct DRAROVEL_Renderer3DSelectionInfo
    {
        public sbyte BufferType;
        public int BufferIndex;
        public DRAROVEL_Layer Layer;
        /// <summary>
        /// The list is shared by reference between copies of this struct.
        /// </summary>
        public global::LorlaRel.RTL.TList<DRAROVEL_Renderer3DShapeSelectionInfo> ShpInfo;
        /// <summary>
        /// The list is shared by reference between copies of this struct.
        /// </summary>
        public global::LorlaRel.RTL.TList<int> SelIdx;
    } // DRAROVEL_Renderer3DSelectionInfo

    public struct DRAROVEL_Renderer3DTrackingLayerInfo
    {
        public DRAROVEL_LayerVector Layer;
        public int TileType;
        public int TileIndex;
        public bool ToDraw;
    } // DRAROVEL_Renderer3DTrackingLayerInfo

    public struct DRAROVEL_Renderer3DVectorLayerInfo
    {
        public DRAROVEL_LayerVector Lv;
        public double Zu;
        public double Nz;
        public double Nm;
        public double Fx;
        public double Zmi;
        public double Zmx;
        public double Mmi;
        public double Mmx;
    } // DRAROVEL_Renderer3DVectorLayerInfo

    public delegate void DRAROVEL_RendererEvent (object _sender, DRAROVEL_RendererEventArgs _e);


    public delegate void DRAROVEL_ShapeEvent (object _sender, DRAROVEL_ShapeEventArgs _e);

    public delegate void DRAROVEL_ShapeFieldChangeEvent (object _sender, DRAROVEL_ShapeFieldChangeEventArgs _e);

    public delegate void DRAROVEL_ShapePosEvent (object _sender, DRAROVEL_ShapePosEventArgs _e);

    public delegate void DRAROVEL_TemplateElementEvent (object _sender, DRAROVEL_PrintLayoutElement _element);

    public delegate string DRAROVEL_TemplateProducerEvent (object _sender, DRAROVEL_TemplateProducerEventArgs _e);
}
