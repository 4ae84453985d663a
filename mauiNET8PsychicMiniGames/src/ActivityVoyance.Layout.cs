/*
 * Builds the page's view tree in code, with the game-over popup starting hidden.
 */
using Microsoft.Maui;
using Microsoft.Maui.Controls;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Graphics;
using Microsoft.Maui.Layouts;

namespace mauiNET8PsychicMiniGames;

public partial class ActivityVoyance : ContentPage
{
    /// <summary>
    /// The popup is added last, so it covers everything once shown.
    /// </summary>
    private void InitializeComponent()
    {
        Color gold = Color.FromArgb("#E5A312");
        Color charmPanelColor = Color.FromArgb("#88385B97");
        Color charmBaseColor = Color.FromArgb("#96A8CA");
        Color badgeColor = Color.FromArgb("#33B5E5");
        Color popupBlue = Color.FromArgb("#303F9F");
        Color popupLight = Color.FromArgb("#E1F5FE");
        Color popupDark = Color.FromArgb("#272F44");

        Shell.SetNavBarIsVisible(this, false);
        Title = "ActivityVoyance";

        LayoutBaseVoyance = new AbsoluteLayout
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
        LayoutBaseVoyance.Add(imgStars);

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
        LayoutBaseVoyance.Add(imgSmoke);

        layoutBase = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = true,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(10, 10, 10, 20),
            RowDefinitions =
            {
                new RowDefinition(new GridLength(50)),
                new RowDefinition(new GridLength(0.8, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star)),
                new RowDefinition(new GridLength(5, GridUnitType.Star)),
                new RowDefinition(new GridLength(0.5, GridUnitType.Star))
            }
        };
        AbsoluteLayout.SetLayoutFlags(layoutBase, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(layoutBase, new Rect(0, 0, 1, 1));

        var headerTexture = new Image
        {
            Source = "textureamethyst.png",
            HeightRequest = 50,
            Opacity = 0.8,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Aspect = Aspect.AspectFill,
            ScaleX = 1.2
        };
        layoutBase.Add(headerTexture);

        var headerTitle = new Label
        {
            Text = "Clairvoyance",
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            FontSize = 30,
            FontFamily = "Cubano"
        };
        layoutBase.Add(headerTitle);

        tboxRound = new Label
        {
            Text = "Round 1 of 20",
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 20,
            VerticalOptions = LayoutOptions.Center,
            FontFamily = "Julian",
            TextColor = gold
        };
        Grid.SetRow(tboxRound, 1);
        layoutBase.Add(tboxRound);

        tboxInstructions = new Label
        {
            Text = "Visualize the next symbol in your mind's eye.",
            FontFamily = "Julian",
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 15,
            VerticalOptions = LayoutOptions.Start,
            TextColor = Colors.LightGrey
        };
        Grid.SetRow(tboxInstructions, 2);
        layoutBase.Add(tboxInstructions);

        var playArea = new Grid
        {
            IsClippedToBounds = false,
            RowDefinitions =
            {
                new RowDefinition(new GridLength(2, GridUnitType.Star)),
                new RowDefinition(new GridLength(0.2, GridUnitType.Star)),
                new RowDefinition(new GridLength(1, GridUnitType.Star))
            }
        };
        Grid.SetRow(playArea, 3);

        imgGlow2 = new Image
        {
            Source = "glow2.png",
            ScaleX = 2,
            Aspect = Aspect.AspectFit,
            Rotation = 180,
            Opacity = 1
        };
        Grid.SetRow(imgGlow2, 2);
        playArea.Add(imgGlow2);

        imgRearGlow = new Image
        {
            Source = "glow3.png",
            IsVisible = true,
            Scale = 2,
            Margin = new Thickness(10, 0, 10, 0)
        };
        Grid.SetRow(imgRearGlow, 0);
        playArea.Add(imgRearGlow);

        imgSpiralBig = new Image
        {
            Source = "swirl1.png",
            Scale = 1.35,
            Margin = new Thickness(10, 0, 10, 0)
        };
        Grid.SetRow(imgSpiralBig, 0);
        playArea.Add(imgSpiralBig);

        imgResult = new Image
        {
            Source = "card4.png",
            Margin = new Thickness(10, 4, 10, 7)
        };
        Grid.SetRow(imgResult, 0);
        playArea.Add(imgResult);

        imgCentre = new Image
        {
            Source = "glassball3.png",
            Margin = new Thickness(10, 0, 10, 0)
        };
        Grid.SetRow(imgCentre, 0);
        playArea.Add(imgCentre);

        imgSparks = new Image { Source = "sparks.png" };
        playArea.Add(imgSparks);

        layoutButtons = new Grid
        {
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(1, GridUnitType.Star))
            }
        };
        Grid.SetRow(layoutButtons, 2);

        img1 = new Image { Source = "card1.png", Opacity = 0.5, Margin = new Thickness(5), Scale = 1.05 };
        Grid.SetColumn(img1, 0);
        layoutButtons.Add(img1);

        img2 = new Image { Source = "card2.png", Opacity = 0.5, Margin = new Thickness(5), Scale = 1.05 };
        Grid.SetColumn(img2, 1);
        layoutButtons.Add(img2);

        img3 = new Image { Source = "card3.png", Opacity = 0.5, Margin = new Thickness(5), Scale = 1.05 };
        Grid.SetColumn(img3, 2);
        layoutButtons.Add(img3);

        img4 = new Image { Source = "card4.png", Opacity = 0.5, Margin = new Thickness(5), Scale = 1.05 };
        Grid.SetColumn(img4, 3);
        layoutButtons.Add(img4);

        img5 = new Image { Source = "card5.png", Opacity = 0.5, Margin = new Thickness(5), Scale = 1.05 };
        Grid.SetColumn(img5, 4);
        layoutButtons.Add(img5);

        btn1 = new ImageButton { Source = "card1.png", Margin = new Thickness(5) };
        btn1.Clicked += Btn1_Clicked;
        layoutButtons.Add(btn1);

        btn2 = new ImageButton { Source = "card2.png", Margin = new Thickness(5) };
        Grid.SetColumn(btn2, 1);
        btn2.Clicked += Btn2_Clicked;
        layoutButtons.Add(btn2);

        btn3 = new ImageButton { Source = "card3.png", Margin = new Thickness(5) };
        Grid.SetColumn(btn3, 2);
        btn3.Clicked += Btn3_Clicked;
        layoutButtons.Add(btn3);

        btn4 = new ImageButton { Source = "card4.png", Margin = new Thickness(5) };
        Grid.SetColumn(btn4, 3);
        btn4.Clicked += Btn4_Clicked;
        layoutButtons.Add(btn4);

        btn5 = new ImageButton { Source = "card5.png", Margin = new Thickness(5) };
        Grid.SetColumn(btn5, 4);
        btn5.Clicked += Btn5_Clicked;
        layoutButtons.Add(btn5);

        playArea.Add(layoutButtons);
        layoutBase.Add(playArea);

        tboxScore = new Label
        {
            Text = "Score: 0",
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 20,
            VerticalOptions = LayoutOptions.Center,
            FontFamily = "Cubano",
            TextColor = gold
        };
        Grid.SetRow(tboxScore, 4);
        layoutBase.Add(tboxScore);

        LayoutBaseVoyance.Add(layoutBase);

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
        LayoutBaseVoyance.Add(btnBack);

        layoutCharms = new Border
        {
            Margin = new Thickness(5),
            TranslationY = -15,
            StrokeThickness = 0,
            BackgroundColor = charmPanelColor,
            WidthRequest = 50,
            HeightRequest = 160,
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) }
        };
        AbsoluteLayout.SetLayoutFlags(layoutCharms, AbsoluteLayoutFlags.YProportional);
        AbsoluteLayout.SetLayoutBounds(layoutCharms, new Rect(5, 0.5, -1, -1));

        var charmGrid = new Grid
        {
            RowDefinitions =
            {
                new RowDefinition(new GridLength(50)),
                new RowDefinition(new GridLength(60)),
                new RowDefinition(new GridLength(50))
            }
        };

        imgCharm1Glow = new Image { Source = "blueglow.png", WidthRequest = 40, HeightRequest = 40, Scale = 2 };
        charmGrid.Add(imgCharm1Glow);

        imgCharm2Glow = new Image { Source = "blueglow.png", WidthRequest = 40, HeightRequest = 40, Scale = 2 };
        Grid.SetRow(imgCharm2Glow, 1);
        charmGrid.Add(imgCharm2Glow);

        imgCharm3Glow = new Image { Source = "blueglow.png", WidthRequest = 40, HeightRequest = 40, Scale = 2 };
        Grid.SetRow(imgCharm3Glow, 2);
        charmGrid.Add(imgCharm3Glow);

        imgCharm1Base = new Ellipse { Fill = new SolidColorBrush(charmBaseColor), Opacity = 0.6, WidthRequest = 40, HeightRequest = 40 };
        charmGrid.Add(imgCharm1Base);

        imgCharm2Base = new Ellipse { Fill = new SolidColorBrush(charmBaseColor), Opacity = 0.6, WidthRequest = 40, HeightRequest = 40 };
        Grid.SetRow(imgCharm2Base, 1);
        charmGrid.Add(imgCharm2Base);

        imgCharm3Base = new Ellipse { Fill = new SolidColorBrush(charmBaseColor), Opacity = 0.6, WidthRequest = 40, HeightRequest = 40 };
        Grid.SetRow(imgCharm3Base, 2);
        charmGrid.Add(imgCharm3Base);

        btnCharmTimeTurner = new ImageButton { Source = "charmtimeturner.png", WidthRequest = 36, HeightRequest = 36, Opacity = 0.8 };
        btnCharmTimeTurner.Clicked += btnCharmTimeTurner_Clicked;
        charmGrid.Add(btnCharmTimeTurner);

        btnCharmSplit = new ImageButton { Source = "charmsplit.png", WidthRequest = 36, HeightRequest = 36, Opacity = 0.8 };
        Grid.SetRow(btnCharmSplit, 1);
        btnCharmSplit.Clicked += btnCharmSplit_Clicked;
        charmGrid.Add(btnCharmSplit);

        btnCharmDoublePoints = new ImageButton { Source = "charmdouble.png", WidthRequest = 36, HeightRequest = 36, Opacity = 0.8 };
        Grid.SetRow(btnCharmDoublePoints, 2);
        btnCharmDoublePoints.Clicked += btnCharmDoublePoints_Clicked;
        charmGrid.Add(btnCharmDoublePoints);

        var charmBadge1 = new Ellipse
        {
            Fill = new SolidColorBrush(badgeColor),
            Opacity = 0.6,
            WidthRequest = 15,
            HeightRequest = 15,
            Margin = new Thickness(2),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start
        };
        Grid.SetRow(charmBadge1, 0);
        charmGrid.Add(charmBadge1);

        var charmBadge2 = new Ellipse
        {
            Fill = new SolidColorBrush(badgeColor),
            Opacity = 0.6,
            WidthRequest = 15,
            HeightRequest = 15,
            Margin = new Thickness(2),
            HorizontalOptions = LayoutOptions.End,
            TranslationY = 5,
            VerticalOptions = LayoutOptions.Start
        };
        Grid.SetRow(charmBadge2, 1);
        charmGrid.Add(charmBadge2);

        var charmBadge3 = new Ellipse
        {
            Fill = new SolidColorBrush(badgeColor),
            Opacity = 0.6,
            WidthRequest = 15,
            HeightRequest = 15,
            Margin = new Thickness(2),
            HorizontalOptions = LayoutOptions.End,
            VerticalOptions = LayoutOptions.Start
        };
        Grid.SetRow(charmBadge3, 2);
        charmGrid.Add(charmBadge3);

        tboxCharmCount1 = new Label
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
        Grid.SetRow(tboxCharmCount1, 0);
        charmGrid.Add(tboxCharmCount1);

        tboxCharmCount2 = new Label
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
            VerticalOptions = LayoutOptions.Start,
            TranslationY = 5
        };
        Grid.SetRow(tboxCharmCount2, 1);
        charmGrid.Add(tboxCharmCount2);

        tboxCharmCount3 = new Label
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
        Grid.SetRow(tboxCharmCount3, 2);
        charmGrid.Add(tboxCharmCount3);

        layoutCharms.Content = charmGrid;
        LayoutBaseVoyance.Add(layoutCharms);

        layoutPopup = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = false,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowDefinitions =
            {
                new RowDefinition(new GridLength(30)),
                new RowDefinition(new GridLength(5, GridUnitType.Star)),
                new RowDefinition(new GridLength(20))
            }
        };
        AbsoluteLayout.SetLayoutFlags(layoutPopup, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(layoutPopup, new Rect(0, 0, 1, 1));

        imgGlass = new Image
        {
            Source = "frosted.jpg",
            Aspect = Aspect.Fill,
            Opacity = 0.5
        };
        Grid.SetRowSpan(imgGlass, 3);
        layoutPopup.Add(imgGlass);

        layoutPopupSub = new Border
        {
            Background = new SolidColorBrush(popupBlue),
            StrokeThickness = 0,
            Stroke = new SolidColorBrush(popupBlue),
            Margin = new Thickness(20),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) }
        };
        Grid.SetRow(layoutPopupSub, 1);

        var popupFrame = new Grid
        {
            VerticalOptions = LayoutOptions.FillAndExpand,
            IsVisible = true,
            HorizontalOptions = LayoutOptions.FillAndExpand,
            Margin = new Thickness(0, 0, 0, 0),
            RowDefinitions =
            {
                new RowDefinition(new GridLength(1, GridUnitType.Star))
            }
        };
        AbsoluteLayout.SetLayoutFlags(popupFrame, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(popupFrame, new Rect(0, 0, 1, 1));

        var popupCard = new Border
        {
            Background = new SolidColorBrush(popupLight),
            StrokeThickness = 0,
            Stroke = new SolidColorBrush(popupLight),
            Margin = new Thickness(5),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) }
        };
        Grid.SetRow(popupCard, 0);

        var popupContent = new Grid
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
                new RowDefinition(new GridLength(70)),
                new RowDefinition(new GridLength(1.5, GridUnitType.Star))
            }
        };
        AbsoluteLayout.SetLayoutFlags(popupContent, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(popupContent, new Rect(0, 0, 1, 1));

        var gameOverBanner = new Border
        {
            Background = new SolidColorBrush(popupDark),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) },
            Content = new Label
            {
                Text = "GAME OVER",
                FontSize = 24,
                TextColor = gold,
                HorizontalOptions = LayoutOptions.Center,
                FontFamily = "Cubano",
                VerticalOptions = LayoutOptions.Center
            }
        };
        Grid.SetRow(gameOverBanner, 0);
        popupContent.Add(gameOverBanner);

        tboxFinalScore = new Label
        {
            Text = "FINAL SCORE: 5",
            VerticalOptions = LayoutOptions.Center,
            HorizontalOptions = LayoutOptions.Center,
            FontSize = 36,
            TextColor = popupDark,
            FontFamily = "Cubano",
            MaxLines = 3
        };
        Grid.SetRow(tboxFinalScore, 1);
        popupContent.Add(tboxFinalScore);

        tboxFinalPoints = new Label
        {
            Text = "TOTAL POINTS:   950",
            FontFamily = "Cubano",
            FontSize = 24,
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center
        };
        var finalPointsBanner = new Border
        {
            Background = new SolidColorBrush(popupDark),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) },
            Content = tboxFinalPoints
        };
        Grid.SetRow(finalPointsBanner, 3);
        popupContent.Add(finalPointsBanner);

        var bonusTable = new Grid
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
        Grid.SetRow(bonusTable, 2);

        var gameBonusCaption = new Label { Text = "Game Bonus:", MaxLines = 1, TextColor = popupDark };
        Grid.SetColumn(gameBonusCaption, 1);
        bonusTable.Add(gameBonusCaption);

        var hitsCaption = new Label { Text = "Psychic Hits:", MaxLines = 1, TextColor = popupDark };
        Grid.SetColumn(hitsCaption, 1);
        Grid.SetRow(hitsCaption, 1);
        bonusTable.Add(hitsCaption);

        var oddsCaption = new Label { Text = "Better Than Odds Bonus:", MaxLines = 1, TextColor = popupDark };
        Grid.SetColumn(oddsCaption, 1);
        Grid.SetRow(oddsCaption, 2);
        bonusTable.Add(oddsCaption);

        var perfectCaption = new Label { Text = "Perfect Score Bonus:", MaxLines = 1, TextColor = popupDark };
        Grid.SetColumn(perfectCaption, 1);
        Grid.SetRow(perfectCaption, 3);
        bonusTable.Add(perfectCaption);

        var multiplierCaption = new Label { Text = "Multiplier:", MaxLines = 1, TextColor = popupDark };
        Grid.SetColumn(multiplierCaption, 1);
        Grid.SetRow(multiplierCaption, 4);
        bonusTable.Add(multiplierCaption);

        tboxGameBonus = new Label
        {
            Text = "+100",
            HorizontalTextAlignment = TextAlignment.Center,
            FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
            FontSize = 16,
            TextColor = popupDark
        };
        Grid.SetColumn(tboxGameBonus, 2);
        bonusTable.Add(tboxGameBonus);

        tboxHits = new Label
        {
            Text = "+250",
            HorizontalTextAlignment = TextAlignment.Center,
            FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
            FontSize = 16,
            TextColor = popupDark
        };
        Grid.SetRow(tboxHits, 1);
        Grid.SetColumn(tboxHits, 2);
        bonusTable.Add(tboxHits);

        tboxBTO = new Label
        {
            Text = "-",
            HorizontalTextAlignment = TextAlignment.Center,
            FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
            FontSize = 16,
            TextColor = popupDark
        };
        Grid.SetRow(tboxBTO, 2);
        Grid.SetColumn(tboxBTO, 2);
        bonusTable.Add(tboxBTO);

        tboxPerfect = new Label
        {
            Text = "-",
            HorizontalTextAlignment = TextAlignment.Center,
            FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
            FontSize = 16,
            TextColor = popupDark
        };
        Grid.SetRow(tboxPerfect, 3);
        Grid.SetColumn(tboxPerfect, 2);
        bonusTable.Add(tboxPerfect);

        tboxMultiplier = new Label
        {
            Text = "1x",
            HorizontalTextAlignment = TextAlignment.Center,
            FontAttributes = FontAttributes.Bold | FontAttributes.Italic,
            FontSize = 16,
            TextColor = popupDark
        };
        Grid.SetRow(tboxMultiplier, 4);
        Grid.SetColumn(tboxMultiplier, 2);
        bonusTable.Add(tboxMultiplier);

        popupContent.Add(bonusTable);

        layoutRewarded = new Border
        {
            Background = new SolidColorBrush(popupLight),
            StrokeThickness = 3,
            Stroke = new SolidColorBrush(popupBlue),
            HeightRequest = 50,
            Margin = new Thickness(10, 10, 10, 0),
            StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) }
        };
        Grid.SetRow(layoutRewarded, 4);

        var rewardedGrid = new Grid
        {
            Margin = new Thickness(5),
            ColumnDefinitions =
            {
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(2.5, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star)),
                new ColumnDefinition(new GridLength(0.5, GridUnitType.Star))
            }
        };

        tboxVideoBonus = new Label
        {
            Text = "Double your total points",
            TextColor = popupDark,
            FontAttributes = FontAttributes.Italic,
            FontSize = 12,
            HorizontalTextAlignment = TextAlignment.Center,
            VerticalTextAlignment = TextAlignment.Center,
            MaxLines = 2
        };
        Grid.SetColumn(tboxVideoBonus, 1);
        rewardedGrid.Add(tboxVideoBonus);

        btnPlayRewarded = new ImageButton
        {
            Source = "btnrewarded.png",
            Margin = new Thickness(2),
            Opacity = 0.9
        };
        Grid.SetColumn(btnPlayRewarded, 2);
        btnPlayRewarded.Clicked += btnPlayRewarded_Clicked;
        rewardedGrid.Add(btnPlayRewarded);

        layoutRewarded.Content = rewardedGrid;
        popupContent.Add(layoutRewarded);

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
        Grid.SetRow(layoutPopupButtons, 5);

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
        Grid.SetColumn(btnReplay, 1);
        layoutPopupButtons.Add(btnReplay);

        var replayCaption = new Label
        {
            Text = "REPLAY",
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center,
            Margin = new Thickness(0, 0, 10, 0)
        };
        Grid.SetColumn(replayCaption, 1);
        layoutPopupButtons.Add(replayCaption);

        btnContinue = new ImageButton
        {
            Background = Brush.Transparent,
            VerticalOptions = LayoutOptions.Center,
            BorderColor = Colors.Transparent,
            Source = "gamebuttonsmall.png",
            Aspect = Aspect.Fill
        };
        btnContinue.Clicked += BtnContinue_Clicked;
        Grid.SetColumn(btnContinue, 2);
        layoutPopupButtons.Add(btnContinue);

        var continueCaption = new Label
        {
            Text = "CONTINUE",
            TextColor = Colors.White,
            HorizontalOptions = LayoutOptions.Center,
            VerticalOptions = LayoutOptions.Center,
            HorizontalTextAlignment = TextAlignment.Center
        };
        Grid.SetColumn(continueCaption, 2);
        layoutPopupButtons.Add(continueCaption);

        popupContent.Add(layoutPopupButtons);
        popupCard.Content = popupContent;
        popupFrame.Add(popupCard);
        layoutPopupSub.Content = popupFrame;
        layoutPopup.Add(layoutPopupSub);
        LayoutBaseVoyance.Add(layoutPopup);

        Content = LayoutBaseVoyance;
    }
}
