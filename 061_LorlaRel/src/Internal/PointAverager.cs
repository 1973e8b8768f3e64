/*
 * Sums the coordinates of added 3D points and counts them, then gives their mean along with the
 * first nonzero uid added; call Add per point, then GetAverage.
 */
using LorlaRel.RENNORIX;

namespace Internal {
    internal class PointAverager {
        public int Count;
        public double SumX;
        public double SumY;
        public double SumZ;
        public uint FirstUid;

        public PointAverager(
        ) {
            NwqNBxiFuQJDlWTAga.BIBNCcqC5BkmXE4AJi.d2ZykOUE5VSCGYjDFD();
            Lnx.NKhY();
            Count = 0;
            SumX = 0;
            SumY = 0;
            SumZ = 0;
            FirstUid = 0;
        }

        public void Add(
           DRAROVEL_Point3D point,
           uint uid
        ) {
            SumX += point.X;
            SumY += point.Y;
            SumZ += point.Z;
            // Zero marks that no uid is stored yet, so leading uids of 0 are skipped and the first
            // nonzero one is kept.
            if( FirstUid == 0 )
                FirstUid = uid;
            ++Count;
        }

        public bool GetAverage(
           ref DRAROVEL_Point3D point,
           ref uint uid
        ) {
            // With no points nothing is written and false returns; otherwise two points (0,0,0)
            // and (2,4,6) give (1,2,3).
            if( Count > 0 ) {
                point.X = SumX / Count;
                point.Y = SumY / Count;
                point.Z = SumZ / Count;
                uid = FirstUid;
                return true;
            } else
                return false;
        }

    }
}
