/*
 * Turns minimum and maximum string lengths into a StringLengthAttribute and back, passing through
 * an editable property list and an XML string. BuildAttributeViewModel produces the two editable
 * properties, optionally filled from serialized text; SerializeValidationViewModel writes them as
 * an XML-serialized string array in minimum-then-maximum order, and DeserializeArguments reads
 * that order back for BuildAttribute. For example, Minimum 2 and Maximum 50 serialize as
 * {"2","50"} and rebuild as a StringLengthAttribute with MaximumLength 50 and MinimumLength 2.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;

namespace DALRINOR.Entity.Storage
{
    public class StringLengthValidationStrategy : ValidationTypeStrategy
    {
        public const string ATTRIBUTE_TAG = "B7780129-E707-4728-9E99-3A343B41FF54";  // System.ComponentModel.DataAnnotations.StringLengthAttribute

        public string MaximumProperty { get; } = "Maximum";
        public string MinimumProperty { get; } = "Minimum";

        public StringLengthValidationStrategy() { }

        public override DynamicPropertyListBase BuildAttributeViewModel(Type imitationType)
        {
            DynamicPropertyListBase model = new DynamicPropertyListBase(typeof(RangeAttribute).FullName, "", "Range Validation Arguments");

            List<PropertyInstanceBase> InstanceProperties = new List<PropertyInstanceBase>();

            // Limits both entered values to the range 0 through int.MaxValue.
            RangeAttribute NegativeOneOrZero = new RangeAttribute(0, int.MaxValue);

            StringPropertyInstance PropMaximum = new StringPropertyInstance(MaximumProperty, MaximumProperty, "Maximum length of a string value.", ViewType.Default, 0, new List<ValidationAttribute>() { NegativeOneOrZero }, 3d);
            StringPropertyInstance PropMinimum = new StringPropertyInstance(MinimumProperty, MinimumProperty, "Minimum length of a string value.", ViewType.Default, 0, new List<ValidationAttribute>() { NegativeOneOrZero }, 3d);

            InstanceProperties.Add(PropMinimum);
            InstanceProperties.Add(PropMaximum);


            model.InstanceProperties = InstanceProperties;

            return model;
        }

        public override DynamicPropertyListBase BuildAttributeViewModel(Type imitationType, string serializedArguments)
        {
            DynamicPropertyListBase model = BuildAttributeViewModel(imitationType);

            // First throws InvalidOperationException when no property matches, so these names must
            // agree with those built above.
            PropertyInstanceBase PropMaximum = model.InstanceProperties.First(pib => pib.Name == MaximumProperty);
            PropertyInstanceBase PropMinimum = model.InstanceProperties.First(pib => pib.Name == MinimumProperty);

            // Parsing goes through BuildAttribute, so the values shown are exactly those the
            // attribute would enforce.
            StringLengthAttribute attribute = (StringLengthAttribute)BuildAttribute(imitationType, serializedArguments);

            PropMaximum.ValueAsObject = attribute.MaximumLength;
            PropMinimum.ValueAsObject = attribute.MinimumLength;

            return model;
        }

        public override string SerializeValidationViewModel(DynamicPropertyListBase model)
        {
            /////// Model Stubs
            var InstanceProperties = model.InstanceProperties;
            var PropMaximum = InstanceProperties.First(pib => pib.PropertyName == MaximumProperty);
            var PropMinimum = InstanceProperties.First(pib => pib.PropertyName == MinimumProperty);

            // Minimum goes first and maximum second, the order DeserializeArguments depends on;
            // both values must be set, since ToString is called on each.
            string[] serialArray = { PropMinimum.ValueAsObject.ToString(), PropMaximum.ValueAsObject.ToString() };

            XmlSerializer serial = new XmlSerializer(typeof(string[]));

            StringBuilder outVal = new StringBuilder();

            // The writer is disposed before outVal is read, which flushes all buffered XML into
            // the builder.
            using (var xmlStringWriter = XmlWriter.Create(outVal))
            {
                serial.Serialize(xmlStringWriter, serialArray);
            }

            return outVal.ToString();
        }

        private void DeserializeArguments(string serializedArguments, out int min, out int max)
        {
            XmlSerializer serial = new XmlSerializer(typeof(string[]));

            string[] serialArray;

            using (TextReader reader = new StringReader(serializedArguments))
            {
                serialArray = (string[])serial.Deserialize(reader);
            }

            // Convert.ChangeType throws FormatException on non-numeric text and OverflowException
            // outside the int range.
            min = (int)Convert.ChangeType(serialArray[0], typeof(int));
            max = (int)Convert.ChangeType(serialArray[1], typeof(int));
        }

        public override ValidationAttribute BuildAttribute(Type imitationType, string serializedArguments)
        {
            int min;
            int max;

            DeserializeArguments(serializedArguments, out min, out max);

            // The maximum goes to the constructor, as StringLengthAttribute requires, and the
            // minimum is set afterwards.
            return new StringLengthAttribute(max) { MinimumLength = min };
        }

        public override ValidationAttribute BuildAttribute(Type imitationType, DynamicPropertyListBase model)
        {
            var InstanceProperties = model.InstanceProperties;
            var PropMaximum = InstanceProperties.First(pib => pib.PropertyName == MaximumProperty);
            var PropMinimum = InstanceProperties.First(pib => pib.PropertyName == MinimumProperty);

            // Reads the values straight from the view model, skipping the XML round trip;
            // Convert.ToInt32 accepts numbers or numeric strings.
            return new StringLengthAttribute(Convert.ToInt32(PropMaximum.ValueAsObject)) { MinimumLength = Convert.ToInt32(PropMinimum.ValueAsObject) };
        }
    }
}
