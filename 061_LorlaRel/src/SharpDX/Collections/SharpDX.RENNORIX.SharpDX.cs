using System;

#region SharpDX.Collections

namespace SharpDX.Collections {
	/// <summary>
	/// This is the class used by the NotifiyCollection to send the event
	/// </summary>
	public class ObservableCollectionEventArgs<T> : EventArgs {
		/// <summary>
		/// This is the collection changed event arg constructor
		/// </summary>
		/// <param name="item">This param is the item that have been added or removed to the collection</param>
		public ObservableCollectionEventArgs(T item) {
			Item = item;
		}
		/// <summary>
		/// This is the item that have been added or removed to the collection
		/// </summary>
		public T Item { get; private set; }
	}
}
#endregion //SharpDX.Collections

#region SharpDX

namespace SharpDX {
  using SharpDX.Serialization;

  /// <summary>
  /// System.Bool is 1 byte long (bool type from C#), this struct is similar to bool from C/C++ and BOOL from C# p/invoke. It is 4 bytes long.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
  [DynamicSerializer("TKB1")]
  public struct Bool : IEquatable<Bool>, IDataSerializable {
    #region Private Members

    /// <summary>
    /// Held as an int so the struct is exactly four bytes, matching a native BOOL.
    /// </summary>
    private int Boolvalue;

    /// <summary>
    /// Initializes a new instance of the <see cref="SharpDX.Bool"/> struct.
    /// </summary>
    /// <param name="boolValue">if set to <c>true</c> [bool value].</param>
    public Bool(bool boolValue) {
      Boolvalue = boolValue ? 1 : 0;
    }

    #endregion

    public bool Equals(Bool other) {
      // Equality compares the raw ints. A native 2 and a managed 1 both convert to true, yet are
      // not equal here.
      return Boolvalue == other.Boolvalue;
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      return obj is Bool && Equals((Bool)obj);
    }

    public override int GetHashCode() {
      // The raw int is the hash, so it agrees with Equals.
      return Boolvalue;
    }

    public static bool operator ==(Bool left, Bool right) {
      return left.Equals(right);
    }

    public static bool operator !=(Bool left, Bool right) {
      return !left.Equals(right);
    }

    public static implicit operator bool(Bool booleanValue) {
      // Any non-zero value reads as true, as native BOOL does.
      return booleanValue.Boolvalue != 0;
    }

    public static implicit operator Bool(bool boolValue) {
      return new Bool(boolValue);
    }

    public override string ToString() {
      return String.Format("{0}", Boolvalue != 0);
    }

    #region IDataSerializable Members

    /// <summary>
    /// Written and read as a full Int32, so raw values other than 0 and 1 survive a round trip.
    /// </summary>
    void IDataSerializable.Serialize(BinarySerializer serializer) {
      if (serializer.Mode == SerializerMode.Write)
        serializer.Writer.Write(Boolvalue);
      else
        Boolvalue = serializer.Reader.ReadInt32();
    }

    #endregion
  }
}
#endregion //SharpDX
