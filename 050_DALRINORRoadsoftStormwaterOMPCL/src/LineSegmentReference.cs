using System.ComponentModel;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    /// <summary>
    ///     This class is only used for linear reference definitions from LineLinearReference in regards to the
    ///     Location_LinearReference table. Do not use for any other purpose.
    /// </summary>
    [Table("Locations", "STORM")]
    public class LineSegmentReference : INotifyPropertyChanged
    {
        #region Properties
        /// <summary>
        /// Identifier of this segment. LineLinearReference compares it with StartMilepointPRNo and
        /// EndMilepointPRNo to find the line's ends.
        /// </summary>
        public int PRNo { get; set; }

        /// <summary>
        /// Decimal keeps milepoints exact in base 10, so stored values compare equal without binary
        /// rounding.
        /// </summary>
        public decimal StartMilepoint { get; set; }
        public decimal EndMilepoint { get; set; }

        public int StartMilepointPRNo { get; set; }
        public int EndMilepointPRNo { get; set; }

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
