using System.ComponentModel;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Extensions
{
    /// <summary>
    /// Reads the attributes of enum members.
    /// </summary>
    public static class EnumExtensions
    {
        /// <summary>
        /// The text of the member's <see cref="DescriptionAttribute"/>, else the member's name.
        /// </summary>
        public static string GetDescription(this Enum value)
        {
            return GetAttribute<DescriptionAttribute>(value)?.Description ?? value.ToString();
        }

        /// <summary>
        /// The value of the member's <see cref="DefaultValueAttribute"/> as text, else the member's name.
        /// </summary>
        public static string GetDefaultValue(this Enum value)
        {
            return GetAttribute<DefaultValueAttribute>(value)?.Value?.ToString() ?? value.ToString();
        }

        /// <summary>
        /// The member of <typeparamref name="T"/> with the same name as <paramref name="value"/>.
        /// </summary>
        public static T MapEnum<T>(this Enum value) where T : struct, Enum
        {
            return Enum.Parse<T>(value.ToString());
        }

        private static T GetAttribute<T>(Enum value) where T : Attribute
        {
            var field = value.GetType().GetField(value.ToString());
            return field == null ? null : (T)Attribute.GetCustomAttribute(field, typeof(T));
        }
    }
}
