/*
 * Pauses and resumes the game by setting Time.timeScale to 0 or 1; isPaused changes only when the
 * scale actually changes.
 */
using UnityEngine;

public class TimeController : MonoBehaviour
{
    private bool _isPaused;

    public void TimeControlPause()
    {
        if (Time.timeScale != 0)
        {
            Time.timeScale = 0;
            _isPaused = true;
        }
    }

    public void TimeControlUnPause()
    {
        if (Time.timeScale != 1)
        {
            Time.timeScale = 1;
            _isPaused = false;
        }
    }

    public bool isPaused { get => _isPaused; }


}
