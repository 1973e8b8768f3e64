/*
 * Maps types to names and back through a two-column table of Type and name; each lookup returns
 * the first matching row, or null.
 */
using System;

internal class TypeNameMap : ITypeNameResolver {
	object[,] table = null;
	public TypeNameMap(object[,] table) {
		this.table = table;
	}

	public string TypeToString(object value) {
		for(int i = table.GetLowerBound(0); i <= table.GetUpperBound(0); i++) {
			// Matches only the exact runtime type, so a subclass finds no row.
			if(((Type)table[i, 0]).Equals(value.GetType())) {
				return (string)table[i, 1];
			}
		}
		return null;
	}

	public Type StringToType(string classname) {
		for(int i = table.GetLowerBound(0); i <= table.GetUpperBound(0); i++) {
			if((string)table[i, 1] == classname) {
				return (Type)table[i, 0];
			}
		}
		return null;
	}
}
