/*
 * Supplies the property list for a value being edited inside a Chart3DArea, dropping the names in
 * _ignoreCollectionPropNames when the owning chart is in design mode or is not exactly of type
 * C1Chart3D. GetProperties filters each descriptor through IsSupportedPropertyName; every other
 * case returns the standard TypeDescriptor list unchanged.
 */
using System;
using C1.Win.C1Chart3D;
using System.ComponentModel;

namespace C1.Win.C1Chart3D
{
    internal class Chart3DViewTypeConverter : C1Chart3DBase.c1ChartTypeConverter
    {
        #region "Methods"

        /// <summary>
        /// Returns false only on an exact match, since string.Equals is case-sensitive;
        /// "isinteractive" would still pass.
        /// </summary>
        private bool IsSupportedPropertyName(string name)
        {
            foreach (string ignorePropName in _ignoreCollectionPropNames)
            {
                if (ignorePropName.Equals(name))
                    return false;
            }

            return true;
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attrs)
        {
            if (context != null)
            {
                Chart3DArea v = null;

                if (context.Instance is Chart3DArea)
                {
                    v = (Chart3DArea)context.Instance;
                    if (v != null)
                    {						
                        // The type test is exact, so a class derived from C1Chart3D fails Equals
                        // and gets the filtered list even at run time.
                        if (v.Chart.IsDesignTime || !v.Chart.GetType().Equals(typeof(C1Chart3D)))
                        {
                            PropertyDescriptorCollection pdcsBase = new PropertyDescriptorCollection(null);
                            PropertyDescriptorCollection pdcs = TypeDescriptor.GetProperties(value, attrs);
                            foreach (PropertyDescriptor pd in pdcs)
                            {
                                if (IsSupportedPropertyName(pd.Name))
                                    pdcsBase.Add(pd);
                            }
                            return pdcsBase;
                        }
                    }
                }
            }

            return TypeDescriptor.GetProperties(value, attrs);
        }
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        #endregion

        #region "fields"

        /// <summary>
        /// Names that GetProperties leaves out of the filtered list.
        /// </summary>
        private static string[] _ignoreCollectionPropNames = new string[]{"IsInteractive", "PreviewMethod"};

        #endregion
    }
}
