// Stand-in for the workstation host: the stream the host hands to an activity to save or load
// its state.
using System.IO;

namespace NovelMedicalInterface.Serialize
{
    public interface ISerializeStream
    {
        /// <summary>True while saving (write into Stream), false while loading (read from it).</summary>
        bool IsSaving();

        Stream Stream { get; }
    }
}
