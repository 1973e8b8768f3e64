/*
 * Decodes an extent-and-count message. Each field goes to the base class first; if the base class
 * declines it, field 1 is read through a nested sub-reader into the xik object the constructor
 * creates, and field 2 is read as an unsigned varint. Destroy frees the xik.
 */
using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace Internal {
	internal class PbfExtentCountResult : FeatureServiceMessage {


	#region private variables
		internal const int EXTENT_FIELD = 1;
		internal const int COUNT_FIELD = 2;
		private xik fExtent;
		private ulong fCount;
	#endregion

		/// <summary>
		/// Returns true when the base class or this switch consumed the field; field numbers it
		/// does not know give false.
		/// </summary>
		protected internal override bool smso(DRAROVEL_GPBReader reader, int field, int wireType) {
			var result = base.smso(reader, field, wireType);
			if(result) return result;
			result = true;
			switch(field) {
				case EXTENT_FIELD:
					{
						var subReader = reader.CreateSubReader();
						// The sub-reader is freed in finally, so it is released even when reading
						// the extent throws.
						try {
							fExtent.Read(subReader);
						}
						finally {
							var obj = (object)(subReader);
							LorlaRel.RTL.__Global.FreeObject(ref obj); subReader = (DRAROVEL_GPBReader)(obj);
						}
						break;
					}

				case COUNT_FIELD:
					fCount = reader.readVarUInt64();
					break;
				default:
					result = false;
					break;
			}
			return result;
		}

		public PbfExtentCountResult() {
			mbd.rbKt();
			fExtent = new xik();
		}

		public virtual void Destroy() {
			var obj = (object)(fExtent);
			LorlaRel.RTL.__Global.FreeObject(ref obj); fExtent = (xik)(obj);
		}

		public xik Extent { get { return fExtent; } }
		public ulong Count { get { return fCount; } }

	}
}
