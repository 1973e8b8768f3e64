using System;
using System.Diagnostics;

namespace VELVATEC.Roadsoft.Core
{
	/// <summary>
	/// A simple structure to wrap a set of information that will uniquely identify a module.
	/// Encapsulates a FeatureID, a PRNumber and a FeatureGUID.
	/// </summary>
	public class ModuleInfo
	{
		public ModuleInfo() : this( EmptyFeatureID, EmptyPRNo, Guid.Empty )
		{
		}

		public ModuleInfo( int featureID ) : this( featureID, EmptyPRNo, Guid.Empty )
		{
		}

		public ModuleInfo( Guid featureGUID ) : this(EmptyFeatureID, EmptyPRNo, featureGUID)
		{
		}

		public ModuleInfo( int featureID, int prNo ) : this( featureID, prNo, Guid.Empty )
		{
		}

		/// <summary>
		/// -1 is the same value as EmptyFeatureID, so only the GUID and PR number are set here.
		/// </summary>
		public ModuleInfo(Guid featureGuid, int prNo)
			: this(-1, prNo, featureGuid)
		{
		}

		/// <summary>
		/// No range checks are made, so negative numbers and Guid.Empty are stored as given.
		/// </summary>
		public ModuleInfo(int featureID, int prNo, Guid featureGUID)
		{
			_FeatureID = featureID;
			_PRNo = prNo;
			_guID = featureGUID;
		}

		/// <summary>
		/// Represents an empty ModuleInfo with empty fields.
		/// </summary>
		public static readonly ModuleInfo Empty = new ModuleInfo();

		/// <summary>
		/// -1 marks an unset feature ID or PR number. Because comparison is by value, any new
		/// ModuleInfo() equals Empty.
		/// </summary>
		public const int EmptyFeatureID = -1;
		public const int EmptyPRNo = -1;

		private int _FeatureID;
		private int _PRNo;
		private Guid _guID;
		private object _ExtraData;

		/// <summary>
		/// ExtraData is not compared by Equals or ==, so two instances with different extra data
		/// still identify the same module.
		/// </summary>
		public object ExtraData
		{
			[DebuggerStepThrough]
			get
			{
				return _ExtraData;
			}
			set
			{
				if ( _ExtraData != value )
				{
					this._ExtraData = value;
				}
			}
		}

		public int FeatureID
		{
			[DebuggerStepThrough]
			get
			{
				return _FeatureID;
			}
			set
			{
				if ( _FeatureID != value )
				{
					_FeatureID = value;
				}                
			}
		}

		public Guid FeatureGUID
		{
			[DebuggerStepThrough]
			get
			{
				return _guID;
			}
			set
			{
				if(_guID != value)
				{
					_guID = value;
				}
			}
		}

		public int PRNo
		{
			[DebuggerStepThrough]
			get
			{
				return _PRNo;
			}
			set
			{
				if ( _PRNo != value )
				{
					_PRNo = value;
				}
			}
		}

		/// <summary>
		/// FeatureID, PRNumber and FeatureGUID uniquely identify an object.
		/// </summary>
		/// <param name="obj"></param>
		/// <returns></returns>
		public override bool Equals( object obj )
		{
			// A non-ModuleInfo argument becomes null through the as cast, so the result is false.
			return Equals(obj as ModuleInfo);
		}

		/// <summary>
		/// FeatureID, PRNumber and FeatureGUID uniquely identify an object.
		/// </summary>
		/// <param name="other"></param>
		/// <returns></returns>
		public bool Equals( ModuleInfo other)
		{
			// PRNo, FeatureID, FeatureGUID.
			return (object) other != null && (
				_PRNo.Equals(other._PRNo) &&
				_guID.Equals(other._guID) &&
				_FeatureID.Equals(other._FeatureID));
		}
		
		/// <summary>
		/// Compares two ModuleInfo's and returns true if they identify the same object.
		/// FeatureID, PRNumber and FeatureGUID uniquely identify an object.
		/// </summary>
		/// <param name="lhs"></param>
		/// <param name="rhs"></param>
		/// <returns></returns>
		[DebuggerStepThrough]
		public static bool operator==( ModuleInfo lhs, ModuleInfo rhs )
		{
			// The object cast compares references and keeps this operator from calling itself. Two
			// nulls are equal, and null never equals an instance.
			if ( (object) lhs == null )
				return (object) rhs == null;

			return lhs.Equals( rhs );
		}

		[DebuggerStepThrough]
		public static bool operator!=( ModuleInfo lhs, ModuleInfo rhs )
		{
			// Defined through == so that null handling matches it.
			return !(lhs == rhs);
		}

		[DebuggerStepThrough]
		public override int GetHashCode()
		{
			return _FeatureID.GetHashCode() ^ _PRNo.GetHashCode() ^ _guID.GetHashCode();
		}

		[DebuggerStepThrough]
		public override string ToString()
		{
			return base.ToString();
		}
	}
}
