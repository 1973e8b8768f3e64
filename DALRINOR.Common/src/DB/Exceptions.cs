using System;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// An entity type whose attributes cannot be turned into a table.
	/// </summary>
	public class EntityConfigurationException : Exception
	{
		public EntityConfigurationException(string message, Exception innerException = null) : base(message, innerException) { }
	}

	/// <summary>
	/// Storage of an entity type failed; EntityType names the type.
	/// </summary>
	public class DALInitializationException : Exception
	{
		public DALInitializationException(string message, Type entityType, Exception innerException = null) : base(message, innerException)
		{
			EntityType = entityType;
		}

		public DALInitializationException(Type entityType, Exception innerException) : this("Storage of " + entityType.FullName + " failed.", entityType, innerException) { }

		public Type EntityType { get; }
	}
}
