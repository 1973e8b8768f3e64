namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// An initializer for a logical unit of sql code.  This provides an interface for getting the CreateSqlScript and Name,
	/// while having full control over how those values are derived.
	/// </summary>
	public abstract class SQLInitializer
	{
		private string _CreateSqlScript;
		private bool _IsInitialized;
		private string _Name;

		protected abstract void Initialize();
		public string CreateSqlScript
		{
			get
			{
				EnsureInitialized();
				return _CreateSqlScript;
			}
			protected set { _CreateSqlScript = value; }
		}

		public string Name
		{
			get
			{
				EnsureInitialized();
				return _Name;
			}
			protected set { _Name = value; }
		}

		/// <summary>
		/// Initialization runs at most once per instance, and the flag is set only after Initialize
		/// returns. If it throws, the next access runs it again. The check is not synchronized, so
		/// concurrent first reads can run Initialize twice.
		/// </summary>
		public void EnsureInitialized()
		{
			if (!_IsInitialized)
			{
				Initialize();
				_IsInitialized = true;
			}
		}
	}
}
