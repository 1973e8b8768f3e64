/*
 * Lets a vector layer act as a view onto a parent layer's data. Nearly every property read,
 * property write and operation goes to ParentLayer whenever one is set, and otherwise to the
 * inherited vector-layer code. Some members always stay on this instance: Caption, Name, Tag,
 * TagPointer, TagInternal, Active, Collapsed, SubLayers, ParentLayer and the Viewer getter.
 * Sublayers that share one parent can therefore still differ in these. Searches run on the parent
 * but skip every shape whose Layer is not this object. Open, save, lock, config and projection
 * calls do nothing, or return false or a zero point, when no parent is attached; they do not fall
 * back to the base code.
 */
namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;
	using System;
	/// <summary>
	/// Layer that forwards most state and operations to ParentLayer when one is set, and otherwise
	/// falls back to DRAROVEL_LayerVector behaviour. Members tied to the vector data (Items, Fields,
	/// RTree, selection, searches) forward only when the parent is itself a DRAROVEL_LayerVector; the
	/// rest forward to any parent.
	/// </summary>
	public class DRAROVEL_LayerSublayerVector : DRAROVEL_LayerVector
	{
		/// <summary>
		/// Decides whether Params and ParamsList come from the parent. The constructor sets it to
		/// true. While it is false, this sublayer reads and writes its own parameters even with a
		/// parent attached.
		/// </summary>
		internal bool useParentParams;
		/// <summary>
		/// Reads the parent's public Path property, so any override in the parent's own class
		/// applies. Only a detached sublayer reports its own stored path.
		/// </summary>
		protected internal override string fget_Path()
		{
			string r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Path;
			}
			else
			{
				r = (string)base.fget_Path();
			}
			return r;
		}
		/// <summary>
		/// While a parent is attached, the write goes only to the parent and the local path stays
		/// as it was. After ParentLayer is cleared, the getter shows the old local value again, not
		/// the one last written.
		/// </summary>
		protected internal override void fset_Path(string _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Path = _value;
			}
			else
			{
				base.fset_Path((string)(_value));
			}
		}
		/// <summary>
		/// The coordinate system is the parent's whenever a parent of any layer type exists.
		/// Projection calls further down also go to the parent, so the CS and projection results
		/// stay consistent.
		/// </summary>
		protected internal override DRAROVEL_CSCoordinateSystem fget_CS()
		{
			DRAROVEL_CSCoordinateSystem r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).CS;
			}
			else
			{
				r = (DRAROVEL_CSCoordinateSystem)base.fget_CS();
			}
			return r;
		}
		protected internal override void fset_CS(DRAROVEL_CSCoordinateSystem _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).CS = _value;
			}
			else
			{
				base.fset_CS((DRAROVEL_CSCoordinateSystem)(_value));
			}
		}
		/// <summary>
		/// Unlike Path, this needs the parent to be a DRAROVEL_LayerVector. With a non-vector
		/// parent, Path comes from the parent but PathRTree comes from this instance.
		/// </summary>
		protected internal override string fget_PathRTree()
		{
			string r;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				r = ((DRAROVEL_LayerVector)this.ParentLayer).PathRTree;
			}
			else
			{
				r = (string)base.fget_PathRTree();
			}
			return r;
		}
		/// <summary>
		/// Same vector-parent test as PathRTree, so UseRTree and PathRTree always come from the
		/// same layer.
		/// </summary>
		protected internal override bool fget_UseRTree()
		{
			bool r;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				r = ((DRAROVEL_LayerVector)this.ParentLayer).UseRTree;
			}
			else
			{
				r = (bool)base.fget_UseRTree();
			}
			return r;
		}
		/// <summary>
		/// With a vector parent, the value comes from the parent's RTreeFile member, not from a
		/// call to its fget_RTree.
		/// </summary>
		protected internal override DRAROVEL_RTree fget_RTree()
		{
			DRAROVEL_RTree r;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				r = ((DRAROVEL_LayerVector)this.ParentLayer).RTreeFile;
			}
			else
			{
				r = (DRAROVEL_RTree)base.fget_RTree();
			}
			return r;
		}
		/// <summary>
		/// Returns the parent's shape list as is, with no filtering by layer. FindFirst and
		/// FindNext filter, so iterating Items can yield shapes that a search on this sublayer
		/// would skip.
		/// </summary>
		protected internal override DRAROVEL_ShapeList fget_Items()
		{
			DRAROVEL_ShapeList r;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				r = ((DRAROVEL_LayerVector)this.ParentLayer).Items;
			}
			else
			{
				r = (DRAROVEL_ShapeList)base.fget_Items();
			}
			return r;
		}
		/// <summary>
		/// Field definitions are the parent's, which keeps FindField and FieldInfo indexes valid
		/// against this list.
		/// </summary>
		protected internal override TObjectList<DRAROVEL_FieldInfo> fget_Fields()
		{
			TObjectList<DRAROVEL_FieldInfo> r;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				r = ((DRAROVEL_LayerVector)this.ParentLayer).Fields;
			}
			else
			{
				r = (TObjectList<DRAROVEL_FieldInfo>)base.fget_Fields();
			}
			return r;
		}
		/// <summary>
		/// Both branches call the base setter, so Active is stored per sublayer even when a parent
		/// exists. The matching getter further down also reads only the local value.
		/// </summary>
		protected internal override void fset_Active(bool _value)
		{
			if (this.ParentLayer != null)
			{
				base.fset_Active((bool)(_value));
			}
			else
			{
				base.fset_Active((bool)(_value));
			}
		}
		/// <summary>
		/// Reads and writes of Stream go to the parent, so a sublayer never holds its own stream
		/// while attached.
		/// </summary>
		protected internal override System.IO.Stream fget_Stream()
		{
			System.IO.Stream r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Stream;
			}
			else
			{
				r = (System.IO.Stream)base.fget_Stream();
			}
			return r;
		}
		protected internal override void fset_Stream(System.IO.Stream _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Stream = _value;
			}
			else
			{
				base.fset_Stream((System.IO.Stream)(_value));
			}
		}
		/// <summary>
		/// Caption is never forwarded, so each sublayer keeps its own label.
		/// </summary>
		protected internal override string fget_Caption()
		{
			string r;
			r = (string)base.fget_Caption();
			return r;
		}
		protected internal override void fset_Caption(string _value)
		{
			base.fset_Caption((string)(_value));
		}
		/// <summary>
		/// Tag, TagPointer and TagInternal are plain base calls, so each sublayer keeps its own tag
		/// values.
		/// </summary>
		protected internal override int fget_Tag()
		{
			int r;
			r = (int)base.fget_Tag();
			return r;
		}
		protected internal override void fset_Tag(int _value)
		{
			base.fset_Tag((int)(_value));
		}
		protected internal override object fget_TagPointer()
		{
			object r;
			r = (object)base.fget_TagPointer();
			return r;
		}
		protected internal override void fset_TagPointer(object _value)
		{
			base.fset_TagPointer((object)(_value));
		}
		protected internal override int fget_TagInternal()
		{
			int r;
			r = (int)base.fget_TagInternal();
			return r;
		}
		protected internal override void fset_TagInternal(int _value)
		{
			base.fset_TagInternal((int)(_value));
		}
		/// <summary>
		/// Name, like Caption, always belongs to this instance.
		/// </summary>
		protected internal override string fget_Name()
		{
			string r;
			r = (string)base.fget_Name();
			return r;
		}
		protected internal override void fset_Name(string _value)
		{
			base.fset_Name((string)(_value));
		}
		/// <summary>
		/// Reads and writes of Basemap go to the parent, so every sublayer of one parent reports
		/// the same flag.
		/// </summary>
		protected internal override bool fget_Basemap()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Basemap;
			}
			else
			{
				r = (bool)base.fget_Basemap();
			}
			return r;
		}
		protected internal override void fset_Basemap(bool _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Basemap = _value;
			}
			else
			{
				base.fset_Basemap((bool)(_value));
			}
		}
		/// <summary>
		/// Only the getter is overridden, since FileInfo describes the parent's source.
		/// </summary>
		protected internal override string fget_FileInfo()
		{
			string r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).FileInfo;
			}
			else
			{
				r = (string)base.fget_FileInfo();
			}
			return r;
		}
		protected internal override string fget_Comments()
		{
			string r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Comments;
			}
			else
			{
				r = (string)base.fget_Comments();
			}
			return r;
		}
		protected internal override void fset_Comments(string _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Comments = _value;
			}
			else
			{
				base.fset_Comments((string)(_value));
			}
		}
		/// <summary>
		/// Lock state, open state, direct mode, age and subtype are read from the parent and have
		/// no setters here. Lock and Unlock further down also act on the parent.
		/// </summary>
		protected internal override bool fget_IsLocked()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).IsLocked;
			}
			else
			{
				r = (bool)base.fget_IsLocked();
			}
			return r;
		}
		protected internal override bool fget_IsOpened()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).IsOpened;
			}
			else
			{
				r = (bool)base.fget_IsOpened();
			}
			return r;
		}
		protected internal override bool fget_DirectMode()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).DirectMode;
			}
			else
			{
				r = (bool)base.fget_DirectMode();
			}
			return r;
		}
		protected internal override System.DateTime fget_Age()
		{
			System.DateTime r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Age;
			}
			else
			{
				r = (System.DateTime)base.fget_Age();
			}
			return r;
		}
		protected internal override int fget_SubType()
		{
			int r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).SubType;
			}
			else
			{
				r = (int)base.fget_SubType();
			}
			return r;
		}
		/// <summary>
		/// The getter reads only the local value, which the setter below keeps current.
		/// </summary>
		protected internal override DRAROVEL_ViewerRef fget_Viewer()
		{
			DRAROVEL_ViewerRef r;
			r = (DRAROVEL_ViewerRef)base.fget_Viewer();
			return r;
		}
		/// <summary>
		/// Unlike most setters, this one writes the parent and then the local value too. The local
		/// getter therefore returns the viewer just assigned, with or without a parent.
		/// </summary>
		protected internal override void fset_Viewer(DRAROVEL_ViewerRef _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Viewer = _value;
			}
			base.fset_Viewer((DRAROVEL_ViewerRef)(_value));
		}
		/// <summary>
		/// Config file is the parent's, matching ReadConfig, RereadConfig and WriteConfig, which
		/// also run on the parent.
		/// </summary>
		protected internal override DRAROVEL_ConfigAbstract fget_ConfigFile()
		{
			DRAROVEL_ConfigAbstract r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).ConfigFile;
			}
			else
			{
				r = (DRAROVEL_ConfigAbstract)base.fget_ConfigFile();
			}
			return r;
		}
		/// <summary>
		/// The extent reported is the parent's, not one computed from this sublayer's shapes.
		/// </summary>
		protected internal override DRAROVEL_Extent fget_Extent()
		{
			DRAROVEL_Extent r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Extent;
			}
			else
			{
				r = (DRAROVEL_Extent)base.fget_Extent();
			}
			return r;
		}
		/// <summary>
		/// With a parent, the parent's extent becomes GisMaxExtent of its current extent and the
		/// new value, not the value itself. Reading Extent right after a write can therefore return
		/// something other than what was passed.
		/// </summary>
		protected internal override void fset_Extent(DRAROVEL_Extent _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Extent = __Global.GisMaxExtent(((DRAROVEL_Layer)(this.ParentLayer)).Extent, (DRAROVEL_Extent)(_value));
			}
			else
			{
				base.fset_Extent((DRAROVEL_Extent)(_value));
			}
		}
		/// <summary>
		/// Same pattern as Extent, applied to the projected extent.
		/// </summary>
		protected internal override DRAROVEL_Extent fget_ProjectedExtent()
		{
			DRAROVEL_Extent r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).ProjectedExtent;
			}
			else
			{
				r = (DRAROVEL_Extent)base.fget_ProjectedExtent();
			}
			return r;
		}
		/// <summary>
		/// Like the Extent setter, this passes the parent's current projected extent and the new
		/// value through GisMaxExtent rather than assigning the value directly.
		/// </summary>
		protected internal override void fset_ProjectedExtent(DRAROVEL_Extent _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).ProjectedExtent = __Global.GisMaxExtent(((DRAROVEL_Layer)(this.ParentLayer)).ProjectedExtent, (DRAROVEL_Extent)(_value));
			}
			else
			{
				base.fset_ProjectedExtent((DRAROVEL_Extent)(_value));
			}
		}
		/// <summary>
		/// Local read, matching the setter above, which always writes locally.
		/// </summary>
		protected internal override bool fget_Active()
		{
			bool r;
			r = (bool)base.fget_Active();
			return r;
		}
		/// <summary>
		/// Whether the layer is hidden from the legend is the parent's setting; Collapsed below
		/// stays per sublayer.
		/// </summary>
		protected internal override bool fget_HideFromLegend()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).HideFromLegend;
			}
			else
			{
				r = (bool)base.fget_HideFromLegend();
			}
			return r;
		}
		protected internal override void fset_HideFromLegend(bool _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).HideFromLegend = _value;
			}
			else
			{
				base.fset_HideFromLegend((bool)(_value));
			}
		}
		protected internal override bool fget_Collapsed()
		{
			bool r;
			r = (bool)base.fget_Collapsed();
			return r;
		}
		protected internal override void fset_Collapsed(bool _value)
		{
			base.fset_Collapsed((bool)(_value));
		}
		/// <summary>
		/// Z-order is shared with the parent, so reordering through a sublayer moves the parent's
		/// position.
		/// </summary>
		protected internal override int fget_ZOrder()
		{
			int r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).ZOrder;
			}
			else
			{
				r = (int)base.fget_ZOrder();
			}
			return r;
		}
		protected internal override void fset_ZOrder(int _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).ZOrder = _value;
			}
			else
			{
				base.fset_ZOrder((int)(_value));
			}
		}
		protected internal override int fget_ZOrderEx()
		{
			int r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).ZOrderEx;
			}
			else
			{
				r = (int)base.fget_ZOrderEx();
			}
			return r;
		}
		protected internal override void fset_ZOrderEx(int _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).ZOrderEx = _value;
			}
			else
			{
				base.fset_ZOrderEx((int)(_value));
			}
		}
		protected internal override bool fget_UseConfig()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).UseConfig;
			}
			else
			{
				r = (bool)base.fget_UseConfig();
			}
			return r;
		}
		protected internal override void fset_UseConfig(bool _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).UseConfig = _value;
			}
			else
			{
				base.fset_UseConfig((bool)(_value));
			}
		}
		/// <summary>
		/// Returns Path rather than ConfigName, from the parent or from the local base path. A
		/// value written through the setter below is not what this getter returns.
		/// </summary>
		protected internal override string fget_ConfigName()
		{
			string r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Path;
			}
			else
			{
				r = (string)base.fget_Path();
			}
			return r;
		}
		/// <summary>
		/// The write goes to the parent's ConfigName, or to the local one when detached.
		/// </summary>
		protected internal override void fset_ConfigName(string _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).ConfigName = _value;
			}
			else
			{
				base.fset_ConfigName((string)(_value));
			}
		}
		/// <summary>
		/// Cached painting, transparency, addition, dormant mode and code page all read and write
		/// the parent's values while one is attached.
		/// </summary>
		protected internal override bool fget_CachedPaint()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).CachedPaint;
			}
			else
			{
				r = (bool)base.fget_CachedPaint();
			}
			return r;
		}
		protected internal override void fset_CachedPaint(bool _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).CachedPaint = _value;
			}
			else
			{
				base.fset_CachedPaint((bool)(_value));
			}
		}
		protected internal override int fget_Transparency()
		{
			int r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Transparency;
			}
			else
			{
				r = (int)base.fget_Transparency();
			}
			return r;
		}
		protected internal override void fset_Transparency(int _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Transparency = _value;
			}
			else
			{
				base.fset_Transparency((int)(_value));
			}
		}
		protected internal override int fget_Addition()
		{
			int r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Addition;
			}
			else
			{
				r = (int)base.fget_Addition();
			}
			return r;
		}
		protected internal override void fset_Addition(int _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Addition = _value;
			}
			else
			{
				base.fset_Addition((int)(_value));
			}
		}
		protected internal override LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode fget_DormantMode()
		{
			LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).DormantMode;
			}
			else
			{
				r = (LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode)base.fget_DormantMode();
			}
			return r;
		}
		protected internal override void fset_DormantMode(LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).DormantMode = _value;
			}
			else
			{
				base.fset_DormantMode((LorlaRel.RENNORIX.DRAROVEL_LayerDormantMode)(_value));
			}
		}
		protected internal override int fget_CodePage()
		{
			int r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).CodePage;
			}
			else
			{
				r = (int)base.fget_CodePage();
			}
			return r;
		}
		protected internal override void fset_CodePage(int _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).CodePage = _value;
			}
			else
			{
				base.fset_CodePage((int)(_value));
			}
		}
		/// <summary>
		/// Own list of sublayers, never the parent's.
		/// </summary>
		protected internal override TObjectList<DRAROVEL_LayerAbstract> fget_SubLayers()
		{
			TObjectList<DRAROVEL_LayerAbstract> r;
			r = (TObjectList<DRAROVEL_LayerAbstract>)base.fget_SubLayers();
			return r;
		}
		protected internal override void fset_SubLayers(TObjectList<DRAROVEL_LayerAbstract> _value)
		{
			base.fset_SubLayers((TObjectList<DRAROVEL_LayerAbstract>)(_value));
		}
		/// <summary>
		/// ParentLayer is the switch that almost every other member in this class tests, and it is
		/// stored only locally through the base class.
		/// </summary>
		protected internal override DRAROVEL_Layer fget_ParentLayer()
		{
			DRAROVEL_Layer r;
			r = (DRAROVEL_Layer)base.fget_ParentLayer();
			return r;
		}
		protected internal override void fset_ParentLayer(DRAROVEL_Layer _value)
		{
			base.fset_ParentLayer((DRAROVEL_Layer)(_value));
		}
		/// <summary>
		/// Multi-user mode and read-only state follow the parent.
		/// </summary>
		protected internal override DRAROVEL_MultiUser fget_MultiUserMode()
		{
			DRAROVEL_MultiUser r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).MultiUserMode;
			}
			else
			{
				r = (DRAROVEL_MultiUser)base.fget_MultiUserMode();
			}
			return r;
		}
		protected internal override void fset_MultiUserMode(DRAROVEL_MultiUser _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).MultiUserMode = _value;
			}
			else
			{
				base.fset_MultiUserMode((DRAROVEL_MultiUser)(_value));
			}
		}
		protected internal override bool fget_IsReadOnly()
		{
			bool r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).IsReadOnly;
			}
			else
			{
				r = (bool)base.fget_IsReadOnly();
			}
			return r;
		}
		/// <summary>
		/// Both conditions are needed: a parent and useParentParams. Otherwise the local parameters
		/// are returned, even when a parent exists.
		/// </summary>
		protected internal override DRAROVEL_ParamsSection fget_Params()
		{
			DRAROVEL_ParamsSection r;
			if ((this.ParentLayer != null) && this.useParentParams)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Params;
			}
			else
			{
				r = (DRAROVEL_ParamsSection)base.fget_Params();
			}
			return r;
		}
		/// <summary>
		/// Writes the parent's params only under the same two conditions as the getter, so each
		/// write lands where later reads look.
		/// </summary>
		protected internal override void fset_Params(DRAROVEL_ParamsSection _value)
		{
			if ((this.ParentLayer != null) && this.useParentParams)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Params = _value;
			}
			else
			{
				base.fset_Params((DRAROVEL_ParamsSection)(_value));
			}
		}
		/// <summary>
		/// Uses the same gate as Params so the two stay on the same layer. There is no setter
		/// override here.
		/// </summary>
		protected internal override DRAROVEL_ParamsList fget_ParamsList()
		{
			DRAROVEL_ParamsList r;
			if ((this.ParentLayer != null) && this.useParentParams)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).ParamsList;
			}
			else
			{
				r = (DRAROVEL_ParamsList)base.fget_ParamsList();
			}
			return r;
		}
		/// <summary>
		/// Transform is read from and written to the parent.
		/// </summary>
		protected internal override DRAROVEL_Transform fget_Transform()
		{
			DRAROVEL_Transform r;
			if (this.ParentLayer != null)
			{
				r = ((DRAROVEL_Layer)this.ParentLayer).Transform;
			}
			else
			{
				r = (DRAROVEL_Transform)base.fget_Transform();
			}
			return r;
		}
		protected internal override void fset_Transform(DRAROVEL_Transform _value)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Transform = _value;
			}
			else
			{
				base.fset_Transform((DRAROVEL_Transform)(_value));
			}
		}
		/// <summary>
		/// Selection is the vector parent's list. Deselect and DeselectAll below act on that same
		/// list.
		/// </summary>
		protected internal override DRAROVEL_SelectedShapeList fget_SelectedList()
		{
			DRAROVEL_SelectedShapeList r;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				r = ((DRAROVEL_LayerVector)this.ParentLayer).SelectedList;
			}
			else
			{
				r = (DRAROVEL_SelectedShapeList)base.fget_SelectedList();
			}
			return r;
		}
		/// <summary>
		/// Starts in shared-parameter mode; set UseParentParams to false to give a sublayer its own
		/// Params.
		/// </summary>
		public DRAROVEL_LayerSublayerVector()
		{
			this.useParentParams = true;
		}
		/// <summary>
		/// Starts the search on the vector parent, or on the base class when there is none. If the
		/// first hit belongs to another layer, the search continues through FindNext on the same
		/// cursor. For example, if the parent's search yields shape A of another layer and then B
		/// of this one, FindFirst returns B. A null hit is returned as is.
		/// </summary>
		public override DRAROVEL_Shape FindFirst(DRAROVEL_Extent _extent, string _query, DRAROVEL_Shape _shape, string _de9im, bool _skipDeleted)
		{
			DRAROVEL_Shape result;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				result = ((DRAROVEL_LayerVector)this.ParentLayer).FindFirst(_extent, _query, _shape, _de9im, _skipDeleted);
			}
			else
			{
				result = (DRAROVEL_Shape)base.FindFirst((DRAROVEL_Extent)(_extent), (string)(_query), (DRAROVEL_Shape)(_shape), (string)(_de9im), (bool)(_skipDeleted));
			}
			if ((result != null) && !(result.Layer == this))
			{
				result = this.FindNext();
			}
			return result;
		}
		/// <summary>
		/// The uid is removed from the parent's selection, which is the list SelectedList returns
		/// here.
		/// </summary>
		public override void Deselect(long _uid)
		{
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				((DRAROVEL_LayerVector)this.ParentLayer).Deselect((long)(_uid));
			}
			else
			{
				base.Deselect((long)(_uid));
			}
		}
		/// <summary>
		/// Clears through the parent, so the effect is on the parent's selection list as a whole.
		/// </summary>
		public override void DeselectAll()
		{
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				((DRAROVEL_LayerVector)this.ParentLayer).DeselectAll();
			}
			else
			{
				base.DeselectAll();
			}
		}
		/// <summary>
		/// Depends on a prior FindFirst having started the search on the same layer that FindNext
		/// is called on: the parent when attached, this object otherwise. Shapes of other layers
		/// are skipped one by one, and a null result ends the loop when the search runs out.
		/// </summary>
		public override DRAROVEL_Shape FindNext()
		{
			DRAROVEL_Shape result;
			do
			{
				if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
				{
					result = ((DRAROVEL_LayerVector)this.ParentLayer).FindNext();
				}
				else
				{
					result = (DRAROVEL_Shape)base.FindNext();
				}
			}
			while(!((result == null) || (result.Layer == this)));
			return result;
		}
		/// <summary>
		/// The index returned is a position in the parent's field list, the same list Fields
		/// returns.
		/// </summary>
		public override int FindField(string _name)
		{
			int result;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				result = ((DRAROVEL_LayerVector)this.ParentLayer).FindField((string)(_name));
			}
			else
			{
				result = (int)base.FindField((string)(_name));
			}
			return result;
		}
		/// <summary>
		/// Expects an index from FindField, which belongs to the same parent field list.
		/// </summary>
		public override DRAROVEL_FieldInfo FieldInfo(int _id)
		{
			DRAROVEL_FieldInfo result;
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				result = ((DRAROVEL_LayerVector)this.ParentLayer).FieldInfo((int)(_id));
			}
			else
			{
				result = (DRAROVEL_FieldInfo)base.FieldInfo((int)(_id));
			}
			return result;
		}
		/// <summary>
		/// With no parent this does nothing, and the base Open is not called. A detached sublayer
		/// never opens data of its own.
		/// </summary>
		public override void Open()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Open();
			}
		}
		/// <summary>
		/// Moves the parent's position, consistent with ZOrder being forwarded; without a parent
		/// nothing moves.
		/// </summary>
		public override void Move(int _step)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Move((int)(_step));
			}
		}
		public override void MoveEx(int _step)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).MoveEx((int)(_step));
			}
		}
		/// <summary>
		/// Config reads and writes go only to the parent, with no local fallback.
		/// </summary>
		public override void ReadConfig()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).ReadConfig();
			}
		}
		public override void RereadConfig()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).RereadConfig();
			}
		}
		public override void WriteConfig()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).WriteConfig();
			}
		}
		/// <summary>
		/// Only a vector parent can bind the query; otherwise the call is ignored.
		/// </summary>
		public override void BindSqlQueryInternal(DRAROVEL_SqlQuery _sqlquery)
		{
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				((DRAROVEL_LayerVector)this.ParentLayer).BindSqlQueryInternal((DRAROVEL_SqlQuery)(_sqlquery));
			}
		}
		/// <summary>
		/// Drawing is delegated, so the parent draws its own data and its result is returned.
		/// Without a parent this returns false and draws nothing.
		/// </summary>
		public override bool DrawEx(DRAROVEL_Extent _extent)
		{
			bool result;
			if (this.ParentLayer != null)
			{
				result = ((DRAROVEL_Layer)this.ParentLayer).DrawEx(_extent);
			}
			else
			{
				result = (bool)false;
			}
			return result;
		}
		/// <summary>
		/// Flashing needs a vector parent, since uids refer to the parent's shapes.
		/// </summary>
		public override void FlashShape(long _uid, int _times, int _delay)
		{
			if ((this.ParentLayer != null) && (this.ParentLayer is DRAROVEL_LayerVector))
			{
				((DRAROVEL_LayerVector)this.ParentLayer).FlashShape((long)(_uid), (int)(_times), (int)(_delay));
			}
		}
		/// <summary>
		/// Saving, save checks and extent recalculation act on the parent; without a parent
		/// MustSave returns false.
		/// </summary>
		public override void SaveData()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).SaveData();
			}
		}
		public override void SaveAll()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).SaveAll();
			}
		}
		public override bool MustSave()
		{
			bool result;
			if (this.ParentLayer != null)
			{
				result = ((DRAROVEL_Layer)this.ParentLayer).MustSave();
			}
			else
			{
				result = (bool)false;
			}
			return result;
		}
		public override void RecalcExtent()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).RecalcExtent();
			}
		}
		public override void RecalcProjectedExtent()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).RecalcProjectedExtent();
			}
		}
		/// <summary>
		/// Lock and Unlock change the parent's lock, which is the state IsLocked reports here.
		/// </summary>
		public override void Lock()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Lock();
			}
		}
		public override void Unlock()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Unlock();
			}
		}
		/// <summary>
		/// The ref forms transform the point through the parent's projection; without a parent the
		/// point is left unchanged.
		/// </summary>
		public override void Project_Ref(ref DRAROVEL_Point _ptg)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Project_Ref(ref _ptg);
			}
		}
		public override void Unproject_Ref(ref DRAROVEL_Point _ptg)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Unproject_Ref(ref _ptg);
			}
		}
		public override void Project3D_Ref(ref DRAROVEL_Point3D _ptg)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Project3D_Ref(ref _ptg);
			}
		}
		public override void Unproject3D_Ref(ref DRAROVEL_Point3D _ptg)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Unproject3D_Ref(ref _ptg);
			}
		}
		/// <summary>
		/// Without a parent, the result is GisPoint(0, 0), not the input. For example, Project of
		/// (5, 7) on a detached sublayer gives (0, 0).
		/// </summary>
		public override DRAROVEL_Point Project(DRAROVEL_Point _ptg)
		{
			DRAROVEL_Point result;
			if (this.ParentLayer != null)
			{
				result = ((DRAROVEL_Layer)this.ParentLayer).Project(_ptg);
			}
			else
			{
				result = (DRAROVEL_Point)((DRAROVEL_Point)__Global.GisPoint(0, 0));
			}
			return result;
		}
		/// <summary>
		/// Detached, this returns GisPoint3D with all four components zero, whatever the input.
		/// </summary>
		public override DRAROVEL_Point3D Project3D(DRAROVEL_Point3D _ptg)
		{
			DRAROVEL_Point3D result;
			if (this.ParentLayer != null)
			{
				result = ((DRAROVEL_Layer)this.ParentLayer).Project3D(_ptg);
			}
			else
			{
				result = (DRAROVEL_Point3D)((DRAROVEL_Point3D)__Global.GisPoint3D((double)0, (double)0, (double)0, (double)0));
			}
			return result;
		}
		/// <summary>
		/// Same rule as Project: with no parent, the result is a zero point.
		/// </summary>
		public override DRAROVEL_Point Unproject(DRAROVEL_Point _ptg)
		{
			DRAROVEL_Point result;
			if (this.ParentLayer != null)
			{
				result = ((DRAROVEL_Layer)this.ParentLayer).Unproject(_ptg);
			}
			else
			{
				result = (DRAROVEL_Point)((DRAROVEL_Point)__Global.GisPoint(0, 0));
			}
			return result;
		}
		/// <summary>
		/// Same rule as Project3D: with no parent, all four components are zero.
		/// </summary>
		public override DRAROVEL_Point3D Unproject3D(DRAROVEL_Point3D _ptg)
		{
			DRAROVEL_Point3D result;
			if (this.ParentLayer != null)
			{
				result = ((DRAROVEL_Layer)this.ParentLayer).Unproject3D(_ptg);
			}
			else
			{
				result = (DRAROVEL_Point3D)((DRAROVEL_Point3D)__Global.GisPoint3D((double)0, (double)0, (double)0, (double)0));
			}
			return result;
		}
		/// <summary>
		/// Alive and Dormant switch the parent's state, matching the DormantMode property, which is
		/// also forwarded.
		/// </summary>
		public override void Alive()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Alive();
			}
		}
		public override void Dormant()
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).Dormant();
			}
		}
		/// <summary>
		/// Without a parent, this returns false and leaves _new_path as the caller passed it.
		/// </summary>
		public override bool PreRecognize(string _path, ref string _new_path)
		{
			bool result;
			if (this.ParentLayer != null)
			{
				result = ((DRAROVEL_Layer)this.ParentLayer).PreRecognize((string)(_path), ref _new_path);
			}
			else
			{
				result = (bool)false;
			}
			return result;
		}
		/// <summary>
		/// Sets the parent's coordinate system; since the CS getter forwards, this sublayer then
		/// reports the new CS. Detached, the call has no effect.
		/// </summary>
		public override void SetCSByWKT(System.String _wkt)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).SetCSByWKT((System.String)(_wkt));
			}
		}
		public override void SetCSByEPSG(int _epsg)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).SetCSByEPSG((int)(_epsg));
			}
		}
		public override void SetCSByWKTFile(System.String _path)
		{
			if (this.ParentLayer != null)
			{
				((DRAROVEL_Layer)(this.ParentLayer)).SetCSByWKTFile((System.String)(_path));
			}
		}
		/// <summary>
		/// Public access to useParentParams. Changing it moves Params and ParamsList between the
		/// parent and this instance on the next read.
		/// </summary>
		public bool UseParentParams
		{
			get
			{
				return this.useParentParams;
			}
			set
			{
				this.useParentParams = value;
			}
		}
		/// <summary>
		/// Returns the shared metaclass so that factory code creates DRAROVEL_LayerSublayerVector
		/// instances.
		/// </summary>
		public override DRAROVEL_Layer.MetaClass GetMetaClass()
		{
			return DRAROVEL_LayerSublayerVector.MetaClass.Instance;
		}
		public class MetaClass : DRAROVEL_LayerVector.MetaClass
		{
			/// <summary>
			/// The single shared instance, created once by the static constructor and returned by
			/// GetMetaClass.
			/// </summary>
			public static readonly DRAROVEL_LayerSublayerVector.MetaClass Instance;
			protected internal MetaClass() :
				base()
			{
			}
			static MetaClass()
			{
				Instance = new DRAROVEL_LayerSublayerVector.MetaClass();
			}
			/// <summary>
			/// Reports the concrete layer type this metaclass builds.
			/// </summary>
			public override System.Type ActualType()
			{
				return typeof(DRAROVEL_LayerSublayerVector);
			}
			/// <summary>
			/// Each call builds a fresh, detached sublayer; ParentLayer must be set before any
			/// member forwards.
			/// </summary>
			public override object @new()
			{
				return (DRAROVEL_LayerSublayerVector)(new DRAROVEL_LayerSublayerVector());
			}
		}
	}
}
