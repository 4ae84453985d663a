/*
 * Shows a blocking error dialog for an exception caught elsewhere on this page, and lets the user
 * either email a report or close the app. ExceptionCatcher builds the popup in code, logs the
 * exception through the shared data service, then displays it. The REPORT button passes the same
 * exception and method code to sendErrorMessage, which composes a prefilled mail message and opens
 * it with the platform launcher. The CLOSE button ends the process at once.
 */
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.ApplicationModel;
using static mauiNET8PsychicMiniGames.Dependencies;

namespace mauiNET8PsychicMiniGames;

public partial class ActivitySentience : ContentPage
{
    /// <summary>
    /// Being async void, the caller cannot await this and carries on once the popup is being shown;
    /// tapping outside is disabled below, so only the two buttons dismiss it.
    /// </summary>
    private async void ExceptionCatcher(string method, Exception e, int intErrorMethod)
    {
        #region popup
        var PopupException = new Popup();

        var lbPopupHeading = new Label();
        lbPopupHeading.Text = "Uh oh...";
        lbPopupHeading.TextColor = Color.FromArgb("#ffe5a312");
        lbPopupHeading.Padding = 20;
        lbPopupHeading.FontSize = 16;
        lbPopupHeading.FontAttributes = FontAttributes.Bold;
        lbPopupHeading.HorizontalTextAlignment = TextAlignment.Center;

        var lbPopupBody = new Label();
        lbPopupBody.Text = "Unfortunately a problem occurred and the app needs to close." + Environment.NewLine + Environment.NewLine + "Please report this error to us for a reward of up to 1,000 bonus points!";
        lbPopupBody.TextColor = Color.FromArgb("#ffffff");
        lbPopupBody.Padding = 20;

        var tbAccept = new Button();
        tbAccept.Text = "REPORT";
        tbAccept.BackgroundColor = Color.FromArgb("#00ffffff");
        tbAccept.TextColor = Color.FromArgb("#ffe5a312");
        tbAccept.Padding = 5;
        tbAccept.HorizontalOptions = LayoutOptions.Center;
        tbAccept.BorderColor = Color.FromArgb("00ffffff");
        // REPORT opens the mail app and then closes the popup, so the app keeps running after a
        // report, unlike CLOSE.
        tbAccept.Clicked += (sender, args) =>
        {
            sendErrorMessage(e, intErrorMethod);
            PopupException.CloseAsync();
            return;
        };

        var tbCancel = new Button();
        tbCancel.Text = "CLOSE";
        tbCancel.BackgroundColor = Color.FromArgb("#00ffffff");
        tbCancel.TextColor = Color.FromArgb("#ffe5a312");
        tbCancel.Padding = 5;
        tbCancel.HorizontalOptions = LayoutOptions.Center;
        tbCancel.BorderColor = Color.FromArgb("00ffffff");
        tbCancel.Clicked += (sender, b) =>
        {
            // Terminates the whole process with exit code 0.
            Environment.Exit(0);
            return;
        };

        // The width is in physical pixels, so dividing by density gives device-independent units:
        // 1080 px at density 2.75 is about 393 units, and the popup gets 80% of that, about 314.
        double screenWidth = DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density;
        double popupWidth = screenWidth * 0.8;

        var stackLayout = new StackLayout
        {
            Children = { lbPopupHeading, lbPopupBody, tbAccept, tbCancel },
            BackgroundColor = Color.FromArgb("#ff272f44"),
            WidthRequest = popupWidth
        };

        // build the popup
        PopupException.CanBeDismissedByTappingOutsideOfPopup = false;
        PopupException.Content = stackLayout;
        #endregion

        // get the message to be recorded
        sharedDataService.Log("Exception Catcher: " + e?.ToString());
        // The exception is logged before the popup appears, so the entry exists even if the user
        // then chooses CLOSE.
        await this.ShowPopupAsync(PopupException);
    }

    private async void sendErrorMessage(Exception e, int intErrorMethod)
    {
        string address;
        string subject, platform, body;

        address = "support@gamestudio.example";
        subject = "PMG Error Report";

        platform = "Android";
        // The platform label is a fixed string, whatever device the app runs on.
        body = "Error report for 'Psychic Mini Games' on " + platform + ". v " + GlobalVariables.strCurrentVersion + Environment.NewLine + Environment.NewLine;
        body += "Thank you for helping us improve. Please take a moment to tell us what you were doing in the app when the problem occurred." + Environment.NewLine + Environment.NewLine;
        body += "When the problem occurred I was: " + Environment.NewLine + Environment.NewLine;
        // The method code passed to ExceptionCatcher is written after "(1." next to the version,
        // so a report shows which handler caught the error.
        body += "The error generated was: " + e.ToString() + ": (1." + intErrorMethod.ToString() + "in V." + GlobalVariables.strCurrentVersion;
        // Subject and body are escaped, so spaces, newlines and '&' in them reach the mail app as
        // written.
        await Launcher.OpenAsync($"mailto:{address}?subject={Uri.EscapeDataString(subject)}&body={Uri.EscapeDataString(body)}");
    }
}
