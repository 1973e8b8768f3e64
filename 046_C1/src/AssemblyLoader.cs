/*
 * Loads one assembly by name and creates objects from its types through reflection, so callers
 * need no compile-time reference to it. Constructors call LoadAssembly. EnsureType resolves a type
 * name against the loaded assembly and caches it in the dictionary that Types wraps in a
 * TypeLookup, and CreateInstanceByName calls EnsureType before reading that cache. Types returns
 * null for any name that has not first passed through EnsureType. Failures in loading, type lookup
 * or construction are rethrown as AssemblyLoadingException, which records this loader's assembly
 * name.
 */
using C1.Reflection;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Security.Policy;
using System.Text.RegularExpressions;

#nullable disable
internal class AssemblyLoader
{
  private Assembly assembly;
  /// <summary>
  /// Cache of resolved types, keyed by the exact name passed to EnsureType; LoadAssembly empties it
  /// whenever an assembly was already loaded.
  /// </summary>
  private Dictionary<string, Type> types;

  public string AssemblyFullName => this.assembly?.FullName;

  public TypeLookup Types => new TypeLookup(this.types);

  public bool IsLoaded => this.assembly != (Assembly) null;

  public AssemblyLoader()
  {
    this.assembly = (Assembly) null;
    this.types = new Dictionary<string, Type>();
  }

  public AssemblyLoader(string assemblyName)
  {
    this.LoadAssembly(assemblyName);
    this.types = new Dictionary<string, Type>();
  }

  public AssemblyLoader(string baseName, Assembly reference)
    : this(baseName, reference.GetName().Name)
  {
  }

  public AssemblyLoader(string baseName, string referenceName)
  {
    // Takes the last run of a dot followed by digits and dots in referenceName as a suffix.
    // Example: "Lib.Win.4.2" gives ".4.2", so baseName "Core" loads "Core.4.2"; with no such run,
    // baseName is loaded unchanged.
    Regex regex = new Regex("\\.[0-9][0-9\\.]*");
    Match match = regex.Matches(referenceName).Cast<Match>().LastOrDefault<Match>();
    string suffix = match != null ? match.Value : string.Empty;
    this.LoadAssembly(baseName + suffix);
    this.types = new Dictionary<string, Type>();
  }

  /// <summary>
  /// Uses the type's public parameterless constructor and wraps any failure; a null type throws
  /// instead of returning null.
  /// </summary>
  public object CreateInstance(Type type)
  {
    if (type != (Type) null)
    {
      try
      {
        object instance = Activator.CreateInstance(type);
        if (instance != null)
          return instance;
      }
      catch (System.Exception ex)
      {
        throw new AssemblyLoadingException(string.Format("Unable to create instance of type: {0}", (object) type.ToString()), this, ex);
      }
    }
    else
      throw new AssemblyLoadingException("Can not create instance of type null.", this);
    return (object) null;
  }

  /// <summary>
  /// Returns null when the name is not found in the assembly. With args, public and non-public
  /// constructors matching the arguments are considered; without args, only the public
  /// parameterless one is.
  /// </summary>
  public object CreateInstanceByName(string typeName, object[] args = null)
  {
    if (this.EnsureType(typeName))
    {
      Type type = this.Types[typeName];
      if (type != (Type) null)
      {
        try
        {
          object instance = (object) null;
          if (args != null)
          {
            BindingFlags bindingAttr = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.CreateInstance;
            instance = Activator.CreateInstance(type, bindingAttr, (Binder) null, args, (CultureInfo) null);
          }
          else
            instance = Activator.CreateInstance(type);
          if (instance != null)
            return instance;
        }
        catch (System.Exception ex)
        {
          throw new AssemblyLoadingException(string.Format("Unable to create instance of type: {0}", (object) typeName), this, ex);
        }
      }
    }
    return (object) null;
  }

  public bool LoadAssembly(string assemblyName)
  {
    // Drops the previous assembly and its cached types first, so they are never served after a
    // reload, even when the new load fails.
    if (this.assembly != (Assembly) null)
    {
      this.assembly = (Assembly) null;
      this.types.Clear();
    }
    try
    {
      this.assembly = Assembly.Load(assemblyName);
    }
    catch (System.Exception ex)
    {
      throw new AssemblyLoadingException(string.Format("Unable to load assembly: {0}", (object) assemblyName), this, ex);
    }
    return this.assembly != (Assembly) null;
  }

  /// <summary>
  /// Names already cached return true without reflection. Assembly.GetType returns null for an
  /// unknown name, which gives false and caches nothing. Throws when no assembly is loaded or the
  /// name is null or empty.
  /// </summary>
  public bool EnsureType(string typeName)
  {
    if (this.assembly != (Assembly) null)
    {
      if (string.IsNullOrEmpty(typeName))
        throw new AssemblyLoadingException("Can not create instance of type null.", this);
      if (this.types.ContainsKey(typeName))
        return true;
      Type type = (Type) null;
      try
      {
        type = this.assembly.GetType(typeName);
      }
      catch (System.Exception ex)
      {
        throw new AssemblyLoadingException(string.Format("Unable to load type: {0}", (object) typeName), this, ex);
      }
      if (type != (Type) null)
      {
        this.types.Add(typeName, type);
        return true;
      }
    }
    else
      throw new AssemblyLoadingException("Assembly is not loaded.", this);
    return false;
  }
}
