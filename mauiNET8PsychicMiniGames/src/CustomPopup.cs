/*
 * Builds a dark popup with a title, a message and two or three text buttons, shows it on a page,
 * and turns button taps into this class's own events. The constructor stores the page and hands
 * off to CreatePopup, which creates the controls, wires each button's Clicked to a private
 * handler, lays them out and shows the popup. Each handler raises its public event with this
 * object as sender and then closes the popup, so subscribers attached after construction still
 * receive taps.
 */
using CommunityToolkit.Maui.Views;

namespace mauiNET8PsychicMiniGames
{
    public class CustomPopup
    {
        public Label title;
        public Label message;
        public Button btnPositive;
        public Button btnNeutral;
        public Button btnClose;
        public StackLayout parent;
        public HorizontalStackLayout subParent;
        public Popup PopupCustom;
        Page context;
        public event EventHandler ButtonPositiveClicked;
        public event EventHandler ButtonNeutralClicked;
        public event EventHandler ButtonCloseClicked;

        /// <summary>
        /// strBtnNegative labels the close button. strNeutral defaults to empty, which selects the
        /// two-button layout. CreatePopup is async void, so the constructor does not wait for the
        /// popup to be dismissed.
        /// </summary>
        public CustomPopup(Page page, string strTitle, string strMessage, string strBtnPositive, string strBtnNegative, string strNeutral = "")
        {
            GlobalVariables.Log("Custom Popup Created: " + strTitle);
            context = page;
            CreatePopup(strTitle, strMessage, strBtnPositive, strBtnNegative, strNeutral);
        }

        //Event Handlers
        private void OnButtonPositiveClicked(object sender, EventArgs e)
        {
            // The event fires before Close, so handlers run while the popup is still open. The
            // sender is this CustomPopup, not the button.
            ButtonPositiveClicked?.Invoke(this, e);
            PopupCustom.Close();
        }
        private void OnButtonNeutralClicked(object sender, EventArgs e)
        {
            ButtonNeutralClicked?.Invoke(this, e);
            PopupCustom.Close();
        }
        private void OnButtonCloseClicked(object sender, EventArgs e)
        {
            ButtonCloseClicked?.Invoke(this, e);
            PopupCustom.Close();
        }


        //Create Popup
        private async void CreatePopup(string strTitle, string strMessage, string strBtnPositive, string strBtnNegative, string strBtnNeutral)
        {
            //Custom Popup
            try
            {
                // Any exception thrown while building or showing the popup ends in the empty catch
                // at the bottom, so the constructor's caller receives no error.
                PopupCustom = new Popup();

                //Objects Initialization
                title = new Label
                {
                    Padding = 20,
                    FontSize = 16,
                    FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
                    HorizontalTextAlignment = Microsoft.Maui.TextAlignment.Center,
                    Text = strTitle,
                    TextColor = Color.FromArgb("#ffe5a312")
                };
                message = new Label
                {
                    TextColor = Color.FromArgb("#ffffff"),
                    Padding = 20,
                    Text = strMessage,
                };
                btnPositive = new Button
                {
                    Text = strBtnPositive,
                    BackgroundColor = Color.FromArgb("#00ffffff"),
                    TextColor = Color.FromArgb("#ffe5a312"),
                    Padding = 5,
                    FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Center,
                    BorderColor = Color.FromArgb("00ffffff"),
                };
                btnNeutral = new Button
                {
                    Text = strBtnNeutral,
                    BackgroundColor = Color.FromArgb("#00ffffff"),
                    TextColor = Color.FromArgb("#ffe5a312"),
                    Padding = 5,
                    FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Center,
                    BorderColor = Color.FromArgb("00ffffff"),
                };
                btnClose = new Button
                {
                    Text = strBtnNegative,
                    BackgroundColor = Color.FromArgb("#00ffffff"),
                    TextColor = Color.FromArgb("#ffe5a312"),
                    Padding = 5,
                    FontAttributes = Microsoft.Maui.Controls.FontAttributes.Bold,
                    HorizontalOptions = LayoutOptions.Center,
                    BorderColor = Color.FromArgb("00ffffff"),
                };

                //LAYOUT
                double width = ((DeviceDisplay.MainDisplayInfo.Width / DeviceDisplay.MainDisplayInfo.Density) * 0.8);
                // Width is 80% of the screen width in device-independent units, capped at 600. For
                // example, 1080 px at density 2.625 gives 411.4 × 0.8 ≈ 329, while 2560 px at
                // density 2 gives 1024, which is capped to 600.
                if (width > 600)
                {
                    width = 600;
                }

                //Subscribing to the Events of the PopUp
                btnPositive.Clicked += OnButtonPositiveClicked;
                btnNeutral.Clicked += OnButtonNeutralClicked;
                btnClose.Clicked += OnButtonCloseClicked;

                parent = new StackLayout
                {
                    Children =
                {

                    title,
                    message,


                },
                    BackgroundColor = Color.FromArgb("#ff272f44"),
                    WidthRequest = width,
                };
                // The neutral label must be longer than one character to count, so a one-character
                // label is treated like an empty one. When it counts, all three buttons are
                // stacked vertically in positive, neutral, close order.
                if (strBtnNeutral.Length > 1)
                {
                    parent.Add(btnPositive);
                    parent.Add(btnNeutral);
                    parent.Add(btnClose);
                }
                else
                {
                    // In the two-button layout, close sits on the left and positive on the right
                    // in a centered row. Each has a minimum width of 100 so short labels still
                    // give a usable tap target.
                    btnClose.MinimumWidthRequest = 100;
                    btnPositive.MinimumWidthRequest = 100;
                    subParent = new HorizontalStackLayout
                    {
                        Children =
                    {
                        btnClose,
                        btnPositive
                    },
                    };
                    subParent.HorizontalOptions = LayoutOptions.Center;
                    parent.Add(subParent);
                }


                // Tapping outside dismisses the popup without going through any button handler, so
                // none of the three events fires in that case.
                PopupCustom.CanBeDismissedByTappingOutsideOfPopup = true;
                PopupCustom.Content = parent;
                await context.ShowPopupAsync(PopupCustom);


            }
            catch
            {

            }
        }
    }


}
