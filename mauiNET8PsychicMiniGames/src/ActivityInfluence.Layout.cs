#if ANDROID
using Android.Content;
using mauiNET8PsychicMiniGames.Platforms.Android;
#endif

using System.CodeDom.Compiler;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using Microsoft.Maui.Controls.Internals;
using Microsoft.Maui.Controls.Shapes;
using Microsoft.Maui.Layouts;
using Color = Microsoft.Maui.Graphics.Color;
namespace mauiNET8PsychicMiniGames;

public partial class ActivityInfluence : ContentPage
{
    private void InitializeComponent()
    {
        Shell.SetNavBarIsVisible(this, false);
        Title = "ActivityInfluence";

        LayoutBaseManifestation = new AbsoluteLayout();
        LayoutBaseManifestation.BackgroundColor = Colors.Black;
        LayoutBaseManifestation.VerticalOptions = LayoutOptions.FillAndExpand;
        LayoutBaseManifestation.HorizontalOptions = LayoutOptions.FillAndExpand;
        LayoutBaseManifestation.IsClippedToBounds = false;

        // background layers
        imgStars = new Image();
        imgStars.Source = ImageSource.FromFile("bgocean.jpg");
        imgStars.VerticalOptions = LayoutOptions.FillAndExpand;
        imgStars.HorizontalOptions = LayoutOptions.FillAndExpand;
        AbsoluteLayout.SetLayoutFlags(imgStars, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(imgStars, new Rect(0, 0, 2, 1));
        imgStars.Opacity = 0.5;
        imgStars.TranslationX = 0;
        imgStars.Aspect = Aspect.AspectFill;
        LayoutBaseManifestation.Children.Add(imgStars);

        imgSmoke = new Image();
        imgSmoke.Source = ImageSource.FromFile("smoke3.png");
        imgSmoke.VerticalOptions = LayoutOptions.FillAndExpand;
        imgSmoke.HorizontalOptions = LayoutOptions.FillAndExpand;
        AbsoluteLayout.SetLayoutFlags(imgSmoke, AbsoluteLayoutFlags.SizeProportional);
        AbsoluteLayout.SetLayoutBounds(imgSmoke, new Rect(0, 0, 2.4, 1));
        imgSmoke.Aspect = Aspect.AspectFill;
        imgSmoke.Opacity = 0.2;
        LayoutBaseManifestation.Children.Add(imgSmoke);

        // game area
        layoutBase = new Grid();
        layoutBase.VerticalOptions = LayoutOptions.FillAndExpand;
        layoutBase.IsVisible = true;
        layoutBase.HorizontalOptions = LayoutOptions.FillAndExpand;
        AbsoluteLayout.SetLayoutFlags(layoutBase, AbsoluteLayoutFlags.SizeProportional);
        layoutBase.Margin = new Thickness(20, 10, 20, 20);
        AbsoluteLayout.SetLayoutBounds(layoutBase, new Rect(0, 0, 1, 1));
        layoutBase.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
        layoutBase.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.8, GridUnitType.Star) });
        layoutBase.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        layoutBase.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
        layoutBase.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.5, GridUnitType.Star) });

        var headerTexture = new Image();
        headerTexture.Source = ImageSource.FromFile("texturegreenq.png");
        headerTexture.HeightRequest = 50;
        headerTexture.Opacity = 0.8;
        headerTexture.HorizontalOptions = LayoutOptions.FillAndExpand;
        headerTexture.Aspect = Aspect.AspectFill;
        headerTexture.ScaleX = 1.2;
        layoutBase.Children.Add(headerTexture);

        var titleLabel = new Label();
        titleLabel.Text = "Manifestation";
        titleLabel.TextColor = Colors.White;
        titleLabel.HorizontalOptions = LayoutOptions.Center;
        titleLabel.VerticalOptions = LayoutOptions.Center;
        titleLabel.FontSize = 30;
        titleLabel.FontFamily = "Cubano";
        layoutBase.Children.Add(titleLabel);

        tboxRound = new Label();
        tboxRound.Text = "Round 1 of 20";
        tboxRound.HorizontalOptions = LayoutOptions.Center;
        tboxRound.FontSize = 20;
        tboxRound.VerticalOptions = LayoutOptions.Center;
        tboxRound.FontFamily = "Julian";
        Grid.SetRow(tboxRound, 1);
        tboxRound.TextColor = Color.FromArgb("#E5A312");
        layoutBase.Children.Add(tboxRound);

        tboxInstructions = new Label();
        tboxInstructions.Text = "Influence the outcome of the dice.";
        tboxInstructions.FontFamily = "Julian";
        tboxInstructions.HorizontalOptions = LayoutOptions.Center;
        tboxInstructions.FontSize = 15;
        tboxInstructions.VerticalOptions = LayoutOptions.Start;
        Grid.SetRow(tboxInstructions, 2);
        tboxInstructions.TextColor = Colors.LightGrey;
        layoutBase.Children.Add(tboxInstructions);

        var orbGrid = new Grid();
        Grid.SetRow(orbGrid, 3);
        orbGrid.IsClippedToBounds = false;
        orbGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
        orbGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(0.2, GridUnitType.Star) });
        orbGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

        var lowerGlow = new Image();
        lowerGlow.Source = ImageSource.FromFile("glow2.png");
        Grid.SetRow(lowerGlow, 2);
        lowerGlow.ScaleX = 2;
        lowerGlow.Aspect = Aspect.AspectFit;
        lowerGlow.Rotation = 180;
        lowerGlow.Opacity = 1;
        orbGrid.Children.Add(lowerGlow);

        imgRearGlow = new Image();
        imgRearGlow.Source = ImageSource.FromFile("glow3.png");
        Grid.SetRow(imgRearGlow, 0);
        imgRearGlow.IsVisible = true;
        imgRearGlow.Scale = 2;
        imgRearGlow.Margin = new Thickness(10, 0, 10, 0);
        orbGrid.Children.Add(imgRearGlow);

        imgResult = new Image();
        imgResult.Source = ImageSource.FromFile("number3.png");
        Grid.SetRow(imgResult, 0);
        imgResult.Margin = new Thickness(10, 4, 10, 7);
        orbGrid.Children.Add(imgResult);

        imgCentre = new Image();
        imgCentre.Source = ImageSource.FromFile("glassball2.png");
        imgCentre.Opacity = 0.5;
        Grid.SetRow(imgCentre, 0);
        imgCentre.Margin = new Thickness(10, 0, 10, 0);
        orbGrid.Children.Add(imgCentre);

        imgSparks = new Image();
        imgSparks.Source = ImageSource.FromFile("sparks.png");
        orbGrid.Children.Add(imgSparks);

        layoutButtons = new Grid();
        Grid.SetRow(layoutButtons, 2);
        layoutButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        layoutButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        layoutButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        layoutButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        layoutButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        layoutButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        img1 = new Image();
        img1.Source = ImageSource.FromFile("number1.png");
        img1.Margin = new Thickness(5);
        img1.Scale = 1.05;
        Grid.SetColumn(img1, 0);
        layoutButtons.Children.Add(img1);

        img2 = new Image();
        img2.Source = ImageSource.FromFile("number2.png");
        img2.Margin = new Thickness(5);
        img2.Scale = 1.05;
        Grid.SetColumn(img2, 1);
        layoutButtons.Children.Add(img2);

        img3 = new Image();
        img3.Source = ImageSource.FromFile("number3.png");
        img3.Margin = new Thickness(5);
        img3.Scale = 1.05;
        Grid.SetColumn(img3, 2);
        layoutButtons.Children.Add(img3);

        img4 = new Image();
        img4.Source = ImageSource.FromFile("number4.png");
        img4.Margin = new Thickness(5);
        img4.Scale = 1.05;
        Grid.SetColumn(img4, 3);
        layoutButtons.Children.Add(img4);

        img5 = new Image();
        img5.Source = ImageSource.FromFile("number5.png");
        img5.Margin = new Thickness(5);
        img5.Scale = 1.05;
        Grid.SetColumn(img5, 4);
        layoutButtons.Children.Add(img5);

        img6 = new Image();
        img6.Source = ImageSource.FromFile("number6.png");
        img6.Margin = new Thickness(5);
        img6.Scale = 1.05;
        Grid.SetColumn(img6, 5);
        layoutButtons.Children.Add(img6);

        btn1 = new ImageButton();
        btn1.Clicked += Btn1_Clicked;
        btn1.Source = ImageSource.FromFile("glassball2.png");
        btn1.Scale = 1.08;
        btn1.Opacity = 0.5;
        btn1.Margin = new Thickness(5);
        layoutButtons.Children.Add(btn1);

        btn2 = new ImageButton();
        btn2.Clicked += Btn2_Clicked;
        btn2.Source = ImageSource.FromFile("glassball2.png");
        btn2.Scale = 1.08;
        btn2.Opacity = 0.5;
        btn2.Margin = new Thickness(5);
        Grid.SetColumn(btn2, 1);
        layoutButtons.Children.Add(btn2);

        btn3 = new ImageButton();
        btn3.Clicked += Btn3_Clicked;
        btn3.Source = ImageSource.FromFile("glassball2.png");
        btn3.Scale = 1.08;
        btn3.Opacity = 0.5;
        btn3.Margin = new Thickness(5);
        Grid.SetColumn(btn3, 2);
        layoutButtons.Children.Add(btn3);

        btn4 = new ImageButton();
        btn4.Clicked += Btn4_Clicked;
        btn4.Source = ImageSource.FromFile("glassball2.png");
        btn4.Scale = 1.08;
        btn4.Opacity = 0.5;
        btn4.Margin = new Thickness(5);
        Grid.SetColumn(btn4, 3);
        layoutButtons.Children.Add(btn4);

        btn5 = new ImageButton();
        btn5.Clicked += Btn5_Clicked;
        btn5.Source = ImageSource.FromFile("glassball2.png");
        btn5.Scale = 1.08;
        btn5.Opacity = 0.5;
        btn5.Margin = new Thickness(5);
        Grid.SetColumn(btn5, 4);
        layoutButtons.Children.Add(btn5);

        btn6 = new ImageButton();
        btn6.Clicked += Btn6_Clicked;
        btn6.Source = ImageSource.FromFile("glassball2.png");
        btn6.Scale = 1.08;
        btn6.Opacity = 0.5;
        btn6.Margin = new Thickness(5);
        Grid.SetColumn(btn6, 6);
        layoutButtons.Children.Add(btn6);

        orbGrid.Children.Add(layoutButtons);
        layoutBase.Children.Add(orbGrid);

        tboxScore = new Label();
        tboxScore.Text = "Score: 0";
        tboxScore.HorizontalOptions = LayoutOptions.Center;
        tboxScore.FontSize = 20;
        tboxScore.VerticalOptions = LayoutOptions.Center;
        tboxScore.FontFamily = "Cubano";
        Grid.SetRow(tboxScore, 4);
        tboxScore.TextColor = Color.FromArgb("#E5A312");
        layoutBase.Children.Add(tboxScore);
        LayoutBaseManifestation.Children.Add(layoutBase);

        btnBack = new ImageButton();
        btnBack.WidthRequest = 45;
        btnBack.Clicked += BtnBack_Clicked;
        btnBack.HeightRequest = 45;
        btnBack.Source = ImageSource.FromFile("arrowleft.png");
        btnBack.BackgroundColor = Colors.Transparent;
        btnBack.Margin = new Thickness(10, 12, 0, 0);
        btnBack.Opacity = 0.8;
        LayoutBaseManifestation.Children.Add(btnBack);

        // charms panel
        layoutCharms = new Border();
        layoutCharms.Margin = new Thickness(5);
        AbsoluteLayout.SetLayoutFlags(layoutCharms, AbsoluteLayoutFlags.YProportional);
        AbsoluteLayout.SetLayoutBounds(layoutCharms, new Rect(5, 0.5, -1, -1));
        layoutCharms.TranslationY = -15;
        layoutCharms.StrokeThickness = 0;
        layoutCharms.BackgroundColor = Color.FromArgb("#88385B97");
        layoutCharms.WidthRequest = 50;
        layoutCharms.HeightRequest = 160;
        layoutCharms.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) };

        var charmsGrid = new Grid();
        charmsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });
        charmsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(60) });
        charmsGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(50) });

        imgCharm1Glow = new Image();
        imgCharm1Glow.Source = ImageSource.FromFile("blueglow.png");
        imgCharm1Glow.WidthRequest = 40;
        imgCharm1Glow.HeightRequest = 40;
        imgCharm1Glow.Scale = 2;
        charmsGrid.Children.Add(imgCharm1Glow);

        imgCharm2Glow = new Image();
        imgCharm2Glow.Source = ImageSource.FromFile("blueglow.png");
        imgCharm2Glow.WidthRequest = 40;
        imgCharm2Glow.HeightRequest = 40;
        imgCharm2Glow.Scale = 2;
        Grid.SetRow(imgCharm2Glow, 1);
        charmsGrid.Children.Add(imgCharm2Glow);

        imgCharm3Glow = new Image();
        imgCharm3Glow.Source = ImageSource.FromFile("blueglow.png");
        imgCharm3Glow.WidthRequest = 40;
        imgCharm3Glow.HeightRequest = 40;
        imgCharm3Glow.Scale = 2;
        Grid.SetRow(imgCharm3Glow, 2);
        charmsGrid.Children.Add(imgCharm3Glow);

        imgCharm1Base = new Ellipse();
        imgCharm1Base.Fill = new SolidColorBrush(Color.FromArgb("#96A8CA"));
        imgCharm1Base.Opacity = 0.6;
        imgCharm1Base.WidthRequest = 40;
        imgCharm1Base.HeightRequest = 40;
        charmsGrid.Children.Add(imgCharm1Base);

        imgCharm2Base = new Ellipse();
        imgCharm2Base.Fill = new SolidColorBrush(Color.FromArgb("#96A8CA"));
        imgCharm2Base.Opacity = 0.6;
        imgCharm2Base.WidthRequest = 40;
        imgCharm2Base.HeightRequest = 40;
        Grid.SetRow(imgCharm2Base, 1);
        charmsGrid.Children.Add(imgCharm2Base);

        imgCharm3Base = new Ellipse();
        imgCharm3Base.Fill = new SolidColorBrush(Color.FromArgb("#96A8CA"));
        imgCharm3Base.Opacity = 0.6;
        imgCharm3Base.WidthRequest = 40;
        imgCharm3Base.HeightRequest = 40;
        Grid.SetRow(imgCharm3Base, 2);
        charmsGrid.Children.Add(imgCharm3Base);

        btnCharmTimeTurner = new ImageButton();
        btnCharmTimeTurner.Clicked += btnCharmTimeTurner_Clicked;
        btnCharmTimeTurner.Source = ImageSource.FromFile("charmtimeturner.png");
        btnCharmTimeTurner.WidthRequest = 36;
        btnCharmTimeTurner.HeightRequest = 36;
        btnCharmTimeTurner.Opacity = 0.8;
        charmsGrid.Children.Add(btnCharmTimeTurner);

        btnCharmSplit = new ImageButton();
        btnCharmSplit.Clicked += btnCharmSplit_Clicked;
        btnCharmSplit.Source = ImageSource.FromFile("charmsplit.png");
        btnCharmSplit.WidthRequest = 36;
        btnCharmSplit.HeightRequest = 36;
        btnCharmSplit.Opacity = 0.8;
        Grid.SetRow(btnCharmSplit, 1);
        charmsGrid.Children.Add(btnCharmSplit);

        btnCharmDoublePoints = new ImageButton();
        btnCharmDoublePoints.Clicked += btnCharmDoublePoints_Clicked;
        btnCharmDoublePoints.Source = ImageSource.FromFile("charmdouble.png");
        btnCharmDoublePoints.WidthRequest = 36;
        btnCharmDoublePoints.HeightRequest = 36;
        btnCharmDoublePoints.Opacity = 0.8;
        Grid.SetRow(btnCharmDoublePoints, 2);
        charmsGrid.Children.Add(btnCharmDoublePoints);

        var charm1Badge = new Ellipse();
        charm1Badge.Fill = new SolidColorBrush(Color.FromArgb("#33B5E5"));
        charm1Badge.Opacity = 0.6;
        charm1Badge.WidthRequest = 15;
        charm1Badge.HeightRequest = 15;
        charm1Badge.Margin = new Thickness(2);
        Grid.SetRow(charm1Badge, 0);
        charm1Badge.HorizontalOptions = LayoutOptions.End;
        charm1Badge.VerticalOptions = LayoutOptions.Start;
        charmsGrid.Children.Add(charm1Badge);

        var charm2Badge = new Ellipse();
        charm2Badge.Fill = new SolidColorBrush(Color.FromArgb("#33B5E5"));
        charm2Badge.Opacity = 0.6;
        charm2Badge.WidthRequest = 15;
        charm2Badge.HeightRequest = 15;
        charm2Badge.Margin = new Thickness(2);
        Grid.SetRow(charm2Badge, 1);
        charm2Badge.HorizontalOptions = LayoutOptions.End;
        charm2Badge.TranslationY = 5;
        charm2Badge.VerticalOptions = LayoutOptions.Start;
        charmsGrid.Children.Add(charm2Badge);

        var charm3Badge = new Ellipse();
        charm3Badge.Fill = new SolidColorBrush(Color.FromArgb("#33B5E5"));
        charm3Badge.Opacity = 0.6;
        charm3Badge.WidthRequest = 15;
        charm3Badge.HeightRequest = 15;
        charm3Badge.Margin = new Thickness(2);
        Grid.SetRow(charm3Badge, 2);
        charm3Badge.HorizontalOptions = LayoutOptions.End;
        charm3Badge.VerticalOptions = LayoutOptions.Start;
        charmsGrid.Children.Add(charm3Badge);

        tboxCharmCount1 = new Label();
        tboxCharmCount1.Text = "0";
        tboxCharmCount1.FontSize = 11;
        tboxCharmCount1.TextColor = Colors.White;
        tboxCharmCount1.HorizontalTextAlignment = TextAlignment.Center;
        tboxCharmCount1.Opacity = 0.6;
        tboxCharmCount1.WidthRequest = 15;
        tboxCharmCount1.HeightRequest = 15;
        tboxCharmCount1.Margin = new Thickness(2);
        Grid.SetRow(tboxCharmCount1, 0);
        tboxCharmCount1.HorizontalOptions = LayoutOptions.End;
        tboxCharmCount1.VerticalOptions = LayoutOptions.Start;
        charmsGrid.Children.Add(tboxCharmCount1);

        tboxCharmCount2 = new Label();
        tboxCharmCount2.Text = "0";
        tboxCharmCount2.FontSize = 11;
        tboxCharmCount2.TextColor = Colors.White;
        tboxCharmCount2.HorizontalTextAlignment = TextAlignment.Center;
        tboxCharmCount2.Opacity = 0.6;
        tboxCharmCount2.WidthRequest = 15;
        tboxCharmCount2.HeightRequest = 15;
        tboxCharmCount2.Margin = new Thickness(2);
        Grid.SetRow(tboxCharmCount2, 1);
        tboxCharmCount2.HorizontalOptions = LayoutOptions.End;
        tboxCharmCount2.VerticalOptions = LayoutOptions.Start;
        tboxCharmCount2.TranslationY = 5;
        charmsGrid.Children.Add(tboxCharmCount2);

        tboxCharmCount3 = new Label();
        tboxCharmCount3.Text = "0";
        tboxCharmCount3.FontSize = 11;
        tboxCharmCount3.TextColor = Colors.White;
        tboxCharmCount3.HorizontalTextAlignment = TextAlignment.Center;
        tboxCharmCount3.Opacity = 0.6;
        tboxCharmCount3.WidthRequest = 15;
        tboxCharmCount3.HeightRequest = 15;
        tboxCharmCount3.Margin = new Thickness(2);
        Grid.SetRow(tboxCharmCount3, 2);
        tboxCharmCount3.HorizontalOptions = LayoutOptions.End;
        tboxCharmCount3.VerticalOptions = LayoutOptions.Start;
        charmsGrid.Children.Add(tboxCharmCount3);

        layoutCharms.Content = charmsGrid;
        LayoutBaseManifestation.Children.Add(layoutCharms);

        // game over popup
        layoutPopup = new Grid();
        layoutPopup.VerticalOptions = LayoutOptions.FillAndExpand;
        layoutPopup.IsVisible = false;
        layoutPopup.HorizontalOptions = LayoutOptions.FillAndExpand;
        AbsoluteLayout.SetLayoutFlags(layoutPopup, AbsoluteLayoutFlags.SizeProportional);
        layoutPopup.Margin = new Thickness(0, 0, 0, 0);
        AbsoluteLayout.SetLayoutBounds(layoutPopup, new Rect(0, 0, 1, 1));
        layoutPopup.RowDefinitions.Add(new RowDefinition { Height = new GridLength(30) });
        layoutPopup.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
        layoutPopup.RowDefinitions.Add(new RowDefinition { Height = new GridLength(20) });

        imgGlass = new Image();
        imgGlass.Source = ImageSource.FromFile("frosted.jpg");
        imgGlass.Aspect = Aspect.Fill;
        Grid.SetRowSpan(imgGlass, 3);
        imgGlass.Opacity = 0.5;
        layoutPopup.Children.Add(imgGlass);

        layoutPopupSub = new Border();
        layoutPopupSub.Background = new SolidColorBrush(Color.FromArgb("#303F9F"));
        Grid.SetRow(layoutPopupSub, 1);
        layoutPopupSub.StrokeThickness = 0;
        layoutPopupSub.Stroke = new SolidColorBrush(Color.FromArgb("#303F9F"));
        layoutPopupSub.Margin = new Thickness(20);
        layoutPopupSub.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) };

        var popupInnerGrid = new Grid();
        popupInnerGrid.VerticalOptions = LayoutOptions.FillAndExpand;
        popupInnerGrid.IsVisible = true;
        popupInnerGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
        AbsoluteLayout.SetLayoutFlags(popupInnerGrid, AbsoluteLayoutFlags.SizeProportional);
        popupInnerGrid.Margin = new Thickness(0, 0, 0, 0);
        AbsoluteLayout.SetLayoutBounds(popupInnerGrid, new Rect(0, 0, 1, 1));
        popupInnerGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });

        var popupCard = new Border();
        popupCard.Background = new SolidColorBrush(Color.FromArgb("#E1F5FE"));
        Grid.SetRow(popupCard, 0);
        popupCard.StrokeThickness = 0;
        popupCard.Stroke = new SolidColorBrush(Color.FromArgb("#E1F5FE"));
        popupCard.Margin = new Thickness(5);
        popupCard.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) };

        var popupCardGrid = new Grid();
        popupCardGrid.VerticalOptions = LayoutOptions.FillAndExpand;
        popupCardGrid.IsVisible = true;
        popupCardGrid.Scale = 1;
        popupCardGrid.HorizontalOptions = LayoutOptions.FillAndExpand;
        AbsoluteLayout.SetLayoutFlags(popupCardGrid, AbsoluteLayoutFlags.SizeProportional);
        popupCardGrid.Margin = new Thickness(0, 0, 0, 0);
        AbsoluteLayout.SetLayoutBounds(popupCardGrid, new Rect(0, 0, 1, 1));
        popupCardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.5, GridUnitType.Star) });
        popupCardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(2, GridUnitType.Star) });
        popupCardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(5, GridUnitType.Star) });
        popupCardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        popupCardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(70) });
        popupCardGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1.5, GridUnitType.Star) });

        var gameOverBorder = new Border();
        gameOverBorder.Background = new SolidColorBrush(Color.FromArgb("#272F44"));
        Grid.SetRow(gameOverBorder, 0);
        gameOverBorder.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) };

        var gameOverLabel = new Label();
        gameOverLabel.Text = "GAME OVER";
        gameOverLabel.FontSize = 24;
        gameOverLabel.TextColor = Color.FromArgb("#E5A312");
        gameOverLabel.HorizontalOptions = LayoutOptions.Center;
        gameOverLabel.FontFamily = "Cubano";
        gameOverLabel.VerticalOptions = LayoutOptions.Center;
        gameOverBorder.Content = gameOverLabel;
        popupCardGrid.Children.Add(gameOverBorder);

        tboxFinalScore = new Label();
        Grid.SetRow(tboxFinalScore, 1);
        tboxFinalScore.Text = "FINAL SCORE: 5";
        tboxFinalScore.VerticalOptions = LayoutOptions.Center;
        tboxFinalScore.HorizontalOptions = LayoutOptions.Center;
        tboxFinalScore.FontSize = 36;
        tboxFinalScore.TextColor = Color.FromArgb("#272F44");
        tboxFinalScore.FontFamily = "Cubano";
        tboxFinalScore.MaxLines = 3;
        popupCardGrid.Children.Add(tboxFinalScore);

        var finalPointsBorder = new Border();
        finalPointsBorder.Background = new SolidColorBrush(Color.FromArgb("#272F44"));
        Grid.SetRow(finalPointsBorder, 3);
        finalPointsBorder.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) };

        tboxFinalPoints = new Label();
        tboxFinalPoints.Text = "TOTAL POINTS:   950";
        tboxFinalPoints.FontSize = 24;
        tboxFinalPoints.FontAttributes = FontAttributes.Bold;
        tboxFinalPoints.TextColor = Color.FromArgb("#FFFFFF");
        tboxFinalPoints.HorizontalOptions = LayoutOptions.Center;
        tboxFinalPoints.VerticalOptions = LayoutOptions.Center;
        finalPointsBorder.Content = tboxFinalPoints;
        popupCardGrid.Children.Add(finalPointsBorder);

        var bonusGrid = new Grid();
        Grid.SetRow(bonusGrid, 2);
        bonusGrid.Margin = new Thickness(10, 0, 0, 0);
        bonusGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        bonusGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        bonusGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        bonusGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        bonusGrid.RowDefinitions.Add(new RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
        bonusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.5, GridUnitType.Star) });
        bonusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2, GridUnitType.Star) });
        bonusGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

        var gameBonusLabel = new Label();
        gameBonusLabel.Text = "Game Bonus:";
        Grid.SetColumn(gameBonusLabel, 1);
        gameBonusLabel.MaxLines = 1;
        gameBonusLabel.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(gameBonusLabel);

        var hitsLabel = new Label();
        hitsLabel.Text = "Psychic Hits:";
        Grid.SetColumn(hitsLabel, 1);
        Grid.SetRow(hitsLabel, 1);
        hitsLabel.MaxLines = 1;
        hitsLabel.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(hitsLabel);

        var betterThanOddsLabel = new Label();
        betterThanOddsLabel.Text = "Better Than Odds Bonus:";
        Grid.SetColumn(betterThanOddsLabel, 1);
        Grid.SetRow(betterThanOddsLabel, 2);
        betterThanOddsLabel.MaxLines = 1;
        betterThanOddsLabel.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(betterThanOddsLabel);

        var perfectLabel = new Label();
        perfectLabel.Text = "Perfect Score Bonus:";
        Grid.SetColumn(perfectLabel, 1);
        Grid.SetRow(perfectLabel, 3);
        perfectLabel.MaxLines = 1;
        perfectLabel.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(perfectLabel);

        var multiplierLabel = new Label();
        multiplierLabel.Text = "Multiplier:";
        Grid.SetColumn(multiplierLabel, 1);
        Grid.SetRow(multiplierLabel, 4);
        multiplierLabel.MaxLines = 1;
        multiplierLabel.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(multiplierLabel);

        tboxGameBonus = new Label();
        tboxGameBonus.Text = "+100";
        tboxGameBonus.HorizontalTextAlignment = TextAlignment.Center;
        tboxGameBonus.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
        Grid.SetColumn(tboxGameBonus, 2);
        tboxGameBonus.FontSize = 16;
        tboxGameBonus.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(tboxGameBonus);

        tboxHits = new Label();
        tboxHits.Text = "+250";
        Grid.SetRow(tboxHits, 1);
        tboxHits.HorizontalTextAlignment = TextAlignment.Center;
        tboxHits.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
        Grid.SetColumn(tboxHits, 2);
        tboxHits.FontSize = 16;
        tboxHits.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(tboxHits);

        tboxBTO = new Label();
        tboxBTO.Text = "-";
        Grid.SetRow(tboxBTO, 2);
        tboxBTO.HorizontalTextAlignment = TextAlignment.Center;
        tboxBTO.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
        Grid.SetColumn(tboxBTO, 2);
        tboxBTO.FontSize = 16;
        tboxBTO.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(tboxBTO);

        tboxPerfect = new Label();
        tboxPerfect.Text = "-";
        Grid.SetRow(tboxPerfect, 3);
        tboxPerfect.HorizontalTextAlignment = TextAlignment.Center;
        tboxPerfect.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
        Grid.SetColumn(tboxPerfect, 2);
        tboxPerfect.FontSize = 16;
        tboxPerfect.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(tboxPerfect);

        tboxMultiplier = new Label();
        tboxMultiplier.Text = "1x";
        Grid.SetRow(tboxMultiplier, 4);
        tboxMultiplier.HorizontalTextAlignment = TextAlignment.Center;
        tboxMultiplier.FontAttributes = FontAttributes.Bold | FontAttributes.Italic;
        Grid.SetColumn(tboxMultiplier, 2);
        tboxMultiplier.FontSize = 16;
        tboxMultiplier.TextColor = Color.FromArgb("#272F44");
        bonusGrid.Children.Add(tboxMultiplier);
        popupCardGrid.Children.Add(bonusGrid);

        layoutRewarded = new Border();
        layoutRewarded.Background = new SolidColorBrush(Color.FromArgb("#E1F5FE"));
        Grid.SetRow(layoutRewarded, 4);
        layoutRewarded.StrokeThickness = 3;
        layoutRewarded.Stroke = new SolidColorBrush(Color.FromArgb("#303F9F"));
        layoutRewarded.HeightRequest = 50;
        layoutRewarded.Margin = new Thickness(10, 10, 10, 0);
        layoutRewarded.StrokeShape = new RoundRectangle { CornerRadius = new CornerRadius(15, 15, 15, 15) };

        var rewardedGrid = new Grid();
        rewardedGrid.Margin = new Thickness(5);
        rewardedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });
        rewardedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(2.5, GridUnitType.Star) });
        rewardedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
        rewardedGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.8, GridUnitType.Star) });

        tboxVideoBonus = new Label();
        tboxVideoBonus.Text = "Double your total points";
        tboxVideoBonus.TextColor = Color.FromArgb("#272F44");
        tboxVideoBonus.FontAttributes = FontAttributes.Italic;
        tboxVideoBonus.FontSize = 12;
        tboxVideoBonus.VerticalTextAlignment = TextAlignment.Center;
        tboxVideoBonus.MaxLines = 2;
        Grid.SetColumn(tboxVideoBonus, 1);
        rewardedGrid.Children.Add(tboxVideoBonus);

        btnPlayRewarded = new ImageButton();
        btnPlayRewarded.Clicked += btnPlayRewarded_Clicked;
        btnPlayRewarded.Source = ImageSource.FromFile("btnrewarded.png");
        Grid.SetColumn(btnPlayRewarded, 2);
        btnPlayRewarded.Margin = new Thickness(2);
        btnPlayRewarded.Opacity = 0.9;
        rewardedGrid.Children.Add(btnPlayRewarded);

        layoutRewarded.Content = rewardedGrid;
        popupCardGrid.Children.Add(layoutRewarded);

        layoutPopupButtons = new Grid();
        Grid.SetRow(layoutPopupButtons, 5);
        layoutPopupButtons.Margin = new Thickness(5, 0, 5, 15);
        layoutPopupButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });
        layoutPopupButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        layoutPopupButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
        layoutPopupButtons.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(0.6, GridUnitType.Star) });

        btnReplay = new ImageButton();
        btnReplay.Clicked += BtnRetryGame_Clicked;
        btnReplay.Background = Brush.Transparent;
        btnReplay.VerticalOptions = LayoutOptions.Center;
        btnReplay.BorderColor = Colors.Transparent;
        btnReplay.Aspect = Aspect.Fill;
        btnReplay.Source = ImageSource.FromFile("gamebuttonsmall.png");
        Grid.SetColumn(btnReplay, 1);
        btnReplay.Margin = new Thickness(0, 0, 10, 0);
        layoutPopupButtons.Children.Add(btnReplay);

        var replayLabel = new Label();
        replayLabel.Text = "REPLAY";
        replayLabel.TextColor = Colors.White;
        replayLabel.HorizontalOptions = LayoutOptions.Center;
        replayLabel.VerticalOptions = LayoutOptions.Center;
        replayLabel.HorizontalTextAlignment = TextAlignment.Center;
        Grid.SetColumn(replayLabel, 1);
        replayLabel.Margin = new Thickness(0, 0, 10, 0);
        layoutPopupButtons.Children.Add(replayLabel);

        btnContinue = new ImageButton();
        btnContinue.Clicked += BtnContinue_Clicked;
        btnContinue.Background = Brush.Transparent;
        btnContinue.VerticalOptions = LayoutOptions.Center;
        btnContinue.BorderColor = Colors.Transparent;
        btnContinue.Source = ImageSource.FromFile("gamebuttonsmall.png");
        btnContinue.Aspect = Aspect.Fill;
        Grid.SetColumn(btnContinue, 2);
        layoutPopupButtons.Children.Add(btnContinue);

        var continueLabel = new Label();
        continueLabel.Text = "CONTINUE";
        continueLabel.TextColor = Colors.White;
        continueLabel.HorizontalOptions = LayoutOptions.Center;
        continueLabel.VerticalOptions = LayoutOptions.Center;
        continueLabel.HorizontalTextAlignment = TextAlignment.Center;
        Grid.SetColumn(continueLabel, 2);
        layoutPopupButtons.Children.Add(continueLabel);

        popupCardGrid.Children.Add(layoutPopupButtons);
        popupCard.Content = popupCardGrid;
        popupInnerGrid.Children.Add(popupCard);
        layoutPopupSub.Content = popupInnerGrid;
        layoutPopup.Children.Add(layoutPopupSub);
        LayoutBaseManifestation.Children.Add(layoutPopup);

        Content = LayoutBaseManifestation;
    }
}
