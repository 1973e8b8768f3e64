/*
 * Models a road segment as a begin and end milepoint pair, in two variants keyed by a PR number or
 * a CS number and exposed through a shared ID property. Setting ID to a different number clears
 * both milepoints, so a range never carries over to another route. The view-model pairs any
 * variant with enable flags for its ID, begin and end inputs.
 */
namespace VELVATEC.Roadsoft.Crash
{
    internal abstract class RoadSegmentModel
    {
        private double _BMP;
        private double _EMP;

        public RoadSegmentModel()
        {
            _BMP = 0.0;
            _EMP = 0.0;
        }

        public RoadSegmentModel(double bmp, double emp)
        {
            _BMP = bmp;
            _EMP = emp;
        }

        /// <summary>
        /// The base class has no identifier: the getter returns 0 and the setter discards the
        /// value, so only subclasses give ID meaning.
        /// </summary>
        public virtual long ID { get { return 0; } set { } }
        public double BMP { get { return _BMP; } set { _BMP = value; } }
        public double EMP { get { return _EMP; } set { _EMP = value; } }

        /// <summary>
        /// Computed on each read rather than stored: BMP 1.5 and EMP 4.0 give 2.5, and an EMP below
        /// BMP gives a negative length.
        /// </summary>
        public double Length { get { return _EMP - _BMP; } }
    }

    internal class RoadSegmentPRModel : RoadSegmentModel
    {
        private long _PRNo;

        public RoadSegmentPRModel()
        {
            _PRNo = 0;
        }

        public RoadSegmentPRModel(long prno, double bmp, double emp) : base(bmp, emp)
        {
            _PRNo = prno;
        }

        public long PRNo { get { return _PRNo; } set { _PRNo = value; } }
        public override long ID
        {
            get
            {
                return _PRNo;
            }
            // A different number resets BMP and EMP to 0.0 before it is stored, so ID 5 with a
            // range of 1.2 to 3.4, set to 7, leaves Length 0. Assigning the same number keeps the
            // range, and setting PRNo directly never resets it.
            set
            {
                if (_PRNo != value)
                {
                    this.BMP = 0.0;
                    this.EMP = 0.0;
                }
                _PRNo = value;
            }
        }
    }

    internal class RoadSegmentCSModel : RoadSegmentModel
    {
        private long _CSNo;

        public RoadSegmentCSModel()
        {
            _CSNo = 0;
        }

        public RoadSegmentCSModel(long csno, double bmp, double emp) : base(bmp, emp)
        {
            _CSNo = csno;
        }

        public long CSNo { get { return _CSNo; } set { _CSNo = value; } }
        public override long ID
        {
            get
            {
                return _CSNo;
            }
            // Same rule as the PR variant: a new CS number clears the milepoints, and the CSNo
            // setter bypasses the reset.
            set
            {
                if (_CSNo != value)
                {
                    this.BMP = 0.0;
                    this.EMP = 0.0;
                }
                _CSNo = value;
            }
        }
    }

    internal class RoadSegmentViewModel
    {
        private RoadSegmentModel _Segment;
        private bool _IDEnabled;
        private bool _BMPEnabled;
        private bool _EMPEnabled;

        /// <summary>
        /// All three flags start false, and this constructor leaves Segment null until it is
        /// assigned.
        /// </summary>
        public RoadSegmentViewModel()
        {
            _IDEnabled = _BMPEnabled = _EMPEnabled = false;
        }

        public RoadSegmentViewModel(RoadSegmentModel seg)
        {
            _Segment = seg;
            _IDEnabled = _BMPEnabled = _EMPEnabled = false;
        }

        public bool IDEnabled { get { return _IDEnabled; } set { _IDEnabled = value; } }
        public bool BMPEnabled { get { return _BMPEnabled; } set { _BMPEnabled = value; } }
        public bool EMPEnabled { get { return _EMPEnabled; } set { _EMPEnabled = value; } }
        public RoadSegmentModel Segment { get { return _Segment; } set { _Segment = value; } }

    }
}
