/*
 * Holds the eleven texts the parameter panel shows: labels, button text, a caption, prompts and
 * error messages. Each text is a property over a private field, and the internal constructor fills
 * every field from its localized default in Strings.Parameter. For each property, a
 * ShouldSerialize method reports whether the value differs from that default and a Reset method
 * restores it. Together these follow the ShouldSerializeX/ResetX naming pattern that the .NET
 * component model uses to decide whether to persist a property and how to reset it.
 */
using C1.Win.FlexViewer.Localization;
namespace C1.Win.FlexViewer
{
	/// <summary>
	/// Defines the parameter panel strings.
	/// </summary>
	public class ParameterStrings
	{
		private string _allLabel;
		private string _applyParameters;
		private string _falseLabel;
		private string _invalidValueFmt;
		private string _nullLabel;
		private string _noneLabel;
		private string _parametersHeader;
		private string _selectAll;
		private string _selectValue;
		private string _trueLabel;
		private string _valueNotSpecified;

		/// <summary>
		/// Calls every Reset method, so each text starts at its localized default rather than null.
		/// The constructor is internal, so instances can only be created inside this assembly.
		/// </summary>
		internal ParameterStrings() 
		{
			this.ResetAllLabel();
			this.ResetApplyParameters();
			this.ResetFalseLabel();
			this.ResetInvalidValueFmt();
			this.ResetNullLabel();
			this.ResetNoneLabel();
			this.ResetParametersHeader();
			this.ResetSelectAllLabel();
			this.ResetSelectValue();
			this.ResetTrueLabel();
			this.ResetValueNotSpecified();
		}

		/// <summary>
		/// The description attribute pairs a resource key with fallback English text for the
		/// property.
		/// </summary>
		[C1Description("ParameterStrings.AllLabel", "Gets or sets the text label displayed when all options are selected.")]
		public string AllLabel
		{
			get
			{
				return _allLabel;
			}
			set
			{
				// Null is stored as an empty string, so the getter never returns null. This
				// pattern repeats in every setter below.
				_allLabel = value ?? string.Empty;
			}
		}

		/// <summary>
		/// String inequality compares values, so only text that differs from the localized default
		/// counts as changed. An assigned empty string differs from a non-empty default, so it is
		/// persisted.
		/// </summary>
		internal protected bool ShouldSerializeAllLabel()
		{
			return this.AllLabel != Strings.Parameter.AllLabel;
		}

		/// <summary>
		/// Goes through the property setter, so the same null-to-empty rule applies to the default.
		/// </summary>
		internal protected void ResetAllLabel()
		{
			this.AllLabel = Strings.Parameter.AllLabel;
		}

		[C1Description("ParameterStrings.ApplyParameters", "Gets or sets the text displayed on the 'Apply Parameters' button.")]
		public string ApplyParameters
		{
			get
			{
				return _applyParameters;
			}
			set
			{
				_applyParameters = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeApplyParameters()
		{
			return this.ApplyParameters != Strings.Parameter.ApplyParameters;
		}

		internal protected void ResetApplyParameters()
		{
			this.ApplyParameters = Strings.Parameter.ApplyParameters;
		}

		[C1Description("ParameterStrings.FalseLabel", "Gets or sets the 'No' option text for the boolean parameter editor.")]
		public string FalseLabel
		{
			get
			{
				return _falseLabel;
			}
			set
			{
				_falseLabel = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeFalseLabel()
		{
			return this.FalseLabel != Strings.Parameter.FalseLabel;
		}

		internal protected void ResetFalseLabel()
		{
			this.FalseLabel = Strings.Parameter.FalseLabel;
		}

		/// <summary>
		/// The description calls this a format string. The class stores it as plain text and does
		/// no format checking.
		/// </summary>
		[C1Description("ParameterStrings.InvalidValueFmt", "Gets or sets the format string for a notification that the specified value is invalid for a parameter of a given type.")]
		public string InvalidValueFmt
		{
			get
			{
				return _invalidValueFmt;
			}
			set
			{
				_invalidValueFmt = value ?? string.Empty;
			}
		}

		/// <summary>
		/// As with the other pairs, the method names must match the property name exactly for the
		/// name-based pattern to find them.
		/// </summary>
		internal protected bool ShouldSerializeInvalidValueFmt()
		{
			return this.InvalidValueFmt != Strings.Parameter.InvalidValueFmt;
		}

		internal protected void ResetInvalidValueFmt()
		{
			this.InvalidValueFmt = Strings.Parameter.InvalidValueFmt;
		}

		[C1Description("ParameterStrings.NullLabel", "Gets or sets the Null checkbox label for the nullable parameters.")]
		public string NullLabel
		{
			get
			{
				return _nullLabel;
			}
			set
			{
				_nullLabel = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeNullLabel()
		{
			return this.NullLabel != Strings.Parameter.NullLabel;
		}

		internal protected void ResetNullLabel()
		{
			this.NullLabel = Strings.Parameter.NullLabel;
		}

		[C1Description("ParameterStrings.NoneLabel", "Gets or sets the text label displayed when none of the available options are selected.")]
		public string NoneLabel
		{
			get
			{
				return _noneLabel;
			}
			set
			{
				_noneLabel = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeNoneLabel()
		{
			return this.NoneLabel != Strings.Parameter.NoneLabel;
		}

		internal protected void ResetNoneLabel()
		{
			this.NoneLabel = Strings.Parameter.NoneLabel;
		}

		[C1Description("ParameterStrings.ParametersHeader", "Gets or sets the text used as caption for the Parameters panel.")]
		public string ParametersHeader
		{
			get
			{
				return _parametersHeader;
			}
			set
			{
				_parametersHeader = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeParametersHeader()
		{
			return this.ParametersHeader != Strings.Parameter.ParametersHeader;
		}

		internal protected void ResetParametersHeader()
		{
			this.ParametersHeader = Strings.Parameter.ParametersHeader;
		}

		/// <summary>
		/// The backing field is named _selectAll, but the property and its method pair all use the
		/// name SelectAllLabel.
		/// </summary>
		[C1Description("ParameterStrings.SelectAllLabel", "Gets or sets the 'Select All' option text used for the multivalue parameters.")]
		public string SelectAllLabel
		{
			get
			{
				return _selectAll;
			}
			set
			{
				_selectAll = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeSelectAllLabel()
		{
			// Compared against Strings.Parameter.SelectAllLabel, which is the same source the
			// constructor uses through ResetSelectAllLabel.
			return this.SelectAllLabel != Strings.Parameter.SelectAllLabel;
		}

		internal protected void ResetSelectAllLabel()
		{
			this.SelectAllLabel = Strings.Parameter.SelectAllLabel;
		}

		[C1Description("ParameterStrings.SelectValue", "Gets or sets the text prompt used for a parameter which value is not selected yet.")]
		public string SelectValue
		{
			get
			{
				return _selectValue;
			}
			set
			{
				_selectValue = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeSelectValue()
		{
			return this.SelectValue != Strings.Parameter.SelectValue;
		}

		internal protected void ResetSelectValue()
		{
			this.SelectValue = Strings.Parameter.SelectValue;
		}

		[C1Description("ParameterStrings.TrueLabel", "Gets or sets the 'Yes' option text for the boolean parameter editor.")]
		public string TrueLabel
		{
			get
			{
				return _trueLabel;
			}
			set
			{
				_trueLabel = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeTrueLabel()
		{
			return this.TrueLabel != Strings.Parameter.TrueLabel;
		}

		internal protected void ResetTrueLabel()
		{
			this.TrueLabel = Strings.Parameter.TrueLabel;
		}

		/// <summary>
		/// Per the description, this is the message shown when a required parameter has no value.
		/// </summary>
		[C1Description("ParameterStrings.ValueNotSpecified", "Gets or sets the error message text for a parameter that has to be set.")]
		public string ValueNotSpecified
		{
			get
			{
				return _valueNotSpecified;
			}
			set
			{
				_valueNotSpecified = value ?? string.Empty;
			}
		}

		internal protected bool ShouldSerializeValueNotSpecified()
		{
			return this.ValueNotSpecified != Strings.Parameter.ValueNotSpecified;
		}

		/// <summary>
		/// The constructor calls this reset last, but the call order does not matter because every
		/// field is independent.
		/// </summary>
		internal protected void ResetValueNotSpecified()
		{
			this.ValueNotSpecified = Strings.Parameter.ValueNotSpecified;
		}
	}
}
