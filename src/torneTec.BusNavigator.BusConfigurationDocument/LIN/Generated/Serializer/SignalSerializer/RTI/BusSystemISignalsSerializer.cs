using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated.Serializer.SignalSerializer.RTI
{
    /// <summary>
    /// Reads the signal list (ISignals) of a node's RXLPDU / TXLPDU; Deserialize(XmlReader) starts at its element.
    /// </summary>
    public class BusSystemISignalsSerializer() : XmlSerializer(typeof(BusSystemISignals));
}
