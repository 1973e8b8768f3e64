using System;
using System.Drawing.Design;
using System.ComponentModel;
using C1.Win.BeldaTor.Serialization;
using System.Collections;
using System.Collections.Generic;

namespace C1.Win.BeldaTor
{
	/// <summary>
	/// Represents a parameter of a <see cref="BeldaTorSource"/> and used to pass parameter values
	/// to a report (e.g. to a <see cref="C1DataProvider"/> in <see cref="C1DataProviderDocumentSource"/>).
	/// </summary>
	public class Parameter : NamedObject, IC1Serializable
	{
		/// <summary>
		/// One table is shared by every Parameter, so property registration runs once per process
		/// rather than per instance.
		/// </summary>
		private static readonly PropsTable<Parameter> _propsTable = new PropsTable<Parameter>();

		/// <summary>
		/// Gets the basic properties table for the <see cref="Parameter"/>.
		/// </summary>
		/// <returns>An object containig the basic set of properties for the <see cref="Parameter"/>.</returns>
		protected virtual IC1PropsTable GetPropsTable()
		{
			return _propsTable;
		}

		/// <summary>
		/// Called by <see cref="Parameter"/> when one of the properties was changed.
		/// </summary>
		protected virtual void OnPropertyChanged()
		{
		}

		/// <summary>
		/// Gets the parameter collection which owns the parameter.
		/// </summary>
		public ParameterCollection Owner
		{
			get { return (ParameterCollection)base.Owner; }
		}

		/// <summary>
		/// Gets the document source which owns the parameter.
		/// </summary>
		public BeldaTorSource DocumentSource
		{
			// Null when the parameter is detached or its collection is owned by something other
			// than a BeldaTorSource.
			get { return Owner != null ? Owner.Owner as BeldaTorSource : null; }
		}

		#region Static values

		/// <summary>
		/// Bits of _sdFlags; despite its name, _sdFlagsFlag backs Nullable. These values must stay
		/// distinct powers of two, since all four flags share one int.
		/// </summary>
		internal const int _sdFlagsFlag = 0x0001;
		internal const int _sdFlagsAllowBlank = 0x0002;
		internal const int _sdFlagsMultiValue = 0x0004;
		internal const int _sdFlagsHidden = 0x0008;

		// Flags
		private const bool _nullableDefaultValue = false;
		private const bool _allowBlankDefaultValue = false;
		private const bool _multiValueDefaultValue = false;
		private const bool _hiddenDefaultValue = false;

		private const ParameterType _dataTypeDefaultValue = ParameterType.String;

		private const int _maxLengthDefaultValue = 0;

		#endregion

		/// <summary>
		/// Holds a single object, or an object array when several values are selected (see
		/// SelectAllValues and the "Values" reader).
		/// </summary>
		private object _value = null;
		private int _sdFlags = 0;
		private string _prompt = null;
		private ParameterType _dataType = ParameterType.String;
		private int _maxLength = 0;
		private LabeledValues _allowedValues;

		/// <summary>
		/// Indicates whether the parameter can be null. If true, the parameter will be optional in the UI prompting the user for parameter values.
		/// </summary>
		[DefaultValue(false)]
		[C1Category("Behavior")]
		[C1Description("Parameter.Nullable", "Indicates whether the parameter can be null. If true, the parameter will be optional in the UI prompting the user for parameter values.")]
		public bool Nullable
		{
			get { return Utils.GetFlag(_sdFlags, _sdFlagsFlag); }
			set
			{
				// Assigning the current value returns early, so OnPropertyChanged fires only on a
				// real change; the same holds for every setter below.
				if (Nullable == value)
					return;

				Utils.SetFlag(ref _sdFlags, _sdFlagsFlag, value);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Indicates whether the parameter can be an empty string. Used only if the <see cref="DataType"/> of the parameter is String.
		/// </summary>
		[DefaultValue(false)]
		[C1Category("Behavior")]
		[C1Description("Parameter.AllowBlank", "Indicates whether the parameter can be an empty string. Used only if the DataType of the parameter is String.")]
		public bool AllowBlank
		{
			get { return Utils.GetFlag(_sdFlags, _sdFlagsAllowBlank); }
			set
			{
				if (AllowBlank == value)
					return;

				Utils.SetFlag(ref _sdFlags, _sdFlagsAllowBlank, value);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Indicates whether this parameter can be used to pass multiple values.
		/// </summary>
		[DefaultValue(false)]
		[C1Category("Behavior")]
		[C1Description("Parameter.MultiValue", "Indicates whether this parameter can be used to pass multiple values.")]
		public bool MultiValue
		{
			get { return Utils.GetFlag(_sdFlags, _sdFlagsMultiValue); }
			set
			{
				if (MultiValue == value)
					return;

				Utils.SetFlag(ref _sdFlags, _sdFlagsMultiValue, value);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Indicates whether this parameter should be hidden from user interface.
		/// </summary>
		[DefaultValue(false)]
		[C1Category("Behavior")]
		[C1Description("Parameter.Hidden", "Indicates whether this parameter should be hidden from user interface.")]
		public bool Hidden
		{
			get { return Utils.GetFlag(_sdFlags, _sdFlagsHidden); }
			set
			{
				if (Hidden == value)
					return;

				Utils.SetFlag(ref _sdFlags, _sdFlagsHidden, value);
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The prompt shown to the user when asking to enter a value for the parameter.
		/// </summary>
		[DefaultValue(null)]
		[C1Category("Appearance")]
		[C1Description("Parameter.Prompt", "The prompt shown to the user when asking to enter a value for the parameter.")]
		public string Prompt
		{
			get { return _prompt; }
			set
			{
				if (_prompt == value)
					return;

				_prompt = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The list of allowed values; used when prompting the user for a parameter value.
		/// </summary>
		public LabeledValues AllowedValues
		{
			get { return _allowedValues; }
			// The setter raises no OnPropertyChanged, unlike the other properties.
			[EditorBrowsable(EditorBrowsableState.Never)] // don't confuse users, the property is only for serialization
			set { _allowedValues = value; }
		}

		/// <summary>
		/// Gets or sets the value of the parameter.
		/// </summary>
		[DefaultValue(null)]
		[C1Category("Data")]
		[C1Description("Parameter.Value", "The value of the parameter.")]
		public object Value
		{
			get { return _value; }
			set
			{
				// Compared with Utils.AreObjectsEqual rather than reference equality, so an equal
				// value does not raise OnPropertyChanged.
				if (Utils.AreObjectsEqual(_value, value))
					return;

				_value = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// The data type of the parameter.
		/// </summary>
		[DefaultValue(ParameterType.String)]
		[C1Category("Data")]
		[C1Description("Parameter.DataType", "The data type of the parameter.")]
		public ParameterType DataType
		{
			get { return _dataType; }
			set
			{
				if (_dataType == value)
					return;

				_dataType = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Specifies the maximum length of a string parameter (0 means unlimited length).
		/// </summary>
		[DefaultValue(0)]
		[C1Category("Appearance")]
		[C1Description("Parameter.MaxLength", "Specifies the maximum length of a string parameter (0 means unlimited length).")]
		public int MaxLength
		{
			get { return _maxLength; }
			set
			{
				if (_maxLength == value)
					return;

				_maxLength = value;
				OnPropertyChanged();
			}
		}

		/// <summary>
		/// Creates a new <see cref="Parameter"/> object with the same property values as this one.
		/// </summary>
		public override object CreateSame()
		{
			// Returns a blank Parameter; the caller then copies state into it with AssignFrom.
			return new Parameter();
		}

		/// <summary>
		/// Makes this instance a copy of the <see cref="Parameter"/> source object.
		/// </summary>
		public override void AssignFrom(object source)
		{
			// A source that is not a Parameter leaves this instance unchanged, with no exception.
			var p = source as Parameter;
			if (p != null)
			{
				// Fields are written directly, so OnPropertyChanged is not raised during a copy.
				_value = p._value;
				_dataType = p._dataType;
				// Copying the whole int carries all four flags at once.
				_sdFlags = p._sdFlags;
				_prompt = p._prompt;
				// The list reference is shared, so both parameters then see the same AllowedValues
				// object.
				_allowedValues = p._allowedValues;
				_maxLength = p._maxLength;
			}
		}

		/// <summary>
		/// Selects all values in the <see cref="AllowedValues"/> list.
		/// </summary>
		public void SelectAllValues()
		{
			// A null list is first given one chance to be filled by validating the owning document
			// source; a detached parameter skips that step.
			if (AllowedValues == null)
				DocumentSource?.ValidateParameters();

			// Still null after validation: Value is left unchanged.
			if (AllowedValues == null)
				return;

			// The values are taken in list order; an empty list yields an empty array, not null.
			// For three allowed values labeled "A", "B", "C", Value becomes an array of their
			// three underlying values.
			object[] allValues = new object[AllowedValues.Count];
			for (int i = 0; i < AllowedValues.Count; i++)
				allValues[i] = AllowedValues[i].Value;
			Value = allValues;
		}

		void IC1Serializable.Serialize(C1WriterBase writer)
		{
			GetPropsTable().Serialize(writer, this);
		}

		void IC1Serializable.Deserialize(C1ReaderBase reader)
		{
			GetPropsTable().Deserialize(reader, this);
		}

		/// <summary>
		/// Empty: all properties are read through the props table in Deserialize.
		/// </summary>
		void IC1Serializable.ReadProp(C1ReaderBase reader)
		{
		}

		#region ** props table

		/// <summary>
		/// Provides support for serialization of <see cref="Parameter"/> objects.
		/// </summary>
		/// <typeparam name="T">The type of the objects to provide the serialization support for.</typeparam>
		protected class PropsTable<T> : C1PropsTable<T>
			where T : Parameter
		{
			/// <summary>
			/// Creates a new instance of the <see cref="PropsTable{T}"/>.
			/// </summary>
			public PropsTable()
			{
				// Each entry pairs a writer with a reader under the same key; the key strings form
				// the stored format, so renaming one breaks loading of existing documents.
				RegisterProp("Name", (w, o) => w.WriteIfNotNullOrEmpty("Name", o.Name), (r, o) => o.Name = r.ReadString());
				RegisterProp("Value", (w, o) =>
				{
					// A list value is skipped here and written under "Values" instead, so exactly
					// one of the two keys is written for a non-null value.
					if (!Utils.IsNull(o.Value) && !(o.Value is IList))
						w.WriteObject("Value", o.Value, false, C1TypeNameEncodingMode.FullName, false);
				}, (r, o) => o.Value = r.ReadObject(null, null)
				);
				RegisterProp("Values", (w, o) =>
				{
					IList l = o.Value as IList;
					if (l != null)
						w.WriteCollection("Values", l, false, false, false, false);
				}, (r, o) =>
				{
					// Whatever collection type was saved, the value is always read back as an
					// object array.
					List<object> l = new List<object>();
					r.ReadCollection(l, null);
					o.Value = l.ToArray();
				}
				);
				RegisterProp("Nullable", (w, o) => w.WriteBool("Nullable", o.Nullable, _nullableDefaultValue), (r, o) => o.Nullable = r.ReadBool());
				RegisterProp("AllowBlank", (w, o) => w.WriteBool("AllowBlank", o.AllowBlank, _allowBlankDefaultValue), (r, o) => o.AllowBlank = r.ReadBool());
				RegisterProp("MultiValue", (w, o) => w.WriteBool("MultiValue", o.MultiValue, _multiValueDefaultValue), (r, o) => o.MultiValue = r.ReadBool());
				RegisterProp("Hidden", (w, o) => w.WriteBool("Hidden", o.Hidden, _hiddenDefaultValue), (r, o) => o.Hidden = r.ReadBool());
				RegisterProp("Prompt", (w, o) => w.WriteIfNotNullOrEmpty("Prompt", o.Prompt), (r, o) => o.Prompt = r.ReadString());
				// Stored under the key "ParameterType" although the property is DataType.
				RegisterProp("ParameterType", (w, o) => w.WriteEnum("ParameterType", o.DataType, Parameter._dataTypeDefaultValue), (r, o) => o.DataType = r.ReadEnum<ParameterType>());
				RegisterProp("MaxLength", (w, o) => w.WriteInt("MaxLength", o.MaxLength, _maxLengthDefaultValue), (r, o) => o.MaxLength = r.ReadInt());
			}
		}

		#endregion
	}
}
