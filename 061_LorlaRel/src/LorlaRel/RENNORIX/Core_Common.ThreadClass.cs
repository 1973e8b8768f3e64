namespace LorlaRel.RENNORIX
{
	using LorlaRel.RTL;

	/// <summary>
	/// Base thread class supporting basic synchronization.
	/// </summary>
	public class DRAROVEL_ThreadClass : DRAROVEL_ObjectDisposable
	{
		/// <summary>
		/// One critical section per object; the subclasses wrap every access to their list in
		/// LockThread and UnlockThread inside try/finally.
		/// </summary>
		internal LorlaRel.RTL.TCriticalSection threadLock;

		/// <summary>
		/// Acquire object lock.
		/// </summary>
		public void LockThread()
		{
			threadLock.Enter() ;
		}

		/// <summary>
		/// Release object lock.
		/// </summary>
		public void UnlockThread()
		{
			threadLock.Leave() ;
		}

		/// <summary>
		/// <inheritdoc/>
		/// </summary>
		protected internal override void doDestroy()
		{
			{ object obj = threadLock; LorlaRel.RTL.__Global.FreeObject(ref obj); threadLock = (LorlaRel.RTL.TCriticalSection)obj; }

			base.doDestroy();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public DRAROVEL_ThreadClass()
		{
			threadLock = new LorlaRel.RTL.TCriticalSection();
		}
	}
}
