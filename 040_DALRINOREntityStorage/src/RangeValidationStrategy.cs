namespace DALRINOR.Entity.Storage
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel.DataAnnotations;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;
    using System.Xml.Serialization;

    using DALRINOR.Common.Extensions.PCL;
    using DALRINOR.Common.PCL;

    /// <summary>
    /// The RangeValidationStrategy handles the creation and management of the <see cref="System.ComponentModel.DataAnnotations.RangeAttribute"/>
    /// </summary>
    public class RangeValidationStrategy : ValidationTypeStrategy
    {
        /// <summary>
        /// The range validation attribute tag.
        /// </summary>
        public const string ATTRIBUTE_TAG = "F091A01F-65CF-446F-93E5-63E6C8450BAA";

        /// <summary>
        /// Builds the attribute view model.
        /// </summary>
        /// <param name="imitationType">The type of the imitation.</param>
        /// <param name="serializedArguments">The serialized arguments.</param>
        /// <returns>
        /// The dynamic property list base.
        /// </returns>
        public override DynamicPropertyListBase BuildAttributeViewModel(Type imitationType, string serializedArguments)
        {
            // Builds the empty Minimum and Maximum editors first, then fills them from the saved
            // arguments.
            DynamicPropertyListBase toReturn = this.BuildAttributeViewModel(imitationType);

            // Looked up by Name here but by PropertyName elsewhere; both are "Maximum" or
            // "Minimum" for the editors built below.
            PropertyInstanceBase rangeMaxVM = toReturn.InstanceProperties.First(pib => pib.Name == "Maximum");
            PropertyInstanceBase rangeMinVM = toReturn.InstanceProperties.First(pib => pib.Name == "Minimum");

            // Round-trips through the attribute so the editors show values parsed to the field's
            // type.
            RangeAttribute comparingTo = (RangeAttribute)this.BuildAttribute(imitationType, serializedArguments);

            rangeMaxVM.ValueAsObject = comparingTo.Maximum;
            rangeMinVM.ValueAsObject = comparingTo.Minimum;

            return toReturn;
        }

        /// <summary>
        /// Serializes the validation view model.
        /// </summary>
        /// <param name="model">The model.</param>
        /// <returns>
        /// Serialized string value of the model.
        /// </returns>
        public override string SerializeValidationViewModel(DynamicPropertyListBase model)
        {
            IEnumerable<PropertyInstanceBase> props = model.InstanceProperties;

            PropertyInstanceBase rangeMaxVM = props.First(pib => pib.PropertyName == "Maximum");
            PropertyInstanceBase rangeMinVM = props.First(pib => pib.PropertyName == "Minimum");

            // The order is fixed: index 0 is the minimum and index 1 the maximum, as
            // DeserializeArguments expects.
            string[] values = new string[] { rangeMinVM.ValueAsObject.ToString(), rangeMaxVM.ValueAsObject.ToString() };

            XmlSerializer xs = new XmlSerializer(typeof(string[]));
            StringBuilder toReturn = new StringBuilder();
            // The XML is written to a StringBuilder, so the XML declaration names UTF-16 whatever
            // encoding later stores it.
            using (XmlWriter writer = XmlWriter.Create(toReturn))
            {
                xs.Serialize(writer, values);
            }
            return toReturn.ToString();
        }

        /// <summary>
        /// Builds the attribute.
        /// </summary>
        /// <param name="imitationType">The type of the data value;.</param>
        /// <param name="serializedArguments">The serialized arguments.</param>
        /// <returns>
        /// The validation attribute.
        /// </returns>
        /// <exception cref="System.NotImplementedException">not impl</exception>
        public override ValidationAttribute BuildAttribute(Type imitationType, string serializedArguments)
        {
            // Only double, int and DateTime are supported; any other type throws, as does
            // BuildAttributeViewModel.
            if (imitationType == typeof(double))
            {
                double min, max;
                this.DeserializeArguments(serializedArguments, out min, out max);
                return new RangeAttribute(min, max);
            }
            else if (imitationType == typeof(int))
            {
                int min, max;
                this.DeserializeArguments(serializedArguments, out min, out max);
                return new RangeAttribute(min, max);
            }
            else if (imitationType == typeof(DateTime))
            {
                string min, max;
                this.DeserializeArguments(serializedArguments, out min, out max);
                // DateTime bounds stay strings; RangeAttribute parses them when validating.
                return new RangeAttribute(typeof(DateTime), min, max);
            }
            throw new NotImplementedException();
        }

        /// <summary>
        /// Deserializes the arguments.
        /// </summary>
        /// <typeparam name="T">type of min and max arguments when deserialized.</typeparam>
        /// <param name="serializedArguments">The serialized arguments.</param>
        /// <param name="min">The min.</param>
        /// <param name="max">The max.</param>
        private void DeserializeArguments<T>(string serializedArguments, out T min, out T max)
        {
            string[] args;

            XmlSerializer xs = new XmlSerializer(typeof(string[]));
            using (TextReader reader = new StringReader(serializedArguments))
            {
                args = (string[])xs.Deserialize(reader);
            }

            // Convert.ChangeType uses the current culture, so text saved under one culture's
            // number or date format may fail to parse, or parse differently, under another. Fewer
            // than two entries throw IndexOutOfRangeException.
            min = (T)Convert.ChangeType(args[0], typeof(T));
            max = (T)Convert.ChangeType(args[1], typeof(T));
        }

        /// <summary>
        /// Builds the attribute.
        /// </summary>
        /// <param name="imitationType">The type of the data value;.</param>
        /// <param name="model">The model instance properties.</param>
        /// <returns>
        /// The validation attribute.
        /// </returns>
        public override ValidationAttribute BuildAttribute(Type imitationType, DynamicPropertyListBase model)
        {
            IEnumerable<PropertyInstanceBase> props = model.InstanceProperties;
            PropertyInstanceBase rangeMaxVM = props.First(pib => pib.PropertyName == "Maximum");
            PropertyInstanceBase rangeMinVM = props.First(pib => pib.PropertyName == "Minimum");
            // Both bounds are passed as text and parsed by RangeAttribute only when validation
            // runs, so bad input is not caught here.
            return new RangeAttribute(imitationType, rangeMinVM.ValueAsObject.ToString(), rangeMaxVM.ValueAsObject.ToString());
        }

        /// <summary>
        /// Builds the attribute view model.
        /// </summary>
        /// <param name="imitationType">The type of the imitation.</param>
        /// <returns>
        /// The dynamic property list base.
        /// </returns>
        /// <exception cref="System.NotImplementedException">Unsupported imitation type for the range validation.</exception>
        public override DynamicPropertyListBase BuildAttributeViewModel(Type imitationType)
        {
            DynamicPropertyListBase toReturnDPL = new DynamicPropertyListBase(typeof(RangeAttribute).FullName, string.Empty, "Range Validation Arguments");
            List<PropertyInstanceBase> retList = new List<PropertyInstanceBase>();

            if (imitationType == typeof(double))
            {
                // One full-range attribute is shared by both editors, so each only checks that its
                // text parses as the field's type.
                RangeAttribute attr = new RangeAttribute(double.MinValue, double.MaxValue);
                StringPropertyInstance vmRangeMax = new StringPropertyInstance("Maximum", "Maximum", "Maximum value of the custom field.", ViewType.String, 0, new List<ValidationAttribute>() { attr });
                StringPropertyInstance vmRangeMin = new StringPropertyInstance("Minimum", "Minimum", "Minimum value of the custom field.", ViewType.String, 0, new List<ValidationAttribute>() { attr });
                // Minimum is added before Maximum, so the minimum editor is shown first.
                retList.Add(vmRangeMin);
                retList.Add(vmRangeMax);
            }
            else if (imitationType == typeof(int))
            {
                RangeAttribute attr = new RangeAttribute(int.MinValue, int.MaxValue);
                StringPropertyInstance vmRangeMax = new StringPropertyInstance("Maximum", "Maximum", "Maximum value of the custom field.", ViewType.String, 0, new List<ValidationAttribute>() { attr });
                StringPropertyInstance vmRangeMin = new StringPropertyInstance("Minimum", "Minimum", "Minimum value of the custom field.", ViewType.String, 0, new List<ValidationAttribute>() { attr });
                retList.Add(vmRangeMin);
                retList.Add(vmRangeMax);
            }
            else if (imitationType == typeof(DateTime))
            {
                // The DateTime bounds are rendered with the current culture, so they are read back
                // under that same culture.
                RangeAttribute attr = new RangeAttribute(typeof(DateTime), DateTime.MinValue.ToString(), DateTime.MaxValue.ToString());
                StringPropertyInstance vmRangeMax = new StringPropertyInstance("Maximum", "Maximum", "Maximum value of the custom field.", ViewType.DateTime, 0, new List<ValidationAttribute>() { attr });
                StringPropertyInstance vmRangeMin = new StringPropertyInstance("Minimum", "Minimum", "Minimum value of the custom field.", ViewType.DateTime, 0, new List<ValidationAttribute>() { attr });
                retList.Add(vmRangeMin);
                retList.Add(vmRangeMax);
            }
            else
            {
                throw new NotImplementedException();
            }

            toReturnDPL.InstanceProperties = retList;

            return toReturnDPL;
        }
    }
}
