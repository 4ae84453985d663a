// Stand-in for MAUI's MessagingCenter, which is internal in MAUI 10: a working message hub.
// A message reaches every callback subscribed to it for the sender's type.
namespace Microsoft.Maui.Controls;

public static class MessagingCenter
{
    record Subscription(object Subscriber, string Message, Type SenderType, Action<object> Callback);

    /// <summary>
    /// Subscribers are held strongly here, unlike MAUI's MessagingCenter, which holds them by weak
    /// reference.
    /// </summary>
    static readonly List<Subscription> subscriptions = new();

    public static void Subscribe<TSender>(object subscriber, string message, Action<TSender> callback) where TSender : class
    {
        lock (subscriptions)
        {
            subscriptions.Add(new Subscription(subscriber, message, typeof(TSender), sender => callback((TSender)sender)));
        }
    }

    public static void Unsubscribe<TSender>(object subscriber, string message) where TSender : class
    {
        lock (subscriptions)
        {
            subscriptions.RemoveAll(s => s.Subscriber == subscriber && s.Message == message && s.SenderType == typeof(TSender));
        }
    }

    public static void Send<TSender>(TSender sender, string message) where TSender : class
    {
        List<Subscription> matching;
        lock (subscriptions)
        {
            matching = subscriptions.Where(s => s.Message == message && s.SenderType.IsInstanceOfType(sender)).ToList();
        }
        foreach (var subscription in matching)
        {
            subscription.Callback(sender);
        }
    }
}
