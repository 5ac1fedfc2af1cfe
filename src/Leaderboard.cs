/*
 * Signs the player in to Google Play Games through Unity's Social API, reports scores and opens
 * the leaderboard and achievement screens. Awake stores the instance and starts a sign-in unless
 * the static flag shows an attempt has already finished. ReportScore sends a score only while the
 * local user is signed in. ShowLeaderboard signs in first when needed and opens the UI only if
 * that sign-in succeeds.
 */
using UnityEngine;
using UnityEngine.UI;
using GooglePlayGames; 

public class Leaderboard : MonoBehaviour
{
    public static Leaderboard instance{get ;private set ;}
    /// <summary>
    /// Set true when any sign-in attempt finishes, whether it succeeded or failed, so a later Awake
    /// does not start another one.
    /// </summary>
    private static bool autherticated = false;
	
	public const string LEVEL_TAOTAL_SCORE = "YOUR_LEVEL_TOTAL_SCORE_LEADERBOARD_ID";
    public const string ENDLESS_BEST_SCORE = "YOUR_ENDLESS_BEST_SCORE_LEADERBOARD_ID";
    void Awake(){
        instance = this;

        if(!autherticated)
        {
            AuthenticateToGameCenter(new AuthenticateCallBack(SocialAuthenticateCheckLeaderboard));
        }
	}

	

    public void AndroidShowToast(string toast)
    {
    }

    public void AuthenticateToGameCenter(AuthenticateCallBack callBack)
    {
        Debug.Log("--AuthenticateToGameCenter");
        //android
        PlayGamesPlatform.DebugLogEnabled = true;
        // Activate makes Play Games the active Social platform, so the Social calls below go to
        // it.
        PlayGamesPlatform.Activate();

        // When the user is already signed in, nothing happens and the flag is left as it is.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success)=>{
                autherticated = true;
                if (success)
                {
                    Debug.Log("Login Sucess"); 
                }
                else
                {
                    Debug.Log("Login failed");
                } 
            });
        }
    }

    private void SocialAuthenticateCheckLeaderboard(bool success)
    {
        if(success) 
        {
        }
    }
	
    public void ReportScore(long score, string leaderboardID){
        Debug.Log("--report score");
        // A score reported while signed out is dropped, with no retry.
        if (Social.localUser.authenticated)
        {
            Social.ReportScore(score, leaderboardID, (bool success)=>{
                if(success) 
                {
                    Debug.Log("report score success!");
                }
                else
                {
                    Debug.Log("report score fail!");
                }
            });
        }
    }

	
    public void ShowLeaderboard()
    {
        Debug.Log("--show leaderboard");
        AndroidShowToast("show leaderboard!");
        
        // When not signed in, the leaderboard opens only after the sign-in callback reports
        // success.
        if (!Social.localUser.authenticated)
        {
            Social.localUser.Authenticate((bool success)=>{ 
                autherticated = true;
                if (success)
                {
                    Debug.Log("Login Sucess"); 
                    Social.ShowLeaderboardUI();
                }
                else
                {
                    Debug.Log("Login failed");
                } 
            });
        }
        else
        {
            Social.ShowLeaderboardUI();
        }
    }

    public void ShowAchievement()
    {
        AndroidShowToast("show achievement!");
        Social.ShowAchievementsUI();
    }

}
