/*
 * Gives the shared press feedback, then on release opens the Google Play Games achievements screen
 * if the local user is authenticated.
 */
using UnityEngine;

public class ButtonAchievement :ButtonAction
{
    public ButtonAchievement() { }
    void OnMouseDown()
    {
        ClickAction();
    }
    void OnMouseUp()
    {
        ClickAction();

        if (Social.localUser.authenticated)
        {
            ((GooglePlayGames.PlayGamesPlatform)Social.Active).ShowAchievementsUI();
        }
    }
}
