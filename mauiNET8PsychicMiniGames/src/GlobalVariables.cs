using CommunityToolkit.Maui.Alerts;
using CommunityToolkit.Maui.Core;
using CommunityToolkit.Maui.Views;
using Microsoft.Maui.Networking;
using System.Globalization;
using static mauiNET8PsychicMiniGames.Dependencies;


namespace mauiNET8PsychicMiniGames
{
    public static class GlobalVariables
    {
        //GENERAL VARIABLES
        public static bool boolRemoveAds = false;                   //User purchased "Remove Ads"
        public static bool boolSoundOn = true;                      //FX Sounds
        public static bool boolMusicOn = true;                      //Background Music       
        public static bool boolVibrationOn = true;                  //Haptic Vibrations
        public static bool boolSoundtrackCalm = true;               //Which background music soundtrack. Default to calm. False for fast
        public static bool testModeAds = false;                     //Determines if the no-internet ad is displayed
        public static bool boolReloadPage;                          //variable allows return to pages by resetting inner code

        public static string strCurrentVersion = "v1.4.19";
        
        public static string strWhatsNewVersion = "v1.4.4";         //update string to Version Num to display a WhatsNew page on startup.

        //reward system
        public static int intPoints = 0;                            //total points earned
        /// <summary>
        /// GetLowestLeaderboardScore deposits intPoints + intSpentPoints, so the all-time board
        /// ranks lifetime earnings rather than the current balance.
        /// </summary>
        public static int intSpentPoints = 0;                       //updated only on game start. is subtracted from points, but never wiped
        public static int intStoreState = 0;                        //which version the user is on in the store. 0,1 or 2.
        /// <summary>
        /// Holds the 20th-ranked score, or 0 when fewer than 20 entries exist. 0 makes
        /// DepositHighScore write unconditionally, and the same applies to the monthly value below.
        /// </summary>
        public static int intLowestLBScore = 0;                     //Retrieved via firebase call, lowest leaderboard score to allow instant drop of scores
        public static int intLowestMonthlyScore = 0;                //Retrieved via firebase call, lowest leaderboard score to allow instant drop of scores
        /// <summary>
        /// The index order must match SaveCharms, which stores indices 0, 1, 2 under "TimeTurner",
        /// "5050", "Double". Reordering swaps saved charm counts.
        /// </summary>
        public static int[] intCharms = new int[3];                 //Charm 0 (Stop timer), Charm 1 (40% less buttons), Charm 2 (Double Points)

        /// <summary>
        /// CheckOffers sets these two as mutually exclusive, and double points wins when both
        /// offers are live. timeBonusExpiry receives the offer's start time, not its end.
        /// </summary>
        public static bool boolDoublePointsDay = false;             //Determines if charm is active for entire session (set from boolStart)
        public static bool boolDiscountDay = false;                 //Determines if discount charm is active for all purchases
        public static bool boolOnline = false;                      // bool to define if onlineMode, incl. Leaderboards / Rewards
        public static double dblMultiplier = 1;                     //applied when calculating points at end of game

        //scoring system
        public static int intTotalGames = 0;                        //Tally of Total Games played

        //Challenges
        public static bool boolCH_FirstGame = false;                //Play First Game
        public static bool boolCH_BTO = false;                      //Beat The Odds
        public static bool boolCH_7Days = false;                    //7 Days in a Row
        public static bool boolCH_50G = false;                      //50 Total Games
        public static bool boolCH_100G = false;                     //100 Total Games
        public static bool boolCH_RedeemFirst = false;              //Redeem 2500 Pts 
        public static bool boolCH_RedeemCharity = false;

        //Bonus challenges
        public static bool boolBO_RR = false;                       //Rate & Review
        public static bool boolBO_Social = false;                   //Social Media
        public static bool boolBO_YT = false;                       //You Tube

        //When challenge status changes, this date is updated for purposes of offer box filtering
        public static DateTime timeBonusExpiry;

        //Leaderboard
        public static string strLBAllTime1;                         //stores the top 500 user names
        /// <summary>
        /// Filled by RetrieveLeaderboardAsync with at most 20 rows. Each row is followed by two
        /// newlines, and the names in strLBAllTime1 line up row for row with the formatted scores
        /// here.
        /// </summary>
        public static string strLBAllTime2;                         //stores the top 500 user scores
        /// <summary>
        /// Built the same way from the monthly board, up to 20 rows. strLBMonthly2 holds the
        /// matching scores.
        /// </summary>
        public static string strLBMonthly1;                         //stores the top 30 monthly user names
        public static string strLBMonthly2;                         //stores the top 30 monthly user scores
        public static string strName;                               //let user change this at any time.
        public static string strUsername;                           //  Generated and stored persistently, but separately to leaderboard name.

        public static int[] statsVoyance = new int[3];              // Higher, Lower, Equal
        public static int[] statsSentience = new int[3];            // Correct, Incorrect, Count
        public static int[] statsRemote = new int[3];               // Correct, Incorrect, Count
        public static int[] statsScence = new int[3];               // Correct, Incorrect, Count
        public static int[] statsCognizance = new int[3];           // Correct, Incorrect, Count         
        public static int[] statsManifest = new int[3];             // Correct, Incorrect, Count
        public static bool boolRestarted = false;                   //notification indicator regarding restored functionality
        public static bool boolAskedNotificationPermission = false; //First question popup asking user to provide google notification permission

        //Sound
        public static CommunityToolkit.Maui.Views.MediaElement mediaElement = new();

        //Sound buttons
        public static int mediaButtonClick = 0;                     //User Click
        public static int FXReward = 0;                             //Reward
        public static int mediaBackSound = 0;                       //Player back button
        public static int mediaTransition = 0;                      //Windows transition
        public static int FXHitLow = 0;                             //Hit On Send low
        public static int FXHitMid = 0;                             //Hit On Send mid
        public static int FXHitHigh = 0;                            //Hit On Send high
        public static int FXPowerup = 0;                            //Charm Reward
        public static int FXPowerdown = 0;                          //Charm Use

        //Background animation
        public static bool IsAnimationPaused;
        public static bool boolIsRunning = true;                        // The app is running: the game pages' animation loops await only while it is true
        public static int intWebFromSource = 0;                         // Where to open the browser from
        


        //Return Network access status
        public static bool isInternetOn()
        {
            // Only full internet access counts. Local-only or constrained access returns false.
            if (Connectivity.NetworkAccess == NetworkAccess.Internet)
            {
                return true;

            }
            else
            {
                return false;
            }
        }

        //Update points of User
        public static void UpdatePoints(int newScore)
        {

            // Offline, nothing is added, saved, or tallied for the month. Challenge rewards routed
            // through here are also dropped offline, while their flags are still set and saved.
            if (GlobalVariables.boolOnline)
            {
                System.Console.WriteLine("Updating points.");
                System.Console.WriteLine("old points: " + GlobalVariables.intPoints);
                System.Console.WriteLine("adding: " + newScore);
                GlobalVariables.intPoints = GlobalVariables.intPoints + newScore;
                // The lifetime total is persisted first, then today's share goes to the per-day
                // store that feeds the monthly leaderboard.
                sharedDataService.SaveInt("Scores", "TotalPoints", intPoints);
                GlobalVariables.SaveTodaysPoints(newScore);
            }


        }

        //challenge updates
        public static void CheckChallenges(bool BTO, DateTime d)            //call from every game player. Check and update challenges accordingly. 
        {
            // Runs once per finished game: first-game award, game count, day streak (which may
            // award the 7-day challenge), then beat-the-odds if it applies.
            System.Console.WriteLine("CheckChallenges begins..");
            CheckFirstGame();
            UpdateTotalGames();
            SaveDateOfLastGame(d);
            if (BTO) CheckBTO();
        }
        /// <summary>
        /// The flag is set and saved before the points, so a failure after saving forfeits the 500
        /// points rather than paying them twice.
        /// </summary>
        public static void CheckFirstGame()
        {
            System.Console.WriteLine("CheckFirstGame..");
            if (!GlobalVariables.boolCH_FirstGame)
            {
                GlobalVariables.boolCH_FirstGame = true;
                SaveChallenges();
                UpdatePoints(500);
            }
            System.Console.WriteLine("Complete");

        }
        public static void CheckBTO()
        {
            System.Console.WriteLine("CheckBTO..");
            //check if they won and beat the odds - update challenge status
            if (!GlobalVariables.boolCH_BTO)
            {
                GlobalVariables.boolCH_BTO = true;
                //save challenge status
                SaveChallenges();
                UpdatePoints(500);
            }
            System.Console.WriteLine("Complete");
        }
        /// <summary>
        /// Pays only when the streak lands exactly on 7. The saved flag keeps a later streak that
        /// reaches 7 again from paying another 2500.
        /// </summary>
        private static void Check7Days(int intDaysInARow)
        {
            if (!GlobalVariables.boolCH_7Days && intDaysInARow == 7)
            {
                GlobalVariables.boolCH_7Days = true;
                GlobalVariables.SaveChallenges();
                GlobalVariables.UpdatePoints(2500);
            }
        }

        //Background Music
        public static void PlayBGMusic()
        {
            sharedDataService.PlayBGMusic();
        }
        public static void InitBGMusic(bool inGame)
        {
            sharedDataService.InitBGMusic(inGame);
        }
        public static void StopBGMusic()
        {
            sharedDataService.StopBGMusic();

        }

        //save date of last game played
        public static void SaveDateOfLastGame(DateTime d)
        {
            // Streak rule: a game on the calendar day after the stored one adds 1, a gap of two or
            // more days resets to 1, and a same-day game leaves the count alone. If the stored
            // date fails to parse, nothing is saved and Check7Days is skipped.
            try
            {
                System.Console.WriteLine("SaveDateOfLastGame");
                //call initial values
                int intDaysInARow = sharedDataService.GetInt("DayStats", "DaysInRow", 1);
                string strLastGame = sharedDataService.GetString("DayStats", "LastGame", "");

                //validate length. If null or too short set to 1
                if (strLastGame.Length < 6)
                {
                    // Covers the empty default on first run, which counts as day one of a streak.
                    intDaysInARow = 1;
                }
                else
                {
                    System.Console.WriteLine("testing if 1 day has passed");
                    // The stored date has no time, so it counts from midnight. A game at 23:00 the
                    // next day gives 1.95 days, truncated to 1, and the streak grows. A game two
                    // days later at 00:30 gives 2, and the streak resets.
                    if (Convert.ToInt16((d - Convert.ToDateTime(strLastGame, CultureInfo.InvariantCulture)).Days, CultureInfo.InvariantCulture) == 1)
                    {
                        intDaysInARow++;
                    }
                    else if ((d - Convert.ToDateTime(strLastGame, CultureInfo.InvariantCulture)).Days > 1)
                    {
                        intDaysInARow = 1;
                    }

                }
                //save values.
                System.Console.WriteLine("Saving values");
                sharedDataService.SaveInt("DayStats", "DaysInRow", intDaysInARow);
                // Saved as date only in invariant MM/dd/yyyy so it parses back with the invariant
                // culture above, and the next comparison counts whole calendar days.
                sharedDataService.SaveString("DayStats", "LastGame", d.ToString("MM/dd/yyyy", CultureInfo.InvariantCulture));
                Check7Days(intDaysInARow);
            }
            catch
            {

            }
        }
        public static void UpdateTotalGames()
        {
            //update total games and overwrite value in phone storage.
            intTotalGames = intTotalGames + 1;
            sharedDataService.SaveInt("Scores", "TotalGames", intTotalGames);

        }

        //save challenges
        public static void SaveChallenges()
        {
            //save the challenges. challenges are not withheld during sessions, so can just overwrite
            string strLibrary = "Challenges";
            // The three bonus flags are written separately by SaveBonuses under their own keys in
            // this same file.
            sharedDataService.SaveBool(strLibrary, "FirstGame", boolCH_FirstGame);
            sharedDataService.SaveBool(strLibrary, "BTO", boolCH_BTO);
            sharedDataService.SaveBool(strLibrary, "7Days", boolCH_7Days);
            sharedDataService.SaveBool(strLibrary, "50G", boolCH_50G);
            sharedDataService.SaveBool(strLibrary, "100G", boolCH_100G);
            sharedDataService.SaveBool(strLibrary, "RedeemFirst", boolCH_RedeemFirst);
            sharedDataService.SaveBool(strLibrary, "RedeemCharity", boolCH_RedeemCharity);

        }

        //save shown status (with saveCH overwriting the correct value)
        public static void SaveChallengeBoxShown(string q)
        {
            // Stored in the same "Challenges" file as the challenge flags, so a suffix that forms
            // an existing key would overwrite it.
            string strKey = "shown" + q;
            sharedDataService.SaveBool("Challenges", strKey, true);
        }
        public static bool LoadChallengeBoxShown(string s)
        {
            string strKey = "shown" + s;
            return sharedDataService.GetBoolean("Challenges", strKey, false);
        }

        //save shown status for Leaderboard ranking boxes
        public static void SaveScoreBoxShown(int s)
        {
            // Kept in "Scores", separate from the "Challenges" entries above, so the same suffix
            // in both never collides.
            string strKey = "shown" + s.ToString();
            sharedDataService.SaveBool("Scores", strKey, true);
        }
        public static bool LoadScoreBoxShown(int s)
        {
            string strKey = "shown" + s.ToString();
            return sharedDataService.GetBoolean("Scores", strKey, false);
        }

        //save name
        public static void SaveName(string input)
        {
            //Validate Length
            if (input.Length > 0)
            {
                // An empty name becomes "Anonymous" here. A whitespace-only name becomes
                // "Anonymous" just below.
                strName = input;
            }
            else
            {
                strName = "Anonymous";
            }
            //Validate Blank
            if (String.IsNullOrWhiteSpace(strName))
            {
                strName = "Anonymous";
            }

            //Validate length
            if (strName.Length > 25)
            {
                // Truncation happens before newline removal, so a saved name can end up shorter
                // than 25 characters.
                strName = strName.Substring(0, 25);
            }

            //make sure there is no line break (return key)
            if (strName.Contains("\n"))
            {
                strName = strName.Replace("\n", string.Empty);
            }

            //save name to phone
            sharedDataService.SaveString("ID", "name", strName);

            // The ID is generated once, and changing the name later does not change it. The
            // yyMMddHHmmss suffix alone is 12 characters, so any generated ID passes this check. A
            // name "Sam" gives a 15-character ID. strUsername must be non-null before SaveName
            // runs. It keys this user's leaderboard, monthly, and diagnostics entries.
            if (GlobalVariables.strUsername.Length < 12)
            {
                GlobalVariables.strUsername = strName + DateTime.UtcNow.ToString("yyMMddHHmmss");
                sharedDataService.SaveString("ID", "uniqueID", GlobalVariables.strUsername);
            }
        }

        //Charm Saving and Loading
        public static void SaveCharms()
        {
            //overwrite existing Charm values
            sharedDataService.SaveInt("CharmStats", "TimeTurner", GlobalVariables.intCharms[0]);
            sharedDataService.SaveInt("CharmStats", "5050", GlobalVariables.intCharms[1]);
            sharedDataService.SaveInt("CharmStats", "Double", GlobalVariables.intCharms[2]);
        }

        //Save Points by day for tally of monthly score
        public static void SaveTodaysPoints(int points)
        {
            //save date in format yyMMdd
            string d = DateTime.UtcNow.ToString("yyMMdd", CultureInfo.InvariantCulture);
            // Points accumulate per UTC day under a yyMMdd key. Repeated games on one day add to
            // the same entry.
            int retrieved = sharedDataService.GetInt("MonthlyScores", d, 0);
            sharedDataService.SaveInt("MonthlyScores", d, retrieved + points);
            Console.WriteLine("Todays points so far: " + (retrieved + points).ToString());
        }
        public static int CalculateMonthlyPoints()
        {
            Console.WriteLine("Calculate Monthly Points called");
            List<string> keys = new List<string>();
            try
            {
                //Load all entries.
                int tally = 0;
                // The window is today plus the 29 previous UTC days (i = 0..29), read with the
                // same yyMMdd keys SaveTodaysPoints writes. Every day is read before the library
                // is wiped and the 30 values are written back, which drops older days. Any failure
                // returns 0, and then no monthly deposit is made.
                for (int i = 0; i < 30; i++)
                {
                    string dayLookup = DateTime.UtcNow.Subtract(TimeSpan.FromDays(i)).ToString("yyMMdd", CultureInfo.InvariantCulture);
                    int x = sharedDataService.GetInt("MonthlyScores", dayLookup, 0);
                    tally = tally + x;
                    keys.Add(dayLookup + "|" + x.ToString());

                }
                //delete all
                sharedDataService.DeleteEntireLibrary("MonthlyScores");

                //save only valid scores
                Console.WriteLine("iterating through last 30 days scores");
                foreach (string key in keys)
                {
                    string[] separatedStr = key.Split('|');
                    sharedDataService.SaveInt("MonthlyScores", separatedStr[0], Convert.ToInt32(separatedStr[1], CultureInfo.InvariantCulture));
                }
                Console.WriteLine("Monthly points: " + tally);
                return tally;
            }
            catch
            {
                Console.WriteLine("Calculate Monthly Points: Failed");
                return 0;
            }

        }


        //Shared DataService Methods

        public static void Log(string message)
        {
            sharedDataService.Log(message);
        }

        //Access Implementations for essential functions
        public static Dependencies.ISharedDataService sharedDataService = DependencyService.Get<Dependencies.ISharedDataService>();
        /// <summary>
        /// These fields and sharedDataService above are resolved once, when GlobalVariables is
        /// first touched. MainActivity.OnCreate's registrations must therefore run before any
        /// member here is used.
        /// </summary>
        public static Dependencies.ISharedFirebaseService sharedFirebaseService = DependencyService.Get<Dependencies.ISharedFirebaseService>();
        public static Dependencies.ISharedAdService sharedAdService = DependencyService.Get<Dependencies.ISharedAdService>();


    }
}
