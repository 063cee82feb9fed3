/*
 * On release, gives the shared press feedback, sets the next screen to GAME and starts the screen
 * transition, which changes the screen partway through. Both mouse events are logged.
 */
using UnityEngine;

public class ButtonPlay : ButtonAction
{
    public GameObject play_screen;
    public AudioSource onGameBso;
    public AudioSource menuSound;
    public GameObject root;

    public ButtonPlay() { }

    void Start()
    {
    }
    void OnMouseDown()
    {
        ClickAction();
        Debug.Log("Button Down PLAY");
    }
    void OnMouseUp()
    {
        ClickAction();
        Debug.Log("Button UP PLAY");
        GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.GAME;
        GameData.instance.screencontroller.StartTransition();
    }
}
