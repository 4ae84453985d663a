/*
 * Builds the page's whole view tree in code, layering a starry backdrop, the choice grid, a charms
 * panel and a game-over popup that starts hidden.
 */
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityScence : ContentPage
{
    /// <summary>
    /// Children of the root AbsoluteLayout stack in the order they are added, so the popup, added
    /// last, draws over everything else.
    /// </summary>
    private void InitializeComponent()
    {
        Color gold = Color.FromArgb("#E5A312");
        Color popupBlue = Color.FromArgb("#303F9F");
        Color paleBlue = Color.FromArgb("#E1F5FE");
        Color slate = Color.FromArgb("#272F44");
        Color charmBase = Color.FromArgb("#96A8CA");
        Color charmBadge = Color.FromArgb("#33B5E5");

        Shell.SetNavBarIsVisible(this, false);
        Title = "ActivityScence";

        #region Base layout and background
        LayoutBaseScence = new AbsoluteLayout
        {
            BackgroundColor = Colors.Black,
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            IsClippedToBounds = false
        };

        imgStars = new Image
        {
            Source = "bggalaxy.jpg",
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Opacity = 0.5,
            TranslationX = 0,
            Aspect = Aspect.AspectFill
        };
        AbsoluteLayout.SetLayoutFlags(imgStars, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(imgStars, new Rect(0, 0, 2, 1));
        LayoutBaseScence.Children.Add(imgStars);

        imgSmoke = new Image
        {
            Source = "smoke3.png",
            VerticalOptions = LayoutOptions.FillAndExpand,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Aspect = Aspect.AspectFill,
            Opacity = 0.2
        };
        AbsoluteLayout.SetLayoutFlags(imgSmoke, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(imgSmoke, new Rect(0, 0, 2.4, 1));
        LayoutBaseScence.Children.Add(imgSmoke);
        #endregion

        #region Game screen
        layoutBase = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = true,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(20, 10, 20, 20),
            RowDefinitions =
            {
                new RowDefinition(50),
                new RowDefinition(new GridLength(0.8, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(new GridLength(5, GridUnitType.Star)),
                new RowDefinition(new GridLength(0.5, GridUnitType.Star)),
                new RowDefinition(new GridLength(0.5, GridUnitType.Star))
            }
        };
        AbsoluteLayout.SetLayoutFlags(layoutBase, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(layoutBase, new Rect(0, 0, 1, 1));

        layoutBase.Add(new Image
        {
            Source = "textureAmethyst.png",
            HeightRequest = 50,
            Opacity = 0.8,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Aspect = Aspect.AspectFill,
            ScaleX = 1.2
        });
        layoutBase.Add(new Label
        {
            Text = "Clairscence",
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 30,
            FontFamily = "Cubano"
        });

        tboxRound = new Label
        {
            Text = "Round 1 of 20",
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 20,
            VerticalOptions = LayoutOptions.Center,
            FontFamily = "Julian",
            TextColor = gold
        };
        layoutBase.Add(tboxRound, 0, 1);

        tboxInstructions = new Label
        {
            Text = "Pick the mystery food item with extrasensory taste and smell.",
            Margin = new Thickness(50, 0, 50, 0),
            FontFamily = "Julian",
            HorizontalTextAlignment = TextAlignment.Center,
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 15,
            VerticalOptions = LayoutOptions.Start,
            TextColor = Colors.LightGrey
        };
        layoutBase.Add(tboxInstructions, 0, 2);

        gameGrid = new Grid
        {
            IsClippedToBounds = false,
            Margin = new Thickness(20, 0, 20, 0),
            MaximumWidthRequest = 800,
            RowDefinitions =
            {
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(new GridLength(2, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star))
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star))
            }
        };

        //the four choice buttons and their glows take their height from the left button's width
        imgTop = new ImageButton { Source = "salty1.png" };
        imgLeft = new ImageButton { Source = "bitter1.png" };
        imgRight = new ImageButton { Source = "sour1.png" };
        imgBottom = new ImageButton { Source = "sweet1.png" };

        void BindHeightToLeftWidth(VisualElement element)
        {
            element.BindingContext = imgLeft;
            element.SetBinding(VisualElement.HeightRequestProperty, "Width");
        }

        imgGlowCentre = new Image { Source = "glow2.png", Scale = 2 };
        gameGrid.Add(imgGlowCentre, 1, 1);

        imgGlowTop = new Image { Source = "blueglow.png", Scale = 2 };
        BindHeightToLeftWidth(imgGlowTop);
        gameGrid.Add(imgGlowTop, 0, 0);

        imgGlowLeft = new Image { Source = "blueglow.png", Scale = 2 };
        BindHeightToLeftWidth(imgGlowLeft);
        gameGrid.Add(imgGlowLeft, 0, 2);

        imgGlowRight = new Image { Source = "blueglow.png", Scale = 2 };
        BindHeightToLeftWidth(imgGlowRight);
        gameGrid.Add(imgGlowRight, 2, 0);

        imgGlowBottom = new Image { Source = "blueglow.png", Scale = 2 };
        BindHeightToLeftWidth(imgGlowBottom);
        gameGrid.Add(imgGlowBottom, 2, 2);

        imgCentre = new Image { Source = "swirl2.png", Margin = new Thickness(10) };
        gameGrid.Add(imgCentre, 1, 1);

        imgResult = new Image { Source = "sour1.png", Margin = new Thickness(10), IsVisible = false };
        gameGrid.Add(imgResult, 1, 1);

        imgTop.Clicked += BtnTop_Clicked;
        BindHeightToLeftWidth(imgTop);
        gameGrid.Add(imgTop, 0, 0);

        imgLeft.Clicked += BtnLeft_Clicked;
        BindHeightToLeftWidth(imgLeft);
        gameGrid.Add(imgLeft, 0, 2);

        imgRight.Clicked += BtnRight_Clicked;
        BindHeightToLeftWidth(imgRight);
        gameGrid.Add(imgRight, 2, 0);

        imgBottom.Clicked += BtnBottom_Clicked;
        BindHeightToLeftWidth(imgBottom);
        gameGrid.Add(imgBottom, 2, 2);

        imgSparkle = new Image { Source = "sparks.png" };
        gameGrid.Add(imgSparkle, 1, 1);

        layoutBase.Add(gameGrid, 0, 3);

        tboxScore = new Label
        {
            Text = "Score: 0",
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 20,
            VerticalOptions = LayoutOptions.Center,
            FontFamily = "Cubano",
            TextColor = gold
        };
        layoutBase.Add(tboxScore, 0, 5);

        LayoutBaseScence.Children.Add(layoutBase);

        btnBack = new ImageButton
        {
            WidthRequest = 45,
            HeightRequest = 45,
            Source = "arrowleft.png",
            BackgroundColor = Colors.Transparent,
            Margin = new Thickness(10, 12, 0, 0),
            Opacity = 0.8
        };
        btnBack.Clicked += BtnBack_Clicked;
        LayoutBaseScence.Children.Add(btnBack);
        #endregion

        #region Charms
        layoutCharms = new Border
        {
            Margin = new Thickness(5),
            TranslationY = -15,
            StrokeThickness = 0,
            BackgroundColor = Color.FromArgb("#88385B97"),
            WidthRequest = 50,
            HeightRequest = 160,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15) }
        };
        AbsoluteLayout.SetLayoutFlags(layoutCharms, AbsoluteLayoutFlags.YProportional);
        AbsoluteLayout.SetLayoutBounds(layoutCharms, new Rect(5, 0.4, AbsoluteLayout.AutoSize, AbsoluteLayout.AutoSize));

        Grid charmsGrid = new()
        {
            RowDefinitions =
            {
                new RowDefinition(50),
                new RowDefinition(60),
                new RowDefinition(50)
            }
        };

        imgCharm1Glow = new Image { Source = "blueglow.png", WidthRequest = 40, HeightRequest = 40, Scale = 2 };
        charmsGrid.Add(imgCharm1Glow, 0, 0);
        imgCharm2Glow = new Image { Source = "blueglow.png", WidthRequest = 40, HeightRequest = 40, Scale = 2 };
        charmsGrid.Add(imgCharm2Glow, 0, 1);
        imgCharm3Glow = new Image { Source = "blueglow.png", WidthRequest = 40, HeightRequest = 40, Scale = 2 };
        charmsGrid.Add(imgCharm3Glow, 0, 2);

        imgCharm1Base = new Ellipse { Fill = new SolidColorBrush(charmBase), Opacity = 0.6, WidthRequest = 40, HeightRequest = 40 };
        charmsGrid.Add(imgCharm1Base, 0, 0);
        imgCharm2Base = new Ellipse { Fill = new SolidColorBrush(charmBase), Opacity = 0.6, WidthRequest = 40, HeightRequest = 40 };
        charmsGrid.Add(imgCharm2Base, 0, 1);
        imgCharm3Base = new Ellipse { Fill = new SolidColorBrush(charmBase), Opacity = 0.6, WidthRequest = 40, HeightRequest = 40 };
        charmsGrid.Add(imgCharm3Base, 0, 2);

        btnCharmTimeTurner = new ImageButton { Source = "charmtimeturner.png", WidthRequest = 36, HeightRequest = 36, Opacity = 0.8 };
        btnCharmTimeTurner.Clicked += btnCharmTimeTurner_Clicked;
        charmsGrid.Add(btnCharmTimeTurner, 0, 0);
        btnCharmSplit = new ImageButton { Source = "charmsplit.png", WidthRequest = 36, HeightRequest = 36, Opacity = 0.8 };
        btnCharmSplit.Clicked += btnCharmSplit_Clicked;
        charmsGrid.Add(btnCharmSplit, 0, 1);
        btnCharmDoublePoints = new ImageButton { Source = "charmdouble.png", WidthRequest = 36, HeightRequest = 36, Opacity = 0.8 };
        btnCharmDoublePoints.Clicked += btnCharmDoublePoints_Clicked;
        charmsGrid.Add(btnCharmDoublePoints, 0, 2);

        Ellipse CreateCountBadge() => new()
        {
            Fill = new SolidColorBrush(charmBadge),
            Opacity = 0.6,
            WidthRequest = 15,
            HeightRequest = 15,
            Margin = new Thickness(2),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start
        };
        charmsGrid.Add(CreateCountBadge(), 0, 0);
        Ellipse secondBadge = CreateCountBadge();
        secondBadge.TranslationY = 5;
        charmsGrid.Add(secondBadge, 0, 1);
        charmsGrid.Add(CreateCountBadge(), 0, 2);

        Label CreateCountLabel() => new()
        {
            Text = "0",
            FontSize = 11,
            TextColor = Colors.White,
            HorizontalTextAlignment = TextAlignment.Center,
            Opacity = 0.6,
            WidthRequest = 15,
            HeightRequest = 15,
            Margin = new Thickness(2),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start
        };
        tboxCharmCount1 = CreateCountLabel();
        charmsGrid.Add(tboxCharmCount1, 0, 0);
        tboxCharmCount2 = CreateCountLabel();
        tboxCharmCount2.TranslationY = 5;
        charmsGrid.Add(tboxCharmCount2, 0, 1);
        tboxCharmCount3 = CreateCountLabel();
        charmsGrid.Add(tboxCharmCount3, 0, 2);

        layoutCharms.Content = charmsGrid;
        LayoutBaseScence.Children.Add(layoutCharms);
        #endregion

        #region Game over popup
        layoutPopup = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowDefinitions =
            {
                new RowDefinition(30),
                new RowDefinition(new GridLength(5, GridUnitType.Star)),
                new RowDefinition(20)
            }
        };
        AbsoluteLayout.SetLayoutFlags(layoutPopup, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(layoutPopup, new Rect(0, 0, 1, 1));

        imgGlass = new Image { Source = "frosted.jpg", Aspect = Aspect.Fill, Opacity = 0.5 };
        Grid.SetRowSpan(imgGlass, 3);
        layoutPopup.Add(imgGlass);

        layoutPopupSub = new Border
        {
            Background = new SolidColorBrush(popupBlue),
            StrokeThickness = 0,
            Stroke = new SolidColorBrush(popupBlue),
            Margin = new Thickness(20),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15) }
        };

        Grid popupOuterGrid = new()
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = true,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowDefinitions = { new RowDefinition(new GridLength(1, GridUnitType.Star)) }
        };
        AbsoluteLayout.SetLayoutFlags(popupOuterGrid, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(popupOuterGrid, new Rect(0, 0, 1, 1));

        Border popupPanel = new()
        {
            Background = new SolidColorBrush(paleBlue),
            StrokeThickness = 0,
            Stroke = new SolidColorBrush(paleBlue),
            Margin = new Thickness(5),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15) }
        };

        Grid popupContentGrid = new()
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = true,
            Scale = 1,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowDefinitions =
            {
                new RowDefinition(new GridLength(1.5, GridUnitType.Star)),
                new RowDefinition(new GridLength(2, GridUnitType.Star)),
                new RowDefinition(new GridLength(5, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(70),
                new RowDefinition(new GridLength(1.5, GridUnitType.Star))
            }
        };
        AbsoluteLayout.SetLayoutFlags(popupContentGrid, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(popupContentGrid, new Rect(0, 0, 1, 1));

        popupContentGrid.Add(new Border
        {
            Background = new SolidColorBrush(slate),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15) },
            Content = new Label
            {
                Text = "GAME OVER",
                FontSize = 24,
                TextColor = gold,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = "Cubano",
                VerticalOptions = LayoutOptions.Center
            }
        }, 0, 0);

        tboxFinalScore = new Label
        {
            Text = "FINAL SCORE: 5",
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 36,
            TextColor = slate,
            FontFamily = "Cubano",
            MaxLines = 3
        };
        popupContentGrid.Add(tboxFinalScore, 0, 1);

        tboxFinalPoints = new Label
        {
            Text = "TOTAL POINTS:   950",
            FontSize = 24,
            FontAttributes = FontAttributes.Bold,
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        popupContentGrid.Add(new Border
        {
            Background = new SolidColorBrush(slate),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15) },
            Content = tboxFinalPoints
        }, 0, 3);

        Grid statsGrid = new()
        {
            Margin = new Thickness(10, 0, 0, 0),
            RowDefinitions =
            {
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star))
            },
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(2, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star))
            }
        };

        Label CreateStatCaption(string text) => new() { Text = text, MaxLines = 1, TextColor = slate };
        statsGrid.Add(CreateStatCaption("Game Bonus:"), 1, 0);
        statsGrid.Add(CreateStatCaption("Psychic Hits:"), 1, 1);
        statsGrid.Add(CreateStatCaption("Better Than Odds Bonus:"), 1, 2);
        statsGrid.Add(CreateStatCaption("Perfect Score Bonus:"), 1, 3);
        statsGrid.Add(CreateStatCaption("Multiplier:"), 1, 4);

        Label CreateStatValue(string text) => new()
        {
            Text = text,
            HorizontalTextAlignment = TextAlignment.Center,
            FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
            FontSize = 16,
            TextColor = slate
        };
        tboxGameBonus = CreateStatValue("+100");
        statsGrid.Add(tboxGameBonus, 2, 0);
        tboxHits = CreateStatValue("+250");
        statsGrid.Add(tboxHits, 2, 1);
        tboxBTO = CreateStatValue("-");
        statsGrid.Add(tboxBTO, 2, 2);
        tboxPerfect = CreateStatValue("-");
        statsGrid.Add(tboxPerfect, 2, 3);
        tboxMultiplier = CreateStatValue("1x");
        statsGrid.Add(tboxMultiplier, 2, 4);

        popupContentGrid.Add(statsGrid, 0, 2);

        layoutRewarded = new Border
        {
            Background = new SolidColorBrush(paleBlue),
            StrokeThickness = 3,
            Stroke = new SolidColorBrush(popupBlue),
            HeightRequest = 50,
            Margin = new Thickness(10, 10, 10, 0),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15) }
        };

        Grid rewardedGrid = new()
        {
            Margin = new Thickness(5),
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.8, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(2.5, GridUnitType.Star)),
                new ColumnDefinition(GridLength.Star),
                new ColumnDefinition(new GridLength(0.8, GridUnitType.Star))
            }
        };

        tboxVideoBonus = new Label
        {
            Text = "Double your total points",
            TextColor = slate,
            FontAttributes = FontAttributes.Italic,
            FontSize = 12,
            VerticalTextAlignment = TextAlignment.Center,
            MaxLines = 2
        };
        rewardedGrid.Add(tboxVideoBonus, 1, 0);

        btnPlayRewarded = new ImageButton
        {
            Source = "btnrewarded.png",
            Margin = new Thickness(2),
            Opacity = 0.9
        };
        btnPlayRewarded.Clicked += btnPlayRewarded_Clicked;
        rewardedGrid.Add(btnPlayRewarded, 2, 0);

        layoutRewarded.Content = rewardedGrid;
        popupContentGrid.Add(layoutRewarded, 0, 4);

        layoutPopupButtons = new Grid
        {
            Margin = new Thickness(5, 0, 5, 15),
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.6, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.6, GridUnitType.Star))
            }
        };

        btnReplay = new ImageButton
        {
            Background = Brush.Transparent,
            VerticalOptions = LayoutOptions.Center,
            BorderColor = Colors.Transparent,
            Aspect = Aspect.Fill,
            Source = "gamebuttonsmall.png",
            Margin = new Thickness(0, 0, 10, 0)
        };
        btnReplay.Clicked += BtnRetryGame_Clicked;
        layoutPopupButtons.Add(btnReplay, 1, 0);

        layoutPopupButtons.Add(new Label
        {
            Text = "REPLAY",
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Margin = new Thickness(0, 0, 10, 0)
        }, 1, 0);

        btnContinue = new ImageButton
        {
            Background = Brush.Transparent,
            VerticalOptions = LayoutOptions.Center,
            BorderColor = Colors.Transparent,
            Source = "gamebuttonsmall.png",
            Aspect = Aspect.Fill
        };
        btnContinue.Clicked += BtnContinue_Clicked;
        layoutPopupButtons.Add(btnContinue, 2, 0);

        layoutPopupButtons.Add(new Label
        {
            Text = "CONTINUE",
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center
        }, 2, 0);

        popupContentGrid.Add(layoutPopupButtons, 0, 5);

        popupPanel.Content = popupContentGrid;
        popupOuterGrid.Add(popupPanel, 0, 0);
        layoutPopupSub.Content = popupOuterGrid;
        layoutPopup.Add(layoutPopupSub, 0, 1);
        LayoutBaseScence.Children.Add(layoutPopup);
        #endregion

        Content = LayoutBaseScence;
    }
}
