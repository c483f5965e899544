using NovelMedicalPlatformConfigNS;

namespace NovelSPECTScanTOMOAcqActivity.Utilities.NovelNetConnector
{
    /// <summary>
    /// The image server folder, from the platform configuration.
    /// </summary>
    public static class NetworkConnection
    {
        public static string GetServerPath()
        {
            return NovelMedicalPlatformConfig.Instance().GetAttributeValue(@"SystemConfig\ImageServer", "Path");
        }
    }
}
