/*
 * A countdown that survives scene loads. The caller sets Timer to a number of seconds and calls
 * StartTicker; the coroutine lowers it once per second and fires OnCompleted when it reaches zero
 * or below.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class TickerController : MonoBehaviour
{
    int _timer = 0;
    public UnityEvent OnCompleted = new UnityEvent();

    void Awake()
    {
        // Keeps this object, and any running countdown, alive across scene loads.
        DontDestroyOnLoad(this.gameObject);
    }

    public int Timer
    {
        get
        {
            return _timer;
        }
        set
        {
            _timer = value;
        }
    }

    void OnSceneWasLoaded(int scene)
    {
        
    }

    public void StartTicker()
    {
        StartCoroutine(Ticker());
    }

    /// <summary>
    /// With Timer 3, OnCompleted fires after about 3 seconds. With 0 or less, the loop is skipped
    /// and it fires during the StartTicker call itself.
    /// </summary>
    IEnumerator Ticker()
    {
        while (_timer > 0)
        {
            yield return new WaitForSeconds(1f);
            _timer--;
        }
        OnCompleted.Invoke();
    }
}
