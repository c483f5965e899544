// Stand-in for the workstation host: a name/value pair for the parameter lists.
namespace NovelSPECTAcqDefine
{
    public class NovelValue
    {
        public string Name { get; set; }
        public string Value { get; set; }
    }
}
