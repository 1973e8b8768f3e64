namespace C1.Win.BeldaTor
{
	public partial class BeldaTor
	{
		/// <summary>
		/// Gets or sets the most pages that <see cref="Generate"/> keeps; 0 keeps all.
		/// </summary>
		public int MaxPages { get; set; }
	}
}
