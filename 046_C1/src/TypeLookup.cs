/*
 * Read-only name-to-Type lookup over a dictionary it stores by reference, not a copy; unknown
 * names give null instead of throwing.
 */
using System;
using System.Collections.Generic;

#nullable disable
internal class TypeLookup
{
  private Dictionary<string, Type> types;

  public TypeLookup(Dictionary<string, Type> types) => this.types = types;

  public Type this[string name]
  {
    get => !this.types.ContainsKey(name) ? (Type) null : this.types[name];
  }
}
