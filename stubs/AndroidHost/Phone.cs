// The start: does Android's part and no more. It sets the UI thread and the device's Essentials,
// creates MainApplication and MainActivity as Android would, shows the shell's first page, and
// then acts as the screen: it prints what is visible and taps, types and presses back.
using System.Reflection;
using System.Text;
using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Views;
using mauiNET8PsychicMiniGames;
using Microsoft.Maui.Networking;

namespace AndroidHost;

public sealed class Phone
{
    static Phone? started;

    Phone()
    {
    }

    public UiThread Ui { get; } = new();

    public PhoneConnectivity Connectivity { get; } = new();

    public MainActivity Activity { get; private set; } = null!;

    public Window Window { get; private set; } = null!;

    /// <summary>Starts the app once; later calls return the running phone.</summary>
    public static Phone Start()
    {
        lock (typeof(Phone))
        {
            if (started == null)
            {
                var phone = new Phone();
                phone.Boot();
                started = phone;
            }
            return started;
        }
    }

    void Boot()
    {
        string logcat = Path.Combine(Android.Device.DataFolder, "logcat.txt");
        // Console output goes to logcat.txt in the data folder, whereas on Android it goes to the
        // system log.
        Console.SetOut(new StreamWriter(logcat, append: true) { AutoFlush = true });
        Android.Device.UiDispatcher = Ui;
        DispatcherProvider.SetCurrent(Ui);
        SetEssential(typeof(Vibration), "SetDefault", new PhoneVibration());
        SetEssential(typeof(Launcher), "SetDefault", new PhoneLauncher());
        SetEssential(typeof(Microsoft.Maui.Networking.Connectivity), "SetCurrent", Connectivity);
        SetEssential(typeof(DeviceDisplay), "SetCurrent", new PhoneDisplay());
        SetEssential(typeof(DeviceInfo), "SetCurrent", new PhoneInfo());

        Ui.Invoke(() =>
        {
            new MainApplication().OnCreate();
            Activity = new MainActivity();
            typeof(MainActivity).GetMethod("OnCreate", BindingFlags.Instance | BindingFlags.NonPublic)!.Invoke(Activity, new object?[] { null });

            Window = (Window)Application.Current!.Windows[0];
            var shell = (Shell)Window.Page!;
            ((IShellContentController)shell.CurrentItem.CurrentItem.CurrentItem).GetOrCreateContent();
            IWindow window = Window;
            window.Created();
            window.Activated();
            window.Resumed();
        });
        Settle();
    }

    static void SetEssential(Type type, string hook, object implementation) =>
        type.GetMethod(hook, BindingFlags.Static | BindingFlags.NonPublic | BindingFlags.Public)!.Invoke(null, new[] { implementation });

    /// <summary>The page on top of the shell's navigation stack.</summary>
    public Page CurrentPage => Ui.Invoke(() =>
    {
        var section = ((Shell)Window.Page!).CurrentItem.CurrentItem;
        return section.Stack.Count > 1 ? section.Stack[^1] : ((IShellContentController)section.CurrentItem).Page;
    });

    /// <summary>Lets the UI thread run what is queued, then creates the page's handler and those the app registered for its views.</summary>
    public void Settle(int milliseconds = 50)
    {
        // Waits a fixed time instead of until the UI queue is empty, so work queued after that
        // time is not yet on the screen.
        Thread.Sleep(milliseconds);
        Ui.Invoke(() =>
        {
            CreateAppHandlers(Window.Page!);
            CreateAppHandlers(CurrentPage);
        });
    }

    void CreateAppHandlers(Element element)
    {
        // A page that is shown gets its platform handler, as on a phone.
        if (element is Page { Handler: null } page)
        {
            page.Handler = new PageHandler(Window.Handler!.MauiContext!);
        }
        else if (element is IView view && view.Handler == null)
        {
            var context = Window.Handler!.MauiContext!;
            Type? handlerType = context.Services.GetRequiredService<IMauiHandlersFactory>().GetHandlerType(view.GetType());
            // Unlike MAUI on a phone, which gives every view a handler, only pages and views whose
            // registered handler type is in the app's own assembly get one here; other controls
            // stay without a handler.
            if (handlerType != null && handlerType.Assembly == typeof(MainPage).Assembly)
            {
                var handler = (IElementHandler)Activator.CreateInstance(handlerType)!;
                handler.SetMauiContext(context);
                view.Handler = (IViewHandler)handler;
            }
        }
        foreach (var child in ((IVisualTreeElement)element).GetVisualChildren().OfType<Element>())
        {
            CreateAppHandlers(child);
        }
    }

    public void Wait(int milliseconds) => Settle(milliseconds);

    /// <summary>The screen: the page's visible elements, then open popups, then toasts shown since the last call.</summary>
    public string Show()
    {
        Settle();
        return Ui.Invoke(() =>
        {
            var text = new StringBuilder();
            var page = CurrentPage;
            text.AppendLine("== " + page.GetType().Name);
            var names = FieldNames(page);
            foreach (var element in Visible(page))
            {
                Print(text, element, names);
            }
            foreach (var popup in OpenPopups())
            {
                text.AppendLine("== popup");
                foreach (var element in Visible(popup.Content!))
                {
                    Print(text, element, names);
                }
            }
            foreach (var alert in OpenAlerts())
            {
                text.AppendLine("== alert: " + alert.Title);
                text.AppendLine("  \"" + alert.Message + "\"");
                text.AppendLine("  Button \"" + alert.Cancel + "\"" + (alert.Accept != null ? "  Button \"" + alert.Accept + "\"" : ""));
            }
            lock (Toast.Shown)
            {
                foreach (string toast in Toast.Shown)
                {
                    text.AppendLine("== toast: " + toast);
                }
                Toast.Shown.Clear();
            }
            return text.ToString();
        });
    }

    static List<Microsoft.Maui.Controls.Internals.AlertArguments> OpenAlerts()
    {
        lock (AlertDialogs.Open)
        {
            return AlertDialogs.Open.ToList();
        }
    }

    static List<Popup> OpenPopups()
    {
        lock (Popup.Open)
        {
            return Popup.Open.ToList();
        }
    }

    static Dictionary<Element, string> FieldNames(Page page)
    {
        var names = new Dictionary<Element, string>();
        foreach (var field in page.GetType().GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public))
        {
            if (field.GetValue(page) is Element element)
            {
                names.TryAdd(element, field.Name);
            }
        }
        return names;
    }

    static IEnumerable<Element> Visible(Element root)
    {
        if (root is VisualElement { IsVisible: false })
        {
            yield break;
        }
        yield return root;
        foreach (var child in ((IVisualTreeElement)root).GetVisualChildren().OfType<Element>())
        {
            foreach (var element in Visible(child))
            {
                yield return element;
            }
        }
    }

    static void Print(StringBuilder text, Element element, Dictionary<Element, string> names)
    {
        string what = element switch
        {
            Label label => "\"" + label.Text + "\"",
            Button button => "\"" + button.Text + "\"" + (button.IsEnabled ? "" : " (disabled)"),
            Entry entry => "\"" + entry.Text + "\"",
            CheckBox box => box.IsChecked ? "[x]" : "[ ]",
            ImageButton imageButton => "[" + (imageButton.Source as FileImageSource)?.File + "]" + (imageButton.IsEnabled ? "" : " (disabled)"),
            Image image => "[" + (image.Source as FileImageSource)?.File + "]",
            MediaElement media => "[" + media.Source + "]" + (media.IsPlaying ? " playing" : ""),
            BannerAd banner => banner.Handler?.PlatformView is Com.Google.Android.Gms.Ads.AdView ad ? "ad " + ad.AdUnitId + (ad.IsLoaded ? " loaded" : " loading") : "no ad view",
            _ => "",
        };
        if (what.Length > 0)
        {
            string name = names.TryGetValue(element, out var field) ? field + " " : "";
            text.AppendLine("  " + name + element.GetType().Name + " " + what);
        }
    }

    /// <summary>Taps the visible button, image button or element with a tap gesture named or labelled so, on the top popup first.</summary>
    public void Tap(string nameOrText)
    {
        Ui.Invoke(() =>
        {
            var alert = OpenAlerts().LastOrDefault(a => a.Accept == nameOrText || a.Cancel == nameOrText);
            if (alert != null)
            {
                alert.SetResult(alert.Accept == nameOrText);
                return;
            }
            var target = Find(nameOrText, e => e is Button or ImageButton || e is View { GestureRecognizers.Count: > 0 })
                ?? throw new InvalidOperationException("Nothing to tap: " + nameOrText);
            switch (target)
            {
                case IButtonController button when ((VisualElement)target).IsEnabled:
                    button.SendClicked();
                    break;
                case View view when target is not IButtonController:
                    foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>())
                    {
                        typeof(TapGestureRecognizer).GetMethod("SendTapped", BindingFlags.Instance | BindingFlags.NonPublic)!
                            .Invoke(tap, new object?[] { view, null });
                    }
                    break;
            }
        });
        Settle();
    }

    /// <summary>Types into the visible entry named or labelled so, then presses Done.</summary>
    public void Type(string nameOrText, string text)
    {
        Ui.Invoke(() =>
        {
            var entry = (Entry)(Find(nameOrText, e => e is Entry) ?? throw new InvalidOperationException("No entry: " + nameOrText));
            entry.Text = text;
            ((IEntryController)entry).SendCompleted();
        });
        Settle();
    }

    Element? Find(string nameOrText, Func<Element, bool> kind)
    {
        var names = FieldNames(CurrentPage);
        bool Matches(Element e) => kind(e) && (names.TryGetValue(e, out var n) && n == nameOrText
            || e is Button b && b.Text == nameOrText || e is Entry en && en.Placeholder == nameOrText);
        foreach (var popup in OpenPopups().AsEnumerable().Reverse())
        {
            var found = Visible(popup.Content!).FirstOrDefault(Matches);
            if (found != null)
            {
                return found;
            }
        }
        return Visible(CurrentPage).FirstOrDefault(Matches);
    }

    /// <summary>Presses the back button; the activity finishes when nothing in the app handles it.</summary>
    public bool Back()
    {
        // Unlike Android, nothing finishes the activity when back goes unhandled; the result is
        // only returned to the caller.
        bool handled = Ui.Invoke(() => ((IWindow)Window).BackButtonClicked());
        Settle();
        return handled;
    }

    public void Sleep()
    {
        Ui.Invoke(() =>
        {
            IWindow window = Window;
            window.Deactivated();
            window.Stopped();
        });
        Settle();
    }

    public void Resume()
    {
        Ui.Invoke(() =>
        {
            IWindow window = Window;
            window.Resumed();
            window.Activated();
        });
        Settle();
    }
}
