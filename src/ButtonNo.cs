/*
 * On release, after the shared press feedback, closes the popup by turning off the screen
 * controller's popup camera directly.
 */
using UnityEngine;

public class ButtonNo : ButtonAction
{
    public ButtonGoMenuPause popUp_pause;
    public ButtonNo() { }
    void Start()
    {

    }
    void OnMouseDown()
    {
        ClickAction();
    }
    void OnMouseUp()
    {
        ClickAction();
        GameData.instance.screencontroller.Popup_Camera.SetActive(false);
    }

}
