namespace C1.Win.FlexReport { 
using System; 
using System.Reflection; 
using System.Globalization;
using System.Resources;
using System.Threading;

/// <summary>
/// Static source of the report component's user-facing messages and captions. Each property passes
/// its own getter and an English text to StringsManager.GetString; the English text is the one kept
/// in the source and in the doc comment above each property.
/// </summary>
internal static class Strings
{ 
	private static System.Resources.ResourceManager s_ResourceManager;  
	/// <summary>
	/// A settable static shared by every thread and every caller in the process. Assigning it
	/// replaces the previous value for all of them.
	/// </summary>
	public static System.Resources.ResourceManager ResourceManager  
	{
		get {  return s_ResourceManager; }  
		set { s_ResourceManager = value; }  
	} 
	
	public static CultureInfo UICulture 
	{ 
		// Reads the culture of the calling thread, not a process-wide setting. Two threads can
		// therefore see different cultures at the same moment.
		get { return Thread.CurrentThread.CurrentUICulture; } 
	} 
	
	
	
	/// <summary>
	/// Failed to create custom field '{0}' from assembly '{1}'.
	///Please make sure the assembly and its dependencies are available.
	///Exception:
	///{2}
	///</summary>
	public static System.String FailedToCreateCustomField 
	{ 
        get  
		{ 
			// MethodInfo.GetCurrentMethod() here returns the property getter itself
			// (get_FailedToCreateCustomField), so the lookup is tied to the property name.
			// Renaming a property changes what is looked up, and translations stored under the old
			// name no longer match. Every getter below follows the same pattern.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Failed to create custom field '{0}' from assembly '{1}'.\r\nPlease make sure the assembly and its dependencies are available.\r\nException:\r\n{2}");
		}
	}
	
	/// <summary>
	/// Failed to load assembly '{0}'.
	///</summary>
	public static System.String FailedToLoadCustomFieldAssembly 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Failed to load assembly '{0}'.");
		}
	}
	/// <summary>
	/// Subreport [{0}] can not be rendered.
	///</summary>
	public static System.String SubreportCanNotRender 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Subreport [{0}] can not be rendered.");
		}
	}
	
	/// <summary>
	/// Subreport [{0}] does not have parameter [{1}].
	///</summary>
	public static System.String SubreportParameterNotFound 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Subreport [{0}] does not have parameter [{1}].");
		}
	}
	
	/// <summary>
	/// Can not open the report data source [{0}].
	///Exception:
	///{1}
	///</summary>
	public static System.String DataSourceCanNotOpen 
	{ 
        get  
		{ 
			// {0} is the data source name and {1} the exception text, which appears after the
			// "Exception:" line.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can not open the report data source [{0}].\r\nException:\r\n{1}");
		}
	}
	
	/// <summary>
	/// Can not find the report data source [{0}].
	///</summary>
	public static System.String DataSourceNotFound 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can not find the report data source [{0}].");
		}
	}
	
	/// <summary>
	/// ADO.NET provider {0} not registered in the system.
	///</summary>
	public static System.String DataSourceAdoNetProviderNotRegistered 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "ADO.NET provider {0} not registered in the system.");
		}
	}
	
	/// <summary>
	/// Multi value parameter [{0}] can not be used with stored procedure.
	///</summary>
	public static System.String DataSourceCanNotUseMultiValueParameterInStoredProcedure 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Multi value parameter [{0}] can not be used with stored procedure.");
		}
	}
	
	/// <summary>
	/// Expression
	///{0}
	/// specified for calculated field [{1}] of [{2}] data source is invalid.
	///</summary>
	public static System.String DataSourceInvalidCalculatedFieldExpression 
	{ 
        get  
		{ 
			// The expression {0} sits on its own line between the "\r\n" breaks, so a long
			// expression does not run into the rest of the sentence. {1} is the calculated field
			// and {2} the data source.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Expression\r\n{0}\r\n specified for calculated field [{1}] of [{2}] data source is invalid.");
		}
	}
	
	/// <summary>
	/// Filter expression
	///{0}
	/// specified for [{1}] data source is invalid.
	///</summary>
	public static System.String DataSourceInvalidFilterExpression 
	{ 
        get  
		{ 
			// {0} is the filter expression, placed on its own line, and {1} is the data source.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Filter expression\r\n{0}\r\n specified for [{1}] data source is invalid.");
		}
	}
	
	/// <summary>
	/// Sort expression
	///{0}
	/// specified for [{1}] data source is invalid.
	///</summary>
	public static System.String DataSourceSortExpressionInvalid 
	{ 
        get  
		{ 
			// {0} is the sort expression, placed on its own line, and {1} is the data source.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Sort expression\r\n{0}\r\n specified for [{1}] data source is invalid.");
		}
	}
	
	/// <summary>
	/// Could not group data, possible one of grouping expression contains an errror, exception:
	///{0}
	///</summary>
	public static System.String DataSourceGroupingError 
	{ 
        get  
		{ 
			// {0} receives the exception text after a line break.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Could not group data, possible one of grouping expression contains an errror, exception:\r\n{0}");
		}
	}
	
	/// <summary>
	/// Group [{0}] has invalid grouping expression
	///:[{1}].
	///</summary>
	public static System.String DataSourceGroupExpressionInvalid 
	{ 
        get  
		{ 
			// The "\r\n" comes before the colon, so the expression {1} starts on a new line
			// beginning with ":[".
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Group [{0}] has invalid grouping expression\r\n:[{1}].");
		}
	}
	
	/// <summary>
	/// Group [{0}] has invalid sorting expression
	///:[{1}].
	///</summary>
	public static System.String DataSourceGroupSortExpressionInvalid 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Group [{0}] has invalid sorting expression\r\n:[{1}].");
		}
	}
	
	/// <summary>
	/// Group [{0}] has invalid filtering expression
	///:[{1}].
	///</summary>
	public static System.String DataSourceGroupFilterExpressionInvalid 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Group [{0}] has invalid filtering expression\r\n:[{1}].");
		}
	}
	
	/// <summary>
	/// Calculated field [{0}] could not be added to a DataSource [{1}] because DataSource already has physical field with same name.
	///</summary>
	public static System.String DataSourceFieldAlreadyExists 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Calculated field [{0}] could not be added to a DataSource [{1}] because DataSource already has physical field with same name.");
		}
	}
	
	/// <summary>
	/// Object '{0}' cannot be used as a report data source.
	///</summary>
	public static System.String DataSourceObjectCannotUsed 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Object '{0}' cannot be used as a report data source.");
		}
	}
	
	/// <summary>
	/// Object of type [{0}] is specified as data source. It supports ITypedList and provides the list of collections, but DataSource.RecordSource is not specified - it should return the name of the list.
	///</summary>
	public static System.String DataSourceIListSourceCannotUsed1 
	{ 
        get  
		{ 
			// {0} is a type name. This is the first of three related texts for list-based data
			// sources; the other two take the same type as {0}.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Object of type [{0}] is specified as data source. It supports ITypedList and provides the list of collections, but DataSource.RecordSource is not specified - it should return the name of the list.");
		}
	}
	
	/// <summary>
	/// Object of type [{0}] is specified as data source. It supports ITypedList, but object returned by ITypedList.GetList() does not support ITypedList interface.
	///</summary>
	public static System.String DataSourceIListSourceCannotUsed2 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Object of type [{0}] is specified as data source. It supports ITypedList, but object returned by ITypedList.GetList() does not support ITypedList interface.");
		}
	}
	
	/// <summary>
	/// Object of type [{0}] is specified as data source, but collection [{1}] (specified by DataSource.RecordSource property) was not found.
	///</summary>
	public static System.String DataSourceIListSourceCannotUsed3 
	{ 
        get  
		{ 
			// {1} is the collection name taken from DataSource.RecordSource.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Object of type [{0}] is specified as data source, but collection [{1}] (specified by DataSource.RecordSource property) was not found.");
		}
	}
	
	/// <summary>
	/// The RenderHeight of [{0}] subsection is not available, subsection is not calculated.
	///</summary>
	public static System.String SubSectionRenderHeightNotCalculated 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The RenderHeight of [{0}] subsection is not available, subsection is not calculated.");
		}
	}
	
	/// <summary>
	/// To change height of the Section set height of its subsections.
	///</summary>
	public static System.String SectionHeightCanNotBeSet 
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "To change height of the Section set height of its subsections.");
		}
	}
	
	/// <summary>
	/// Value [{0}] does not represent an instance of type [{1}].
	///</summary>
	public static System.String InvalidValue
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Value [{0}] does not represent an instance of type [{1}].");
		}
	}
	
	/// <summary>
	/// Label offset cannot be negative.
	///</summary>
	public static System.String LabelOffsetCannotBeNegative
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Label offset cannot be negative.");
		}
	}
	
	/// <summary>
	/// The number of columns must be >= 1.
	///</summary>
	public static System.String InvalidColumnCount
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The number of columns must be >= 1.");
		}
	}
	
	/// <summary>
	/// Report '{0}' not found in '{1}'.
	///</summary>
	public static System.String ReportNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Report '{0}' not found in '{1}'.");
		}
	}
	
	/// <summary>
	/// File '{0}' does not contain any report definitions.
	///</summary>
	public static System.String NoReportDefinitions
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "File '{0}' does not contain any report definitions.");
		}
	}
	
	/// <summary>
	/// Invalid report definition.
	///</summary>
	public static System.String InvalidReportDefinition
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid report definition.");
		}
	}
	
	/// <summary>
	/// The component is busy rendering a report.
	///</summary>
	public static System.String Busy
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The component is busy rendering a report.");
		}
	}
	
	/// <summary>
	/// Margins cannot be negative.
	///</summary>
	public static System.String MarginsCannotBeNegative
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Margins cannot be negative.");
		}
	}
	
	/// <summary>
	/// Can not build list of allowed values, error message:
	///{0}
	///</summary>
	public static System.String ExceptionWhileBuildingListOfAllowedValues
	{ 
        get  
		{ 
			// {0} receives the error message after a line break.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can not build list of allowed values, error message:\r\n{0}");
		}
	}
	
	/// <summary>
	/// The Section.SubSections collection can not be empty.
	///</summary>
	public static System.String SubSectionCollectionCanNotBeEmpty
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The Section.SubSections collection can not be empty.");
		}
	}
	
	/// <summary>
	/// Index [{0}] is out of range.
	///</summary>
	public static System.String IndexOutOfRange
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Index [{0}] is out of range.");
		}
	}
	
	/// <summary>
	/// Item with name '{0}' not found.
	///</summary>
	public static System.String ItemNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Item with name '{0}' not found.");
		}
	}
	
	/// <summary>
	/// Field position and dimensions must be positive.
	///</summary>
	public static System.String InvalidFieldDimensions
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Field position and dimensions must be positive.");
		}
	}
	
	/// <summary>
	/// The added ParagraphItem already belongs to ParagraphField.
	///</summary>
	public static System.String ParagraphItemAlreadyHasParentParagraphField
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The added ParagraphItem already belongs to ParagraphField.");
		}
	}
	
	/// <summary>
	/// The added SubSection already belongs to Section.
	///</summary>
	public static System.String SubSectionAlreadyHasParentSection
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The added SubSection already belongs to Section.");
		}
	}
	
	/// <summary>
	/// Field '{0}' not found.
	///</summary>
	public static System.String FieldNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Field '{0}' not found.");
		}
	}
	
	/// <summary>
	/// Invalid parameter for PictureHolder constructor.
	///</summary>
	public static System.String InvalidPictureHolderParameter
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid parameter for PictureHolder constructor.");
		}
	}
	
	/// <summary>
	/// Invalid group identifier [{0}] used as parameter for GroupPage() or GroupPages().
	///</summary>
	public static System.String ScriptEngineInvalidGroupIdentifierUsedInGroupPageValue
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid group identifier [{0}] used as parameter for GroupPage() or GroupPages().");
		}
	}
	
	/// <summary>
	/// Group [{0}] not found while calculating GroupPage() or GroupPages().
	///</summary>
	public static System.String ScriptEngineGroupNotFoundForGroupPageValue
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Group [{0}] not found while calculating GroupPage() or GroupPages().");
		}
	}
	
	/// <summary>
	/// GroupPage() and GroupPages() functions can be used only inside group.
	///</summary>
	public static System.String ScriptEngineInvalidUsingOfGroupPageValue
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "GroupPage() and GroupPages() functions can be used only inside group.");
		}
	}
	
	/// <summary>
	/// Datascope [{0}] not found.
	///</summary>
	public static System.String ScriptEngineDataScopeNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Datascope [{0}] not found.");
		}
	}
	
	/// <summary>
	/// Datascope [{0}] is not linked with group, script functions GroupValue(), GroupRowCount() and GroupRow() can be used only inside group.
	///</summary>
	public static System.String ScriptEngineNotGroupDataScope
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Datascope [{0}] is not linked with group, script functions GroupValue(), GroupRowCount() and GroupRow() can be used only inside group.");
		}
	}
	
	/// <summary>
	/// [{0}] can not be interpreted as boolean.
	///</summary>
	public static System.String ScriptEngineInvalidValueNotBool
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "[{0}] can not be interpreted as boolean.");
		}
	}
	
	/// <summary>
	/// [{0}] can not be interpreted as number.
	///</summary>
	public static System.String ScriptEngineInvalidValueNotNumber
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "[{0}] can not be interpreted as number.");
		}
	}
	
	/// <summary>
	/// [{0}] can not be interpreted as DateTime.
	///</summary>
	public static System.String ScriptEngineInvalidValueNotDateTime
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "[{0}] can not be interpreted as DateTime.");
		}
	}
	
	/// <summary>
	/// [{0}] can not be interpreted as Color.
	///</summary>
	public static System.String ScriptEngineInvalidValueNotColor
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "[{0}] can not be interpreted as Color.");
		}
	}
	
	/// <summary>
	/// Invalid assignment: 'lvalue' expected.
	///</summary>
	public static System.String ScriptEnginelvalueExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid assignment: 'lvalue' expected.");
		}
	}
	
	/// <summary>
	/// Invalid assignment: '=' expected.
	///</summary>
	public static System.String ScriptEngineEqualExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid assignment: '=' expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: 'Then' expected.
	///</summary>
	public static System.String ScriptEngineThenExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: 'Then' expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: 'EndIf' expected.
	///</summary>
	public static System.String ScriptEngineEndIfExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: 'EndIf' expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: 'Wend' expected.
	///</summary>
	public static System.String ScriptEngineWendExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: 'Wend' expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: assignment expected after 'For'.
	///</summary>
	public static System.String ScriptEngineAssignmentAfterForExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: assignment expected after 'For'.");
		}
	}
	
	/// <summary>
	/// Invalid statement: 'To' expected.
	///</summary>
	public static System.String ScriptEngineToExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: 'To' expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: 'Next' expected.
	///</summary>
	public static System.String ScriptEngineNextExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: 'Next' expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: Sub name expected.
	///</summary>
	public static System.String ScriptEngineNameOfSubExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: Sub name expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: 'End Sub' expected.
	///</summary>
	public static System.String ScriptEngineEndSubExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: 'End Sub' expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: Function name expected.
	///</summary>
	public static System.String ScriptEngineNameOfFunctionExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: Function name expected.");
		}
	}
	
	/// <summary>
	/// Invalid statement: 'End Function' expected.
	///</summary>
	public static System.String ScriptEngineEndFunctionExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid statement: 'End Function' expected.");
		}
	}
	
	/// <summary>
	/// Script failed to execute: {0}
	///</summary>
	public static System.String ScriptEngineUnnamedScriptFailedToExecute
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Script failed to execute: {0}");
		}
	}
	
	/// <summary>
	/// Script [{0}] failed to execute: {1}
	///</summary>
	public static System.String ScriptEngineScriptFailedToExecute
	{ 
        get  
		{ 
			// {0} is the script name and {1} the failure text. The unnamed variant above takes the
			// failure text as its only {0}.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Script [{0}] failed to execute: {1}");
		}
	}
	
	/// <summary>
	/// (at line {0}, column {1})
	///</summary>
	public static System.String ScriptEngineErrorPos
	{ 
        get  
		{ 
			// The leading space is part of the text so it can be appended directly to another
			// message. For example, "Syntax Error." followed by line 3, column 7 gives "Syntax
			// Error. (at line 3, column 7)". Translations should keep that space.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), " (at line {0}, column {1})");
		}
	}
	
	/// <summary>
	/// (near '{0}' at line {1}, column {2})
	///</summary>
	public static System.String ScriptEngineNearErrorPos
	{ 
        get  
		{ 
			// This also starts with a space so it can be appended. {0} is the text near the error,
			// and {1} and {2} are the line and column. For example, near 'x' at line 2, column 5
			// gives " (near 'x' at line 2, column 5)".
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), " (near '{0}' at line {1}, column {2})");
		}
	}
	
	/// <summary>
	/// Unbalanced parenthesis.
	///</summary>
	public static System.String ScriptEngineUnbalancedParenthesis
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Unbalanced parenthesis.");
		}
	}
	
	/// <summary>
	/// Expression expected.
	///</summary>
	public static System.String ScriptEngineExpressionExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Expression expected.");
		}
	}
	
	/// <summary>
	/// Invalid constant declaration: expected <name> = <value>.
	///</summary>
	public static System.String ScriptEngineInvalidConstantDeclaration
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid constant declaration: expected <name> = <value>.");
		}
	}
	
	/// <summary>
	/// Syntax Error.
	///</summary>
	public static System.String ScriptEngineSyntaxError
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Syntax Error.");
		}
	}
	
	/// <summary>
	/// Variable '{0}' used without being initialized.
	///</summary>
	public static System.String ScriptEngineVariableNotInitialized
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Variable '{0}' used without being initialized.");
		}
	}
	
	/// <summary>
	/// Cannot assign new value to constant '{0}'.
	///</summary>
	public static System.String ScriptEngineCannotAssignNewValueToConstant
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Cannot assign new value to constant '{0}'.");
		}
	}
	
	/// <summary>
	/// Cannot assign value to property [{0}.{1}] using IScriptValue interface.
	///</summary>
	public static System.String ScriptEngineCannotAssignValueViaIScriptValue
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Cannot assign value to property [{0}.{1}] using IScriptValue interface.");
		}
	}
	
	/// <summary>
	/// Unexpected end of expression.
	///</summary>
	public static System.String ScriptEngineUnexpectedEndOfExpression
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Unexpected end of expression.");
		}
	}
	
	/// <summary>
	/// Parse expression '{0}': {1}
	///</summary>
	public static System.String ScriptEngineExceptionParseExpression
	{ 
        get  
		{ 
			// {0} is the expression text and {1} the error detail. The Evaluate and plain
			// Expression variants below use the same two slots.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Parse expression '{0}': {1}");
		}
	}
	
	/// <summary>
	/// Evaluate expression '{0}': {1}
	///</summary>
	public static System.String ScriptEngineExceptionEvaluateExpression
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Evaluate expression '{0}': {1}");
		}
	}
	
	/// <summary>
	/// Expression '{0}': {1}
	///</summary>
	public static System.String ScriptEngineExceptionExpression
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Expression '{0}': {1}");
		}
	}
	
	/// <summary>
	/// Missing parameters in call to '{0}'.
	///</summary>
	public static System.String ScriptEngineExceptionMissingParameters
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Missing parameters in call to '{0}'.");
		}
	}
	
	/// <summary>
	/// Too many parameters in call to '{0}'.
	///</summary>
	public static System.String ScriptEngineExceptionTooManyParameters
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Too many parameters in call to '{0}'.");
		}
	}
	
	/// <summary>
	/// Invalid HEX number.
	///</summary>
	public static System.String ScriptEngineExceptionInvalidHEXNumber
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Invalid HEX number.");
		}
	}
	
	/// <summary>
	/// Can't find matching quote.
	///</summary>
	public static System.String ScriptEngineExceptionMatchQuote
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can't find matching quote.");
		}
	}
	
	/// <summary>
	/// Can't find matching date delimiter ('#').
	///</summary>
	public static System.String ScriptEngineExceptionMatchDateDelimiter
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can't find matching date delimiter ('#').");
		}
	}
	
	/// <summary>
	/// Bad expression.
	///</summary>
	public static System.String ScriptEngineExceptionBadExpression
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Bad expression.");
		}
	}
	
	/// <summary>
	/// bad token in comparison code
	///</summary>
	public static System.String ScriptEngineExceptionBadToken
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "bad token in comparison code");
		}
	}
	
	/// <summary>
	/// Property/method not found: {0}
	///</summary>
	public static System.String ScriptEngineExceptionPropertyMethodNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Property/method not found: {0}");
		}
	}
	
	/// <summary>
	/// Infinite loop (STEP value is zero).
	///</summary>
	public static System.String ScriptEngineExceptionInfiniteLoop
	{ 
        get  
		{ 
			// The message names a STEP value of zero as the cause, so it is meant for a For loop
			// whose step is zero.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Infinite loop (STEP value is zero).");
		}
	}
	
	/// <summary>
	/// A non-empty string expected
	///</summary>
	public static System.String ScriptEngineExceptionNonEmptyStringExpected
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "A non-empty string expected");
		}
	}
	
	/// <summary>
	/// Cannot evalute the expression '{0}' in ChartField '{1}'.
	///</summary>
	public static System.String ChartFieldEvaluateExpressionFailed
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Cannot evalute the expression '{0}' in ChartField '{1}'.");
		}
	}
	
	/// <summary>
	/// Cannot grouping the data for Chart Group {0} of ChartField '{1}'.
	///</summary>
	public static System.String ChartFieldGroupingFailed
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Cannot grouping the data for Chart Group {0} of ChartField '{1}'.");
		}
	}
	
	/// <summary>
	/// Cannot render chart onto metafile. This problem may occur when running in an environment with certain resource limitations, e.g. in an Azure App Service.
	///</summary>
	public static System.String ChartFieldCanNotRenderMetafile
	{ 
        get  
		{ 
			// This text has no placeholders, so it can be used as is, without formatting.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Cannot render chart onto metafile. This problem may occur when running in an environment with certain resource limitations, e.g. in an Azure App Service.");
		}
	}
	
	/// <summary>
	/// The category group expression is not specified, at category group '{0}' (index: {1}), in Chart Group {2} of ChartField '{3}'.
	///</summary>
	public static System.String ChartFieldEmptyCategoryGroupExpression
	{ 
        get  
		{ 
			// Takes four values: {0} is the group name, {1} its index, {2} the chart group and {3}
			// the chart field.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The category group expression is not specified, at category group '{0}' (index: {1}), in Chart Group {2} of ChartField '{3}'.");
		}
	}
	
	/// <summary>
	/// The series group expression is not specified, at series group '{0}' (index: {1}), in Chart Group {2} of ChartField '{3}'.
	///</summary>
	public static System.String ChartFieldEmptySeriesGroupExpression
	{ 
        get  
		{ 
			// Takes the same four values, in the same order, as the category group text above.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The series group expression is not specified, at series group '{0}' (index: {1}), in Chart Group {2} of ChartField '{3}'.");
		}
	}
	
	/// <summary>
	/// No series values defined in Chart Group {0} of ChartField '{1}'.
	///</summary>
	public static System.String ChartFieldNoSeriesValues
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "No series values defined in Chart Group {0} of ChartField '{1}'.");
		}
	}
	
	/// <summary>
	/// The series template '{0}' (index: {1}) needs {2} data values, in Chart Group {3} of ChartField '{4}'.
	///</summary>
	public static System.String ChartFieldLessSeriesDataValueLength
	{ 
        get  
		{ 
			// Takes five values: {0} is the series template name, {1} its index, {2} the number of
			// data values required, {3} the chart group and {4} the chart field.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The series template '{0}' (index: {1}) needs {2} data values, in Chart Group {3} of ChartField '{4}'.");
		}
	}
	
	/// <summary>
	/// The series data value expression is not specified, at index {0} of series template '{1}' (index: {2}), in Chart Group {3} of ChartField '{4}'.
	///</summary>
	public static System.String ChartFieldEmptySeriesDataValueExpression
	{ 
        get  
		{ 
			// {0} is the position of the data value within the template, {1} and {2} are the
			// template's name and index, and {3} and {4} are the chart group and chart field.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "The series data value expression is not specified, at index {0} of series template '{1}' (index: {2}), in Chart Group {3} of ChartField '{4}'.");
		}
	}
	
	/// <summary>
	/// {0} is belonged to other collection.
	///</summary>
	public static System.String ChartFieldExceptionItemNotBelong
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "{0} is belonged to other collection.");
		}
	}
	
	/// <summary>
	/// Alarm zones must have unique names.
	///</summary>
	public static System.String ChartFieldExceptionAlarmZonesUniqueName
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Alarm zones must have unique names.");
		}
	}
	
	/// <summary>
	/// Array members must have positive values.
	///</summary>
	public static System.String ChartFieldExceptionPositiveValues
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Array members must have positive values.");
		}
	}
	
	/// <summary>
	/// 'capacity' must be non-negative.
	///</summary>
	public static System.String ExceptionCapacityNonNegative
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "'capacity' must be non-negative.");
		}
	}
	
	/// <summary>
	/// 'index' must be non-negative and less than the size of the collection.
	///</summary>
	public static System.String ExceptionIndexNonNegative
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "'index' must be non-negative and less than the size of the collection.");
		}
	}
	
	/// <summary>
	/// 'key' must be of type {0}
	///</summary>
	public static System.String ExceptionKeyType
	{ 
        get  
		{ 
			// {0} is the required type. This text has no final period, unlike most others here.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "'key' must be of type {0}");
		}
	}
	
	/// <summary>
	/// 'value' must be of type {0}
	///</summary>
	public static System.String ExceptionValueType
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "'value' must be of type {0}");
		}
	}
	
	/// <summary>
	/// Chart field [{0}] can not be rendered.
	///</summary>
	public static System.String FlexChartCanNotRender
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Chart field [{0}] can not be rendered.");
		}
	}
	
	/// <summary>
	/// YExpressions property for [{0}] series is not specified.
	///</summary>
	public static System.String FlexChartSeriesYExpressionsNotSpecified
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "YExpressions property for [{0}] series is not specified.");
		}
	}
	
	/// <summary>
	/// DataSource [{0}] specified for [{1}] series not found.
	///</summary>
	public static System.String FlexChartSeriesDataSourceNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "DataSource [{0}] specified for [{1}] series not found.");
		}
	}
	
	/// <summary>
	/// DataSource [{0}] specified for chart field not found.
	///</summary>
	public static System.String FlexChartDataSourceNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "DataSource [{0}] specified for chart field not found.");
		}
	}
	
	/// <summary>
	/// Expression [{0}] specified in FlexChartField.DataLabelExpression is invalid.
	///</summary>
	public static System.String FlexChartFieldInvalidDataLabelExpression
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Expression [{0}] specified in FlexChartField.DataLabelExpression is invalid.");
		}
	}
	
	/// <summary>
	/// Expression [{0}] specified for XExpression of [{1}] series is invalid.
	///</summary>
	public static System.String FlexChartFieldInvalidSeriesXExpression
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Expression [{0}] specified for XExpression of [{1}] series is invalid.");
		}
	}
	
	/// <summary>
	/// Expression [{0}] specified for {1}th YExpression of [{1}] series is invalid.
	///</summary>
	public static System.String FlexChartFieldInvalidSeriesYExpression
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Expression [{0}] specified for {1}th YExpression of [{1}] series is invalid.");
		}
	}
	
	/// <summary>
	/// Can not open [{0}].
	///</summary>
	public static System.String XmlLinkCanNotOpenFile
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Can not open [{0}].");
		}
	}
	
	/// <summary>
	/// XML in [{0}] does not contain [{1}] table.
	///</summary>
	public static System.String XmlLinkTableNotFound
	{ 
        get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "XML in [{0}] does not contain [{1}] table.");
		}
	}

	/// <summary>
	/// Could not load field of type [{0}], fields of this type may not be supported in this edition of FlexReport.
	///</summary>
	[C1.Win.Localization.EndUserLocalizeOptions]
	public static System.String UnsupportedFieldType
	{ 
		get  
		{ 
			// Unlike most properties above, this one carries the EndUserLocalizeOptions attribute,
			// as do the parameter and caption texts that follow.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Could not load field of type [{0}], fields of this type may not be supported in this edition of FlexReport.");
		}
	}

	/// <summary>
	/// Values specified for report parameters are invalid, or values for some of the parameters are missing.
	///</summary>
	[C1.Win.Localization.EndUserLocalizeOptions]
	public static System.String InvalidReportParameters 
	{ 
		get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Values specified for report parameters are invalid, or values for some of the parameters are missing.");
		}
	}

	/// <summary>
	/// [{0}] is an invalid value for the parameter.
	///</summary>
	[C1.Win.Localization.EndUserLocalizeOptions]
	public static System.String InvalidValueForReportParameter 
	{ 
		get  
		{ 
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "[{0}] is an invalid value for the parameter.");
		}
	}

	/// <summary>
	/// (None)
	///</summary>
	public static string GetNoneInBrackets() {
		// Builds the caption from Strings.None, so a translated None is used inside the brackets.
		// For example, "None" becomes "(None)". The brackets themselves are never translated.
		return "(" +  Strings.None + ")";
	}

	/// <summary>
	/// None
	///</summary>
	[C1.Win.Localization.EndUserLocalizeOptions]
	public static System.String None 
	{ 
		get  
		{ 
			// A single word with no brackets. The bracketed form comes from GetNoneInBrackets.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "None");
		}
	}

	/// <summary>
	/// (Picture)
	///</summary>
	public static string GetPictureInBrackets() {
		return "(" + Strings.Picture + ")";
	}

	/// <summary>
	/// (Picture)
	///</summary>
	[C1.Win.Localization.EndUserLocalizeOptions]
	public static System.String Picture 
	{ 
		get  
		{ 
			// Unlike None, this text already includes the parentheses.
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "(Picture)");
		}
	}

	/// <summary>
	/// Url: "{0}"
	///</summary>
	[C1.Win.Localization.EndUserLocalizeOptions]
	public static System.String ReportLinkTagetUrlToStringFmt 
	{ 
		get  
		{ 
			// The \" escapes put literal double quotes around the value in the output. For
			// example, with {0} = page2 the result is Url: "page2".
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Url: \"{0}\"");
		}
	}

	/// <summary>
	/// Bookmark: "{0}"
	///</summary>
	[C1.Win.Localization.EndUserLocalizeOptions]
	public static System.String ReportLinkTagetBookmarkToStringFmt 
	{ 
		get  
		{ 
			// As with the Url text, the value is wrapped in literal double quotes, e.g. Bookmark:
			// "Intro".
			return C1.Win.Localization.StringsManager.GetString(MethodInfo.GetCurrentMethod(), "Bookmark: \"{0}\"");
		}
	}
}
}
