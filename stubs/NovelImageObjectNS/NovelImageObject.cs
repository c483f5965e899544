// Stand-in for the workstation host: base of the host's image objects, holding how an image
// keeps its pixel data.
namespace NovelImageObjectNS
{
    public class NovelImageObject
    {
        /// <summary>Where an image keeps its pixels.</summary>
        public enum ImageMemoryMode
        {
            /// <summary>The pixels always stay in memory.</summary>
            AlwaysMemory
        }

        public ImageMemoryMode ImageObjectMemoryMode { get; set; }
    }
}
