// Stand-in for the workstation host: the series an image instance belongs to (the activity only
// creates instances without a series).
namespace NovelImageObjectNS
{
    public class NovelSeries
    {
    }
}
