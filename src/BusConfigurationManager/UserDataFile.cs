using System.Xml;
using torneTec.BusNavigator.BusConfigurationManager.SerializationMigration;
using torneTec.BusNavigator.BusNavigatorCommonTypes.Helper;

namespace torneTec.BusNavigator.BusConfigurationManager
{
    /// <summary>
    /// The user-data file: the user objects as BNVSerialization XML. It is written in the newest version (4.0.0); an
    /// older file is read by the classes of its XMLVersion and brought to the newest through their constructors.
    /// </summary>
    internal static class UserDataFile
    {
        public static SerializationV4.BNVSerialization Read(string path)
        {
            XMLVersion version;
            using (XmlReader reader = XmlReader.Create(path))
            {
                reader.ReadToDescendant("XMLVersion");
                version = (XMLVersion)XMLSerializerCache.Instance.GetSerializer(typeof(XMLVersion)).Deserialize(reader);
            }

            return version switch
            {
                XMLVersion.Item100 => new(new SerializationV2.BNVSerialization(Deserialize<SerializationV1.BNVSerialization>(path))),
                XMLVersion.Item200 or XMLVersion.Item300 => new(Deserialize<SerializationV2.BNVSerialization>(path)),
                _ => Deserialize<SerializationV4.BNVSerialization>(path),
            };
        }

        public static void Write(string path, SerializationV4.BNVSerialization serialization)
        {
            using var writer = new StreamWriter(path);
            XMLSerializerCache.Instance.GetSerializer(typeof(SerializationV4.BNVSerialization)).Serialize(writer, serialization);
        }

        private static T Deserialize<T>(string path)
        {
            using var reader = new StreamReader(path);
            return (T)XMLSerializerCache.Instance.GetSerializer(typeof(T)).Deserialize(reader);
        }
    }
}
