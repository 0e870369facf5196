using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated.Serializer.SignalSerializer.RTI
{
    /// <summary>
    /// Reads the signal container (Sgns) of an RTI message; Deserialize(XmlReader) starts at its element and
    /// returns a <see cref="DSRTISignalContainer"/>.
    /// </summary>
    public class DSRTISignalContainerSerializer() : XmlSerializer(typeof(DSRTISignalContainer));
}
