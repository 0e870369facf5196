using System.Xml.Serialization;

namespace torneTec.BusNavigator.BusConfigurationDocument.LIN.Generated.Serializer
{
    /// <summary>
    /// Reads a <see cref="LINConfiguration"/>. A sparse read leaves every signal list (ISignals) empty and keeps only
    /// its line number, at which DsISignalsSerializer / BusSystemISignalsSerializer read it back later.
    /// </summary>
    public class LINConfigurationSerializer(bool sparseLoad)
    {
        private static readonly XmlSerializer serializer = new(typeof(LINConfiguration));

        /// <summary>True while a sparse read runs on this thread; read by <see cref="SignalList{T}"/>.</summary>
        [ThreadStatic] internal static bool SkipSignals;

        public object Deserialize(TextReader textReader)
        {
            SkipSignals = sparseLoad;
            try
            {
                return serializer.Deserialize(textReader);
            }
            finally
            {
                SkipSignals = false;
            }
        }
    }
}
