using UnityEngine;

public class ButtonReplay : ButtonAction
{
    public GameObject root;

    public ButtonReplay() { }
    void OnMouseDown()
    {
        ClickAction();
    }
    void OnMouseUp()
    {
        ClickAction();

        //Actualizo el valor del screencontroller para saber que la siguiente pantalla es el juego
        GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.GAME;
        GameData.instance.screencontroller.StartTransition();
        // The player is reset as the transition starts, before the swap to the game screen.
        GameData.instance.playerData.ResetPlayer();

    }

}
