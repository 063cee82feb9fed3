/*
 * Switches between the game's screens by turning camera GameObjects on and off. Callers first set
 * SetScreenEnum, then call either ChangeScreen directly or StartTransition, which unpauses time
 * and shows the transition camera. TransitionScript later calls ChangeScreen in the middle of the
 * transition and DesactiveTransition at its end. PartidaIniciada records that the tutorial has
 * started play, and TutorialController reads it.
 */
using UnityEngine;

public enum ScreenEnum
{
    MENU_PRINCIPAL,
    GAME,
    PAUSA,
    PUNTUATION,
    POPUP,
    CLOSET,
    TUTORIAL,
    FINAL_TUTORIAL
}
public class ScreenController : MonoBehaviour
{
    //Defino las cameras
    public GameObject Main_Camera;
    public GameObject GameScreen;
    public GameObject Menu_Camera;
    public GameObject Pause_Camera;
    public GameObject PuntuationMenu_Camera;
    public GameObject Transition_Camera;
    public GameObject Popup_Camera;
    public GameObject Closet_Camera;
    public GameObject Tutorial_Camera;

    bool _partidaIniciada;

    //transition
    public bool _transitionStarted;
    private ScreenEnum _ScreenEnum;


    public ScreenEnum SetScreenEnum
    {
        set { _ScreenEnum = value; }
    }
    //Start Transicion
    public void StartTransition()
    {

        // Restores a time scale of 1 so the transition does not run at time scale 0.
        GameData.instance.timeController.TimeControlUnPause();
        _transitionStarted = true;
        Transition_Camera.SetActive(true);

        Debug.Log("transition");
    }

    //Cambio de Pantalla
    public void ChangeScreen()
    {


        // TUTORIAL and FINAL_TUTORIAL have no case, so with either of them ChangeScreen does
        // nothing.
        switch (_ScreenEnum)
        {
            case ScreenEnum.MENU_PRINCIPAL:
                Debug.Log("changeScreen");
                Closet_Camera.SetActive(false);
                Popup_Camera.SetActive(false);
                Pause_Camera.SetActive(false);
                PuntuationMenu_Camera.SetActive(false);
                GameScreen.SetActive(false);
                // Going back to the menu resets the player and moves the game camera through
                // Follow.Move before the menu camera is shown.
                GameData.instance.playerData.ResetPlayer();
                GameData.instance.gameCamera.GetComponent<Follow>().Move();
                Menu_Camera.SetActive(true);
            break;
            case ScreenEnum.GAME:
                Debug.Log("changeScreen GAME");
                Popup_Camera.SetActive(false);
                Pause_Camera.SetActive(false);
                PuntuationMenu_Camera.SetActive(false);
                Menu_Camera.SetActive(false);
                Main_Camera.SetActive(true);
                GameScreen.SetActive(true);
                break;
            // PAUSA, POPUP, PUNTUATION and CLOSET only turn their own camera on, over whatever is
            // already active; PAUSA also stops time.
            case ScreenEnum.PAUSA:
                Pause_Camera.SetActive(true);
                GameData.instance.timeController.TimeControlPause();
                break;
            case ScreenEnum.POPUP:
                Debug.Log("changeScreen POPUP");
                Popup_Camera.SetActive(true);
                break;
            case ScreenEnum.PUNTUATION:
                Debug.Log("changeScreen PUNTUATION");
                PuntuationMenu_Camera.SetActive(true);
                break;
            case ScreenEnum.CLOSET:
                Closet_Camera.SetActive(true);
                break;
        }

    }

    public void DesactiveTransition()
    {
        //Desactivo el gameobject para que deje de relentizar
        Transition_Camera.SetActive(false);
        _transitionStarted = false;
        
    }

    public void ShowTutorial()
    {
        Tutorial_Camera.SetActive(true);
    }
    public void StartTutorial()
    {
        // Hides the tutorial's first child and marks the match as started.
        Tutorial_Camera.transform.GetChild(0).gameObject.SetActive(false);

        _partidaIniciada = true;
    }
    public void FinishTutorial()
    {
        Tutorial_Camera.SetActive(false);
    }
    public bool PartidaIniciada
    {
        get { return _partidaIniciada; }
        set { _partidaIniciada = value; }
    }
}
