/*
 * Base for lookup values that carry an Inactive flag, whose name and abbreviation follow the
 * description and share its length limit. Create, Update and Delete go through
 * SharedDAL.OM.InactiveLookup; Create and Delete then refresh the lookup, while Update does not.
 */
using System;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public abstract class InactiveLookupValue : EnhancedLookupValue
    {
        /// <summary>
        /// The leading space lets this be appended to a query. Undefined sorts last, Unknown just
        /// before it, and the rest by description, so Gravel, Unknown, Asphalt, Undefined come out
        /// as Asphalt, Gravel, Unknown, Undefined.
        /// </summary>
        public const String DEFAULT_ORDERING = " ORDER BY CASE WHEN [Description] = 'Undefined' THEN 2 ELSE 1 END, CASE WHEN [Description] = 'Unknown' THEN 2 ELSE 1 END, [Description]";

        private Boolean _Inactive;

        [Browsable(false)]
        public override String Name { get { return base.Name; } set { base.Name = value; } }
        [Browsable(false)]
        public override String Abbreviation { get { return base.Abbreviation; } set { base.Abbreviation = value; } }

        public override Int32 NameMaxLength
        {
            get { return this.DescriptionMaxLength; }
        }

        public override Int32 AbbreviationMaxLength
        {
            get { return this.DescriptionMaxLength; }
        }

        [Browsable(false)]
        public Boolean Inactive
        {
            get { return this._Inactive; }
            set
            {
                // Change notification fires only on an actual change of value.
                if (this._Inactive != value)
                {
                    this._Inactive = value;
                    this.OnPropertyChanged("Inactive");
                }
            }
        }

        /// <summary>
        /// The description fills the name, abbreviation and description alike.
        /// </summary>
        protected InactiveLookupValue(Int32 id, String desc, Boolean inactive)
            : base(id, desc, desc, desc, true)
        { Inactive = inactive; }

        protected InactiveLookupValue(Int32 id, String desc)
            : base(id, desc, desc, desc, true)
        { Inactive = false; }

        protected InactiveLookupValue()
        { Inactive = false; }

        public InactiveLookupValue Create()
        {
            // The ID comes from the insert and is stored before the refresh.
            int id = SharedDAL.OM.InactiveLookup.Create(this);
            this.ID = id;
            RefreshLookup();
            return this;
        }
        public void Delete()
        {
            SharedDAL.OM.InactiveLookup.Delete(this);
            this.RefreshLookup();
        }
        public void Update()
        {
            SharedDAL.OM.InactiveLookup.Update(this);
        }

        public override bool IsBlank()
        {
            // Description must be non-null here; only an empty one counts as blank.
            return Description.Length <= 0;
        }

        public override bool IsTooLong()
        {
            return Description.Length > DescriptionMaxLength || Abbreviation.Length > AbbreviationMaxLength;
        }
    }
}
