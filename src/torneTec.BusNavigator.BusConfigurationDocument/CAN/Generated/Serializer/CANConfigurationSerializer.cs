using System.Xml;
using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.CAN.Generated.Serializer
{
    /// <summary>
    /// Reads a <see cref="CANConfiguration"/> and gives every signal container (Sgns) the line and position of its
    /// element. A sparse read leaves the containers empty (their signals skipped); Load() reads them back at those
    /// lines with SignalContainerSerializer / DSRTISignalContainerSerializer.
    /// </summary>
    public class CANConfigurationSerializer(bool sparseLoad)
    {
        private static XmlSerializer sparseSerializer;

        public object Deserialize(TextReader textReader)
        {
            string text = textReader.ReadToEnd();
            XmlSerializer serializer = sparseLoad
                ? sparseSerializer ??= new XmlSerializer(typeof(CANConfiguration), SkipSignals())
                : new XmlSerializer(typeof(CANConfiguration));
            CANConfiguration configuration = (CANConfiguration)serializer.Deserialize(new StringReader(text));
            SetLines(configuration, text);
            return configuration;
        }

        private static XmlAttributeOverrides SkipSignals()
        {
            XmlAttributeOverrides overrides = new();
            overrides.Add(typeof(SignalContainer), nameof(SignalContainer.Signals), new XmlAttributes { XmlIgnore = true });
            overrides.Add(typeof(DSRTISignalContainer), nameof(DSRTISignalContainer.Signals), new XmlAttributes { XmlIgnore = true });
            return overrides;
        }

        /// <summary>
        /// Pairs the Sgns elements, in file order, with the containers of the messages: those without attributes with
        /// the database messages, the others with the RTI messages (as Load() tells them apart).
        /// </summary>
        private static void SetLines(CANConfiguration configuration, string text)
        {
            List<(int Line, int Position)> dbLines = [], rtiLines = [];
            using (XmlReader reader = XmlReader.Create(new StringReader(text)))
            {
                IXmlLineInfo lineInfo = (IXmlLineInfo)reader;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.Name == "Sgns")
                    {
                        (reader.AttributeCount == 0 ? dbLines : rtiLines).Add((lineInfo.LineNumber, lineInfo.LinePosition));
                    }
                }
            }

            SetLines(configuration.Databases.CANContainer.DatabaseList
                .SelectMany(database => database.MessageList.Messages, (database, message) => (SignalContainerBase)message.SignalList), dbLines);
            SetLines(configuration.RTI.RTICANMMContainer.CANMMControllerList
                .SelectMany(controller => controller.RTICANMMMainBlocks)
                .SelectMany(mainBlock => mainBlock.Settings.Messages.Messages, (mainBlock, message) => (SignalContainerBase)message.Signals), rtiLines);
        }

        private static void SetLines(IEnumerable<SignalContainerBase> containers, List<(int Line, int Position)> lines)
        {
            List<SignalContainerBase> list = containers.ToList();
            if (list.Count != lines.Count)
            {
                throw new InvalidOperationException("Every message needs one signal container (Sgns).");
            }

            for (int i = 0; i < list.Count; i++)
            {
                list[i].LineNumber = lines[i].Line;
                list[i].LinePosition = lines[i].Position;
            }
        }
    }
}
