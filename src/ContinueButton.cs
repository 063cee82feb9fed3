/*
 * Resumes play on press: restores a time scale of 1 and switches straight to the GAME screen
 * without a transition.
 */
using UnityEngine;

public class ContinueButton : MonoBehaviour
{
    public ContinueButton()
    {
        
    }
    void OnMouseDown()
    {
        GameData.instance.timeController.TimeControlUnPause();
        GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.GAME;
        GameData.instance.screencontroller.ChangeScreen();
    }
}
