using LorlaRel.RTL;

namespace Internal
{
	/// <summary>
    /// Native base class with implementation of internal services.
    /// </summary>
	internal class ThreadClass : LorlaRel.RENNORIX.DRAROVEL_ThreadClass
	{	/// <summary>
		/// Destroy an instance
		/// </summary>
		protected internal override void doDestroy()
        {
            { object obj = storageList; __Global.FreeObject( ref obj ) ; storageList = (LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage>)obj; }
			// The storage list and every storage it holds are freed before the base class is
			// destroyed.
			base.doDestroy();
		}

		/// <summary>
		/// Constructor; initializes all internal structures.
		/// </summary>
        public ThreadClass(
		) : base( ) {
            kQ2.HaEH();
			storageList = new LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage>();
		}



		/// <summary>
		/// Provides storage for each thread.
		/// </summary>
        public LorlaRel.RENNORIX.DRAROVEL_ThreadStorage GetThreadStorage(
		) {
			LockThread();
			LorlaRel.RENNORIX.DRAROVEL_ThreadStorage result;
			try {
                // Every call creates a new storage, even when the same thread calls again.
                result = new LorlaRel.RENNORIX.DRAROVEL_ThreadStorage();
				// The list owns each storage and frees it in doDestroy.
				storageList.Add( result );
			}
			finally {
				// Released in finally so an exception from creating or adding the storage never
				// leaves the thread lock held.
				UnlockThread();
			}

			return result;
		}
		#region Class Intenral filelds
			private LorlaRel.RTL.TObjectList<LorlaRel.RENNORIX.DRAROVEL_ThreadStorage> storageList;
		#endregion //Class Intenral filelds
	}
}
