using UnityEngine;
using System.Collections;

public class Timer : MonoBehaviour
{
    public delegate void Func(Timer target);
    int counter;
    bool _pause;
    int waiting;
    int count;
    int timeMS;
    public Func timerHendler;

    public void newTimer(int _count, int _timeMS)
    {
        counter = 0;
        count = _count;
        timeMS = _timeMS;
    }

    public void start()
    {
        // A pause or stop with no run waiting is left for no run to clear, so start clears it.
        if (waiting == 0)
            _pause = false;
        if (counter < count)
        {
            StartCoroutine(WaitAndCall(count, timeMS));
        }
    }
    public void stop()
    {
        // Setting counter to 1 keeps one pending run from starting another, and that run undoes it
        // to 0; with none waiting it is 0 at once. Clearing _pause is left to that run, or to start
        // when none waits.
        counter = waiting > 0 ? 1 : 0;
        _pause = true;
        
    }
    /// <summary>
    /// Each run counts itself before waiting, so a paused run undoes its count in the else branch
    /// and the timer can be resumed with start.
    /// </summary>
    IEnumerator WaitAndCall(int count, int timeMS)
    {
        
        counter++;
        waiting++;
        yield return new WaitForSeconds(timeMS / 1000f);
        waiting--;
        if (!_pause)
        {
            timerHendler(this);
            if (counter < count)
            {
                StartCoroutine(WaitAndCall(count, timeMS));
            }
        }
        else
        {
            counter--;
            _pause = false;
        }
    }
    public void pause()
    {
        _pause = true;
    }

}
