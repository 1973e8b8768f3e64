/*
 * Decodes the messages of a feature query result, read through a DRAROVEL_GPBReader, into plain
 * objects: PbfFeatureResult holds schema strings, nested settings and lists of fields, values and
 * PbfFeature records, and each feature holds its attributes and one or more geometry forms. Every
 * class overrides smso, which handles one field of its message and returns true if it used it.
 * smso asks the base class first and returns false for field numbers it does not know. Nested
 * messages are read through a sub-reader that is freed in a finally block, and repeated messages
 * are appended through the list's wWDf. Constructors create every child object before any field is
 * read, and Destroy frees them again.
 */
using System;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using Li5 = Internal.PbfField;
using Ni2 = Internal.PbfValue;
using aiD = Internal.PbfReferenceInfo;

namespace Internal {
    #region PbfGeometry

    /// <summary>
    /// Geometry record holding a geometry type and three growing lists (lengths, coords,
    /// intValues), each filled by smso from packed or single varint occurrences.
    /// </summary>
    internal class PbfGeometry : FeatureServiceMessage
    {
        /// <summary>
        /// These field numbers mirror the literal case labels in smso; the switch does not use the
        /// constants, so changing a constant here does not change what gets parsed.
        /// </summary>
        internal const int GEOMETRY_TYPE_FIELD = 1;
        internal const int LENGTHS_FIELD = 2;
        internal const int COORDS_FIELD = 3;
        internal const int INT_VALUES_FIELD = 4;
        /// <summary>
        /// Holds whatever numeric value field 1 carried, even one with no named member, because C#
        /// enum casts accept any underlying value.
        /// </summary>
        private FeatureServiceGeometryType geometryType;
        /// <summary>
        /// The three lists only grow during reading; each occurrence of its field appends, and
        /// nothing here clears them.
        /// </summary>
        private LorlaRel.RTL.TList<uint> lengths;
        private LorlaRel.RTL.TList<long> coords;
        private LorlaRel.RTL.TList<int> intValues;

        /// <summary>
        /// Handles one field of the message: the base class gets the first chance, and if it used
        /// the field, this method returns at once without touching local state.
        /// </summary>
        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    LorlaRel.RENNORIX.DRAROVEL_GPBReader subReader;
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    // From here on the result is true, and only the default case sets it back to false.
    result = true;
    Object obj;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // If field 1 appears more than once, the last value read wins.
      geometryType = (FeatureServiceGeometryType)(reader.ReadEnum());
      break;
     }
     case 2: {
      // Wire type 2 is protobuf's length-delimited form, used here for packed repeated values; any
      // other wire type means one plain varint for this occurrence.
      if (wireType == 2) {
                subReader = reader.CreateSubReader();
       try {
        // The sub-reader covers only this field's payload, so the loop stops when its Position
        // reaches its Size; a packed payload of bytes 03 05 appends the two lengths 3 and 5.
        while ((subReader.Position < subReader.Size)) {
         lengths.Add((uint)(subReader.readVarUInt32()));
        } // while
       } finally {
        // FreeObject takes an Object by ref, so the reader goes through obj and is then assigned
        // whatever FreeObject leaves there; the finally block makes this run even if a read
        // throws.
        obj = subReader;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
       } // finally
      }
      else {
       // Unpacked encoding: each occurrence carries one value, and repeated occurrences keep
       // appending in stream order.
       lengths.Add((uint)(reader.readVarUInt32()));
      }
      break;
     }
     case 3: {
      if (wireType == 2) {
                subReader = reader.CreateSubReader();
       try {
        while ((subReader.Position < subReader.Size)) {
         // Coordinates are read as signed 64-bit varints and kept in the order received, so packed
         // and unpacked occurrences may be mixed and still append in sequence.
         coords.Add((long)(subReader.readVarSInt64()));
        } // while
       } finally {
        obj = subReader;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
       } // finally
      }
      else {
       coords.Add((long)(reader.readVarSInt64()));
      }
      break;
     }
     case 4: {
      if (wireType == 2) {
                subReader = reader.CreateSubReader();
       try {
        while ((subReader.Position < subReader.Size)) {
         // Same packed-or-single handling as lengths and coords, but values are signed 32-bit
         // varints cast to int.
         intValues.Add((int)(subReader.readVarSInt32()));
        } // while
       } finally {
        obj = subReader;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
       } // finally
      }
      else {
       intValues.Add((int)(reader.readVarSInt32()));
      }
      break;
     }
     default: {
      // False tells the caller this message does not know the field number, so the field is left
      // for the caller to handle.
      result = false;
      break;
     }
    } // switch

    return result;
   }

        /// <summary>
        /// The lists must exist before smso runs, because smso adds to them without any null check.
        /// </summary>
        public PbfGeometry()
          : base()
        {
   mbd.rbKt();

   this.lengths = new LorlaRel.RTL.TList<uint>();
   this.coords = new LorlaRel.RTL.TList<long>();
   this.intValues = new LorlaRel.RTL.TList<int>();
        }
        /// <summary>
        /// Frees the three lists one after another, storing back whatever FreeObject leaves in obj;
        /// after this the accessors return those stored values rather than the lists read earlier.
        /// </summary>
        public virtual void Destroy() {
      Object obj = lengths ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      lengths = (LorlaRel.RTL.TList<uint>)(obj) ;

      obj = coords ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      coords = (LorlaRel.RTL.TList<long>)(obj) ;

      obj = intValues ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      intValues = (LorlaRel.RTL.TList<int>)(obj) ;
    } //Destroy

        public FeatureServiceGeometryType GeometryType {
            get {
     return this.geometryType ;
    }
        }
        /// <summary>
        /// Returns the list itself, not a copy, so changes made by a caller are seen by every other
        /// holder of this message.
        /// </summary>
        public LorlaRel.RTL.TList<uint> Lengths()
        {
    return this.lengths ;
   }

        public LorlaRel.RTL.TList<long> Coords()
        {
            return this.coords;
        }
        
        public LorlaRel.RTL.TList<int> IntValues()
        {
    return this.intValues ;
   }
    } // PbfGeometry

    #endregion PbfGeometry

    #region PbfSegment

    /// <summary>
    /// Segment record inside a segmented geometry: a kind, a count and a list of doubles filled
    /// from packed or single occurrences.
    /// </summary>
    internal class PbfSegment : FeatureServiceMessage
    {
        internal const int KIND_FIELD = 1;
        internal const int COUNT_FIELD = 2;
        internal const int VALUES_FIELD = 3;
        private FeatureServiceSegmentKind kind;
        private uint count;
        private LorlaRel.RTL.TList<double> values;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    LorlaRel.RENNORIX.DRAROVEL_GPBReader subReader;
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    Object obj;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // As with the other scalar fields, a later occurrence of field 1 overwrites an earlier one.
      kind = (FeatureServiceSegmentKind)(reader.ReadEnum());
      break;
     }
     case 2: {
      // Stored exactly as read; field 3 fills values independently, so the two are not tied
      // together in this method.
      count = (uint)(reader.readVarUInt32());
      break;
     }
     case 3: {
      // Doubles in protobuf are fixed 8-byte values, so a packed payload of 24 bytes yields three
      // entries before Position reaches Size.
      if (wireType == 2) {
                subReader = reader.CreateSubReader();
       try {
        while ((subReader.Position < subReader.Size)) {
         values.Add(subReader.ReadDouble());
        } // while
       } finally {
        obj = subReader;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
       } // finally
      }
      else {
       // A non-packed occurrence adds exactly one double.
       values.Add(reader.ReadDouble());
      }
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        /// <summary>
        /// values must be created here because smso appends to it directly.
        /// </summary>
        public PbfSegment()
          : base()
        {
   mbd.rbKt();

   this.values = new LorlaRel.RTL.TList<double>();
        }
        public virtual void Destroy() {
      Object obj = values ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      values = (LorlaRel.RTL.TList<double>)(obj) ;
    } //Destroy

   /// <summary>
   /// The kind keeps any numeric value read, including ones that match no named enum member.
   /// </summary>
   public FeatureServiceSegmentKind Kind()
   {
    return this.kind ;
   }
        public uint Count {
            get {
     return this.count ;
    }
        }
        
        /// <summary>
        /// Live list, not a copy.
        /// </summary>
        public LorlaRel.RTL.TList<double> Values()
        {
    return this.values ;
   }
    } // PbfSegment

    #endregion PbfSegment

    #region PbfSegmentedGeometry

    /// <summary>
    /// Geometry record like PbfGeometry, but with a repeated list of PbfSegment segment records between the
    /// lengths and the coordinates. Here the coordinates are field 4, not field 3 as in PbfGeometry.
    /// </summary>
    internal class PbfSegmentedGeometry : FeatureServiceMessage
    {
        internal const int GEOMETRY_TYPE_FIELD = 1;
        internal const int LENGTHS_FIELD = 2;
        internal const int SEGMENTS_FIELD = 3;
        internal const int COORDS_FIELD = 4;
        private FeatureServiceGeometryType geometryType;
        private LorlaRel.RTL.TList<uint> lengths;
        /// <summary>
        /// Repeated message list; each field 3 occurrence adds one more PbfSegment through wWDf.
        /// </summary>
        private PbfMessageList<PbfSegment> segments;
        private LorlaRel.RTL.TList<long> coords;

        /// <summary>
        /// Same structure as PbfGeometry.smso, with field 3 passed to the segment list and
        /// coordinates moved to field 4.
        /// </summary>
        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    LorlaRel.RENNORIX.DRAROVEL_GPBReader subReader;
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    Object obj;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      geometryType = (FeatureServiceGeometryType)(reader.ReadEnum());
      break;
     }
     case 2: {
      // Packed lengths are read up to the sub-reader's Size; otherwise one varint per occurrence.
      if (wireType == 2) {
                subReader = reader.CreateSubReader();
       try {
        while ((subReader.Position < subReader.Size)) {
         lengths.Add((uint)(subReader.readVarUInt32()));
        } // while
       } finally {
        obj = subReader;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
       } // finally
      }
      else {
       lengths.Add((uint)(reader.readVarUInt32()));
      }
      break;
     }
     case 3: {
      // Repeated message field. Each occurrence is handed to the list, which reads one more PbfSegment
      // record.
      segments.wWDf(reader, fieldNumber);
      break;
     }
     case 4: {
      // Coordinates here come from field 4, read as signed 64-bit varints, packed or single.
      if (wireType == 2) {
                subReader = reader.CreateSubReader();
       try {
        while ((subReader.Position < subReader.Size)) {
         coords.Add((long)(subReader.readVarSInt64()));
        } // while
       } finally {
        obj = subReader;
        LorlaRel.RTL.__Global.FreeObject(ref obj);
        subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
       } // finally
      }
      else {
       coords.Add((long)(reader.readVarSInt64()));
      }
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        /// <summary>
        /// All three containers are created before reading, since smso uses them without checks.
        /// </summary>
        public PbfSegmentedGeometry()
          : base()
        {
   mbd.rbKt();

   this.lengths = new LorlaRel.RTL.TList<uint>();
   this.segments = new PbfMessageList<PbfSegment>();
   this.coords = new LorlaRel.RTL.TList<long>();
        }
        /// <summary>
        /// Frees lengths, segments and coords, in that order, and stores back what FreeObject
        /// leaves in each.
        /// </summary>
        public virtual void Destroy() {
      Object obj = lengths ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      lengths = (LorlaRel.RTL.TList<uint>)(obj) ;

      obj = segments ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      segments = (PbfMessageList<PbfSegment>)(obj) ;

      obj = coords ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      coords = (LorlaRel.RTL.TList<long>)(obj) ;
    } //Destroy

   public FeatureServiceGeometryType GeometryType {
    get {
     return this.geometryType ;
    }
   }
        public LorlaRel.RTL.TList<uint> Lengths()
        {
    return this.lengths ;
   }

   /// <summary>
   /// Returns the live segment list.
   /// </summary>
   public PbfMessageList<PbfSegment> Segments()
   {
    return this.segments ;
   }

        public LorlaRel.RTL.TList<long> Coords()
        {
    return this.coords ;
   }
    } // PbfSegmentedGeometry

    #endregion PbfSegmentedGeometry

    #region PbfFeature

    /// <summary>
    /// Single feature: a list of attribute values, up to three alternative geometry forms, a
    /// centroid, a list of aggregate geometries and an envelope, each filled from its own field.
    /// </summary>
    internal class PbfFeature : FeatureServiceMessage
    {
        internal const int ATTRIBUTES_FIELD = 1;
        internal const int GEOMETRY_FIELD = 2;
        internal const int COMPRESSED_GEOMETRY_FIELD = 3;
        internal const int CENTROID_FIELD = 4;
        internal const int AGGREGATE_GEOMETRIES_FIELD = 5;
        internal const int ENVELOPE_FIELD = 6;
        internal const int SEGMENTED_GEOMETRY_FIELD = 7;
        /// <summary>
        /// Every member below is allocated in the constructor, so an absent field leaves an empty,
        /// non-null object.
        /// </summary>
        private PbfMessageList<Ni2> attributes;
        private PbfGeometry geometry;
        private pis compressedGeometry;
        private PbfSegmentedGeometry segmentedGeometry;
        private PbfGeometry centroid;
        private PbfMessageList<PbfGeometry> aggregateGeometries;
        private xik envelope;
        /// <summary>
        /// Field number of the geometry form read last (2, 3 or 7); stays 0 if none of them was
        /// present.
        /// </summary>
        private int geometryField;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    LorlaRel.RENNORIX.DRAROVEL_GPBReader subReader;
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    Object obj;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // Repeated attribute values; each occurrence is appended by the list's wWDf.
      attributes.wWDf(reader, fieldNumber);
      break;
     }
     case 2: {
      // Embedded message: the sub-reader limits geometry.Read to this field's payload, so the
      // child cannot read into the following fields of the feature.
      subReader = reader.CreateSubReader();
      try {
       geometry.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      // Set only after a successful Read; if Read throws, the finally frees the reader and
      // geometryField keeps its previous value.
      geometryField = fieldNumber;
      break;
     }
     case 3: {
      subReader = reader.CreateSubReader();
      try {
       // The compressed form is read into its own object, so a feature carrying both fields 2 and
       // 3 keeps both, and geometryField names the one read last.
       compressedGeometry.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      geometryField = fieldNumber;
      break;
     }
     case 7: {
      subReader = reader.CreateSubReader();
      try {
       // The segmented form counts as a geometry choice as well, so it also updates geometryField.
       segmentedGeometry.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      geometryField = fieldNumber;
      break;
     }
     case 4: {
      subReader = reader.CreateSubReader();
      try {
       // The centroid is parsed as a PbfGeometry but does not change geometryField, which tracks
       // only fields 2, 3 and 7.
       centroid.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      break;
     }
     case 5: {
      // Each occurrence of field 5 adds one more PbfGeometry to the aggregate list.
      aggregateGeometries.wWDf(reader, fieldNumber);
      break;
     }
     case 6: {
      subReader = reader.CreateSubReader();
      try {
       // The envelope is also an embedded message read through a bounded sub-reader, and it leaves
       // geometryField unchanged.
       envelope.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        /// <summary>
        /// Creates all child messages and lists up front, because smso calls Read or wWDf on them
        /// without checking for null.
        /// </summary>
        public PbfFeature()
          : base()
        {
   mbd.rbKt();

   this.attributes = new PbfMessageList<Ni2>();
   this.geometry = new PbfGeometry();
   this.compressedGeometry = new pis();
   this.segmentedGeometry = new PbfSegmentedGeometry();
   this.centroid = new PbfGeometry();
   this.aggregateGeometries = new PbfMessageList<PbfGeometry>();
   this.envelope = new xik();
        }
        /// <summary>
        /// Frees every child in declaration order; after this the accessors return what FreeObject
        /// left in each field.
        /// </summary>
        public virtual void Destroy() {
      Object obj = attributes ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      attributes = (PbfMessageList<Ni2>)(obj) ;

      obj = geometry ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      geometry = (PbfGeometry)(obj) ;

      obj = compressedGeometry ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      compressedGeometry = (pis)(obj) ;

      obj = segmentedGeometry ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      segmentedGeometry = (PbfSegmentedGeometry)(obj) ;

      obj = centroid ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      centroid = (PbfGeometry)(obj) ;

      obj = aggregateGeometries ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      aggregateGeometries = (PbfMessageList<PbfGeometry>)(obj) ;

      obj = envelope ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      envelope = (xik)(obj) ;
    } //Destroy

  /// <summary>
  /// Returns the live attribute list, not a copy.
  /// </summary>
  public PbfMessageList<Ni2> Attributes()
  {
   return this.attributes ;
  }

   /// <summary>
   /// Filled only when field 2 was present; otherwise an empty PbfGeometry.
   /// </summary>
   public PbfGeometry Geometry()
   {
    return this.geometry ;
   }

  public pis CompressedGeometry()
  {
   return this.compressedGeometry ;
  }

   public PbfGeometry Centroid()
   {
    return this.centroid ;
   }

  public PbfSegmentedGeometry SegmentedGeometry()
  {
   return this.segmentedGeometry ;
  }

   public PbfMessageList<PbfGeometry> AggregateGeometries()
   {
    return this.aggregateGeometries ;
   }

        /// <summary>
        /// The envelope object always exists after construction, even when field 6 never appears.
        /// </summary>
        public xik Envelope {
            get {
     return this.envelope ;
    }
        }
    } // PbfFeature

    #endregion PbfFeature

    #region PbfUniqueIdField

    /// <summary>
    /// Small record pairing a name from field 1 with a boolean from field 2; both keep their
    /// default values (null and false) until read.
    /// </summary>
    internal class PbfUniqueIdField : FeatureServiceMessage
    {
        internal const int NAME_FIELD = 1;
        internal const int FLAG_FIELD = 2;
        private string name;
        private bool flag;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // Text field; a repeated occurrence replaces the earlier name.
      name = (string)(reader.ReadText());
      break;
     }
     case 2: {
      flag = (bool)(reader.ReadBoolean());
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        public PbfUniqueIdField()
          : base()
        {
   mbd.rbKt();
        }
        /// <summary>
        /// Nothing to free here, because this class owns only a string and a bool.
        /// </summary>
        public virtual void Destroy() {
  } //Destroy

        public string Name {
            get {
     return this.name ;
    }
        }
        
        public bool Flag()
        {
    return this.flag ;
   }
    } // PbfUniqueIdField

    #endregion PbfUniqueIdField

    #region PbfGeometryProperties

    /// <summary>
    /// Three text values from fields 1 to 3; any field that is absent keeps the default null.
    /// </summary>
    internal class PbfGeometryProperties : FeatureServiceMessage
    {
        internal const int FIRST_NAME_FIELD = 1;
        internal const int SECOND_NAME_FIELD = 2;
        internal const int UNITS_FIELD = 3;
        private string firstName;
        private string secondName;
        private string units;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      firstName = (string)(reader.ReadText());
      break;
     }
     case 2: {
      secondName = (string)(reader.ReadText());
      break;
     }
     case 3: {
      units = (string)(reader.ReadText());
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        /// <summary>
        /// No child objects, so the constructor allocates nothing beyond the base class.
        /// </summary>
        public PbfGeometryProperties()
          : base()
        {
   mbd.rbKt();
        }
        public virtual void Destroy() {
  } //Destroy

  public string FirstName()
  {
   return this.firstName ;
  }

   public string SecondName()
   {
    return this.secondName ;
   }

        public string Units {
            get {
     return this.units ;
    }
        }
    } // PbfGeometryProperties

    #endregion PbfGeometryProperties

    #region PbfScale

    /// <summary>
    /// Four doubles for the x, y, m and z scales; any missing field stays 0.0.
    /// </summary>
    internal class PbfScale : FeatureServiceMessage
    {
        internal const int X_SCALE_FIELD = 1;
        internal const int Y_SCALE_FIELD = 2;
        internal const int M_SCALE_FIELD = 3;
        internal const int Z_SCALE_FIELD = 4;
        private double xScale;
        private double yScale;
        private double mScale;
        private double zScale;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // Each scale is read with ReadDouble, and a later occurrence of the same field replaces the
      // earlier value.
      xScale = (double)(reader.ReadDouble());
      break;
     }
     case 2: {
      yScale = (double)(reader.ReadDouble());
      break;
     }
     case 3: {
      mScale = (double)(reader.ReadDouble());
      break;
     }
     case 4: {
      zScale = (double)(reader.ReadDouble());
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        public PbfScale()
          : base()
        {
   mbd.rbKt();
        }
        public virtual void Destroy() {
  } //Destroy

   public double XScale()
   {
    return this.xScale ;
   }

   public double YScale()
   {
    return this.yScale ;
   }

   public double MScale()
   {
    return this.mScale ;
   }

        public double ZScale {
            get {
     return this.zScale ;
    }
        }
    } // PbfScale

    #endregion PbfScale

    #region PbfOffset

    /// <summary>
    /// Four doubles for the x, y, m and z offsets, read like PbfScale's fields; absent ones stay
    /// 0.0.
    /// </summary>
    internal class PbfOffset : FeatureServiceMessage
    {
        internal const int X_OFFSET_FIELD = 1;
        internal const int Y_OFFSET_FIELD = 2;
        internal const int M_OFFSET_FIELD = 3;
        internal const int Z_OFFSET_FIELD = 4;
        private double xOffset;
        private double yOffset;
        private double mOffset;
        private double zOffset;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      xOffset = (double)(reader.ReadDouble());
      break;
     }
     case 2: {
      yOffset = (double)(reader.ReadDouble());
      break;
     }
     case 3: {
      mOffset = (double)(reader.ReadDouble());
      break;
     }
     case 4: {
      zOffset = (double)(reader.ReadDouble());
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        public PbfOffset()
          : base()
        {
   mbd.rbKt();
        }
        /// <summary>
        /// Nothing owned, so Destroy has no work.
        /// </summary>
        public virtual void Destroy() {
  } //Destroy

   public double XOffset()
   {
    return this.xOffset ;
   }

   public double YOffset()
   {
    return this.yOffset ;
   }

   public double MOffset()
   {
    return this.mOffset ;
   }

   public double ZOffset()
   {
    return this.zOffset ;
   }
    } // PbfOffset

    #endregion PbfOffset

    #region Mif

    /// <summary>
    /// Two unsigned 64-bit values taken from fields 1 and 2.
    /// </summary>
    internal class Mif : FeatureServiceMessage
    {
        internal const int FIRST_VALUE_FIELD = 1;
        internal const int SECOND_VALUE_FIELD = 2;
        private ulong firstValue;
        private ulong secondValue;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // readVarInt64 is cast to ulong in C#'s default unchecked context, so a value read as -1 is
      // stored as 18446744073709551615.
      firstValue = (ulong)(reader.readVarInt64());
      break;
     }
     case 2: {
      secondValue = (ulong)(reader.readVarInt64());
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        public Mif()
          : base()
        {
   mbd.rbKt();
        }
        public virtual void Destroy() {
  } //Destroy

   public ulong FirstValue()
   {
    return this.firstValue ;
   }

   public ulong SecondValue()
   {
    return this.secondValue ;
   }
    } // Mif

    #endregion Mif

    #region PbfFeatureResult

    /// <summary>
    /// Top-level query result: schema names, nested settings, flags and the repeated lists of
    /// fields, values, features and extra items, each filled from its own field.
    /// </summary>
    internal class PbfFeatureResult : FeatureServiceMessage
    {
        internal const int OBJECT_ID_FIELD_NAME_FIELD = 1;
        internal const int UNIQUE_ID_FIELD_FIELD = 2;
        internal const int GLOBAL_ID_FIELD_NAME_FIELD = 3;
        internal const int GEOHASH_FIELD_NAME_FIELD = 4;
        internal const int GEOMETRY_PROPERTIES_FIELD = 5;
        internal const int GENERATIONS_FIELD = 6;
        internal const int GEOMETRY_TYPE_FIELD = 7;
        internal const int SPATIAL_REFERENCE_FIELD = 8;
        internal const int LIMIT_EXCEEDED_FIELD = 9;
        internal const int HAS_Z_FIELD = 10;
        internal const int HAS_M_FIELD = 11;
        internal const int TRANSFORM_FIELD = 12;
        internal const int FIELDS_FIELD = 13;
        internal const int VALUES_FIELD = 14;
        internal const int FEATURES_FIELD = 15;
        internal const int EXTRA_ITEMS_FIELD = 16;
        private string objectIdFieldName;
        private PbfUniqueIdField uniqueIdField;
        private string globalIdFieldName;
        private string geohashFieldName;
        private PbfGeometryProperties geometryProperties;
        private Mif generations;
        private FeatureServiceGeometryType geometryType;
        private aiD spatialReference;
        private bool limitExceeded;
        private bool hasZ;
        private bool hasM;
        private mi6 transform;
        private PbfMessageList<Li5> fields;
        private PbfMessageList<Ni2> values;
        private PbfMessageList<PbfFeature> features;
        private PbfMessageList<vix> extraItems;

        /// <summary>
        /// Fields may arrive in any order; each case updates only its own member, and a string or
        /// flag that appears twice keeps the last value read.
        /// </summary>
        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    LorlaRel.RENNORIX.DRAROVEL_GPBReader subReader;
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    Object obj;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // Fields 1, 3 and 4 are plain text values read directly from the outer reader.
      objectIdFieldName = (string)(reader.ReadText());
      break;
     }
     case 2: {
      // Each embedded message (fields 2, 5, 6, 8 and 12) is read through a sub-reader limited to
      // its payload and freed in finally, even if the child's Read throws.
      subReader = reader.CreateSubReader();
      try {
       uniqueIdField.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      break;
     }
     case 3: {
      globalIdFieldName = (string)(reader.ReadText());
      break;
     }
     case 4: {
      geohashFieldName = (string)(reader.ReadText());
      break;
     }
     case 5: {
      subReader = reader.CreateSubReader();
      try {
       geometryProperties.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      break;
     }
     case 6: {
      subReader = reader.CreateSubReader();
      try {
       generations.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      break;
     }
     case 7: {
      // Stored as read, with no check that the value matches a named geometry type.
      geometryType = (FeatureServiceGeometryType)(reader.ReadEnum());
      break;
     }
     case 8: {
      subReader = reader.CreateSubReader();
      try {
       spatialReference.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      break;
     }
     case 9: {
      // Booleans for fields 9 to 11 stay false when the field is absent.
      limitExceeded = (bool)(reader.ReadBoolean());
      break;
     }
     case 10: {
      hasZ = (bool)(reader.ReadBoolean());
      break;
     }
     case 11: {
      hasM = (bool)(reader.ReadBoolean());
      break;
     }
     case 12: {
      subReader = reader.CreateSubReader();
      try {
       transform.Read(subReader);
      } finally {
       obj = subReader;
       LorlaRel.RTL.__Global.FreeObject(ref obj);
       subReader = (LorlaRel.RENNORIX.DRAROVEL_GPBReader)obj;
      } // finally

      break;
     }
     case 13: {
      // Fields 13 to 16 are repeated messages; each occurrence appends one item through wWDf, so
      // the lists keep stream order.
      fields.wWDf(reader, fieldNumber);
      break;
     }
     case 14: {
      values.wWDf(reader, fieldNumber);
      break;
     }
     case 15: {
      features.wWDf(reader, fieldNumber);
      break;
     }
     case 16: {
      extraItems.wWDf(reader, fieldNumber);
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        /// <summary>
        /// All nine child objects are created here because smso calls them without null checks; the
        /// three strings remain null until read.
        /// </summary>
        public PbfFeatureResult()
          : base()
        {
   mbd.rbKt();

   this.uniqueIdField = new PbfUniqueIdField();
   this.geometryProperties = new PbfGeometryProperties();
   this.generations = new Mif();
   this.spatialReference = new aiD();
   this.transform = new mi6();
   this.fields = new PbfMessageList<Li5>();
   this.values = new PbfMessageList<Ni2>();
   this.features = new PbfMessageList<PbfFeature>();
   this.extraItems = new PbfMessageList<vix>();
        }
        /// <summary>
        /// Frees each owned child in declaration order and stores back what FreeObject leaves, so
        /// accessors used afterwards return those values.
        /// </summary>
        public virtual void Destroy() {
      Object obj = uniqueIdField ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      uniqueIdField = (PbfUniqueIdField)(obj) ;

      obj = geometryProperties ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      geometryProperties = (PbfGeometryProperties)(obj) ;

      obj = generations ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      generations = (Mif)(obj) ;

      obj = spatialReference ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      spatialReference = (aiD)(obj) ;

      obj = transform ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      transform = (mi6)(obj) ;

      obj = fields ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      fields = (PbfMessageList<Li5>)(obj) ;

      obj = values ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      values = (PbfMessageList<Ni2>)(obj) ;

      obj = features ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      features = (PbfMessageList<PbfFeature>)(obj) ;

      obj = extraItems ;
      LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      extraItems = (PbfMessageList<vix>)(obj) ;
    } //Destroy

   public string ObjectIdFieldName()
   {
    return this.objectIdFieldName ;
   }

  public PbfUniqueIdField UniqueIdField()
  {
   return this.uniqueIdField ;
  }

   public string GlobalIdFieldName()
   {
    return this.globalIdFieldName ;
   }

   public string GeohashFieldName()
   {
    return this.geohashFieldName ;
   }

  public PbfGeometryProperties GeometryProperties()
  {
   return this.geometryProperties ;
  }

  public Mif Generations()
  {
   return this.generations ;
  }

        public FeatureServiceGeometryType GeometryType {
            get {
     return this.geometryType ;
    }
        }
        
        public aiD SpatialReference {
            get {
     return this.spatialReference ;
    }
        }
        
        public bool LimitExceeded()
        {
    return this.limitExceeded ;
   }

        public bool HasZ {
            get {
     return this.hasZ ;
    }
        }
        
        public bool HasM {
            get {
     return this.hasM ;
    }
        }
        

   public mi6 Transform()
   {
    return this.transform ;
   }

   public PbfMessageList<Li5> Fields()
   {
    return this.fields ;
   }

   public PbfMessageList<Ni2> Values()
   {
    return this.values ;
   }

    /// <summary>
    /// Returns the live feature list; each PbfFeature in it owns its own geometry objects.
    /// </summary>
    public PbfMessageList<PbfFeature> Features() {
    return this.features ;
       }

  public PbfMessageList<vix> ExtraItems()
  {
   return this.extraItems ;
  }
    } // PbfFeatureResult

    #endregion PbfFeatureResult

    #region PbfCountResult

    /// <summary>
    /// Result of a count query: a single unsigned 64-bit count from field 1, 0 if the field is
    /// absent.
    /// </summary>
    internal class PbfCountResult : FeatureServiceMessage
    {
        internal const int COUNT_FIELD = 1;
        private ulong count;

        protected internal override bool smso(LorlaRel.RENNORIX.DRAROVEL_GPBReader reader, int fieldNumber, int wireType) {
    bool result = base.smso(reader, fieldNumber, wireType);
    if (result) {
     return result;
    }
    result = true;
    int field = fieldNumber;
    switch (field) {
     case 1: {
      // Read as an unsigned 64-bit varint, so the full ulong range fits without a cast changing
      // the value.
      count = (ulong)(reader.readVarUInt64());
      break;
     }
     default: {
      result = false;
      break;
     }
    } // switch

    return result;
   }

        public PbfCountResult()
          : base()
        {
   mbd.rbKt();
        }
        public virtual void Destroy() {
  } //Destroy

        public ulong Count {
            get {
     return this.count ;
    }
        }
    } // PbfCountResult

    #endregion PbfCountResult
} // namespace Internal
