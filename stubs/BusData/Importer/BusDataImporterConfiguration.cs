// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the importer's configuration.
using torneTec.Common.BusData.Importer.Interfaces;

namespace torneTec.Common.BusData.Importer.Infrastructure.BusConfigurations;

/// <summary>
/// Of these settings the reader acts on the feature "J1939AutosarImport" only. It reads every special data group,
/// does not validate, and always adds to the model; the other settings are kept as given.
/// </summary>
public class BusDataImporterConfiguration : IBusDataImporterConfiguration, IFeatureToggleConfiguration,
    IAutosarSpecialDataGroupImportConfiguration
{
    private readonly Dictionary<string, bool> features = [];

    public bool IsValidationEnabled { get; set; } = true;
    public EImportOption ImportOption { get; set; }
    public List<(ESpecialDataGroupEntity Entity, ECompareOptions Options, string GidPattern)> SpecialDataGroupImports { get; } = [];

    public void SetFeatureState(string feature, bool enabled) => features[feature] = enabled;

    public bool IsFeatureEnabled(string feature) => features.TryGetValue(feature, out var enabled) && enabled;

    public void ImportForEntity(ESpecialDataGroupEntity entity, ECompareOptions compareOptions, string gidPattern) =>
        SpecialDataGroupImports.Add((entity, compareOptions, gidPattern));
}
