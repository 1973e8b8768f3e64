/*
 * Defines the contract for one kind of validation: build an empty or pre-filled property list for
 * editing, serialize that list to a string, and build a ValidationAttribute from either the string
 * or the list. The string format belongs to each subclass, which must read back what it writes.
 */
using System;
using System.ComponentModel.DataAnnotations;

using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.Storage
{
    public abstract class ValidationTypeStrategy : IValidationTypeStrategy
    {
        protected ValidationTypeStrategy() { }

        public abstract DynamicPropertyListBase BuildAttributeViewModel(Type imitationType);

        public abstract DynamicPropertyListBase BuildAttributeViewModel(Type imitationType, string serializedArguments);

        public abstract string SerializeValidationViewModel(DynamicPropertyListBase model);

        public abstract ValidationAttribute BuildAttribute(Type imitationType, string serializedArguments);

        public abstract ValidationAttribute BuildAttribute(Type imitationType, DynamicPropertyListBase model);
    }
}
