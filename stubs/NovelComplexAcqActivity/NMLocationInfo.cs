// Stand-in for the workstation host: where the NM scan lies on the bed (number of bed positions, start in bed scale).
namespace NovelComplexAcqActivity
{
    public class NMLocationInfo
    {
        public int BedNumber { get; set; }
        public double StartBedScale { get; set; }
    }
}
