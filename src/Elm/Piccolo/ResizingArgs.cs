/*
 * Carries the resize state passed to Resizing callbacks.
 */
namespace Elm.Piccolo
{
    public class ResizingArgs
    {
        public readonly ResizeState State;

        public ResizingArgs(ResizeState state)
        {
            State = state;
        }
    }
}
