using UnityEngine;

public class ButtonGoMenuPause : ButtonAction
{
    public ButtonGoMenuPause() { }
    // Start is called before the first frame update
    void Start()
    {
        
    }
    void OnMouseDown()
    {
        ClickAction();
    }
    /// <summary>
    /// The popup is shown at once, with no transition.
    /// </summary>
    void OnMouseUp()
    {
        ClickAction();

        //Lo cambio para pasarme a Popup
        GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.POPUP;

        //Cambio la pantalla
        GameData.instance.screencontroller.ChangeScreen();
    }
}
