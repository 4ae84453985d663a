/*
 * Declares, nested inside Dependencies, the three service contracts the shared code uses for
 * platform work: ads, local key-value storage with sound and logging, and Firebase leaderboard and
 * offer calls. GlobalVariables resolves each one through DependencyService.Get in static field
 * initializers and routes its storage, music and logging calls through them.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace mauiNET8PsychicMiniGames
{
    public class Dependencies
    {
        public interface ISharedAdService
        {
            /// <summary>
            /// Each event carries a bool argument. Callers subscribe to learn when an ad has loaded
            /// or closed, or when a reward has been granted.
            /// </summary>
            event EventHandler<bool> InterstitialAdLoaded;
            event EventHandler<bool> InterstitialAdClosed;
            event EventHandler<bool> RewardedAdLoaded;
            event EventHandler<bool> RewardedAdClosed;
            event EventHandler<bool> RewardedAdRewardGranted;
            event EventHandler<bool> AdInitComplete;
            bool IsInterstitialLoaded();
            void LoadBanner();
            void CallInterstitial();
            void ShowInterstitial();
            void CallRewarded();
            void ShowRewarded();
            void RequestTrackingPermission();
        }
        public interface ISharedDataService
        {

            //isolated storage features
            int GetInt(string library, string key, int defaultValue);
            string GetString(string library, string key, string defaultValue);
            bool GetBoolean(string library, string key, bool defaultValue);
            void SaveString(string library, string key, string value);
            void SaveInt(string library, string key, int value);
            void SaveBool(string library, string key, bool value);
            void DeleteEntry(string library, string key);
            /// <summary>
            /// CalculateMonthlyPoints uses this to wipe "MonthlyScores" before rewriting the last
            /// 30 days' entries.
            /// </summary>
            void DeleteEntireLibrary(string library);


            //sounds
            void LoadSounds();
            /// <summary>
            /// sound is an integer id. GlobalVariables holds such ids in fields like
            /// mediaButtonClick and FXReward.
            /// </summary>
            void PlaySound(int sound, float volume);
            void StopBGMusic();
            void PlayBGMusic();
            void InitBGMusic(bool inGame);
            void RequestRating();

            void Log(string message);

            //Method names must all be public because they are to be called from other classes

        }
        public interface ISharedFirebaseService
        {
            Task<bool> LoginUser();
            Task<bool> RetrieveLeaderboardAsync(bool boolFromLBPage);
            Task RetrieveMonthlyLBAsync();
            Task UpdateLeaderboardModeAsync();
            Task GetLowestLeaderboardScore(List<KeyValuePair<string, int>> list);
            Task GetLowestMonthlyLBScore(List<KeyValuePair<string, int>> list);
            Task DepositHighScore(int intPoints, string strName, string uniqueID);
            Task DepositMonthlyScore(int intPoints, string strName, string uniqueID, string dayPosted);
            Task CleanUpLeaderboard(int limit);
            Task<bool> SubmitDiagnosticReport(string report);
            Task<bool> ReportError(string method, string error);
            Task<bool> PopulateCodeList(int codeType);
            Task<int> CheckBonusCode(string code);
            void RedeemPoints(int cause, string deposit);
            void DepositAdminOffer (string strOfferType, string now);
            Task<bool> CheckOffers(DateTime now);

        }
    }
}
