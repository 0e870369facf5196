using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated.Serializer.SignalSerializer.DB
{
    /// <summary>
    /// Reads the signal list (ISignals) of a database LPDU; Deserialize(XmlReader) starts at its element.
    /// </summary>
    public class DsISignalsSerializer() : XmlSerializer(typeof(DsISignals));
}
