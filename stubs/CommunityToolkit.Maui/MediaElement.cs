// Stand-in for CommunityToolkit.Maui's MediaElement: a view that keeps its source and whether it
// plays; nothing is decoded or drawn.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Core
{
    public enum MediaSourceType
    {
        Unknown,
        Resource,
        File,
        Uri
    }
}

namespace CommunityToolkit.Maui.Views
{
    public class MediaSource
    {
        public string Path { get; private init; } = "";

        public static MediaSource FromResource(string path) => new() { Path = path };

        public override string ToString() => Path;
    }

    public class MediaElement : View
    {
        public MediaSourceType SourceType { get; set; }

        public bool ShouldAutoPlay { get; set; }

        public MediaSource? Source { get; set; }

        public bool IsPlaying { get; private set; }

        public void Play() => IsPlaying = Source != null;
    }
}
