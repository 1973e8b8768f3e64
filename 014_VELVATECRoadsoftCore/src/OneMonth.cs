/*
 * Holds one month's name and seven decimal weekday factors, Sunday through Saturday. Each property
 * raises PropertyChanged only when its value actually changes, and DisplayName gives each factor a
 * short day label. The constructor writes the fields directly, so building an instance raises no
 * events.
 */
using System;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Drawing.Design;
using System.Runtime.CompilerServices;

using DALRINOR.Common.Extensions.PCL;

using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core
{
    internal class OneMonth : INotifyPropertyChanged
	{
		private string _Month;
		private decimal _SunFactor;
		private decimal _MonFactor;
		private decimal _TueFactor;
		private decimal _WedFactor;
		private decimal _ThuFactor;
		private decimal _FriFactor;
		private decimal _SatFactor;

		/// <summary>
		/// The event's backing field is excluded from serialization, so subscribers are not
		/// serialized with the object.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		public OneMonth(string Month, decimal SunFactor, decimal MonFactor, decimal TueFactor, decimal WedFactor, decimal ThuFactor, decimal FriFactor, decimal SatFactor)
		{
			_Month = Month;
			_SunFactor = SunFactor;
			_MonFactor = MonFactor;
			_TueFactor = TueFactor;
			_WedFactor = WedFactor;
			_ThuFactor = ThuFactor;
			_FriFactor = FriFactor;
			_SatFactor = SatFactor;
		}

		public string Month
		{
			get
			{
				return _Month;
			}

			set
			{
				// Setting the current value again raises nothing; decimal equality is by value, so
				// changing 1.0 to 1.00 raises no event.
				if (_Month != value)
				{
					_Month = value;
					OnPropertyChanged("Month");
				}
			}
		}

		/// <summary>
		/// The DisplayName attribute shows this factor under the label "Sun" rather than its
		/// property name.
		/// </summary>
		[DisplayName("Sun")]
		public decimal SunFactor
		{
			get
			{
				return _SunFactor;
			}

			set
			{
				if (_SunFactor != value)
				{
					_SunFactor = value;
					OnPropertyChanged("SunFactor");
				}
			}
		}

		[DisplayName("Mon")]
		public decimal MonFactor
		{
			get
			{
				return _MonFactor;
			}

			set
			{
				if (_MonFactor != value)
				{
					_MonFactor = value;
					OnPropertyChanged("MonFactor");
				}
			}
		}

		[DisplayName("Tue")]
		public decimal TueFactor
		{
			get
			{
				return _TueFactor;
			}

			set
			{
				if (_TueFactor != value)
				{
					_TueFactor = value;
					OnPropertyChanged("TueFactor");
				}
			}
		}

		[DisplayName("Wed")]
		public decimal WedFactor
		{
			get
			{
				return _WedFactor;
			}

			set
			{
				if (_WedFactor != value)
				{
					_WedFactor = value;
					OnPropertyChanged("WedFactor");
				}
			}
		}

		[DisplayName("Thu")]
		public decimal ThuFactor
		{
			get
			{
				return _ThuFactor;
			}

			set
			{
				if (_ThuFactor != value)
				{
					_ThuFactor = value;
					OnPropertyChanged("ThuFactor");
				}
			}
		}

		[DisplayName("Fri")]
		public decimal FriFactor
		{
			get
			{
				return _FriFactor;
			}

			set
			{
				if (_FriFactor != value)
				{
					_FriFactor = value;
					OnPropertyChanged("FriFactor");
				}
			}
		}

		[DisplayName("Sat")]
		public decimal SatFactor
		{
			get
			{
				return _SatFactor;
			}

			set
			{
				if (_SatFactor != value)
				{
					_SatFactor = value;
					OnPropertyChanged("SatFactor");
				}
			}
		}

		protected virtual void OnPropertyChanged(string propertyName)
		{
			// The handler is copied to a local first, so an unsubscribe between the null check and
			// the call cannot cause a null reference.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}
}
