using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    /// <summary>
    ///     This class is only used for linear reference definitions in application. Use PRNo in all references to database.
    /// </summary>
    public class LineLinearReference : INotifyPropertyChanged
    {
        #region Properties

        /// <summary>
        /// Get-only, so it always exists; callers clear or add to it instead of replacing it.
        /// StartPRNo and EndPRNo return the first segment whose PRNo equals its own
        /// StartMilepointPRNo or EndMilepointPRNo, so the order of the segments matters.
        /// </summary>
        public ObservableCollection<LineSegmentReference> ReferenceSegments { get; } = new ObservableCollection<LineSegmentReference>();

        /// <summary>
        ///     The startpoint of the line should always be the smallest milepoint value
        /// </summary>
        public int StartPRNo => ReferenceSegments.Where(lsr => lsr.PRNo == lsr.StartMilepointPRNo).Select(lsr => lsr.PRNo).FirstOrDefault();

        /// <summary>
        ///     The endpoint of the line should always be the largest milepoint value
        /// </summary>
        public int EndPRNo => ReferenceSegments.Where(lsr => lsr.PRNo == lsr.EndMilepointPRNo).Select(lsr => lsr.PRNo).FirstOrDefault();
        #endregion

        #region Methods

        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void OnPropertyChanged(
            [System.Runtime.CompilerServices.CallerMemberName] string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
