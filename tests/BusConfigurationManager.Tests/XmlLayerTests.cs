/*
 * Tests for the XML layer of the bus configuration manager: schema and document validation, entity
 * resolution beside a document, migration of older configuration versions, and the AVL range
 * tree's overlap checks. Three of the tests load sample configurations through the Read helper.
 * Each test builds its own objects, so the tests share no state.
 */
using System.Xml;
using System.Xml.Serialization;
using torneTec.BusNavigator.BusConfigurationManager;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.BusAccessRequestMapping;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.DataStructures;
using torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.XML;
using Range = torneTec.BusNavigator.BusConfigurationManager.Converter.CBDI.DataStructures.Range;

namespace BusConfigurationManager.Tests;

public class XmlLayerTests
{
    /// <summary>
    /// A schema with one Bus element whose integer Baudrate attribute is required, so a missing or
    /// non-numeric value must fail validation.
    /// </summary>
    private const string Schema = """
        <xs:schema xmlns:xs="http://www.w3.org/2001/XMLSchema">
          <xs:element name="Bus">
            <xs:complexType><xs:attribute name="Baudrate" type="xs:int" use="required"/></xs:complexType>
          </xs:element>
        </xs:schema>
        """;

    [Fact]
    public void XmlValidatorAcceptsOnlyConformingDocumentsAndSchemas()
    {
        Assert.True(XmlValidator.ValidateSchema(Schema));
        // A document that breaks the schema returns false instead of throwing, whether the
        // attribute has the wrong type or is missing.
        Assert.True(XmlValidator.ValidateXml(Schema, "<Bus Baudrate=\"500000\"/>"));
        Assert.False(XmlValidator.ValidateXml(Schema, "<Bus Baudrate=\"fast\"/>"));
        Assert.False(XmlValidator.ValidateXml(Schema, "<Bus/>"));
        // An unknown type name and an unclosed schema document both make ValidateSchema report
        // false.
        Assert.False(XmlValidator.ValidateSchema(Schema.Replace("xs:int", "xs:nosuchtype")));
        Assert.False(XmlValidator.ValidateSchema("<xs:schema xmlns:xs=\"http://www.w3.org/2001/XMLSchema\">"));
    }

    [Fact]
    public void MyXmlResolverReadsAnIncludeBesideTheDocument()
    {
        // The folder and included file names contain spaces, so the entity path must resolve
        // without being percent-encoded.
        string folder = Directory.CreateTempSubdirectory("Bus Configuration ").FullName;
        string document = Path.Combine(folder, "main.xml");
        File.WriteAllText(Path.Combine(folder, "included part.xml"), "<Part>included</Part>");
        // The external entity names its file by a relative path, which only the folder of main.xml
        // can complete.
        File.WriteAllText(document, "<!DOCTYPE Root [<!ENTITY part SYSTEM \"included part.xml\">]><Root>&part;</Root>");

        var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Parse, XmlResolver = new MyXmlResolver(document) };
        // The reader gets a StringReader, which carries no base URI, so only the path passed to
        // MyXmlResolver can locate the included file.
        using var reader = XmlReader.Create(new StringReader(File.ReadAllText(document)), settings);
        var xml = new XmlDocument();
        xml.Load(reader);

        Assert.Equal("included", xml.DocumentElement.InnerText);
    }

    [Fact]
    public void MigratorBringsVersion100ToTheCurrentVersion()
    {
        Configuration configuration = Read("Configuration_1.0.0.xml");

        // No mapping is passed, so Migrate builds the physical access mapping itself and returns
        // it.
        PhysicalAccesses mapping = new BusConfigurationMigrator(new TypeOfFunctionPortGenerator()).Migrate(configuration, null);

        Assert.Equal("2.0.0", configuration.Version);
        Feature feature = configuration.Instances[0].Features[0];
        Assert.Equal("BusCfgPDURawDataAccess", feature.TypeOfFeature);
        Assert.Equal("SIMULATION", feature.BusConfigurationPart);
        Assert.Null(feature.Semantic);
        Assert.Equal("CounterState", feature.FunctionPort.TypeOfFunctionPort);
        Assert.Equal(["MDL_Signal", "IO_Signal"], feature.FunctionPort.TrcElements.Select(t => t.Value));
        // After migration PhysicalBusAccesses is null and its content appears as a single bus
        // access request, which the returned mapping references by ID.
        Assert.Null(configuration.PhysicalBusAccesses);
        BusAccessRequest request = Assert.Single(configuration.BusAccessRequests);
        Assert.Equal(("Access1", "/Cluster/CAN1", BusConfigurationPart.SIMULATION), (request.SHORTNAME, request.Ref.Value, request.BusConfigurationPart));
        PhysicalAccessesPhysicalAccess access = Assert.Single(mapping.PhysicalAccess);
        Assert.Equal(request.ID, Assert.Single(access.BusAccessRequests).Id);

        var written = new StringWriter();
        // Serializing checks that the migrated BusConfigurationPart is written as an element
        // holding the enum name.
        new XmlSerializer(typeof(Configuration)).Serialize(written, configuration);
        Assert.Contains("<BusConfigurationPart>SIMULATION</BusConfigurationPart>", written.ToString());
    }

    [Fact]
    public void MigratorUsesTheMappingOnlyForVersion130()
    {
        var migrator = new BusConfigurationMigrator(new TypeOfFunctionPortGenerator());
        Configuration withMapping = Read("Configuration_1.0.0.xml");
        // A version written with commas still counts as the intermediate version.
        withMapping.Version = "1,3,0";
        withMapping.BusAccessRequests = [new BusAccessRequest("Access1", "BAR1", new Ref("", "CAN-CLUSTER", "/Cluster/CAN1"), BusConfigurationPart.INSPECTION)];
        Assert.True(migrator.IsIntermediateVersion(withMapping));

        // When a mapping is supplied for this version, Migrate returns null and keeps the existing
        // request and its INSPECTION part.
        Assert.Null(migrator.Migrate(withMapping, new PhysicalAccesses { PhysicalAccess = [] }));
        Assert.True(migrator.IsVersionUpToDate(withMapping));
        Assert.Null(withMapping.PhysicalBusAccesses);
        Assert.Equal(BusConfigurationPart.INSPECTION, Assert.Single(withMapping.BusAccessRequests).BusConfigurationPart);

        Configuration withoutMapping = Read("Configuration_1.0.0.xml");
        withoutMapping.Version = "1.3.0";
        // The added LIN cluster lists GATEWAYS and an unrecognized part name; after migration
        // exactly one request remains, and its part is GATEWAYS.
        withoutMapping.PhysicalBusAccesses[0].ClustersToBusConfigurationParts.Add(new ClusterToBusConfigurationParts(new Ref("", "LIN-CLUSTER", "/Cluster/LIN1"), ["GATEWAYS", "unknown"]));
        Assert.Single(migrator.Migrate(withoutMapping, null).PhysicalAccess);
        Assert.True(migrator.IsVersionUpToDate(withoutMapping));
        Assert.Equal(BusConfigurationPart.GATEWAYS, Assert.Single(withoutMapping.BusAccessRequests).BusConfigurationPart);
        Assert.True(migrator.IsVersionUpToDate(new Configuration { Version = "2.0.0" }));
    }

    [Fact]
    public void RangeTreeFindsOverlapsByTheBoundsKinds()
    {
        var tree = new RangeTreeAvl();
        foreach (int lower in new[] { 50, 10, 30, 70, 0, 90 })
        {
            // The tree holds [0,5), [10,15), [30,35), [50,55), [70,75) and [90,95).
            tree.Insert(new Range(lower, lower + 5, Range.RangeClassification.LeftClosedRightOpen));
        }

        Assert.True(tree.Intersects(new Range(33, 34)));
        // A range made without a classification includes its upper bound, so (-3, 0) touches 0 in
        // [0,5).
        Assert.True(tree.Intersects(new Range(-3, 0)));
        // A left-closed right-open [5,10) touches neither neighbour, because 5 is outside [0,5)
        // and 10 is outside [10,15).
        Assert.False(tree.Intersects(new Range(5, 10, Range.RangeClassification.LeftClosedRightOpen)));
        Assert.True(tree.Intersects(new Range(5, 10)));
        // 95 is excluded from [90,95), so (95, 100) finds nothing.
        Assert.False(tree.Intersects(new Range(95, 100)));
        Assert.False(tree.Intersects(new Range(56, 69)));
        // An open range between neighbouring integers counts as holding no point, while (71, 73)
        // still overlaps [70,75).
        Assert.False(tree.Intersects(new Range(71, 72, Range.RangeClassification.LeftOpenRightOpen)));
        Assert.True(tree.Intersects(new Range(71, 73, Range.RangeClassification.LeftOpenRightOpen)));
        Assert.False(new RangeTreeAvl().Intersects(new Range(0, 1)));
    }

    /// <summary>
    /// Loads a sample configuration from Data/Cbdi, relative to the working directory.
    /// </summary>
    private static Configuration Read(string name)
    {
        using var stream = File.OpenRead(Path.Combine("Data", "Cbdi", name));
        return (Configuration)new XmlSerializer(typeof(Configuration)).Deserialize(stream);
    }
}
