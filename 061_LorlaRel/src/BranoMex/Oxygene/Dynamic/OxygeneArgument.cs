/*
 * Holds an OxygeneArgumentMode fixed at construction and exposes it read-only through Mode.
 */
using global::System;


namespace BranoMex.Oxygene.Dynamic
{
	public class OxygeneArgument
	{
		private OxygeneArgumentMode fMode;
		public OxygeneArgument(OxygeneArgumentMode aMode) 
		{
			fMode = aMode;
		}

		public OxygeneArgumentMode Mode
		{
			get
			{
				return fMode;
			}
		}
	}
}
