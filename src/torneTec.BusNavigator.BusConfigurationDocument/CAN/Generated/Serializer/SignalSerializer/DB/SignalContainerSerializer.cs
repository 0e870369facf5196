using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated.Serializer.SignalSerializer.DB
{
    /// <summary>
    /// Reads the signal container (Sgns) of a database message; Deserialize(XmlReader) starts at its element and
    /// returns a <see cref="SignalContainer"/>.
    /// </summary>
    public class SignalContainerSerializer() : XmlSerializer(typeof(SignalContainer));
}
