using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;

/// <summary>
/// Removes the deprecated XML <see cref="XML.Configuration"/>.
/// In future versions we want to remove e.g. deprecated <see cref="Signal"/> objects.
///
/// - <see cref="BaseIo"/>
/// </summary>
public interface IObsoleteElementsRemover
{
    /// <summary>
    /// Internal member of a public interface: only code inside this assembly can call it.
    /// </summary>
    internal void RemoveObsoleteElements(XML.Configuration configuration);
}
