/*
 * Maps application and implementation data types onto the Ethernet parameter model. For a
 * parameter it sets the type category (struct, array or value) and the argument direction, and for
 * arrays it also sets the size semantics, the dimension strings and the element category. Nested
 * application array types are walked recursively, both to collect one dimension string per nesting
 * level and to find whether the innermost element is primitive. For implementation data types it
 * picks an ARRAY sub-element, else a TYPE_REFERENCE one, and descends to the scalar element to
 * return its element data type. The helper has no fields, so its methods can be called in any
 * order.
 */
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Model.Ethernet;
using torneTec.BusNavigator.Data.Model.Bus.Enums;
using torneTec.Common.BusData.Model.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.TransformationModel.Transformer;

public class EthernetNodeTransformationHelper
{
    /// <summary>
    /// Chooses the category from the runtime kind of the application type: records become Struct,
    /// primitives Value, and arrays get the full array setup. Any other kind, including null,
    /// matches no case and leaves the parameter unchanged.
    /// </summary>
    internal void AddDataTypeCategoryPropertiesToParameter(EthernetDataTypeElementBase parameter, IApplicationDataType applicationDataType)
    {
        switch (applicationDataType)
        {
            case IApplicationRecordDataType _:
                parameter.EthernetDataTypeCategory = EthernetDataTypeCategory.Struct;
                break;
            case IApplicationArrayDataType arrayDataType:
                AddPropertiesToArrayParameter(parameter, arrayDataType);
                break;
            case IApplicationPrimitiveDataType:
                parameter.EthernetDataTypeCategory = EthernetDataTypeCategory.Value;
                break;
        }
    }

    /// <summary>
    /// Any direction other than In, Out or InOut leaves ParameterDirectionType as it was.
    /// </summary>
    internal void AddDirectionPropertyToArgument(EthernetDataTypeElementBase parameter, IArgument argument)
    {
        switch (argument.Direction)
        {
            case EArgumentDirection.In: parameter.ParameterDirectionType = ParameterType.Input; break;
            case EArgumentDirection.Out: parameter.ParameterDirectionType = ParameterType.Output; break;
            case EArgumentDirection.InOut: parameter.ParameterDirectionType = ParameterType.InOut; break;
            default: break;
        }
    }

    /// <summary>
    /// Follows nested array element types down to the first non-array type, so an array of arrays
    /// of a primitive recurses once and returns true. An innermost record, or a null or unknown
    /// type, gives false.
    /// </summary>
    internal bool HasPrimitiveDataType(IApplicationCompositeElement applicationArrayElement)
    {
        switch (applicationArrayElement.Type)
        {
            case IApplicationArrayDataType nestedArrayType:
                return HasPrimitiveDataType(nestedArrayType.Element);
            case IApplicationPrimitiveDataType:
                return true;
            case IApplicationRecordDataType:
                return false; // The array contains a record data type
            default:
                return false; // Unknown type kind
        }
    }

    /// <summary>
    /// Unwraps any depth of array nesting to the record type inside, so an array of arrays of a
    /// record returns that record. Null is returned when the innermost type is not a record.
    /// </summary>
    internal IApplicationRecordDataType GetApplicationRecordDataType(IApplicationDataType applicationDataType)
    {
        switch (applicationDataType)
        {
            case IApplicationArrayDataType arrayType:
                return GetApplicationRecordDataType(arrayType.Element.Type);
            case IApplicationRecordDataType recordType:
                return recordType;
            default:
                return null; // Not a record or array-based data type
        }
    }
    /// <summary>
    /// Returns the element data type of an implementation array type, or null when nothing fits,
    /// including when the input is null.
    /// </summary>
    internal IImplementationDataType DetermineArrayElementImplementationDataType(IImplementationDataType? implementationDataType)
    {
        IImplementationDataTypeElement? arrayElement = implementationDataType?.SubElements.FirstOrDefault(el => el.Category_isSet && el.Category == "ARRAY");

        // required for ARXML files
        if (implementationDataType != null && implementationDataType.SubElements.Any() && arrayElement == null)
            arrayElement = implementationDataType.SubElements.FirstOrDefault(el => el.Category_isSet && el.Category == "TYPE_REFERENCE");

        // With an ARRAY or TYPE_REFERENCE element found, the result comes only from its scalar
        // element; if that has no ElementDataType, the method falls through to null.
        if (arrayElement != null)
        {
            IImplementationDataTypeElement? scalarElement = GetScalarElementOfArray(arrayElement);
            if (scalarElement != null && scalarElement.ElementDataType != null)
            {
                return scalarElement.ElementDataType;
            }
        }
        else
        {
            IImplementationDataTypeElement? element = implementationDataType?.SubElements.FirstOrDefault(el => el.Category_isSet && el.Category == "TYPE_REFERENCE");

            if (element != null)
            {
                if (element.ElementDataType != null)
                {
                    return element.ElementDataType;
                }

                if (element.ImplementationDataType != null)
                {
                    return element.ImplementationDataType;
                }
            }
        }

        return default;
    }

    /// <summary>
    /// The parameter is marked Array in every case, but the size semantics, dimensions and element
    /// category are filled only when the Category is set and equals "ARRAY".
    /// </summary>
    private void AddPropertiesToArrayParameter(EthernetDataTypeElementBase eventParameter, IApplicationArrayDataType applicationArrayDataType)
    {
        eventParameter.EthernetDataTypeCategory = EthernetDataTypeCategory.Array;

        // array element properties
        if (applicationArrayDataType.Category_isSet && applicationArrayDataType.Category == "ARRAY")
        {
            if (applicationArrayDataType.Element.ArraySizeSemantics_isSet)
            {
                // The enum cast converts by numeric value, so the two enums have to keep matching
                // underlying values.
                eventParameter.ArraySizeSemantic = (EthernetParameterSizeSemantic)applicationArrayDataType.Element.ArraySizeSemantics;
            }

            // One entry per nesting level: an outer array with maximum 3 around an inner array
            // with maximum 4 gives ["[3]", "[4]"].
            var ethernetParameterArrayDimensions = GetArrayDimensions(applicationArrayDataType.Element).ToList();

            // Check if DynamicArraySizeProfile is "VSA_SQUARE"
            if (applicationArrayDataType.DynamicArraySizeProfile_isSet &&
                applicationArrayDataType.DynamicArraySizeProfile == "VSA_SQUARE")
            {
                // Every dimension is replaced by the innermost one, so ["[3]", "[4]"] becomes
                // ["[4]", "[4]"]. An empty list stays empty, because Last is only evaluated per
                // element.
                ethernetParameterArrayDimensions = ethernetParameterArrayDimensions
                    .Select(_ => ethernetParameterArrayDimensions.Last())
                    .ToList();
            }

            eventParameter.ArrayDimensions = ethernetParameterArrayDimensions;

            // Any innermost element that is not primitive, including an unknown kind, is reported
            // as Struct.
            eventParameter.ArrayElementType = HasPrimitiveDataType(applicationArrayDataType.Element) ? EthernetDataTypeCategory.Value : EthernetDataTypeCategory.Struct;
        }
    }

    // required for ARXML files
    private IImplementationDataTypeElement GetScalarElementOfArray(IImplementationDataTypeElement arrayElement)
    {
        // Prefers an ARRAY or STRUCTURE sub-element to descend into. If there is none, the
        // element's own ElementDataType decides: for ARRAY its first sub-element is taken, and for
        // VALUE this element is the scalar.
        IImplementationDataTypeElement? innerArrayElement = arrayElement.SubElements.FirstOrDefault(el => el.Category_isSet && el.Category is "ARRAY" or "STRUCTURE");

        if (arrayElement.ElementDataType != null && innerArrayElement == null && (arrayElement.ElementDataType.Category_isSet))
        {
            if (arrayElement.ElementDataType.Category == "ARRAY")
            {
                innerArrayElement = arrayElement.ElementDataType.SubElements.FirstOrDefault();
            }
            else if (arrayElement.ElementDataType.Category == "VALUE")
            {
                return arrayElement;
            }
        }

        // Recursion goes on until an element has no inner array or structure left.
        if (innerArrayElement != null)
        {
            // call recursive
            return GetScalarElementOfArray(innerArrayElement);
        }

        // A leaf with no sub-elements counts as the scalar element.
        if (!arrayElement.SubElements.Any())
        {
            return arrayElement;
        }

        // Otherwise a TYPE_REFERENCE sub-element wins over a VALUE one, and null is returned if
        // neither exists.
        IImplementationDataTypeElement? implementationLayer = arrayElement.SubElements.FirstOrDefault(el => el.Category_isSet && el.Category == "TYPE_REFERENCE");

        return implementationLayer ?? (arrayElement.SubElements.FirstOrDefault(el => el.Category_isSet && el.Category == "VALUE"));
    }

    /// <summary>
    /// Lazily yields one string per array level: "[n]" when MaxNumberOfElements is set and "[]"
    /// when it is not. An element that is not an array element yields nothing itself but still
    /// recurses if its Type is an array.
    /// </summary>
    private IEnumerable<string> GetArrayDimensions(IApplicationCompositeElement applicationArrayElement)
    {
        if (applicationArrayElement is IApplicationArrayElement arrayElement)
        {
            var arrayDimensions = arrayElement.MaxNumberOfElements_isSet ? $"[{arrayElement.MaxNumberOfElements}]" : "[]";
            yield return arrayDimensions;
        }

        if (applicationArrayElement.Type is IApplicationArrayDataType nestedArrayDataType)
        {
            foreach (string nestedDimensions in GetArrayDimensions(nestedArrayDataType.Element))
                yield return nestedDimensions;
        }
    }
}
