/*
 * Abstracts a game-services back end for leaderboards and achievements; sign-in, score posting and
 * unlocking each raise an event carrying a bool, and IsSignedIn reports the current sign-in state.
 */
using UnityEngine;
using LORDAVIO.Ads.API;

namespace LordaRel {
  public interface IPlayService {
    event System.Action<bool> OnSignIn;
    event System.Action<bool> OnPostScore;
    event System.Action<bool> OnUnlockAchievement;
    void Initialize(Play playObject);
    void SignIn();
    bool IsSignedIn();
    void ShowLeaderboadUI(string leaderboard);
    void ShowLeaderboadsUI();
    void PostScore(string leaderboard, long score);
    void UnlockAchievement(string achievement);
    void ShowAchievementsUI();
  }
}
