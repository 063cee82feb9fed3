/*
 * Base class for the clickable sprite buttons. A press and a release each toggle is_pressed, play
 * the attached AudioSource and swap the sprite. Starting from false, the press shows button_down
 * and the release shows button_up again. Subclasses declare their own OnMouseDown and OnMouseUp,
 * and each of these calls ClickAction before doing its own action.
 */
using UnityEngine;

public class ButtonAction : MonoBehaviour
{

    private SpriteRenderer SpriteRend;
    public Sprite button_up;
    public Sprite button_down;

    private AudioSource pressedSound;

    //Es usado en sus clases hijas
    protected bool is_pressed;
    public ButtonAction() { }

    private void Awake()
    {
        pressedSound = gameObject.GetComponent<AudioSource>();
        SpriteRend = GetComponent<SpriteRenderer>();
    }
    void Start()
    {
        
    }

    protected void SetSprite()
    {
        SpriteRend = GetComponent<SpriteRenderer>();
        SpriteRend.sprite = is_pressed ? button_down : button_up;
    }

    protected virtual void ClickAction()
    {
        is_pressed = !is_pressed;

        pressedSound.Play();

        SetSprite();
    }

    void OnMouseDown()
    {
        ClickAction();
    }
    void OnMouseUp()
    {
        ClickAction();

    }

    private void StartAction()
    {
        
    }
}
