/*
 * Runs a UnityEvent or UnityAction after a given number of seconds by starting a coroutine on this
 * single scene-persistent object, so pending calls are not cut off when a scene unloads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.Events;

public class DelayManager : SingletonMonoBehaviour<DelayManager>
{
    public void Awake()
    {
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    public void Delay(UnityEvent _act, float _time)
    {
        StartCoroutine(Wait(_act, _time));
    }

    public void Delay(UnityAction _act, float _time)
    {
        StartCoroutine(Wait(_act, _time));
    }

    IEnumerator Wait(UnityEvent _act, float _time)
    {
        // WaitForSeconds counts scaled time, so a Time.timeScale of 0 holds the call back.
        yield return new WaitForSeconds(_time);

        _act.Invoke();
    }

    IEnumerator Wait(UnityAction _act, float _time)
    {
        yield return new WaitForSeconds(_time);

        _act.Invoke();
    }
}
