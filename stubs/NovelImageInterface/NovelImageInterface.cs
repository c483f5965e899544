// Stand-in for the workstation host: the image viewer interfaces the activity receives in
// OnImageViewChanged (a view controller, an image controller and the kind of change).
namespace NovelImageInterface
{
    /// <summary>A view that shows images (the sender of an image change).</summary>
    public interface INovelGeneralImageViewController
    {
    }

    /// <summary>The controller of one image shown in a view.</summary>
    public interface INovelGeneralImageController
    {
    }

    /// <summary>What changed in an image view.</summary>
    public enum eImageChangedEventType
    {
        /// <summary>A scan scope was moved on the scout image.</summary>
        EventPositionChanged,
        /// <summary>The scan scopes of a scout image were set up.</summary>
        EventInitScanScope
    }
}
