// Stand-in for the workstation host: the SPECT acquisition configuration (collimators, energy
// sessions, patient positions and orientations, scan directions, organs, operators), read from
// NovelSPECTAcqConfig.xml.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using NovelMedicalPlatformConfigNS;

namespace NovelSPECTAcqDefine
{
    /// <summary>One list entry: display name and its code (the enum value as text, or the name).</summary>
    public class NovelSPECTAcqConfigItem
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }

    public class NM_CollimatorParam
    {
        public short shCollID;
        public string strCollName;
    }

    public class EnergySet
    {
        public string strEnergySetName { get; set; }
    }

    public class EnergySession
    {
        public List<EnergySet> vecEnergySets = new List<EnergySet>();
    }

    public class NovelSPECTAcqConfig
    {
        private static readonly Lazy<NovelSPECTAcqConfig> _instance =
            new Lazy<NovelSPECTAcqConfig>(() => new NovelSPECTAcqConfig(XDocument.Load(HostConfigFile.Find("NovelSPECTAcqConfig.xml"))));

        private readonly XElement _root;

        private NovelSPECTAcqConfig(XDocument document)
        {
            _root = document.Root;
        }

        public static NovelSPECTAcqConfig Instance
        {
            get { return _instance.Value; }
        }

        /// <summary>
        /// Every configured collimator, or (bIncludeAll false) only those offered for selection
        /// on this system (Selectable="true").
        /// </summary>
        public NM_CollimatorParam[] GetAllCollimators(bool bIncludeAll = true)
        {
            return Elements("Collimators", "Collimator")
                .Where(e => bIncludeAll || (bool?)e.Attribute("Selectable") != false)
                .Select(e => new NM_CollimatorParam { shCollID = (short)(int)e.Attribute("ID"), strCollName = (string)e.Attribute("Name") })
                .ToArray();
        }

        public NovelSPECTAcqConfigItem[] GetEnergySessions()
        {
            return Items(Elements("EnergySessions", "EnergySession"));
        }

        /// <summary>The session of that name with its energy sets; null for an unknown name.</summary>
        public EnergySession GetEnergySession(string strName)
        {
            XElement element = Elements("EnergySessions", "EnergySession").FirstOrDefault(e => (string)e.Attribute("Name") == strName);
            if (element == null)
            {
                return null;
            }
            EnergySession session = new EnergySession();
            foreach (XElement set in element.Elements("EnergySet"))
            {
                session.vecEnergySets.Add(new EnergySet { strEnergySetName = (string)set.Attribute("Name") });
            }
            return session;
        }

        /// <summary>Positions allowed for the scan type (ScanTypes) and detector mode (Modes); an absent list allows all.</summary>
        public NovelSPECTAcqConfigItem[] GetPatientPositions(NovelScanType scanType, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            return Items(Elements("PatientPositions", "Item")
                .Where(e => Allows(e, "Modes", detectorMode.ToString()) && Allows(e, "ScanTypes", scanType.ToString())));
        }

        /// <summary>Orientations allowed for the position (Positions, by code) and detector mode (Modes); an absent list allows all.</summary>
        public NovelSPECTAcqConfigItem[] GetPatientOrientations(NovelScanLocationParam.NovelPatientPositionType position, NovelScanLocationParam.GantryDetectorMode detectorMode)
        {
            return Items(Elements("PatientOrientations", "Item")
                .Where(e => Allows(e, "Modes", detectorMode.ToString()) && Allows(e, "Positions", ((int)position).ToString())));
        }

        public NovelSPECTAcqConfigItem[] GetScanDirection()
        {
            return Items(Elements("ScanDirections", "Item"));
        }

        public NovelSPECTAcqConfigItem[] GetAllOrgans()
        {
            return Items(Elements("Organs", "Item"));
        }

        public NovelSPECTAcqConfigItem[] GetAllOperaters()
        {
            return Items(Elements("Operators", "Item"));
        }

        private IEnumerable<XElement> Elements(string listName, string itemName)
        {
            XElement list = _root == null ? null : _root.Element(listName);
            return list == null ? Enumerable.Empty<XElement>() : list.Elements(itemName);
        }

        private static NovelSPECTAcqConfigItem[] Items(IEnumerable<XElement> elements)
        {
            return elements.Select(e => new NovelSPECTAcqConfigItem
            {
                Name = (string)e.Attribute("Name"),
                Value = (string)e.Attribute("Value") ?? (string)e.Attribute("Name")
            }).ToArray();
        }

        /// <summary>True when the space-separated attribute lists the value, or is absent.</summary>
        private static bool Allows(XElement element, string attribute, string value)
        {
            string list = (string)element.Attribute(attribute);
            return list == null || list.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries).Contains(value);
        }
    }
}
