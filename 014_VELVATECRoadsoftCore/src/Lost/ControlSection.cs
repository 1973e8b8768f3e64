using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// A control section as a path a user picks a location on: its number and the PR it runs along.
    /// </summary>
    public class ControlSection : RoadPath
    {
        /// <summary>The control section that stands for "no control section".</summary>
        public static readonly ControlSection Empty = new ControlSection(0, 0);

        private readonly int _ControlSection;

        public ControlSection(int controlSection, int prNo)
        {
            _ControlSection = controlSection;
            PRNo = prNo;
        }

        /// <summary>The control section's number.</summary>
        public override int Number => _ControlSection;

        /// <summary>The PR the control section runs along (0 where none is known).</summary>
        public override int PRNo { get; protected set; }

        public override RoadPath EmptyPath => Empty;

        public override string ToString()
        {
            return _ControlSection.ToString();
        }
    }
}
