/*
 * Abstract base for linear references that expose network, asset, layer type and corridor IDs,
 * along with display text built from them. Subclasses supply the IDs and CopyTo. Equality, hashing
 * and the == and != operators all compare the same four values, so instances work as dictionary
 * keys or set members by value. CorridorID doubles as the display number.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Linear reference, also commonly called TMS corridors
    /// </summary>
    public abstract class LinearReference : IDisplayModel, INotifyPropertyChanged, IShapeGroup, IEquatable<LinearReference>
    {
        /// <summary>
        /// NetworkID
        /// </summary>
        public abstract int NetworkID { get; }

        /// <summary>
        /// Asset ID
        /// </summary>
        public abstract int AssetID { get; set; }

        /// <summary>
        /// LayerTypeID
        /// </summary>
        public abstract int LayerTypeID { get; set; }

        /// <summary>
        /// Hidden from property browsing and marked FilterField(false), yet it still takes part in
        /// equality and hashing and is returned by DisplayNumber.
        /// </summary>
        [Browsable(false)]
        [FilterField(false)]
        public abstract int CorridorID { get; set; }

        #region IDisplayModel
        /// <summary>
        /// DisplayName
        /// </summary>
        public abstract string DisplayName { get; }
        /// <summary>
        /// Display Value - the network, asset and layer type as text
        /// </summary>
        [Browsable(false)]
        public string DisplayValue { get { return string.Format("Network: {0}, Asset: {1}, LayerTypeID: {2}", NetworkID, AssetID, LayerTypeID); } }
        #endregion
        public abstract int ID { get; set; }
        public event EventHandler Saved;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Subclasses call this from property setters; CallerMemberName fills in the calling
        /// property's name, and nothing is raised when there are no subscribers.
        /// </summary>
        protected virtual void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        #region IEntityModel

        /// <summary>
        /// DataBaseStateInitialized
        /// </summary>
        [Browsable(false)]
        public bool IsDatabaseStateInitialized { get; protected set; }

        /// <summary>
        /// The DisplayNumber, in our case, the CorridorID
        /// </summary>
        [Browsable(false)]
        public int DisplayNumber { get { return CorridorID; } }
        #endregion

        /// <summary>
        /// Copies values from this object to the reference
        /// </summary>
        /// <param name="lr"></param>
        public abstract void CopyTo(LinearReference lr);

        /// <summary>
        /// Virtual, so subclasses can replace the PR.Empty value returned here.
        /// </summary>
        [Browsable(false)]
        public virtual IShapeGroup Default
        {
            get { return PR.Empty; }
        }

        /// <summary>
        /// Compares the four IDs only; this overload does not check the runtime type, unlike
        /// Equals(object).
        /// </summary>
        public bool Equals(LinearReference other)
        {
            if (other is null)
            {
                return false;
            }

            if (ReferenceEquals(this, other))
            {
                return true;
            }

            return CorridorID == other.CorridorID && AssetID == other.AssetID && LayerTypeID == other.LayerTypeID && NetworkID == other.NetworkID;
        }

        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            if (ReferenceEquals(this, obj))
            {
                return true;
            }

            // Objects of different concrete types are never equal through this overload, even when
            // their IDs match.
            if (obj.GetType() != GetType())
            {
                return false;
            }

            return Equals((LinearReference)obj);
        }

        public override int GetHashCode()
        {
            // unchecked lets the multiplications wrap on overflow instead of throwing. Example
            // with CorridorID 1, AssetID 2, LayerTypeID 3, NetworkID 4: 1*397 xor 2 = 399, 399*397
            // xor 3 = 158400, 158400*397 xor 4 = 62884804.
            unchecked
            {
                var hashCode = CorridorID;
                hashCode = (hashCode * 397) ^ AssetID;
                hashCode = (hashCode * 397) ^ LayerTypeID;
                hashCode = (hashCode * 397) ^ NetworkID;
                return hashCode;
            }
        }

        public static bool operator ==(LinearReference left, LinearReference right)
        {
            // object.Equals treats two nulls as equal and one null as unequal, then calls the
            // virtual Equals(object), so the operators also require matching runtime types.
            return Equals(left, right);
        }

        public static bool operator !=(LinearReference left, LinearReference right)
        {
            return !Equals(left, right);
        }
    }
}
