namespace LorlaRel.RENNORIX
{
/// <summary>
/// Defines a token
/// </summary>
	internal struct T_Token {
		/// <summary>
		/// Token type.
		/// </summary>
		public T_TokenType SubType;
		/// <summary>
		/// number.
		/// </summary>
		public object Value;
	} //~T_Token
 #region static
   #endregion

}// namespace LorlaRel.RENNORIX
