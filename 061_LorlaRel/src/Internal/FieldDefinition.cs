using LorlaRel.RENNORIX;

namespace Internal {
	/// <summary>
	/// Pairs a field name with its LorlaRel field type.
	/// </summary>
	internal struct FieldDefinition
	{
		internal string Name ;
		internal LorlaRel.RENNORIX.DRAROVEL_FieldType FieldType ;
	}
}
