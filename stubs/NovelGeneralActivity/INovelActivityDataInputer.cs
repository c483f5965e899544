// Stand-in for the workstation host: data that flows into an activity (e.g. the registration from the database).
namespace NovelGeneralActivity
{
    public enum eDataSourceType
    {
        DB
    }

    public class NovelActivityDataType
    {
        public eDataSourceType DataSourceType { get; set; }
    }

    public class NovelActivityDataSource
    {
        public NovelActivityDataType DataType { get; set; }
        public object DataBody { get; set; }
    }

    public interface INovelActivityDataInputer
    {
        NovelActivityDataSource DataSource { get; }
    }
}
