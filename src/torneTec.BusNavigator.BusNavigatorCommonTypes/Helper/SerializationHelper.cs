namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Helper
{
    public static class SerializationHelper
    {
        /// <summary>
        /// Reads a <typeparamref name="T"/> from its XML text; false when the text holds none.
        /// </summary>
        public static bool CreateTypeByXmlString<T>(string xml, out T result)
        {
            result = default;
            if (string.IsNullOrEmpty(xml))
            {
                return false;
            }

            try
            {
                using var reader = new StringReader(xml);
                result = (T)XMLSerializerCache.Instance.GetSerializer(typeof(T)).Deserialize(reader);
                return true;
            }
            catch (InvalidOperationException)
            {
                return false;
            }
        }
    }
}
