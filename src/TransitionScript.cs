using UnityEngine;

public class TransitionScript : MonoBehaviour
{


    public TransitionScript()
    {

    }

    //Llamar cuando la transicion tenga un fade completo
    private void MiddleTransition()
    {
        GameData.instance.screencontroller.ChangeScreen();

    }

    /// <summary>
    /// Called at the end so the overlay is switched off and no longer slows the game.
    /// </summary>
    private void FinishTransition()
    {
        GameData.instance.screencontroller.DesactiveTransition();
    }
}
