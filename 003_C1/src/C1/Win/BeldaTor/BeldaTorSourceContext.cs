/*
 * Empty abstract base type that only derived classes can instantiate.
 */
namespace C1.Win.BeldaTor
{
	#region Other Interfaces
	public abstract class BeldaTorSourceContext
	{
		protected BeldaTorSourceContext()
		{
		}
	}
	#endregion
}
