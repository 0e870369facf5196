/*
 * Classifies a function port name by its suffix, using each ETypeOfFunctionPort member's default
 * value as the key and the member's description as the result.
 */
using torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions;
using System.Collections.Generic;
using System.Linq;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    internal class TypeOfFunctionPortGenerator : ITypeOfFunctionPortGenerator
    {
        private readonly Dictionary<string, string> defaultValueToDescription = [];

        public TypeOfFunctionPortGenerator()
        {
            foreach (ETypeOfFunctionPort enumType in System.Enum.GetValues(typeof(ETypeOfFunctionPort)))
            {
                // Dictionary.Add throws if two enum members share a default value.
                this.defaultValueToDescription.Add(EnumExtensions.GetDefaultValue(enumType), EnumExtensions.GetDescription(enumType));
            }
        }

        public string GetTypeOfFunctionPortFromFunctionPortName(string functionPortName)
        {
            // Longer keys are tried first, so a short key that is the ending of a longer one
            // cannot shadow it. A name with no matching suffix yields an empty string.
            var matchingDefaultValue = this.defaultValueToDescription.Keys.OrderByDescending(a => a.Length).FirstOrDefault(functionPortName.EndsWith);
            if (matchingDefaultValue != null)
            {
                return this.defaultValueToDescription[matchingDefaultValue];
            }

            return string.Empty;
        }
    }
}
