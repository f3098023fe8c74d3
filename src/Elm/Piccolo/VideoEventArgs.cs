/*
 * Carries the VideoSource of a double-clicked PicVideo to VideoDoubleClick handlers.
 */
using DalnoLio;

namespace Elm.Piccolo
{
    public class VideoEventArgs
    {
        public readonly VideoSource VideoSource;

        public VideoEventArgs(VideoSource videoSource)
        {
            VideoSource = videoSource;
        }
    }
}
