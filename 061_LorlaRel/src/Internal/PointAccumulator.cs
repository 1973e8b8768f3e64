/*
 * Sums 3D points so TryGetAverage can report their mean, along with the first nonzero tag passed
 * to Add.
 */
namespace Internal {
	internal class PointAccumulator {
		public int Count;

		public double SumX;

		public double SumY;

		public double SumZ;

		public uint FirstTag;

		public PointAccumulator() {
			Count = 0;
			SumX = 0.0;
			SumY = 0.0;
			SumZ = 0.0;
			FirstTag = 0;
		}

		public void Add(LorlaRel.RENNORIX.DRAROVEL_Point3D point, uint tag) {
			SumX += point.X;
			SumY += point.Y;
			SumZ += point.Z;
			// A tag of 0 counts as unset, so zero tags are skipped; e.g. tags 0, 5, 7 keep 5.
			if (FirstTag == 0) {
				FirstTag = tag;
			}
			Count++;
		}

		public bool TryGetAverage(ref LorlaRel.RENNORIX.DRAROVEL_Point3D point, ref uint tag) {
			bool result;
			// With nothing added it returns false and leaves point and tag untouched, avoiding
			// division by zero.
			if (Count > 0) {
				point.X = SumX / (double)Count;
				point.Y = SumY / (double)Count;
				point.Z = SumZ / (double)Count;
				tag = FirstTag;
				result = true;
			} else {
				result = false;
			}
			return result;
		}
	}
}
