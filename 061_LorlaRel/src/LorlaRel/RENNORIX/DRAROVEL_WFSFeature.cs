/*
 * Holds the descriptive fields of one WFS feature type, plus an integer state code and paging
 * counters. Callers move startIndex and readCount through the page methods, and disposal frees the
 * SRS list and the data stream.
 */
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using System.IO;
namespace LorlaRel.RENNORIX
{
	public class DRAROVEL_WFSFeature : DRAROVEL_ObjectDisposable
	{
		internal int state;
		internal int startIndex;
		internal int readCount;
		public string Name;
		public string Title;
		public string Description;
		public string Keywords;
		public string DefaultSRS;
		public LorlaRel.RTL.TStringList OtherSRS;
		public DRAROVEL_Extent WGS84BBox;
		public string MetadataUrl;
		public string ExDescription;
		public string LastUrl;
		public DRAROVEL_Extent LastExtent;
		public string ExtentOrder;
		public System.IO.Stream Data;
		public int HTTPStatus;
		public string NamespaceUrl;
		protected internal override void doDestroy()
		{
			// FreeObject takes a ref object, so each field is copied into a local and cast back
			// afterwards, leaving the field with whatever the call left there.
			object a = OtherSRS;
			LorlaRel.RTL.__Global.FreeObject(ref a);
			OtherSRS = (LorlaRel.RTL.TStringList)a;
			a = Data;
			LorlaRel.RTL.__Global.FreeObject(ref a);
			Data = (System.IO.Stream)a;
			base.doDestroy();
		}

		public DRAROVEL_WFSFeature(){
			OtherSRS = new LorlaRel.RTL.TStringList();
			state = 0;
		}

		public bool IsDataReady(){
			// True when state is 2 or 3. Since IsDataValid is false for state 3, data can be ready
			// yet invalid.
			bool a = state != 2 ? state == 3 : true;
			return a;
		}

		public bool IsDataValid(){
			bool a = !(state == 3);
			return a;
		}

		public void ResetState(){
			state = 0;
		}

		public void ResetDataPage(){
			startIndex = 0;
			readCount = 0;
		}

		public void NextDataPage(int _offset){
			// Offsets add up: calling NextDataPage(100) twice from zero gives StartIndex 200. Only
			// ResetDataPage sets it back to zero.
			startIndex += _offset;
		}

		public void IncreaseDataCount(int _count){
			readCount += _count;
		}

		public int ReadCount{ 
			get
			{
				return readCount;
			}
		}

		public int StartIndex{ 
			get
			{
				return startIndex;
			}
		}
	}
}
