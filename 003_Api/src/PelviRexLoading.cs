/*
 * Shows a loading object and hides it about ten seconds later if nothing hides it first. A
 * System.Timers.Timer counts one-second ticks off the main thread, and Update deactivates the
 * object on the main thread.
 */
using System.Threading;
using UnityEngine;

public class PelviRexLoading : MonoBehaviour
{
    private System.Timers.Timer _timer;
    bool isShow = false;
    int timeHiden = 0;
    void Start()
    {
    }

    public void hiddenLoading()
    {
        if (_timer != null)
        {
            _timer.Enabled = false;
            _timer = null;
        }
        gameObject.SetActive(false);
    }

    public void showLoading()
    {
        gameObject.SetActive(true);
        // Resetting the count restarts the ten-second window on every show.
        timeHiden = 0;
        isShow = true;
        if (_timer != null)
            _timer.Enabled = false;
        _timer = new System.Timers.Timer(1000);
        _timer.Elapsed += _timer_Elapsed; 
        _timer.Enabled = true;
    }

    void _timer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
    {
        timeHiden++;
        // On the tenth tick, timeHiden becomes 10 and the timer stops itself. Update then sees the
        // count and hides the object.
        if (timeHiden > 9)
        {
            ((System.Timers.Timer)sender).Enabled = false;
            _timer = null;
        }
    }
    // Update is called once per frame
    void Update()
    {
        if (timeHiden > 9)
        {
            gameObject.SetActive(false);
        }
    }
}
