namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// A function of the SQL parser (T_FunctionList, T_FunctionParser): takes the argument list and
    /// the number of arguments given, returns the result value.
    /// </summary>
    internal delegate object T_FunctionDelegate( object[] _arg, int _count ) ;
}
