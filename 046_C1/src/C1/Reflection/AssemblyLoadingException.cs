/*
 * Exception raised by AssemblyLoader. Both constructors copy the loader's loaded assembly full
 * name into Assembly, which is null when the failure came from loading the assembly itself.
 */
using C1.Reflection;
using System;

#nullable disable
namespace C1.Reflection
{
  public sealed class AssemblyLoadingException : Exception
  {
    internal AssemblyLoadingException(string message, AssemblyLoader loader)
      : base(message)
    {
      this.Assembly = loader.AssemblyFullName;
    }

    internal AssemblyLoadingException(string message, AssemblyLoader loader, Exception innerException)
      : base(message, innerException)
    {
      this.Assembly = loader.AssemblyFullName;
    }

    public string Assembly { get; private set; }
  }
}
