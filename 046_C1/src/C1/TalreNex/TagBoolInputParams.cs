namespace C1.TalreNex
{
	/// <summary>
	/// Input parameters for bool tags input
	/// </summary>
    internal class TagBoolInputParams : TagInputParams
	{
        public TagBoolInputParams() : base()
		{
		}

		#region Base class overrides -------------------------------------------
		/// <summary>
		/// There are no settings for yes/no input, so this only forwards to the base class; it
		/// stays so that CreateCopy works the same as for the other types.
		/// </summary>
		public override void AssignFrom(TagInputParams from)
		{
			base.AssignFrom (from);
        }
        #endregion
    }
}
