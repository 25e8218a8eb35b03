// Stand-in for the phone's Silverlight input types (System.Windows.Input): only what the app
// calls, so that its own code runs on .NET. See shared/DESIGN.md.
namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
    }

    // A console has no pointer to draw: a cursor is only the value the page sets.
    public sealed class Cursor
    {
    }

    public static class Cursors
    {
        public static Cursor Wait { get; } = new Cursor();

        public static Cursor None { get; } = new Cursor();
    }
}
