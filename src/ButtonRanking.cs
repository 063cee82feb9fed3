/*
 * On release, if the local user is authenticated, opens the Google Play Games leaderboard screen
 * for the given leaderboard id.
 */
using UnityEngine;

public class ButtonRanking : ButtonAction
{

    public ButtonRanking() { }
    void OnMouseDown()
    {
        ClickAction();
    }
    void OnMouseUp()
    {
        ClickAction();

        if (Social.localUser.authenticated)
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowLeaderboardUI("LEADERBOARD_ID_ARCADE");
        }
    }
}
