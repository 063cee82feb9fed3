/*
 * Each physics step copies the screen controller's started flag into the animator's InicioPartida
 * bool, and hides the tutorial once the score reaches 500.
 */
using UnityEngine;

public class TutorialController : MonoBehaviour
{

    Animator animator;
    public TutorialController() { }
    private void Awake()
    {
        animator = gameObject.GetComponent<Animator>();
    }
    void FixedUpdate()
    {
        animator.SetBool("InicioPartida", GameData.instance.screencontroller.PartidaIniciada);
        if (GameData.instance.playerData.score >= 500)
        {
            GameData.instance.screencontroller.FinishTutorial();
        }
    }
}
