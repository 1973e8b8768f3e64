using System.Windows;
using System.Diagnostics.CodeAnalysis ;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RTL
{
    /// <summary>
    /// System wrapper (.NET <see cref="System.Windows"/>).
    /// </summary>
    public static class SystemUnit
    {

    }

}
