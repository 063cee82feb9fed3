using UnityEngine;

public class ButtonGoMenuEnd : ButtonAction
{
    public ButtonGoMenuEnd() { }
    void OnMouseDown()
    {
        ClickAction();
    }
    void OnMouseUp()
    {
        // The press is undone first, then the menu screen is chosen before the transition reads
        // it.
        Debug.Log("On mous UP");
        ClickAction();

        //Lo cambio para pasarme a Menu
        GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.MENU_PRINCIPAL;

        //Inicio la transition
        GameData.instance.screencontroller.StartTransition();
    }
}
