using UnityEngine;

public class ButtonYes : ButtonAction
{
    public GameObject root;

    public ButtonYes() { }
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

        //Actualizo el valor del screencontroller para saber que la siguiente pantalla es el menu principal
        GameData.instance.screencontroller.SetScreenEnum = ScreenEnum.MENU_PRINCIPAL;
        
        // Switches to the menu through a transition, which also resumes time if paused.
        GameData.instance.screencontroller.StartTransition();

    }

}
