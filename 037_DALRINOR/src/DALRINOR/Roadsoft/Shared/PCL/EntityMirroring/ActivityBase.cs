/*
 * Base for dated activity records: it keeps an occurrence date at day precision, orders items
 * newest first by default, and lets derived types raise a delete request through
 * OnDeleteRequested. T is the derived type itself.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public abstract class ActivityBase<T> : BaseModel<T>, IRoadsoftActivity<T> 
        where T : ActivityBase<T>, IRoadsoftActivity<T>, new()
    {
        private DateTime _OccurrenceDate = DateTime.Today;

        protected ActivityBase(DBSet<T> dbSet, IModuleSettingsPortable moduleSettings) : base(dbSet, moduleSettings)
        {
        }

        // Notice these are done here, not in base model, so as to conform with entity mirroring [RouteObjectAttribute]
        [Column("OccurrenceDate", SqlDbType.DateTime)]
        [DisplayName("Date")]
        [Range(typeof(DateTime),"1/1/1753", "12/31/9999")]
        public virtual DateTime OccurrenceDate
        {
            get { return _OccurrenceDate; }
            set
            {
                // Only the day is stored, so a value at 14:30 reads back as midnight, and two
                // activities on one day compare equal.
                _OccurrenceDate = value.Date;
                OnPropertyChanged("OccurrenceDate");
                OnPropertyChanged("DisplayValue");
            }
        }

        public event EventHandler<ForeignObjectActionRequestEventArgs<T>> DeleteRequested;

        public virtual IEnumerable<T> DefaultOrder(IEnumerable<T> items)
        {
            // Sorts descending by date; OrderByDescending is stable, so same-day items keep their
            // input order.
            return items.OrderByDescending(t => t.OccurrenceDate);
        }

        protected virtual void OnDeleteRequested(ForeignObjectActionRequestEventArgs<T> e)
        {
            DeleteRequested?.Invoke(this, e);
        }
    }
}
