namespace LorlaRel.RENNORIX.PVL
{
	public static partial class __Global
	{
		/// <summary>
		/// Default caption of a new grid column, written from the grid's use (a column made by
		/// ColumnsCount or AddColumn gets it from its index): the column number as text.
		/// </summary>
		/// <param name="_index">index of the column; 0 is the row header</param>
		/// <returns>caption</returns>
		internal static string CNWQ( int _index )
		{
			return LorlaRel.RTL.__Global.IntToStr( _index ) ;
		}
	}
}
