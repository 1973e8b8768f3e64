/// <summary>
/// Holds the fixed message texts for serialization and validation errors. Texts with {n}
/// placeholders are format strings for string.Format, so the arguments must match the numbered
/// slots.
/// </summary>
internal sealed class SerializationResources
{
    #region Constants
    /// <summary>
    /// {0} is the source text and {1} is the target type name. LineDef.Parse fills it with the
    /// input string and typeof(LineDef).Name.
    /// </summary>
    internal const string InvalidStringInstanceMessage = "String [{0}] does not represent an instance of type [{1}].";

    #endregion

    /// <summary>
    /// The class only groups constants, so instances carry no state.
    /// </summary>
    internal SerializationResources() {}

    #region Nested classes
    // ---------------------------------------
    static internal class SerializationMessages
    {
        // ---------------------------------------
        internal sealed class SerializationErrorMessages
        {
            /// <summary>
            /// {0} is the object, {1} its type and {2} the reference key that was already
            /// registered.
            /// </summary>
            internal const string DuplicateObjectReference = "Object [{0} Type: {1}] with reference [{2}] already exists in the dictionary, possible same object serialized from different places.";
            /// <summary>
            /// {0} is the inner error text and goes on its own line after the heading.
            /// </summary>
            internal const string SerializationError = "Error during serialization:\r\n{0}";
            internal const string DeserializationError = "Error during deserialization:\r\n{0}";
            internal const string RelationshipMissingId = "Relationship in [{0}] has no [Id] attribute.";
            /// <summary>
            /// Slot {1} is the target and {0} the owner, so callers pass the owner first even
            /// though the target appears first in the text.
            /// </summary>
            internal const string RelationshipTargetNotFound = "Target [{1}] of relationship in [{0}] is not found.";
            internal const string RelationshipMissingTarget = "Relationship in [{0}] has no [Target] attribute.";
            internal const string RelationshipInvalidId = "Relationship in [{0}] has invalid [Id] attribute (not a number).";
            internal const string RelationshipPartNotFound = "Part [{0}] for relationships [{1}] is not found.";
            internal const string PackageRelationshipsNotFound = "Package's relationships [{0}] is not found.";
            internal const string PackageSingleRelationship = "Package can contains only one relationship.";
            /// <summary>
            /// {0} is the element name. The stream position after the line break is typically built
            /// with XmlPositionFormat.
            /// </summary>
            internal const string ElementTypeUnknown = "Can't create an element [{0}] its type is unknown, XML stream position:\r\n{1}";
            internal const string AliasAlreadyRegisteredForType = "Alias [{0}] cannot be used for type [{1}], this type already has registered alias.";
            internal const string IdAlreadyUsed = "Id [{0}] cannot be used for type [{1}], id is already used.";
            internal const string DuplicateAliasRegistered = "Alias [{0}] cannot be used for type [{1}], this type already has registered alias.";
            internal const string MultipleParentReferenceMembers = "Type [{0}] has more than one field or property with C1ParentReferenceAttribute attribute.";
            internal const string NoParameterlessConstructor = "Type has no parameterless constructor.";
            internal const string InvalidXmlContent = "Invalid XML content, XML stream position:\r\n{0}";
            internal const string InadmissiblePropertyAttribute = "Inadmissible attribute [{0}] for property [{1}] of type [{2}].";
            internal const string AttributeCannotHaveTypeSerialization = "Property or field [{0}] of type [{1}] is an attribute, it can't has the TypeSerialization.";
            /// <summary>
            /// Slot {0} is the XML position and {1} is the type attribute value, the reverse of the
            /// order in which they are printed.
            /// </summary>
            internal const string TypeAttributeUnresolved = "Element has a [type] attribute but its type can't be resolved, value of [type] attribute: [{1}], XML stream position:\r\n{0}";
            /// <summary>
            /// Same argument order as TypeAttributeUnresolved: position first, then the attribute
            /// value.
            /// </summary>
            internal const string InvalidTypeAttribute = "Invalid type specified in [type] attribute, value of [type] attribute: [{1}], XML stream position:\r\n{0}";
            internal const string UnknownAttribute = "Unknown attribute [{0}] for type [{1}], XML stream position:\r\n{2}";
            internal const string UnknownElement = "Unknown element [{0}] for type [{1}], XML stream position:\r\n{2}";
            /// <summary>
            /// Slot {1} is referenced twice, so the text after the line break repeats the type
            /// argument.
            /// </summary>
            internal const string TypeConverterGetFailedAttribute = "Can't get the TypeConverter during deserialize the attribute [{0}] of type [{1}], XML stream position:\r\n{1}";
            /// <summary>
            /// Five arguments: attribute name, its value, type, XML position and the inner
            /// exception message.
            /// </summary>
            internal const string TypeConverterInvokeAttributeException = "Exception during invoke TypeConverter attribute: [{0}], attribute's value: [{1}], type: [{2}], XML stream position:\r\n{3}\r\nException message: {4}";
            /// <summary>
            /// Gives the XML position as line number, column and local name. It is meant to be
            /// embedded in the messages above that end with a position.
            /// </summary>
            internal const string XmlPositionFormat = "LineNumber: [{0}], LinePosition: [{1}], LocalName: [{2}]";
            /// <summary>
            /// Like TypeConverterGetFailedAttribute, slot {1} is referenced twice.
            /// </summary>
            internal const string TypeConverterGetFailedElement = "Can't get the TypeConverter during deserialize the text of element [{0}] of type [{1}], XML stream position:\r\n{1}";
            /// <summary>
            /// Five arguments in the same order as TypeConverterInvokeAttributeException.
            /// </summary>
            internal const string TypeConverterInvokeElementException = "Exception during invoke TypeConverter element: [{0}], attribute's value: [{1}], type: [{2}], XML stream position:\r\n{3}\r\nException message: {4}";
            /// <summary>
            /// Used when the content is read from XML, so {2} is an XML position.
            /// </summary>
            internal const string NullContentPropertyXmlPosition = "Property or field [{0}] of type [{1}] is serialized by content but it is null, XML stream position:\r\n{2}";
            /// <summary>
            /// Variant of NullContentPropertyXmlPosition where {2} names a package part instead of
            /// an XML position.
            /// </summary>
            internal const string NullContentPropertyPart = "Property or field [{0}] of type [{1}] is serialized by content but it is null, Part:\r\n{2}";
            internal const string BothReferenceAttributesConflict = "Property or field [{0}] of type [{1}] has both attributes C1ReferenceAttribute and C1ReferenceDestAttribute, it is an error.";
            internal const string ReferenceDestOnAttributeInvalid = "Property or field [{0}] of type [{1}] is serialized as attribute it can't has a C1ReferenceDestAttribute attribute.";
            internal const string ReferenceOnArrayInvalid = "Property or field [{0}] of type [{1}] is an array, it can't has the C1ReferenceAttribute attribute.";
            internal const string UnresolvedReferenceForProperty = "Can not resolve reference with code [{0}] while setting property [{1}] of object [{2}].";
            internal const string UnresolvedReferenceForListAdd = "Can not resolve reference with code [{0}] while add object to the [{1}] list.";
            internal const string ValueTypeReferenceInvalid = "Property of field [{0}] of type [{1}] is a value type it can't has the C1ReferenceAttribute and C1ReferenceDestAttribute attributes.";
            internal const string AttributeSerializedInDifferentPart = "Attribute [{0}] of type [{1}] can't be serialized in different part.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal SerializationErrorMessages() {}
        }
        // ---------------------------------------
        static internal class SerializationTraceMessages
        {
            // Current object: Not available
            internal const string CurrentObjectNotAvailable = "Current object: Not available";
            // Current object: Type: [{0}]
            internal const string CurrentObjectType = "Current object: Type: [{0}]";
            // Current object: ToString(): [{0}] Type: [{1}]
            internal const string CurrentObjectToString = "Current object: ToString(): [{0}] Type: [{1}]";

            // Deserializing object xml node: [{0}] ({1}).
            internal const string DeserializingObjectNode = "Deserializing object xml node: [{0}] ({1}).";
            // Processing attribute [{0}] ({1}).
            internal const string ProcessingAttribute = "Processing attribute [{0}] ({1}).";
            // Deserializing array item index [{0}] ({1}).
            internal const string DeserializingArrayItem = "Deserializing array item index [{0}] ({1}).";
            // Deserializing collection item with index [{0}], current xml node [{1}] ({2}).
            internal const string DeserializingCollectionItem = "Deserializing collection item with index [{0}], current xml node [{1}] ({2}).";
            // Deserializing property [{0}], current xml node [{1}] ({2}).
            internal const string DeserializingProperty = "Deserializing property [{0}], current xml node [{1}] ({2}).";
            // Serializing NULL.
            internal const string SerializingNull = "Serializing NULL.";
            // Serializing object, ToString(): [{0}], type: [{1}].
            internal const string SerializingObject = "Serializing object, ToString(): [{0}], type: [{1}].";
            // Serializing collection item, index: [{0}].
            internal const string SerializingCollectionItem = "Serializing collection item, index: [{0}].";
            // Serializing attribute: [{0}].
            internal const string SerializingAttribute = "Serializing attribute: [{0}].";
            // Serializing element: [{0}].
            internal const string SerializingElement = "Serializing element: [{0}].";
        }
    }

    // ---------------------------------------
    internal sealed class ColumnValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal ColumnValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // The column's width should be specified as auto or in absolute units.
            internal const string sc_strWrongWidthType = "The column's width should be specified as auto or in absolute units.";
            // The column's spacing should be specified in absolute units.
            internal const string sc_strWrongSpacingType = "The column's spacing should be specified in absolute units.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class PageSettingsValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal PageSettingsValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Can't build PageSettings object from C1PageSettings, the [{0}] property specified as [{1}] and can't be converted in hundredths of an inch.
            internal const string sc_strInconvertibleProperties = "Can't build PageSettings object from C1PageSettings, the [{0}] property specified as [{1}] and can't be converted in hundredths of an inch.";
            // Size in C1PageSettings can't be specified as [{0}], it should be specified in absolute units.
            internal const string sc_strPaperSizeWrongType = "Size in C1PageSettings can't be specified as [{0}], it should be specified in absolute units.";
            // Invalid PaperKind with code {0}.
            internal const string sc_strInvalidPaperKind = "Invalid PaperKind with code {0}.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class RenderTocItemValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal RenderTocItemValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // The [{0}] object can't be a parent for RenderTocItem. Only RenderToc can contains the RenderTocItem.
            internal const string sc_strInvalidTocItemParent = "The [{0}] object can't be a parent for RenderTocItem. Only RenderToc can contains the RenderTocItem.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class RenderTocValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal RenderTocValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // The [{0}] object can't be a child of RenderToc. Only RenderTocItem objects can be children for RenderToc.
            internal const string sc_strOnlyTocItems = "The [{0}] object can't be a child of RenderToc. Only RenderTocItem objects can be children for RenderToc.";
            // Only absolute units can be specified as LevelSpacing, [{0}] can't be used.
            internal const string sc_strLevelSpacingWrongUnits = "Only absolute units can be specified as LevelSpacing, [{0}] can't be used.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class TabPositionValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal TabPositionValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // The tab position can't be specified as auto.
            internal const string sc_strTabPositionAuto = "The tab position can't be specified as auto.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class RenderInputValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal RenderInputValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // RenderInputBase object and its descendants do not support splitting.
            internal const string sc_strInputEditorDoesNotSupportSplit = "RenderInputBase object and its descendants do not support splitting.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class FontCollectionValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal FontCollectionValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Font [{0}] already exists in the collection.
            internal const string sc_strDuplicateFont = "Font [{0}] already exists in the collection.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class CoordinateValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal CoordinateValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // The coordinate of specified type is not supported.
            internal const string sc_strNotSupportedCoordType = "The coordinate of specified type is not supported.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class DictionaryItemValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal DictionaryItemValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // DictionaryItem with name [{0}] already exists.
            internal const string sc_strDictionaryItemWithNameExists = "DictionaryItem with name [{0}] already exists.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class DictionaryItemNameValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal DictionaryItemNameValidation() {}

        // ---------------------------------------
        internal class Messages
        {
            // Name of DictionaryItem can't be null or empty.
            internal const string sc_strBadDictionaryItemName = "Name of DictionaryItem can't be null or empty.";

            /// <summary>
            /// Container for constants only. Unlike its siblings, this Messages class is not
            /// sealed.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class TagNameValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal TagNameValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Name of tag can't be null or empty.
            internal const string sc_strBadTagName = "Name of tag can't be null or empty.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class SystemTagValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal SystemTagValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Name of system tag [{0}] cannot be changed.
            internal const string sc_strSystemTagNameCannotBeChanged = "Name of system tag [{0}] cannot be changed.";
            // Value of system tag [{0}] cannot be changed.
            internal const string sc_strSystemTagValueCannotBeChanged = "Value of system tag [{0}] cannot be changed.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class OwnedCollectionValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal OwnedCollectionValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // The added item already has the owner.
            internal const string sc_strItemHasOwnerOnAdd = "The added item already has the owner.";
            // Item of type [{0}] can't be added to the collection, item must be derived from [{1}].
            internal const string sc_strInvalidItemTypeOnAdd = "Item of type [{0}] can't be added to the collection, item must be derived from [{1}].";
            // Item of OwnedCollection does not support ICloneable interface.
            internal const string sc_strNoICLoneableInterface = "Item of OwnedCollection does not support ICloneable interface.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }


    // ---------------------------------------
    internal sealed class BrushValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal BrushValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Unknown type of brush: [{0}].
            internal const string sc_strUnknownTypeOfBrush = "Unknown type of brush: [{0}].";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class LineDefValidation
    {
        /// <summary>
        /// Container for nested message constants only. LineDef.CheckWidth formats the same text
        /// inline rather than reading this constant, so editing the wording here does not change
        /// that exception.
        /// </summary>
        internal LineDefValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Width of LineDef object defined as [{0}] but it must be specified in absolute units.
            internal const string sc_strWrongType = "Width of LineDef object defined as [{0}] but it must be specified in absolute units.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class HeaderFooterValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal HeaderFooterValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Page header already defined.
            internal const string sc_strDuplicatePageHeader = "Page header already defined.";
            // Page footer already defined.
            internal const string sc_strDuplicatePageFooter = "Page footer already defined.";
            // Column header already defined.
            internal const string sc_strDuplicateColumnHeader = "Column header already defined.";
            // Column footer already defined.
            internal const string sc_strDuplicateColumnFooter = "Column footer already defined.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class RenderCellValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal RenderCellValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Value [{0}] is incorrect for RenderCell.SpanCols property it can't be less than 1.
            internal const string sc_strSpanColsLessThen1 = "Value [{0}] is incorrect for RenderCell.SpanCols property it can't be less than 1.";
            // Value [{0}] is incorrect for RenderCell.SpanRows property it can't be less than 1.
            internal const string sc_strSpanRowsLessThen1 = "Value [{0}] is incorrect for RenderCell.SpanRows property it can't be less than 1.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class StyleCollectionValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal StyleCollectionValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // StyleCollection object has no owner.
            internal const string sc_strStyleCollectionHasNotOwner = "StyleCollection object has no owner.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class ExpressionValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal ExpressionValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Invalid expression.
            internal const string sc_strInvalidExpression = "Invalid expression.";
            // Parameter without function, position [{0}].
            internal const string sc_strParameterWithoutFunction = "Parameter without function, position [{0}].";
            // Unknown operator [{0}], position [{1}].
            internal const string sc_strUnknownOperator = "Unknown operator [{0}], position [{1}].";
            // Unknown unary operator [{0}], position [{1}].
            internal const string sc_strUnknownUnaryOperator = "Unknown unary operator [{0}], position [{1}].";
            // Unknown function [{0}], position [{1}].
            internal const string sc_strUnknownFunction = "Unknown function [{0}], position [{1}].";
            // Invalid brackets.
            internal const string sc_strInvalidBrackets = "Invalid brackets.";

            /// <summary>
            /// Container for constants only. Position arguments in these texts refer to an offset
            /// in the expression text.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class RichEditValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal RichEditValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // MS RichEdit control doesn't give an ability to support AutoWidth.
            internal const string sc_strMsfteditAutowidthIntersept = "MS RichEdit control doesn't give an ability to support AutoWidth.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class UnitValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal UnitValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Length [{0}] cannot be represented as number.
            internal const string sc_strLengthBad = "Length [{0}] cannot be represented as number.";
            // Unit structure cannot be created from null.
            internal const string sc_strNull = "Unit structure cannot be created from null.";
            // Unit structure cannot be created from object of type [{0}].
            internal const string sc_strBadObjectType = "Unit structure cannot be created from object of type [{0}].";
            // Unit is not absolute.
            internal const string sc_strNotAbs = "Unit is not absolute.";
            // Cannot convert value to pixels.
            internal const string sc_strValueToPixelsImpossible = "Cannot convert value to pixels.";
            // Cannot convert value from pixels.
            internal const string sc_strValueFromPixelsImpossible = "Cannot convert value from pixels.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class LengthValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal LengthValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // LengthBase cannot be created from the empty string.
            internal const string sc_strEmptyString = "LengthBase cannot be created from the empty string.";
            // LengthAbs cannot be created from the [{0}].
            internal const string sc_strCantCreateLengthAbs1 = "LengthAbs cannot be created from the [{0}].";
            // LengthAbs cannot be created from the [{0}], unsupported units [{1}].
            internal const string sc_strCantCreateLengthAbs2 = "LengthAbs cannot be created from the [{0}], unsupported units [{1}].";
            // LengthRef cannot be created from string: [{0}].
            internal const string sc_strLengthRef = "LengthRef cannot be created from string: [{0}].";
            // LengthExp cannot be created from string: [{0}]. Error: [{1}].
            internal const string sc_strLengthExp = "LengthExp cannot be created from string: [{0}]. Error: [{1}].";

            /// <summary>
            /// Container for constants only. The two LengthAbs texts differ only in whether the
            /// unit that failed is reported as {1}.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class UnitTypeValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal UnitTypeValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // UnitTypeEnum.Default cannot be converted to twips.
            internal const string sc_strDefaultToTwips = "UnitTypeEnum.Default cannot be converted to twips.";
            // Twips cannot be converted to UnitTypeEnum.Default.
            internal const string sc_strTwipsToDefault = "Twips cannot be converted to UnitTypeEnum.Default.";
            // Unsupported unit of measurement: [{0}].
            internal const string sc_strUnsupportedUnitOfMeasurement = "Unsupported unit of measurement: [{0}].";
            // [{0}] cannot be converted to GraphicsUnit.
            internal const string sc_strGraphicsUnitConversionImpossible = "[{0}] cannot be converted to GraphicsUnit.";
            // [{0}] cannot be converted to UnitTypeEnum.
            internal const string sc_strUnitTypeConversionImpossible = "[{0}] cannot be converted to UnitTypeEnum.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class DocumentValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal DocumentValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // CreationDpi, CreationPrinterName, CreationDevice, CreationGraphics properties cannot be changed during generating of the document.
            internal const string sc_strCantChangeCreationpropWhenCreating = "CreationDpi, CreationPrinterName, CreationDevice, CreationGraphics properties cannot be changed during generating of the document.";
            // Invalid dpi - [{0}].
            internal const string sc_strInvalidDpi = "Invalid dpi - [{0}].";
            // File is not a valid C1DB file.
            internal const string sc_strBadFileFormat = "File is not a valid C1DB file.";
            // Could not load document:\r{0}
            internal const string sc_strImportInvalidFileOrVersion1 = "Could not load document:\r{0}";
            // Could not load document:\r{0}\r(c1d version: {1}). A newer version of C1.PrintDocument assembly is required ({2} or later).
            internal const string sc_strImportInvalidFileOrVersion2 = "Could not load document:\r{0}\r(c1d version: {1}). A newer version of C1.PrintDocument assembly is required ({2} or later). Please check GrapeCity site (http://www.vendor.example/updates/) for updates.";
            // Unable to create the Graphics for dpi - [{0}].
            internal const string sc_strUnableCreateGraphics = "Unable to create the Graphics for dpi - [{0}].";
            // UnitTypeEnum.Default can't be specified as DefaultUnit for C1PrintDocument
            internal const string sc_strDefaultUnitCantBeDefault = "UnitTypeEnum.Default can't be specified as DefaultUnit for C1PrintDocument";
            // String identifying the start or end of tag can't be null or empty.
            internal const string sc_strEmptyTagMarker = "String identifying the start or end of tag can't be null or empty.";
            // The tag escape string cannot be empty.
            internal const string sc_strEmptyTagEscapeString = "The tag escape string cannot be empty.";
            // The printer [{0}] cannot be used.
            internal const string sc_strBadPrinter = "The printer [{0}] cannot be used.";
            // Printer [{0}] cannot be used as measurement device.
            internal const string sc_strBadCreationDevicePrinter = "Printer [{0}] cannot be used as measurement device.";
            // File is not a valid C1D file.
            internal const string sc_strLoadC1DBadFileFormat = "File is not a valid C1D file.";
            // File is not a valid C1DX file.
            internal const string sc_strLoadC1DXBadFileFormat = "File is not a valid C1DX file.";

            /// <summary>
            /// Container for constants only. The load messages use a bare carriage return as the
            /// line break, not the CR LF pair used elsewhere in this file.
            /// </summary>
            internal Messages() { }
        }
    }

    // ---------------------------------------
    internal sealed class RenderObjectValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal RenderObjectValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Render object with name [{0}] already exists.
            internal const string sc_strDuplicateRenderObjectName = "Render object with name [{0}] already exists.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class KeepTogetherValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal KeepTogetherValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // [{0}] cannot be used as a coordinate of an object because it uses 'auto' in the expression.
            internal const string sc_strBadAutoUsage = "[{0}] cannot be used as a coordinate of an object because it uses 'auto' in the expression.";
            // KeepTogether property cannot be set to the current object.
            internal const string sc_strRecursionInKeepTogetherIsForbidden = "KeepTogether property cannot be set to the current object.";
            // Object assigned to KeepTogether property must have the same parent as the current object.
            internal const string sc_strInvalidKeepTogetherObjectParent = "Object assigned to KeepTogether property must have the same parent as the current object.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }

    // ---------------------------------------
    internal sealed class RenderAreaValidation
    {
        /// <summary>
        /// Container for nested message constants only.
        /// </summary>
        internal RenderAreaValidation() {}

        // ---------------------------------------
        internal sealed class Messages
        {
            // Only child object of RenderArea can be specified as its header.
            internal const string sc_strWrongHeaderType = "Only child object of RenderArea can be specified as its header.";

            /// <summary>
            /// Container for constants only.
            /// </summary>
            internal Messages() {}
        }
    }
    // ---------------------------------------
    static internal class ExportValidation
    {
        // [{0}] does not support [{1}] document format.
        internal const string sc_strFormatDoesNotSupportedByExporter = "[{0}] does not support [{1}] document format.";
    }
    // ---------------------------------------
    static internal class NativeSerializationMessages
    {
        // Reference [{0}] already resolved.
        internal const string sc_strReferenceAlreadyResolved = "Reference [{0}] already resolved.";
        // Reference can not be resolved.
        internal const string sc_strImpossibleResolveReference = "Reference can not be resolved.";
        // Cannot serialize object of type [{0}].
        internal const string sc_strObjectNotSerializable = "Cannot serialize object of type [{0}].";
        // Type [{0}] has no parameterless constructor.
        internal const string sc_strObjectNotParameterlessConstructor = "Type [{0}] has no parameterless constructor.";
        // Invalid property ID expected: [{0}], readed: [{1}].
        internal const string sc_strInvalidPropID = "Invalid property ID expected: [{0}], readed: [{1}].";
        // Unknow type of property [{0}].
        internal const string sc_strUnknownTypeOfProperty = "Unknow type of property [{0}].";
        // ObjectSerializer [{0}] has invalid implementation.
        internal const string sc_strInvalidObjectSerializer = "ObjectSerializer [{0}] has invalid implementation.";
        // Can not find type [{0}].
        internal const string sc_strCanNotFindType = "Can not find type [{0}].";
        // Invalid stream format.
        internal const string sc_strInvalidStreamHeader = "Invalid stream format.";
    }

    // ---------------------------------------
    static internal class DocumentItemValidation
    {
        /// <summary>
        /// Static container, so unlike the sealed Messages classes above it cannot be instantiated.
        /// </summary>
        internal static class Messages
        {
            // Object already added to the document.
            internal const string sc_strDuplicateObjectInCollection = "Object already added to the document.";
        }
    }
    // ---------------------------------------
    static internal class NamedItemValidation
    {
        /// <summary>
        /// Static container for constants only.
        /// </summary>
        internal static class Messages
        {
            // Item with name [{0}] already exists.
            internal const string sc_strUniqueItemNameViolation = "Item with name [{0}] already exists.";
        }
    }
    // ---------------------------------------
    static internal class EffectValidation
    {
        /// <summary>
        /// Static container for constants only. The transparency text states an inclusive range of
        /// 0 to 100.
        /// </summary>
        internal static class Messages
        {
            // Transparency shoule be between 0 and 100.
            internal const string sc_strErrTransparency = "Transparency shoule be between 0 and 100.";
            // RadiusX or RadiusY defined as [{0}] but it must be specified in absolute units.
            internal const string sc_strRoundRectRadiusWrongType = "RadiusX or RadiusY defined as [{0}] but it must be specified in absolute units.";
            // Shadow.Distance defined as [{0}] but it must be specified in absolute units.
            internal const string sc_strShadowDistanceWrongType = "Shadow.Distance defined as [{0}] but it must be specified in absolute units.";
            // Spacing or Padding defined as [{0}] but it must be specified in absolute units.
            internal const string sc_strPaddingWrongType = "Spacing or Padding defined as [{0}] but it must be specified in absolute units.";
            // CharSpacing defined as [{0}] but it must be specified in absolute units.
            internal const string sc_strCharSpacingWrongType = "CharSpacing defined as [{0}] but it must be specified in absolute units.";
        }
    }
    #endregion
}
