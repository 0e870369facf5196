// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the importer's interfaces.
using torneTec.Common.BusData.Importer.Helper;

namespace torneTec.Common.BusData.Importer.Interfaces;

public enum EImportOption { None, CompareBusModel }

public enum EBusFileFormat { Arxml, PackageExchangeFile }

public enum ESpecialDataGroupEntity { CLUSTER, ECU }

public enum ECompareOptions { CompareBusModel }

public interface IBusDataImporter
{
    IBusDataImporterConfiguration Configuration { get; }

    /// <summary>Reads an AUTOSAR 4 ARXML file into the model.</summary>
    void ImportBusInformation(string path);

    /// <summary>Reads the given files into the model; a package exchange file is a zip of ARXML files.</summary>
    void ProcessImport(IList<BusFileInfo> files);
}

public interface IBusDataImporterConfiguration
{
    bool IsValidationEnabled { get; set; }
    EImportOption ImportOption { get; set; }
}

public interface IFeatureToggleConfiguration
{
    void SetFeatureState(string feature, bool enabled);
}

public interface IAutosarSpecialDataGroupImportConfiguration
{
    void ImportForEntity(ESpecialDataGroupEntity entity, ECompareOptions compareOptions, string gidPattern);
}
