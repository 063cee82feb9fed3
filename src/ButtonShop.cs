/*
 * On release, sets the next screen to CLOSET and starts the transition, which will show the closet
 * camera.
 */
using UnityEngine;

public class ButtonShop : ButtonAction
{
    public ButtonShop() { }

    void OnMouseDown()
    {
        ClickAction();
    }
    void OnMouseUp()
    {
        ClickAction();
        GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.CLOSET;
        GameData.instance.screencontroller.StartTransition();
    }
}
