using System.Collections.Concurrent;
using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusNavigatorCommonTypes.Helper
{
    /// <summary>
    /// Keeps one <see cref="XmlSerializer"/> per type, since creating one generates code.
    /// </summary>
    public class XMLSerializerCache
    {
        private readonly ConcurrentDictionary<Type, XmlSerializer> serializers = new();

        public static XMLSerializerCache Instance { get; } = new();

        public XmlSerializer GetSerializer(Type type)
        {
            return serializers.GetOrAdd(type, t => new XmlSerializer(t));
        }
    }
}
