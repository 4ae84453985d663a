// Stand-in for CommunityToolkit.Maui's Toast: Show() keeps the text in Toast.Shown, where the
// device stand-in reads it.
using CommunityToolkit.Maui.Core;

namespace CommunityToolkit.Maui.Core
{
    public enum ToastDuration
    {
        Short,
        Long
    }

    public interface IToast
    {
        Task Show(CancellationToken token = default);
    }
}

namespace CommunityToolkit.Maui.Alerts
{
    public class Toast : IToast
    {
        public static readonly List<string> Shown = new();

        public string Text { get; private init; } = "";

        /// <summary>
        /// The duration and text size are ignored here, while the toolkit's Toast uses them when it
        /// shows the text.
        /// </summary>
        public static IToast Make(string message, ToastDuration duration = ToastDuration.Short, double textSize = 14) =>
            new Toast { Text = message };

        public Task Show(CancellationToken token = default)
        {
            lock (Shown)
            {
                Shown.Add(Text);
            }
            return Task.CompletedTask;
        }
    }
}
