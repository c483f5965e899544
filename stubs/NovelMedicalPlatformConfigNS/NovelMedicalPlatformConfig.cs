// Stand-in for the workstation host: the platform configuration, read from
// NovelMedicalPlatformConfig.xml. Paths are element names from the root, separated by '\',
// e.g. @"SystemConfig\ScanConfig\FieldOfViewDimensions".
using System;
using System.Globalization;
using System.Xml.Linq;

namespace NovelMedicalPlatformConfigNS
{
    public class NovelMedicalPlatformConfig
    {
        private static readonly Lazy<NovelMedicalPlatformConfig> _instance =
            new Lazy<NovelMedicalPlatformConfig>(() => new NovelMedicalPlatformConfig(HostConfigFile.Find("NovelMedicalPlatformConfig.xml")));

        private readonly XDocument _document;

        private NovelMedicalPlatformConfig(string path)
        {
            _document = XDocument.Load(path);
        }

        public static NovelMedicalPlatformConfig Instance()
        {
            return _instance.Value;
        }

        /// <summary>The attribute's text, or null when the element or attribute is not configured.</summary>
        public string GetAttributeValue(string path, string attribute)
        {
            XElement element = FindElement(path);
            XAttribute value = element == null ? null : element.Attribute(attribute);
            return value == null ? null : value.Value;
        }

        /// <summary>The element's Value attribute as a number (invariant culture); 0 when not configured.</summary>
        public double GetConfigValueDouble(string path)
        {
            string text = GetAttributeValue(path, "Value");
            return string.IsNullOrEmpty(text) ? 0 : double.Parse(text, CultureInfo.InvariantCulture);
        }

        private XElement FindElement(string path)
        {
            if (string.IsNullOrEmpty(path))
            {
                return null;
            }
            string[] names = path.Split(new[] { '\\' }, StringSplitOptions.RemoveEmptyEntries);
            XElement element = _document.Root;
            if (element == null || names.Length == 0 || element.Name.LocalName != names[0])
            {
                return null;
            }
            for (int i = 1; i < names.Length && element != null; i++)
            {
                element = element.Element(names[i]);
            }
            return element;
        }
    }
}
