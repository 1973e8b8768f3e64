/*
 * Declares a four-member enum for equal, less-than, greater-than and not-equal relationships.
 */
using System.Windows.Forms;

namespace LorlaRel.RTL
{
	/// <summary>
	/// TVariantRelationship.
	/// </summary>
	public enum TVariantRelationship
	{
		vrEqual,

		vrLessThan,

		vrGreaterThan,

		vrNotEqual
	}
}
//==================================== END =====================================
