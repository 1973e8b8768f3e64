/*
 * Holds two untyped object references, both null unless passed to the constructor or set later
 * through First and Second, with no equality or copying of its own.
 */
namespace C1.Win.C1ChartBase
{
	internal class ObjectPair
	{
		private object first;
		private object second;

		public object First
		{
			get 
			{ 
				return this.first;
			}
			set
			{
				this.first = value;
			}
		}

        public object Second
        {
			get 
			{ 
				return this.second;
			}
			set
			{
				this.second = value;
			}
        }

		#region Constructors

		public ObjectPair()
		{
			this.first = null;
			this.second = null;
		}

		public ObjectPair(object first, object second)
		{
			this.first = first;
			this.second = second;
		}
		
		#endregion	
	}
}
