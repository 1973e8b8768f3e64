namespace DALRINOR.Common.PCL.UtilityTypes
{
	/// <summary>
	/// Three values kept together.
	/// </summary>
	public class Triple<T1, T2, T3>
	{
		/// <summary>
		/// All three values stay settable. Equality is the reference equality inherited from
		/// object.
		/// </summary>
		public Triple(T1 first, T2 second, T3 third)
		{
			First = first;
			Second = second;
			Third = third;
		}

		public T1 First { get; set; }

		public T2 Second { get; set; }

		public T3 Third { get; set; }
	}
}
