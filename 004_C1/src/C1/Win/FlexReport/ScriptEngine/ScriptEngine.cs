// Stand-in: the report script engine itself (parser and evaluator) is not in this tree. Only the
// names that the token table and the script value interfaces use stand here.
namespace C1.Win.FlexReport.ScriptEngine
{
	/// <summary>
	/// A value that scripts can read.
	/// </summary>
	interface IValueProvider
	{
	}

	/// <summary>
	/// The engine that evaluates report scripts and expressions.
	/// </summary>
	class ScriptEngine
	{
	}
}
