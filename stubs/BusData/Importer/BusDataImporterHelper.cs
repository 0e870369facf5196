// Stand-in for the maker's Common Bus Data library (torneTec.Common.BusData): the importer's helpers.
using torneTec.Common.BusData.Importer.Interfaces;
using torneTec.Common.BusData.Model.Interfaces;

namespace torneTec.Common.BusData.Importer.Helper;

public class BusFileInfo(string fileName, EBusFileFormat fileFormat)
{
    public string FileName { get; } = fileName;
    public EBusFileFormat FileFormat { get; } = fileFormat;
}

public static class BusDataImporterHelper
{
    public static BusFileInfo GetFileInfo(string path) => new(Path.GetFullPath(path),
        Path.GetExtension(path).Equals(".zip", StringComparison.OrdinalIgnoreCase) ? EBusFileFormat.PackageExchangeFile : EBusFileFormat.Arxml);

    public static IList<BusFileInfo> GetFileInfoList(string path, EBusFileFormat fileFormat) => [new(Path.GetFullPath(path), fileFormat)];

    /// <summary>Maps an AUTOSAR COMPU-METHOD category.</summary>
    public static ECompuMethodCategory GetCompuMethodCategoryFromString(string category) => category switch
    {
        "IDENTICAL" => ECompuMethodCategory.Identical,
        "LINEAR" => ECompuMethodCategory.Linear,
        "SCALE_LINEAR" => ECompuMethodCategory.SclLinear,
        "TEXTTABLE" => ECompuMethodCategory.TextTable,
        "SCALE_LINEAR_AND_TEXTTABLE" => ECompuMethodCategory.ScaleLinearAndText,
        "TAB_NOINTP" => ECompuMethodCategory.TextTableMapping,
        "RAT_FUNC" => ECompuMethodCategory.Rational,
        "BITFIELD_TEXTTABLE" => ECompuMethodCategory.BitMasking,
        _ => ECompuMethodCategory.Undefined,
    };
}
