// Stand-in for CommunityToolkit.Maui's Popup (the package is not served here): a popup is "open"
// from ShowPopup until Close, and the open ones are kept in Popup.Open for the device stand-in.
namespace CommunityToolkit.Maui.Views;

public class Popup : Element
{
    public static readonly List<Popup> Open = new();

    readonly TaskCompletionSource<object?> closed = new();

    public View? Content { get; set; }

    public bool CanBeDismissedByTappingOutsideOfPopup { get; set; }

    internal Task<object?> Closed => closed.Task;

    internal void Show(Page page)
    {
        Parent = page;
        lock (Open)
        {
            Open.Add(this);
        }
    }

    public void Close(object? result = null)
    {
        lock (Open)
        {
            Open.Remove(this);
        }
        closed.TrySetResult(result);
    }

    public Task CloseAsync(object? result = null, CancellationToken token = default)
    {
        Close(result);
        return Task.CompletedTask;
    }
}

public static class PopupExtensions
{
    public static void ShowPopup(this Page page, Popup popup) => popup.Show(page);

    public static Task<object?> ShowPopupAsync(this Page page, Popup popup, CancellationToken token = default)
    {
        popup.Show(page);
        return popup.Closed;
    }
}
