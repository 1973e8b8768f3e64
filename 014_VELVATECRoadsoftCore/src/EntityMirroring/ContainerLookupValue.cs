using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// Use to create LookupValues where the Id value is not what should actually be used
    /// To avoid any possibility of the value getting destroyed at runtime (causing errors coercing it back)
    /// We keep it in a containing class so it always exists. Hence the name "Container"
    /// </summary>
    /// <typeparam name="T"></typeparam>
    class ContainerLookupValue<T> : LookupValue
    {
        /// <summary>
        /// The value you want to store in a Lookup value, that may not be int idable in the EntityStorage
        /// </summary>
        public T Value { get; }

        // It's not possible to use id directly, as it's final. So pass it all the way down
        public ContainerLookupValue(int id, string desc, T value) : base(id, desc)
        {
            // The value is held apart from the base Id, so it can carry data that cannot be stored
            // as an int Id. The Id and description still go to the base constructor.
            Value = value;
        }
    }
}
