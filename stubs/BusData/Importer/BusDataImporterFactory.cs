// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the importer's entry points.
using System.IO.Compression;
using System.Xml.Linq;
using torneTec.Common.BusData.Importer.Helper;
using torneTec.Common.BusData.Importer.Infrastructure.BusConfigurations;
using torneTec.Common.BusData.Importer.Interfaces;
using torneTec.Common.BusData.Model;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.Common.BusData.Importer;

public static class BusDataImporterFactory
{
    public static IModel CreateEmptyDataModel() => new DataModel();

    public static IBusDataImporter CreateBusDataImporter(IModel model, EProtocol[] protocols) =>
        new BusDataImporter((DataModel)model, protocols);
}

internal sealed class BusDataImporter(DataModel model, EProtocol[] protocols) : IBusDataImporter
{
    private readonly BusDataImporterConfiguration configuration = new();

    public IBusDataImporterConfiguration Configuration => configuration;

    public void ImportBusInformation(string path) => Read([XDocument.Load(path)]);

    public void ProcessImport(IList<BusFileInfo> files)
    {
        var documents = new List<XDocument>();
        foreach (var file in files)
        {
            if (file.FileFormat != EBusFileFormat.PackageExchangeFile)
            {
                documents.Add(XDocument.Load(file.FileName));
                continue;
            }
            using var zip = ZipFile.OpenRead(file.FileName);
            foreach (var entry in zip.Entries.Where(e => e.Name.EndsWith(".arxml", StringComparison.OrdinalIgnoreCase)))
            {
                using var stream = entry.Open();
                documents.Add(XDocument.Load(stream));
            }
        }
        Read(documents);
    }

    private void Read(IList<XDocument> documents) =>
        new ArxmlReader(model, protocols, configuration.IsFeatureEnabled("J1939AutosarImport")).Read(documents);
}
