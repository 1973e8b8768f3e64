/*
 * Holds a point's linear reference: a number and a milepoint, each mapped to a database column by
 * its Column attribute. Setting PRNo or Milepoint raises PropertyChanged for that property, but
 * the auto-property above them raises no notification.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.ComponentModel;
using System.Data;
using System.Runtime.CompilerServices;

namespace DALRINOR.Roadsoft.Stormwater.OM.PCL
{
    public class PointLinearReference : INotifyPropertyChanged
    {
        #region event: INotifyPropertyChanged.PropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// CallerMemberName fills propertyName with the calling setter's name, so setters pass
        /// nothing; with no subscribers the null-conditional call does nothing.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName] string propertyName = null)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion

        #region PR
        public PR PR { get; set; }
        #endregion

        #region PRNo [int]
        private int _PRNo;

        [Column("PRNo", SqlDbType.Int)]
        public int PRNo
        {
            get => _PRNo;
            // Notifies even when the new value equals the old one, since no comparison is made.
            set { _PRNo = value; OnPropertyChanged(); }
        }
        #endregion

        #region Milepoint [decimal]
        private decimal _Milepoint;

        [Column("Milepoint", SqlDbType.Decimal)]
        public decimal Milepoint
        {
            get => _Milepoint;
            set { _Milepoint = value; OnPropertyChanged(); }
        }
        #endregion
    }
}
