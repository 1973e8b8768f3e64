namespace C1.Win.C1Chart3D
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Xml.Serialization;
    using System.Security.Permissions;
    using System.Security;

    /// <summary>
    /// Represents a point in 3-dimensional space.
    /// </summary>
    [TypeConverter(typeof(Chart3DPoint.TypeConverter))]
    public struct Chart3DPoint
    {
        private double _x;
        private double _y;
        private double _z;

        /// <summary>
        /// Creates an instance of a <see cref="Chart3DPoint"/> object, 
        /// using the given coordinates.
        /// </summary>
        /// <param name="x">X coordinate.</param>
        /// <param name="y">Y coordinate.</param>
        /// <param name="z">Z coordinate.</param>
        public Chart3DPoint(double x, double y, double z)
        {
            _x = x;
            _y = y;
            _z = z;
        }

        /// <summary>
        /// Gets a string that represents the current object.
        /// </summary>
        /// <returns>The string that represents the current object.</returns>
        public override string ToString()
        {
            // Uses the invariant culture and "; " between values, so the decimal point stays fixed
            // whatever the user's locale.
            return string.Format(CultureInfo.InvariantCulture, "{0}; {1}; {2}", _x, _y, _z); ;
        }

        /// <summary>
        /// Gets X coordinates for this point.
        /// </summary>
        [XmlAttribute]
        public double X
        {
            get
            {
                return _x;
            }
            set
            {
                _x = value;
            }
        }

        /// <summary>
        /// Gets Y coordinates for this point.
        /// </summary>
        [XmlAttribute]
        public double Y
        {
            get
            {
                return _y;
            }
            set
            {
                _y = value;
            }
        }

        /// <summary>
        /// Gets Z coordinates for this point.
        /// </summary>
        [XmlAttribute]
        public double Z
        {
            get
            {
                return _z;
            }
            set
            {
                _z = value;
            }
        }

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public class TypeConverter : C1.Win.C1Chart3DBase.c1ChartToStringTypeConverter
        {
            /// <summary>
            /// Reads "name=value" or plain value pieces split by commas or semicolons, in X, Y, Z order;
            /// any text before '=' is ignored. Missing pieces keep the value from the context object.
            /// </summary>
            protected override object ObjFromString(object obj, String str)
            {
                Chart3DPoint value = (Chart3DPoint)CreateContextObject(obj, typeof(Chart3DPoint));
                if ((str != null) && !str.Equals(string.Empty))
                {
                    string[] str3 = str.Split(new Char[] { ',', ';' });
                    try
                    {
                        if (str3.Length > 0)
                        {
                            string[] str2 = str3[0].Split(new Char[] { '=' });
                            if (str2.Length <= 2)
                            {
                                // Invariant culture matches ToString, so the text round-trips
                                // between locales.
                                value.X = double.Parse(str2[str2.Length - 1], CultureInfo.InvariantCulture);
                            }
                        }
                        if (str3.Length > 1)
                        {
                            string[] str2 = str3[1].Split(new Char[] { '=' });
                            if (str2.Length <= 2)
                            {
                                value.Y = double.Parse(str2[str2.Length - 1], CultureInfo.InvariantCulture);
                            }
                        }
                        if (str3.Length > 2)
                        {
                            string[] str2 = str3[2].Split(new Char[] { '=' });
                            if (str2.Length <= 2)
                            {
                                value.Z = double.Parse(str2[str2.Length - 1], CultureInfo.InvariantCulture);
                            }
                        }
                    }
                    catch
                    {
                    }
                }

                return value;
            }
        }
    }
}
