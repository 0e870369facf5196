/*
 * Imports an expanded software configuration file into an empty bus data model and pulls the bus
 * configurations stored in that model's packages back out as XML. Import runs the steps in order:
 * it builds the model and an importer bound to it, fills the model from the file (a compressed
 * package or a plain file), then reads the packages the import produced. Each package named
 * "BusConfiguration_…" is deserialized, migrated if needed, and matched against an optional
 * ".mapping" file beside the source. The mapping can also be replaced by migration or by an
 * Ethernet-only rewrite. Each resulting configuration is then handed to its own
 * BusManagerConfigurationConverter, which writes into the same shared model.
 */
using torneTec.BusNavigator.BusNavigatorCommonTypes.Helper;
using torneTec.Common.BusData.Importer;
using torneTec.Common.BusData.Importer.Helper;
using torneTec.Common.BusData.Model.Interfaces;
using torneTec.Common.BusData.Importer.Interfaces;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;
using IProcessor = torneTec.BusNavigator.Data.Model.Configuration.Interfaces.IProcessor;
using torneTec.BusNavigator.BusConfigurationManager.Interfaces;
using torneTec.BusNavigator.BusConfigurationDocument;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;
using torneTec.BusNavigator.Services.ErrorService;
using torneTec.Common.BusData.Model;


namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    /// <summary>
    /// Single-use per import: all state comes from the constructor, and the data model is created
    /// anew inside each Import call.
    /// </summary>
    class CbdiConverter
    {
        /// <summary>
        /// Supplies SourcePath and SourceFileName, which locate the file to import and, by suffix,
        /// its mapping file.
        /// </summary>
        private readonly BusConfigurationDocument.Configuration configuration;
        private readonly IProcessor processor;
        private readonly IErrorMessageDisplayer errorMessageDisplayer;
        private readonly IObsoleteElementsRemover obsoleteElementsRemover;
        /// <summary>
        /// Signature compared against the first bytes of the source file to decide between package
        /// import and plain file import.
        /// </summary>
        private static readonly byte[] ZipFileStartBytes = { 0x50, 0x4B, 0x03, 0x04 };

        internal CbdiConverter(Processor processor, BusConfigurationDocument.Configuration configuration, IErrorMessageDisplayer errorMessageDisplayer, 
            IObsoleteElementsRemover obsoleteElementsRemover)
        {
            this.processor = processor;
            this.configuration = configuration;
            this.errorMessageDisplayer = errorMessageDisplayer;
            this.obsoleteElementsRemover = obsoleteElementsRemover;
        }

        /// <summary>
        /// The order is required, because the packages read in the last step exist only after the
        /// file import has filled currentDataModel. If the file import fails, the error is logged
        /// and the remaining steps still run on whatever the model holds.
        /// </summary>
        internal void Import()
        {
            var currentDataModel = BusDataImporterFactory.CreateEmptyDataModel();
            var busDataImporter = PrepareDataImporter(currentDataModel);
            var expandedSwComponentConfigurationPath = GetExpSwCfgPath();
            ImportExpandedSwConfiguration(expandedSwComponentConfigurationPath, busDataImporter);
            ProcessBusConfigurationPackages(currentDataModel.GetPackages(), currentDataModel, expandedSwComponentConfigurationPath);
        }

        /// <summary>
        /// Restricts the import to the four listed protocols and turns off validation. It sets
        /// fixed feature toggles and requests special data groups for clusters and ECUs with the
        /// "*" filter, so the package admin data later read by GetBusConfigurationContent is
        /// imported.
        /// </summary>
        private IBusDataImporter PrepareDataImporter(IModel currentDataModel)
        {
            var protocolsToImport = new List<EProtocol>
            {
                EProtocol.CAN,
                EProtocol.FLEXRAY,
                EProtocol.LIN,
                EProtocol.ETHERNET
            };
            var busDataImporter = BusDataImporterFactory.CreateBusDataImporter(currentDataModel, protocolsToImport.ToArray());
            busDataImporter.Configuration.IsValidationEnabled = false;
            var featureToggleConfiguration = busDataImporter.Configuration as IFeatureToggleConfiguration;
            featureToggleConfiguration.SetFeatureState("Services", true);
            featureToggleConfiguration.SetFeatureState("EthernetSignalInstanceToPortRelations", true);
            featureToggleConfiguration.SetFeatureState("J1939AutosarImport", true);
            featureToggleConfiguration.SetFeatureState("EcuCounterPart", false);
            featureToggleConfiguration.SetFeatureState("J1939UnknownEcu", false);
            (busDataImporter.Configuration as IAutosarSpecialDataGroupImportConfiguration)
                ?.ImportForEntity(ESpecialDataGroupEntity.CLUSTER, ECompareOptions.CompareBusModel, "*");
            if (busDataImporter.Configuration is IAutosarSpecialDataGroupImportConfiguration specialDataGroupImportConfiguration)
                specialDataGroupImportConfiguration.ImportForEntity(
                    ESpecialDataGroupEntity.ECU,
                    ECompareOptions.CompareBusModel,
                    "*");
            return busDataImporter;
        }

        /// <summary>
        /// The returned name is used both as the import source and as the base for the ".mapping"
        /// file lookup.
        /// </summary>
        private string GetExpSwCfgPath()
        {
            return BusDataImporterHelper.GetFileInfo(Path.Combine(configuration.SourcePath, configuration.SourceFileName)).FileName;
        }

        /// <summary>
        /// The IsFileCompressed check sits inside the try, so a missing or unreadable file is
        /// logged under code 2078 rather than thrown.
        /// </summary>
        private void ImportExpandedSwConfiguration(string expSwCfgPath, IBusDataImporter busDataImporter)
        {
            try
            {
                if (IsFileCompressed(expSwCfgPath))
                {
                    // Compressed input is imported as a package exchange file with CompareBusModel
                    // as its import option. Uncompressed input goes through ImportBusInformation
                    // instead.
                    busDataImporter.Configuration.ImportOption = EImportOption.CompareBusModel;
                    var fileInformation = BusDataImporterHelper.GetFileInfoList(expSwCfgPath, EBusFileFormat.PackageExchangeFile);
                    busDataImporter.ProcessImport(fileInformation);
                }
                else
                {
                    busDataImporter.ImportBusInformation(expSwCfgPath);
                }
            }
            catch (Exception exception)
            {

                // The inner exception message is appended directly, with no separator, to the
                // outer one.
                var errorMessage = exception.Message + (exception.InnerException != null ? exception.InnerException.Message : string.Empty);
                errorMessageDisplayer?.ErrorMessageService?.AddToLogView(2078, Severity.Error, errorMessage);
            }
        }

        /// <summary>
        /// Reads only as many bytes as the signature holds, then compares them byte by byte with
        /// SequenceEqual.
        /// </summary>
        private static bool IsFileCompressed(string path)
        {
            int fileStartByteLength = ZipFileStartBytes.Length;
            byte[] fileStartBytes = new byte[fileStartByteLength];
            using (var fileStream = File.OpenRead(path))
            {
                fileStream.Read(fileStartBytes, 0, fileStartByteLength);
            }

            return fileStartBytes.SequenceEqual(ZipFileStartBytes);
        }

        /// <summary>
        /// The mapping file sits next to the source, named by appending ".mapping", so "Bus.arxml"
        /// maps to "Bus.arxml.mapping". A null result means no mapping file exists, and callers
        /// treat that as "no mapping from file".
        /// </summary>
        private static BusAccessRequestMapping.PhysicalAccesses? ReadBusAccessRequestsMappingsFromFile(string expSwCfgPath)
        {
            string filePath = $"{expSwCfgPath}.mapping";
            if (File.Exists(filePath))
            {
                using var reader = new StreamReader(filePath);
                return (BusAccessRequestMapping.PhysicalAccesses?)XMLSerializerCache.Instance.GetSerializer(typeof(BusAccessRequestMapping.PhysicalAccesses)).Deserialize(reader);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// A null result means the extraction aborted on error 2074, so no configuration is
        /// converted. An empty list simply converts nothing.
        /// </summary>
        private void ProcessBusConfigurationPackages(ICollection<IPackage> packages, IModel currentDataModel, string expSwCfgPath)
        {
            var busConfigurations = ExtractBusConfigurationFromCbdiPackages(packages, expSwCfgPath);
            if (busConfigurations != null)
            {
                ProcessBusConfigurations(currentDataModel, busConfigurations);
            }
        }

        /// <summary>
        /// Shared state across iterations: busAccessRequestsMappingFromFile may be replaced by
        /// migration results, wasMappingFileInTheExpSwCfg records whether the mapping came from
        /// disk, and wasInformationMessagePublished keeps message 2075 to one showing per import.
        /// </summary>
        private IList<BusConfiguration> ExtractBusConfigurationFromCbdiPackages(ICollection<IPackage> packages, string expSwCfgPath)
        {
            var busConfigurations = new List<BusConfiguration>();
            var busConfigurationPackages = packages.Where(package => package.ShortName.StartsWith("BusConfiguration_"));
            var migrator = new BusConfigurationMigrator(new TypeOfFunctionPortGenerator());
            string expSwCfgFileName = Path.GetFileName(expSwCfgPath);
            var busAccessRequestsMappingFromFile = ReadBusAccessRequestsMappingsFromFile(expSwCfgPath);
            bool wasMappingFileInTheExpSwCfg = busAccessRequestsMappingFromFile != null;
            bool wasInformationMessagePublished = false;

            foreach (var package in busConfigurationPackages)
            {
                // These lookups run outside the try, so a package with more than one matching
                // element makes SingleOrDefault throw out of the whole import. A package missing
                // either element is skipped silently.
                var busConfigurationName = GetBusConfigurationName(package);
                var busConfigurationContent = GetBusConfigurationContent(package);
                if (busConfigurationName != null && busConfigurationContent != null)
                {
                    using var stringReader = new StringReader(busConfigurationContent);
                    try
                    {
                        var deserializedContent = (XML.Configuration)XMLSerializerCache.Instance.GetSerializer(typeof(XML.Configuration)).Deserialize(stringReader);
                        obsoleteElementsRemover?.RemoveObsoleteElements(deserializedContent);
                        // Intermediate-version content without any mapping triggers the
                        // information message at most once, even when several packages qualify.
                        if (migrator.IsIntermediateVersion(deserializedContent) && busAccessRequestsMappingFromFile == null && !wasInformationMessagePublished)
                        {
                            errorMessageDisplayer?.ShowInformationOnlyOnce(2075, DialogFormat.OK);
                            wasInformationMessagePublished = true;
                        }
                        // An up-to-date version needs the mapping file from disk. Without it, the
                        // whole extraction stops and returns null, which discards configurations
                        // already collected from earlier packages.
                        if (migrator.IsVersionUpToDate(deserializedContent))
                        {
                            if (!wasMappingFileInTheExpSwCfg)
                            {
                                errorMessageDisplayer?.ErrorMessageService?.ShowError(2074, DialogFormat.OK, expSwCfgFileName);
                                return null;
                            }
                        }
                        else
                        {
                            // A non-null result from migration replaces the mapping for this
                            // package and, if a file mapping existed, for later packages too.
                            var updatedPhysicalAccesses = migrator.Migrate(deserializedContent, busAccessRequestsMappingFromFile);
                            if (updatedPhysicalAccesses != null)
                            {
                                busAccessRequestsMappingFromFile = updatedPhysicalAccesses;
                            }
                        }
                        var busConfiguration = new BusConfiguration(busConfigurationName, deserializedContent);
                        // Mapping is applied only when there is a mapping, it lists at least one
                        // physical access, and the configuration has requests. The last condition
                        // also guarantees HandleEthernetBusAccesses a non-empty list for its First
                        // call.
                        if (busAccessRequestsMappingFromFile != null && busAccessRequestsMappingFromFile.PhysicalAccess.Any() && busConfiguration.Configuration.BusAccessRequests.Any())
                        {
                            var physicalAccesses = busAccessRequestsMappingFromFile;
                            if (busConfiguration.Configuration.BusAccessRequests.All(busAccessRequest => busAccessRequest.Ref.DEST.StartsWith("ETHERNET")))
                            {
                                // The Ethernet controller replaces the mapping for this package only; the next packages keep the mapping
                                physicalAccesses = new BusAccessRequestMapping.PhysicalAccesses { PhysicalAccess = physicalAccesses.PhysicalAccess.ToList() };
                                HandleEthernetBusAccesses(busConfiguration.Configuration.BusAccessRequests, physicalAccesses);
                            }
                            // Set only when a mapping was applied, so configurations skipped by
                            // the condition above keep the default value.
                            busConfiguration.WasUpdatedFromMappingFile = wasMappingFileInTheExpSwCfg;
                            SynchronizeBusAccessRequestsWithChannelMapping(busConfiguration.Configuration.BusAccessRequests, physicalAccesses);
                        }
                        busConfigurations.Add(busConfiguration);
                        // A mapping produced by migration, with no file on disk, belongs to this
                        // package only. Clearing it stops the next package from reusing it, and
                        // for intermediate versions it can let message 2075 fire.
                        if (!wasMappingFileInTheExpSwCfg && busAccessRequestsMappingFromFile != null)
                        {
                            busAccessRequestsMappingFromFile = null;
                        }
                    }
                    catch (Exception exception)
                    {
                        // The log entry carries the configuration name together with the combined
                        // exception messages, and the loop continues with the next package.
                        var errorMessage = new[] { busConfigurationName, exception.Message + (exception.InnerException != null ? exception.InnerException.Message : string.Empty) };
                        errorMessageDisplayer?.ErrorMessageService?.AddToLogView(1, Severity.Error, errorMessage);
                    }
                }
            }
            return busConfigurations;
        }

        /// <summary>
        /// Replaces all Ethernet requests with two controller requests, one for simulation and one
        /// for inspection. Both reuse the first request's Ref and act as ID and short name. The
        /// mapping is reduced to one "Ethernet-Controller" entry that lists both IDs, so the later
        /// synchronization keeps both requests and renames them to "Ethernet-Controller".
        /// </summary>
        private void HandleEthernetBusAccesses(List<BusAccessRequest> busAccessRequests, BusAccessRequestMapping.PhysicalAccesses physicalAccesses)
        {
            var ethernetControllerSimulationName = "Ethernet Controller Simulation";
            var ethernetControllerInspectionName = "Ethernet Controller Inspection";
            var firstAccessRequest = busAccessRequests.First();

            var ethernetControllerSimulation = new BusAccessRequest(ethernetControllerSimulationName, ethernetControllerSimulationName,
    firstAccessRequest.Ref, BusConfigurationPart.SIMULATION);
            var ethernetControllerInspection = new BusAccessRequest(ethernetControllerInspectionName, ethernetControllerInspectionName,
    firstAccessRequest.Ref, BusConfigurationPart.INSPECTION);

            // Clear the list to replace existing entries
            busAccessRequests.Clear();
            busAccessRequests.Add(ethernetControllerSimulation);
            busAccessRequests.Add(ethernetControllerInspection);

            var ethernetControllerPhysicalAccess = new BusAccessRequestMapping.PhysicalAccessesPhysicalAccess(new List<BusAccessRequestMapping.PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest>(), "Ethernet-Controller");
            ethernetControllerPhysicalAccess.BusAccessRequests.Add(new BusAccessRequestMapping.PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest(
                ethernetControllerSimulationName, string.Empty));
            ethernetControllerPhysicalAccess.BusAccessRequests.Add(new BusAccessRequestMapping.PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest(
                ethernetControllerInspectionName, string.Empty));

            // Clear the list to replace existing entries
            physicalAccesses.PhysicalAccess.Clear();
            physicalAccesses.PhysicalAccess.Add(ethernetControllerPhysicalAccess);
        }

        /// <summary>
        /// Keeps only the requests whose ID appears in the mapping and sets each one's SHORTNAME to
        /// the name of the physical access that lists it. For example, requests A, B and C with a
        /// mapping "X" listing A and C become A and C, both renamed "X", and B is removed. If two
        /// accesses list the same ID, the later access name wins. RemoveAll keeps the original list
        /// order.
        /// </summary>
        private static void SynchronizeBusAccessRequestsWithChannelMapping(List<BusAccessRequest> busAccessRequests, BusAccessRequestMapping.PhysicalAccesses physicalAccessesFromMapping)
        {
            List<BusAccessRequest> busAccessRequestsToBeUsed = new List<BusAccessRequest>();
            foreach (var physicalAccess in physicalAccessesFromMapping.PhysicalAccess)
            {
                foreach (var busAccessRequest in physicalAccess.BusAccessRequests.SelectMany(x => busAccessRequests.Where(busAccessRequest => x.Id == busAccessRequest.ID)))
                {
                    busAccessRequest.SHORTNAME = physicalAccess.Name;
                    busAccessRequestsToBeUsed.Add(busAccessRequest);
                }
            }
            busAccessRequests.RemoveAll(busAccessRequest => !busAccessRequestsToBeUsed.Contains(busAccessRequest));
        }

        /// <summary>
        /// Returns the Content of the single special data element whose GID is
        /// "BusConfigurationContent", searched across all special data groups. None yields null,
        /// and more than one throws.
        /// </summary>
        private static string? GetBusConfigurationContent(IPackage package)
        {
            return package.AdminData.SpecialDataGroups.SelectMany(specialDataGroup => specialDataGroup.SpecialDataElements,
                (specialDataGroup, specialDataElement) => new { specialDataGroup, specialDataElement })
                .Where(a => a.specialDataElement.GID.Equals("BusConfigurationContent"))
                .Select(a => a.specialDataElement.Content)
                .SingleOrDefault();
        }

        /// <summary>
        /// Same lookup as GetBusConfigurationContent, keyed on the "BusConfigurationName" GID.
        /// </summary>
        private static string? GetBusConfigurationName(IPackage package)
        {
            return package.AdminData.SpecialDataGroups.SelectMany(specialDataGroup => specialDataGroup.SpecialDataElements,
                (specialDataGroup, specialDataElement) => new { specialDataGroup, specialDataElement })
                .Where(a => a.specialDataElement.GID.Equals("BusConfigurationName"))
                .Select(a => a.specialDataElement.Content)
                .SingleOrDefault();
        }

        /// <summary>
        /// Each configuration gets a fresh converter, but all converters share currentDataModel and
        /// processor, so the conversions run in list order against the same model.
        /// </summary>
        private void ProcessBusConfigurations(IModel currentDataModel, IList<BusConfiguration> configurations)
        {
            foreach (var busConfig in configurations)
            {
                var busManagerConfigurationConverter = new BusManagerConfigurationConverter(currentDataModel, processor, errorMessageDisplayer.ErrorMessageService);
                busManagerConfigurationConverter.Convert(busConfig);
            }
        }
    }
}
