using System;
using System.Collections.Generic;
using System.Linq;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using Internal;

namespace LorlaRel.RENNORIX
{
	// <summary>
	// This class is a VPF file reader
	// </summary>
	public class DRAROVEL_FileVPF : DRAROVEL_ObjectDisposable
	{
		internal object TVOX ; 

		internal DRAROVEL_VPFExecNewShapeEvent WVOR ; 
		internal DRAROVEL_VPFExecEndShapeEvent BVOP ; 
		internal DRAROVEL_VPFExecAddPartEvent gVOt ; 
		internal DRAROVEL_VPFExecAddCoordEvent XVOo ; 
		internal DRAROVEL_VPFExecAddAttrEvent rVOr ; 
		internal DRAROVEL_BusyEvent MVOH ; 
		internal DRAROVEL_VPFExecSetLayerEvent hVOA ; 
		internal int gVOL ; 
		internal int wVO6 ; 
		internal string CVOu ; 
		internal string hVOJ ; 

		protected internal override void doDestroy()
		{
			object obj = TVOX;
			LorlaRel.RTL.__Global.FreeObject( ref obj  );
			TVOX = (object)obj;
			base.doDestroy ( );
		}
		// <summary>
		// Creates an instance
		// </summary>
		// <param name="_path">LorlaRel directory composition file name</param>
		public DRAROVEL_FileVPF(
			string _path
		)
		{
			// The path is passed to rrI as it is, and the product is opened when this object is
			// constructed.
			TVOX = new rrI(_path);
		}

		// <summary>
		// Read all layers from VPF product
		// </summary>
		public void ReadAll()
		{
			DRAROVEL_FileVPF self;
			rrI reader;
			int groupIndex, categoryIndex;
			self = this;
			// Both progress counters are reset on every call, so repeated reads start from zero.
			gVOL = 0;
			wVO6 = 0;
			reader = ((rrI)(TVOX));
			int lastGroup = ((reader.XVPi())-1);
			groupIndex = 0;
			if (groupIndex <= lastGroup) { 
				lastGroup++;
				do 
				{
					int lastCategory = ((reader.xVPQ(groupIndex).bVPn())-1);
					categoryIndex = 0;
					if (categoryIndex <= lastCategory) { 
						lastCategory++;
						do 
						{
							// An empty Category counts every category's layers. Otherwise only the
							// layers of the category with that exact name, matched
							// case-sensitively, are counted.
							if ( System.String.IsNullOrEmpty(self.Category))
							{
								// BusyCount becomes the total number of layers to be read, which
								// serves as the end value for progress.
								self.gVOL = self.gVOL+ ( reader.xVPQ(groupIndex)[categoryIndex] .GetFeatureTypeCount() );
							}
							else if (self.Category == ( reader.xVPQ(groupIndex)[categoryIndex] .Name) )
							{
								self.gVOL = self.gVOL+ ( reader.xVPQ(groupIndex)[categoryIndex] .GetFeatureTypeCount() );
							}
							categoryIndex++;
						} while (categoryIndex != lastCategory);
					}
					groupIndex++;
				} while (groupIndex != lastGroup);
			}
			// Reading runs for every group. Any Category filtering happens inside CVPw, which
			// receives this object.
			int lastReadGroup = ((reader.XVPi())-1);
			groupIndex = 0;
			if (groupIndex <= lastReadGroup) { 
				lastReadGroup++;
				do 
				{
					(  reader.xVPQ(groupIndex) ).CVPw(self);
					groupIndex++;
				} while (groupIndex != lastReadGroup);
			}
		}

		// <summary>
		// Get VPF header embedded in an object
		// </summary>
		// <returns>
		// header read from file
		// </returns>
		public string GetInfo()
		{
			string result = ""   ; 
			// Returns the header text held by the reader.
			result = (((rrI)(this.TVOX))).DVPB();
			return result;
		}

		// <summary>
		// Gets list of layers
		// </summary>
		// <returns>
		// list of available layers
		// </returns>
		public LorlaRel.RTL.TList<DRAROVEL_LayerInfo> GetAvailableLayers()
		{
			DRAROVEL_FileVPF self = this;
			int groupIndex;
			int categoryIndex, layerIndex;
			rrI reader;
			VpfLibrary group;
			VpfCoverage category;
			VpfFeatureType layer;
			LorlaRel.RTL.TList<DRAROVEL_LayerInfo> result = new LorlaRel.RTL.TList<DRAROVEL_LayerInfo>()   ; 
			reader = ((rrI)(self.TVOX));
			int lastGroup = ((reader.XVPi())-1);
			groupIndex = 0;
			if (groupIndex <= lastGroup) { 
				lastGroup++;
				do 
				{
					group = reader.xVPQ(groupIndex);
					int lastCategory = ((group.bVPn())-1);
					categoryIndex = 0;
					if (categoryIndex <= lastCategory) { 
						lastCategory++;
						do 
						{
							category = group[categoryIndex] ;
							int lastLayer = ((category.GetFeatureTypeCount())-1);
							layerIndex = 0;
							if (layerIndex <= lastLayer) { 
								lastLayer++;
								do 
								{
									layer = category[layerIndex] ;
									// Each entry is named "category;table", for example
									// "roads;edg", with the layer's own shape type.
									result.Add(new DRAROVEL_LayerInfo(category.Name+ ";" +layer.TableName, DRAROVEL_RegisteredLayerType.Vector, layer.ShapeType ));
									layerIndex++;
								} while (layerIndex != lastLayer);
							}
							categoryIndex++;
						} while (categoryIndex != lastCategory);
					}
					groupIndex++;
				} while (groupIndex != lastGroup);
			}
			return result;
		}

		// <summary>
		// Current number of busy steps
		// </summary>
		public int BusyCount
		{
			// Holds the total number of steps set by ReadAll; the setter lets readers adjust it
			// while running.
			get {
				DRAROVEL_FileVPF self = this;
				return self.gVOL; }
			set {
				DRAROVEL_FileVPF self = this;
				self.gVOL = value; }
		}

		// <summary>
		// Current position of busy events
		// </summary>
		public int BusyPos
		{
			// Set to 0 by ReadAll; advanced by readers as layers are processed.
			get {
				DRAROVEL_FileVPF self = this;
				return self.wVO6; }
			set {
				DRAROVEL_FileVPF self = this;
				self.wVO6 = value; }
		}

		// <summary>
		// Table name to be read; all tables if not set
		// </summary>
		public string Category
		{
			// Compared with category names case-sensitively; null and empty both mean all
			// categories.
			get {
				DRAROVEL_FileVPF self = this;
				return self.CVOu; }
			set {
				DRAROVEL_FileVPF self = this;
				self.CVOu = value; }
		}

		// <summary>
		// Feature to be read; all features if not set
		// useful only if readLayer(table) is called
		// </summary>
		public string Feature
		{
			get {
				DRAROVEL_FileVPF self = this;
				return self.hVOJ; }
			set {
				DRAROVEL_FileVPF self = this;
				self.hVOJ = value; }
		}

		// <summary>
		// Event raised on every busy mark
		// </summary>
		// <param name="_sge">source</param>
		// <param name="_pos">position</param>
		// <param name="_end">ending value</param>
		// <param name="_abort">aborting</param>
		public event DRAROVEL_BusyEvent BusyEvent
		{
			// Subscribers are combined into a single multicast delegate, so they run in the order
			// they were added.
			add { MVOH = (DRAROVEL_BusyEvent)(System.Delegate.Combine(MVOH, value)); }
			remove { MVOH = (DRAROVEL_BusyEvent)(System.Delegate.Remove(MVOH, value)); }
		}

		// <summary>
		// Event raised every time a new shape is read in readLayer
		// </summary>
		// <param name="_table">name of table (category) from which feature will be read; </param>
		// <param name="_feature">name of feature from table to be read</param>
		// <param name="_shpType">a shape type created for that feature</param>
		// <param name="_topId">top Id of each feature created</param>
		public event DRAROVEL_VPFExecNewShapeEvent NewShapeEvent
		{
			add { WVOR = (DRAROVEL_VPFExecNewShapeEvent)(System.Delegate.Combine(WVOR, value)); }
			remove { WVOR = (DRAROVEL_VPFExecNewShapeEvent)(System.Delegate.Remove(WVOR, value)); }
		}

		// <summary>
		// Event raised every time a new shape is read in readLayer
		// </summary>
		public event DRAROVEL_VPFExecEndShapeEvent EndShapeEvent
		{
			add { BVOP = (DRAROVEL_VPFExecEndShapeEvent)(System.Delegate.Combine(BVOP, value)); }
			remove { BVOP = (DRAROVEL_VPFExecEndShapeEvent)(System.Delegate.Remove(BVOP, value)); }
		}

		// <summary>
		// Event raised every time a new part is read in readLayer
		// </summary>
		// <param name="_sge">source of the event</param>
		public event DRAROVEL_VPFExecAddPartEvent AddPartEvent
		{
			add { gVOt = (DRAROVEL_VPFExecAddPartEvent)(System.Delegate.Combine(gVOt, value)); }
			remove { gVOt = (DRAROVEL_VPFExecAddPartEvent)(System.Delegate.Remove(gVOt, value)); }
		}

		// <summary>
		// Event raised every time a new point is read in readLayer
		// </summary>
		// <param name="_x">longitude</param>
		// <param name="_y">latitude</param>
		// <param name="_z">z coordinate</param>
		// <param name="_m">m coordinate</param>
		public event DRAROVEL_VPFExecAddCoordEvent AddCoordEvent
		{
			add { XVOo = (DRAROVEL_VPFExecAddCoordEvent)(System.Delegate.Combine(XVOo, value)); }
			remove { XVOo = (DRAROVEL_VPFExecAddCoordEvent)(System.Delegate.Remove(XVOo, value)); }
		}

		// <summary>
		// Event raised every time a new attribute lis read in readLayer
		// </summary>
		// <param name="_attrName">name of an atribute</param>
		// <param name="_atrValue">value of an atribute</param>
		public event DRAROVEL_VPFExecAddAttrEvent AddAttrEvent
		{
			add { rVOr = (DRAROVEL_VPFExecAddAttrEvent)(System.Delegate.Combine(rVOr, value)); }
			remove { rVOr = (DRAROVEL_VPFExecAddAttrEvent)(System.Delegate.Remove(rVOr, value)); }
		}

		// <summary>
		// Event raised every time a new layer is read in readAll (mainly for displaying progress info).
		// </summary>
		// <param name="_table">category name from which a layer will be read</param>
		// <param name="_layerName">name of a layer to be read</param>
		public event DRAROVEL_VPFExecSetLayerEvent SetLayerEvent
		{
			add { hVOA = (DRAROVEL_VPFExecSetLayerEvent)(System.Delegate.Combine(hVOA, value)); }
			remove { hVOA = (DRAROVEL_VPFExecSetLayerEvent)(System.Delegate.Remove(hVOA, value)); }
		}
	}
}
