/*
 * Route-number entity mapped read-only to PRName_View. It carries a number and a name. Equality
 * and hashing use only the number, so two instances with different names but the same number count
 * as equal. Implicit conversions to and from int let callers pass plain numbers where a PR is
 * expected. NoPRNo and Empty are shared sentinels: NoPRNo has number 0 and Empty has number -1.
 * RetrivePRs hands bulk reads to the shared DAL.
 */
using System;
using System.Data;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL.EntityMirroring;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	[Table("PRName_View", "dbo", IncludeCustomFieldsTable = false, IncludeSettingsTable = false, InitializeDBContext = false)]
	[TableInitialization(ReadDataOnly = true, SkipSchemaChanges = true)]
	public class PR: VELVATEC.Roadsoft.Shared.OM.RoadPath, IEquatable<int>, IEquatable<PR>, INotifyPropertyChanged, IEntityModel, IShapeGroup
	{
		/// <summary>The route numbers with the given IDs, as the shared DAL reads them.</summary>
		public static System.Collections.Generic.IEnumerable<PR> RetrivePRs(System.Collections.Generic.IEnumerable<int> ids) => SharedDAL.OM.PR.RetrivePRs(ids);

		/// <summary>
		/// Marks an unset route. The parameterless constructor and the PR-to-int conversion of null
		/// both give -1.
		/// </summary>
		public static readonly int NULL_PRNo = -1;
		public const int NO_PRNO = 0;
		public const string NO_PRNO_NAME = " Not on PR";
		/// <summary>
		/// Shared instance for number 0, returned by IShapeGroup.Default.
		/// </summary>
		public static readonly PR NoPRNo = new PR(NO_PRNO, NO_PRNO_NAME);
		/// <summary>
		/// Number -1 with an empty name. It is returned by EmptyPath.
		/// </summary>
		public static readonly PR Empty = new PR();

		/// <summary>The PR number.</summary>
		public override int Number => _PRNo;
		/// <summary><see cref="Empty"/>.</summary>
		public override VELVATEC.Roadsoft.Shared.OM.RoadPath EmptyPath => Empty;

		[Column("FullName", SqlDbType.VarChar, 255)]
		[Browsable(false)]
		[Display(Order = 1)]
		public string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

		[Key]
		[Column("PRNo", SqlDbType.Int)]
		[Browsable(false)]
		[Display(Order = 0)]
		public override int PRNo
		{
			get { return _PRNo; }
			protected set { _PRNo = value; }
		}

		//All casts implicit is deliberate here
		public static implicit operator int(PR pr) { return pr != null ? pr._PRNo : -1; }
		/// <summary>
		/// Each conversion builds a new instance. For example, 0 becomes a PR named " Not on PR",
		/// and 5 becomes PR 5 with an empty name.
		/// </summary>
		public static implicit operator PR(int prno) { return new PR(prno, prno == NO_PRNO ? NO_PRNO_NAME : String.Empty); }

		public PR() : this(PR.NULL_PRNo, String.Empty) { }

		public PR(int prno)
			: this(prno, String.Empty)
		{ }

		public PR(int prno, string name)
		{
			_PRNo = prno;
			_Name = name;
		}
		
		#region INotifyPropertyChanged Members

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;
		protected virtual void OnPropertyChanged(string propertyName)
		{
			if (this.PropertyChanged != null) { this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName)); }
		}

		#endregion

		#region IEquatable<PR> Members

		public override bool Equals(object obj)
		{
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// An exact type match is required here, so a subclass instance never equals a PR
			// through this overload. Equals(PR) compares only the numbers.
			if (obj.GetType() != this.GetType()) return false;
			return Equals((PR)obj);
		}

		public bool Equals(PR other)
		{
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return (_PRNo == other._PRNo);
		}

		public bool Equals(int other)
		{
			if (ReferenceEquals(null, other))
				return false;

			return _PRNo == other;
		}

		public static bool operator ==(PR lhs, PR rhs)
		{
			// Two nulls are equal. A null on the left side against a non-null value gives false
			// without calling Equals.
			if (ReferenceEquals(null, lhs)) return ReferenceEquals(null, rhs);
			return lhs.Equals(rhs);
		}

		public static bool operator !=(PR lhs, PR rhs)
		{
			return !(lhs == rhs);
		}

		public override int GetHashCode()
		{
			// The hash is the number itself, which matches Equals. Changing PRNo through ID after
			// the instance is stored in a hashed collection moves it to a different bucket.
			return _PRNo;
		}
		#endregion

		#region Overrides
		public override string ToString()
		{
			// Only positive numbers produce text. For example, 12 with name "Elm" gives "12 :
			// Elm", while 0 and -1 give an empty string.
			if (_PRNo > 0)
				return String.Format("{0} : {1}", _PRNo.ToString(), _Name);
			else
				return String.Empty;
		}
		#endregion

		[Browsable(false)]
		[DisplayName("PRNo")]
		public int DisplayNumber
		{
			get { return _PRNo; }
		}
		[DisplayName("Road Name")]
		[Display(Order=1)]
		public string DisplayName
		{
			get { return _Name; }
		}

		public void DatabaseStateInitialized()
		{

		}

		[Browsable(false)]
		public bool IsDatabaseStateInitialized { get; protected set; }

		[DisplayName("PRNo")]
		[Display(Order=0)]
		public int ID { get { return PRNo; } set { PRNo = value; } }

		[Browsable(false)]
		IShapeGroup IShapeGroup.Default
		{
			// Always the shared NoPRNo instance, never this one.
			get { return PR.NoPRNo; }
		}

		private string _Name;
		private int _PRNo;

		[Browsable(false)]
		public string Guid { get; set; }
	}
}
