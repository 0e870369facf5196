using System.Collections.Generic;

using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.BusAccessRequestMapping;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;

namespace torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI
{
    /// <summary>
    /// This class migrates the internal AUTOSAR XML file of the bus configuration to the current version (<see cref="BusConfigurationVersions.Version200"/>).
    /// </summary>
    internal class BusConfigurationMigrator
    {
        /// <summary>
        /// Only the 1.2.0 step uses this generator, which is why that step is an instance method
        /// and the others are static.
        /// </summary>
        private readonly ITypeOfFunctionPortGenerator functionPortGenerator;

        public BusConfigurationMigrator(ITypeOfFunctionPortGenerator functionPortGenerator)
        {
            this.functionPortGenerator = functionPortGenerator;
        }

        /// <summary>
        /// Migrate the bus configuration to the current version (<see cref="BusConfigurationVersions.Version200"/>).
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="physicalAccessesFromMapping"></param>
        /// <returns>The new Bus Mapping file (will be <see langword="null"/> if no mapping file was needed)</returns>
        public PhysicalAccesses Migrate(Configuration configuration, PhysicalAccesses physicalAccessesFromMapping)
        {
            // Version strings may use commas as separators, so "1,2,0" parses as 1.2.0. A
            // malformed string makes Parse throw before anything is changed.
            System.Version currentVersion = System.Version.Parse(configuration.Version.Replace(",", "."));
            // The steps run in order, and each one reports the version it reached, so a 1.0.0 file
            // passes through 1.1.0 and 1.2.0 in one call. Equals compares every component, so the
            // stored string must have as many parts as the constant.
            if (currentVersion.Equals(BusConfigurationVersions.Version100))
            {
                MigrateBusConfigurationToVersion1_1_0(configuration, out currentVersion);
            }

            if (currentVersion.Equals(BusConfigurationVersions.Version110))
            {
                MigrateBusConfigurationToVersion1_2_0(configuration, out currentVersion);
            }

            // No step produces 1.3.0, so a 1.2.0 file skips this block and goes straight to the
            // migration without mapping file below.
            if (currentVersion.Equals(BusConfigurationVersions.Version130))
            {
                // If there was a valid mapping, migrate to version 2.0.0,
                // otherwise stay at version 1.3.0
                TryToMigrateBusConfigurationToVersion2_0_0_OrFallbackToVersion1_3_0(configuration, physicalAccessesFromMapping, out currentVersion);
            }

            // Of course, a bus configuration with version 1.3.0 but without a valid mapping file gets updated too
            if (currentVersion < BusConfigurationVersions.Version200)
            {
                // This runs for 1.2.0 files and for 1.3.0 files without a mapping. The generated
                // accesses are returned so the caller can write a new mapping file.
                MigrateBusConfigurationToVersion2_0_0_WithoutMappingFile(configuration, out PhysicalAccesses physicalAccessesFromInternalMigration, out currentVersion);
                return physicalAccessesFromInternalMigration;
            }

            // The result is null both when the file was already current and when an existing
            // mapping was used.
            return null;
        }

        /// <summary>
        /// Check if the version of the bus configuration is the current version (<see cref="BusConfigurationVersions.Version200"/>).
        /// </summary>
        /// <param name="configuration">bus configuration to check</param>
        /// <returns>true = Version is up to date, false = Version must be updated</returns>
        internal bool IsVersionUpToDate(Configuration configuration)
        {
            System.Version busConfigurationVersion = System.Version.Parse(configuration.Version.Replace(",", "."));
            // Versions newer than 2.0.0 also count as up to date.
            return busConfigurationVersion >= BusConfigurationVersions.Version200;
        }

        /// <summary>
        /// Checks if the given <see cref="Configuration"/> has the intermediate version, version 1.3.0, which is a bloody BETA version
        /// </summary>
        internal bool IsIntermediateVersion(Configuration configuration)
        {
            System.Version busConfigurationVersion = System.Version.Parse(configuration.Version.Replace(",", "."));
            return busConfigurationVersion == BusConfigurationVersions.Version130;
        }

        /// <summary>
        /// Migration from version 1.3.0 to version 2.0.0 - but only if a mapping file is available.
        /// </summary>
        private static void TryToMigrateBusConfigurationToVersion2_0_0_OrFallbackToVersion1_3_0(Configuration configuration, PhysicalAccesses physicalAccessesFromMapping, 
            out System.Version currentVersion)
        {
            // With a mapping, the accesses come from it, so the deprecated accesses are dropped
            // and the version jumps directly to 2.0.0.
            if (physicalAccessesFromMapping != null)
            {
                // Cleanup unnecessary stuff
                configuration.PhysicalBusAccesses = null;

                configuration.Version = BusConfigurationVersions.Version200.ToString(3);
                currentVersion = BusConfigurationVersions.Version200;
            }
            else
            {
                // We obviously have no mapping file. Use the obsolete version 1.3.0 mixture of BusAccessRequests and PhysicalBusAccesses.
                // But without BusAccessRequests
                configuration.BusAccessRequests = null;
                // PhysicalBusAccesses must be kept here, because the caller's migration without
                // mapping file rebuilds the BusAccessRequests from them.
                currentVersion = BusConfigurationVersions.Version130;
            }
        }

        /// <summary>
        /// Trc elements are only utilized for simulation purpose.
        /// </summary>
        /// <param name="feature">The feature to which trc elements of its function ports will be added.</param>
        private static void AddMissingTrcElementsToFunctionPort(Feature feature)
        {
            if (feature.FunctionPort != null)
            {
                if (feature.FunctionPort.TrcElements == null)
                {
                    feature.FunctionPort.TrcElements = new List<TrcElement>();
                }

                // In ports get a model element and an IO element, Out ports get only the IO
                // element, and any other direction gets none. Elements are appended without
                // checking for existing ones, so each feature must pass through here only once.
                switch (feature.FunctionPort.Direction)
                {
                    case Direction.In:
                        feature.FunctionPort.TrcElements.Add(new TrcElement("ModelSignal", "MDL_Signal", string.Empty));
                        feature.FunctionPort.TrcElements.Add(new TrcElement("IOSignal", "IO_Signal", string.Empty));
                        break;
                    case Direction.Out:
                        feature.FunctionPort.TrcElements.Add(new TrcElement("IOSignal", "IO_Signal", string.Empty));
                        break;
                }
            }
        }

        private static void MigrateBusConfigurationToVersion1_1_0(Configuration configuration, out System.Version currentVersion)
        {
            if (configuration.Instances != null)
            {
                foreach (ConfiguredInstance instance in configuration.Instances)
                {
                    if (instance.Features != null)
                    {
                        foreach (Feature feature in instance.Features)
                        {
                            // Every feature is assigned to simulation, whatever it held before.
                            // The 1.2.0 step later moves this value into BusConfigurationPart.
                            feature.Semantic = "SIMULATION";
                            AddMissingTrcElementsToFunctionPort(feature);
                        }
                    }
                }
            }

            // The version is written even when there are no instances.
            configuration.Version = BusConfigurationVersions.Version110.ToString(3);
            currentVersion = BusConfigurationVersions.Version110;
        }

        /// <summary>
        /// Added TypeOfFunctionPort to <see cref="FunctionPort"/>
        /// </summary>
        /// <param name="configuration"></param>
        /// <param name="currentVersion"></param>
        private void MigrateBusConfigurationToVersion1_2_0(Configuration configuration, out System.Version currentVersion)
        {
            // PhysicalBusAccesses must be non-null here. Accesses that already list clusters are
            // left as they are; the others get one SIMULATION entry per reference.
            foreach (PhysicalBusAccessDeprecated physicalBusAccess in configuration.PhysicalBusAccesses)
            {
                if (physicalBusAccess.ClustersToBusConfigurationParts.Count == 0)
                {
                    foreach(Ref reference in physicalBusAccess.References)
                    {
                        var cluster = new ClusterToBusConfigurationParts() { Ref = reference, BusConfigurationParts = new List<string>() {"SIMULATION"} };
                        physicalBusAccess.ClustersToBusConfigurationParts.Add(cluster);
                    }
                }
            }
            if (configuration.Instances != null)
            {
                foreach (var configuredInstance in configuration.Instances)
                {
                    // Only interested in features
                    if (configuredInstance.Features != null)
                    {
                        // Handle features - migrate feature.TypeOfFeature and FunctionPort.TypeOfFunctionPort
                        foreach (Feature feature in configuredInstance.Features)
                        {
                            string typeOfFeature = feature.TypeOfFeature;
                            // Only the four IPDU names are renamed to PDU; any other type is kept
                            // unchanged.
                            switch (typeOfFeature)
                            {
                                case "BusCfgIPDURawDataAccess":
                                    feature.TypeOfFeature = "BusCfgPDURawDataAccess";
                                    break;
                                case "BusCfgIPDUTriggerAccess":
                                    feature.TypeOfFeature = "BusCfgPDUTriggerAccess";
                                    break;
                                case "BusCfgIPDUEnableAccess":
                                    feature.TypeOfFeature = "BusCfgPDUEnableAccess";
                                    break;
                                case "BusCfgIPDUCyclicTimingControlAccess":
                                    feature.TypeOfFeature = "BusCfgPDUCyclicTimingControlAccess";
                                    break;
                            }

                            // Semantic must be read before it is cleared, and after this step it
                            // is always null.
                            feature.BusConfigurationPart = feature.Semantic;
                            feature.Semantic = null;

                            // Now add the TypeOfFunctionPort attribute.
                            foreach (FunctionPort functionPort in feature.FunctionPorts)
                            {
                                // The port type is derived from the port name alone.
                                functionPort.TypeOfFunctionPort = functionPortGenerator.GetTypeOfFunctionPortFromFunctionPortName(functionPort.Name);
                            }
                        }
                    }
                }
            }

            configuration.Version = BusConfigurationVersions.Version120.ToString(3);
            currentVersion = BusConfigurationVersions.Version120;
        }

        /// <summary>
        /// Migration from version 1.3.0 to version 2.0.0.<br/>
        /// Used when the mapping file located in a create CDF package is not valid.<br/>
        /// This means either the create CDF package isn't generated at all (this was the case before CDF was introduced) or the mapping file isn't valid therefore.<br/>
        /// </summary>
        private static void MigrateBusConfigurationToVersion2_0_0_WithoutMappingFile(Configuration configuration, out PhysicalAccesses physicalAccessesFromMapping, out System.Version currentVersion)
        {
            // Any existing requests are discarded; all of them are rebuilt from the deprecated
            // accesses.
            configuration.BusAccessRequests = new List<BusAccessRequest>();

            physicalAccessesFromMapping = new PhysicalAccesses
            {
                PhysicalAccess = new List<PhysicalAccessesPhysicalAccess>()
            };

            foreach (PhysicalBusAccessDeprecated physicalBusAccess in configuration.PhysicalBusAccesses)
            {
                string physicalBusAccessShortName = physicalBusAccess.SHORTNAME;
                // There is one identifier per physical access, shared by all its requests. It
                // links the requests in the configuration to the entries in the returned mapping.
                string physicalAccessRequestIdentifier = System.Guid.NewGuid().ToString();

                var physicalAccess = new PhysicalAccessesPhysicalAccess(new List<PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest>(), physicalBusAccessShortName);
                // The access is added even if none of its parts parse, which leaves it with an
                // empty request list.
                physicalAccessesFromMapping.PhysicalAccess.Add(physicalAccess);

                foreach (ClusterToBusConfigurationParts clusterToBusConfigurationParts in physicalBusAccess.ClustersToBusConfigurationParts)
                {
                    string physicalBusAccessRef = clusterToBusConfigurationParts.Ref.DEST;
                    string physicalBusAccessValue = clusterToBusConfigurationParts.Ref.Value;
                    foreach (string busConfigurationParts in clusterToBusConfigurationParts.BusConfigurationParts)
                    {
                        // Be tolerant, just ignore unknown BusConfigurationParts, if any
                        if (System.Enum.TryParse(busConfigurationParts, true, out BusConfigurationPart busConfigurationPart))
                        {
                            // Part names are matched ignoring case, and numeric strings parse as
                            // well. For example, parts ["SIMULATION", "x"] on one cluster, where
                            // "x" is no BusConfigurationPart member, give one request here and one
                            // matching entry in the mapping.
                            var busAccessRequest = new BusAccessRequest(physicalBusAccessShortName, physicalAccessRequestIdentifier, new Ref("", physicalBusAccessRef, physicalBusAccessValue), busConfigurationPart);
                            configuration.BusAccessRequests.Add(busAccessRequest);

                            physicalAccess.BusAccessRequests.Add(new PhysicalAccessesPhysicalAccessBusAccessRequestsBusAccessRequest(physicalAccessRequestIdentifier, ""));
                        }
                    }
                }
            }

            // The deprecated accesses are now represented by the returned mapping, so they are
            // removed just as in the path with a mapping.
            configuration.PhysicalBusAccesses = null;
            configuration.Version = BusConfigurationVersions.Version200.ToString(3);
            currentVersion = BusConfigurationVersions.Version200;
        }
    }
}
