/*
 * Pairs a flag with a parameter list built fresh and filled from the given source, not the passed
 * instance.
 */
namespace Internal {
	internal class ParamsListEntry {
		public LorlaRel.RENNORIX.DRAROVEL_ParamsList Params;

		public bool Flag;

		public ParamsListEntry(LorlaRel.RENNORIX.DRAROVEL_ParamsList source, bool flag) {
			Params = new LorlaRel.RENNORIX.DRAROVEL_ParamsList();
			Params.Assign(source);
			Flag = flag;
		}
	}
}
