// Stand-in for the platform's game services (not a real back end): sign-in always succeeds, and
// leaderboard and achievement calls print and report success.
using System;
using LordaRel;
using UnityEngine;

public class PlayService : IPlayService {
    private bool signedIn;

    public event Action<bool> OnSignIn;
    public event Action<bool> OnPostScore;
    public event Action<bool> OnUnlockAchievement;

    public void Initialize(Play playObject) { }

    public void SignIn() {
        signedIn = true;
        if (OnSignIn != null) OnSignIn(true);
    }

    public bool IsSignedIn() { return signedIn; }

    public void ShowLeaderboadUI(string leaderboard) { Debug.Log("PlayService: leaderboard " + leaderboard); }

    public void ShowLeaderboadsUI() { Debug.Log("PlayService: leaderboards"); }

    public void PostScore(string leaderboard, long score) {
        Debug.Log("PlayService: score " + score + " to " + leaderboard);
        if (OnPostScore != null) OnPostScore(true);
    }

    public void UnlockAchievement(string achievement) {
        Debug.Log("PlayService: achievement " + achievement);
        if (OnUnlockAchievement != null) OnUnlockAchievement(true);
    }

    public void ShowAchievementsUI() { Debug.Log("PlayService: achievements"); }
}
