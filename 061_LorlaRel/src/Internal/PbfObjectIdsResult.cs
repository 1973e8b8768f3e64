/*
 * Decodes an object-ids message into a name, a nested Mif object and a list of unsigned ids,
 * giving the base class first claim on each field. The constructor creates the Mif and the list,
 * smso fills them field by field, and Destroy frees both. The accessors return those same objects,
 * not copies.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
	internal class PbfObjectIdsResult : FeatureServiceMessage {


	#region private variables
		internal const int NAME_FIELD = 1;
		internal const int DATA_FIELD = 2;
		internal const int IDS_FIELD = 3;
		private string fName;
		private Mif fData;
		private TList<ulong> fIds;
	#endregion

		protected internal override bool smso(DRAROVEL_GPBReader reader, int field, int wireType) {
			var result = base.smso(reader, field, wireType);
			if(result) return result;
			result = true;
			switch(field) {
				case NAME_FIELD:
					 fName = reader.ReadText();
					break;
				case DATA_FIELD:
					{
						var subReader = reader.CreateSubReader();
						try {
							fData.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case IDS_FIELD:
					// Ids may arrive packed, as one length-delimited block (wire type 2) read
					// varint by varint until the sub-reader's end, or as one varint per field
					// occurrence. Either way they are appended, so repeated occurrences accumulate
					// in fIds.
					if(wireType == 2) {
						var subReader = reader.CreateSubReader();
						try {
							while(subReader.Position < subReader.Size)
								fIds.Add(subReader.readVarUInt64());
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
					}
					else
						fIds.Add(reader.readVarUInt64());
					break;
				default:
					result = false;
					break;
			}
			return result;
		}

		public PbfObjectIdsResult() {
			mbd.rbKt();
			fData = new Mif();
			fIds = new TList<ulong>();
		}

		public virtual void Destroy() {
			var obj = (object)(fData);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fData = (Mif)(obj);
			obj = (object)(fIds);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fIds = (TList<ulong>)(obj);
		}

		public Mif Data() {
			return fData;
		}

		public string Name() {
			return fName;
		}

		public TList<ulong> Ids() {
			return fIds;
		}


	}
}
