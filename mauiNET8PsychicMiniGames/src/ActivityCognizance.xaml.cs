/*
 * Runs a ten-round lane game: each tap on one of three lanes reveals an obstacle in a random lane,
 * and any lane other than the obstacle's scores a hit. CheckAnswer drives each round. After the
 * tenth round, ShowResult turns the score into points, shows the result popup and hands the totals
 * to GlobalVariables and SaveScoreData. The boolButtonsEnabled flag is the shared gate: it is
 * cleared during the one-second reveal and stays cleared once the game ends, so lane taps and the
 * forfeit prompt act only while a round awaits a choice. ResetGame reopens play from round 1.
 */
namespace mauiNET8PsychicMiniGames;

public partial class ActivityCognizance : ContentPage
{
    const int intTotalRounds = 10;
    int intScore;
    /// <summary>
    /// Counts the round being played, starting at 1; CheckAnswer ends the game once it passes
    /// intTotalRounds.
    /// </summary>
    int intRounds = 1;
    bool boolButtonsEnabled = true;
    readonly Random r = new();

    readonly Dependencies.ISharedDataService sharedDataService = GlobalVariables.sharedDataService;

    public ActivityCognizance()
    {
        InitializeComponent();
    }

    private void BtnBack_Clicked(object sender, EventArgs e)
    {
        // Sends the on-screen back button through the same override, so it shows the same forfeit
        // prompt as the hardware back.
        OnBackButtonPressed();
    }

    private void BtnLane1_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(0);
    }

    private void BtnLane2_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(1);
    }

    private void BtnLane3_Clicked(object sender, EventArgs e)
    {
        CheckAnswer(2);
    }

    private void BtnContinue_Clicked(object sender, EventArgs e)
    {
        Navigation.PopAsync();
    }

    private void BtnRetryGame_Clicked(object sender, EventArgs e)
    {
        ResetGame();
    }

    /// <summary>
    /// Restarts at round 1 with a zero score and reopens the gate; the obstacle images need no
    /// reset, because CheckAnswer hides each one after its reveal.
    /// </summary>
    private void ResetGame()
    {
        intRounds = 1;
        intScore = 0;
        layoutPopup.IsVisible = false;
        tboxRound.Text = "Round 1 of " + intTotalRounds;
        tboxScore.Text = "Score: 0";
        boolButtonsEnabled = true;
    }

    /// <summary>
    /// The obstacle lands in a random lane; choosing any other lane avoids it and counts a hit.
    /// </summary>
    private async void CheckAnswer(int lane)
    {
        if (boolButtonsEnabled)
        {
            // Cleared before the await, so taps during the one-second reveal are ignored instead
            // of starting overlapping rounds.
            boolButtonsEnabled = false;
            // Next(0, 3) yields 0, 1 or 2, which matches the lane indexes the three buttons pass.
            int intObstacle = r.Next(0, 3);
            Image imgObstacle = intObstacle == 0 ? imgObstacle1 : intObstacle == 1 ? imgObstacle2 : imgObstacle3;
            imgObstacle.IsVisible = true;

            if (intObstacle != lane)
            {
                intScore++;
                PlaySound(GlobalVariables.FXHitMid, 1);
            }
            tboxScore.Text = "Score: " + intScore;

            await Task.Delay(1000);
            imgObstacle.IsVisible = false;
            // After round 10, intRounds becomes 11, so ShowResult runs and the gate stays shut.
            intRounds++;
            if (intRounds <= intTotalRounds)
            {
                tboxRound.Text = "Round " + intRounds + " of " + intTotalRounds;
                boolButtonsEnabled = true;
            }
            else
            {
                ShowResult();
            }
        }
    }

    private void ShowResult()
    {
        bool boolBonusRound = false;

        tboxFinalScore.Text = "FINAL SCORE:  " + intScore;

        // Points are 50 for finishing, plus 50 per hit, plus 100 per hit above 7, plus 500 for all
        // 10, all times the multiplier. For 9 hits: 50 + 450 + 200 = 700, and a multiplier of 1.5
        // gives 1050.
        int totalPoints = 50 + (50 * intScore);
        tboxGameBonus.Text = "+50";
        tboxHits.Text = "+" + (50 * intScore);

        // Two lanes in three are clear, so about 7 of the 10 rounds are expected hits.
        if (intScore > 7)
        {
            boolBonusRound = true;
            tboxBTO.Text = "+" + ((intScore - 7) * 100);
            totalPoints = totalPoints + ((intScore - 7) * 100);
        }
        else { tboxBTO.Text = "-"; }

        if (intScore == intTotalRounds)
        {
            tboxPerfect.Text = "+500";
            totalPoints = totalPoints + 500;
        }
        else { tboxPerfect.Text = "-"; }

        double m = GlobalVariables.dblMultiplier;
        // A double points day doubles the stored multiplier, so 1.5 becomes 3.
        if (GlobalVariables.boolDoublePointsDay) { m = m * 2; }
        tboxMultiplier.Text = m.ToString(System.Globalization.CultureInfo.InvariantCulture) + "x";

        // Convert.ToInt32 rounds a fractional product to the nearest whole number, with halves
        // going to the even one.
        totalPoints = Convert.ToInt32(totalPoints * m, System.Globalization.CultureInfo.InvariantCulture);
        tboxFinalPoints.Text = "TOTAL POINTS:   " + totalPoints;
        layoutPopup.IsVisible = true;
        PlaySound(GlobalVariables.FXReward, 1);

        GlobalVariables.UpdatePoints(totalPoints);
        SaveScoreData(intScore, totalPoints);
        GlobalVariables.CheckChallenges(boolBonusRound, DateTime.UtcNow);
    }

    private void SaveScoreData(int score, int points)
    {
        // Only a new best score is stored, whereas the running total and the history change only
        // while online.
        if (score > GlobalVariables.statsCognizance[0])
        {
            GlobalVariables.statsCognizance[0] = score;
            sharedDataService.SaveInt("Scores", "TopScoreCognizance", score);
        }

        if (GlobalVariables.boolOnline)
        {
            GlobalVariables.statsCognizance[1] += points;
            sharedDataService.SaveInt("Scores", "TotalPointsCognizance", GlobalVariables.statsCognizance[1]);
            // Appends this game's points, tagged ~CO, to the saved history, which starts as
            // "History: " when nothing has been saved yet.
            sharedDataService.SaveString("Scores", "PointsHistory", sharedDataService.GetString("Scores", "PointsHistory", "History: ") + "~CO" + points);
        }
    }

    protected override bool OnBackButtonPressed()
    {
        // Back is always consumed; the forfeit prompt appears only while a round awaits a choice.
        if (boolButtonsEnabled)
        {
            CustomPopup popup = new(this, "Leave Game", "Are you sure you want to forfeit? All points for this game will be lost.", "Exit", "Cancel");
            popup.ButtonPositiveClicked += (sender, e) => Navigation.PopAsync();
        }
        return true;
    }

    private void PlaySound(int soundId, float volume)
    {
        // Sound errors are swallowed, so a failed sound never interrupts a round.
        try
        {
            sharedDataService.PlaySound(soundId, volume);
        }
        catch { }
    }
}
