/*
 * XmlSerializer classes for the processing information of a FlexRay bus system: a list of codings,
 * each with its ID, coded bit lengths and compu methods, the latter with scale limits and
 * internal-to-physical scales. List properties start as empty lists, so a missing list element
 * reads as an empty list.
 */
using System.Xml.Serialization;
using torneTec.BusNavigator.Data.Model.Features.Interfaces;

namespace torneTec.BusNavigator.BusConfigurationDocument.FLEXRAY
{
    /// <summary>
    /// Read from the PROCESSING-INFORMATION element of BUSSYSTEMTYPE in EXP_SW_CFG_ROOT.cs.
    /// </summary>
    public class BUSSYSTEMTYPEPROCESSINGINFORMATION
    {
        [XmlArray("CODINGS"), XmlArrayItem("CODING")] public List<CODINGTYPE> CODINGS { get; set; } = new();
    }

    /// <summary>A coding, referenced by ID from signals and TRC entries: coded length and compu methods.</summary>
    public class CODINGTYPE
    {
        [XmlAttribute("ID")] public string ID { get; set; }
        [XmlElement("CODED-TYPE")] public CODEDTYPE CODEDTYPE { get; set; }
        [XmlArray("COMPU-METHODS"), XmlArrayItem("COMPU-METHOD")] public List<COMPUMETHOD> COMPUMETHODS { get; set; } = new();
    }

    public class CODEDTYPE
    {
        /// <summary>
        /// BIT-LENGTH has no wrapper: each BIT-LENGTH element directly inside CODED-TYPE adds one
        /// int to Items.
        /// </summary>
        [XmlElement("BIT-LENGTH")] public List<int> Items { get; set; } = new();
    }

    public class COMPUMETHOD
    {
        [XmlElement("UNIT")] public string UNIT { get; set; }
        [XmlArray("INTERNAL-CONSTRS"), XmlArrayItem("SCALE-CONSTR")] public List<COMPUMETHODSCALECONSTR> INTERNALCONSTRS { get; set; } = new();
        [XmlElement("COMPU-INTERNAL-TO-PHYS")] public COMPUMETHODCOMPUINTERNALTOPHYS COMPUINTERNALTOPHYS { get; set; }
    }

    public class COMPUMETHODSCALECONSTR
    {
        /// <summary>
        /// Nullable, so a missing LOWER-LIMIT or UPPER-LIMIT stays null instead of reading as 0.
        /// </summary>
        [XmlElement("LOWER-LIMIT")] public double? LOWERLIMIT { get; set; }
        [XmlElement("UPPER-LIMIT")] public double? UPPERLIMIT { get; set; }
    }

    public class COMPUMETHODCOMPUINTERNALTOPHYS
    {
        /// <summary>
        /// Each COMPU-SCALE yields one instance, but that class declares no members, so none of its
        /// child content is kept.
        /// </summary>
        [XmlArray("COMPU-SCALES"), XmlArrayItem("COMPU-SCALE")]
        public List<COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALE> COMPUSCALES { get; set; } = new();
    }

    /// <summary>A compu scale, kept by the variables of the object model.</summary>
    public class COMPUMETHODCOMPUINTERNALTOPHYSCOMPUSCALE : ICompuMethodCompuInternalToPhysCompuScale
    {
    }
}
