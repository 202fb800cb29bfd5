/*
 * Keeps one persistent object that runs a single registered callback when Escape is pressed and
 * FadeManager is not fading. Screens register the callback with SetBackKeyAction and clear it with
 * RemoveBackKeyAction.
 */
using UnityEngine;
using UnityEngine.Events;

public class BackKey : SingletonMonoBehaviour<BackKey>
{
    private UnityAction m_BackKeyAction;

    void Awake()
    {
        if (this != Instance)
        {
            Destroy(this.gameObject);
            return;
        }

        DontDestroyOnLoad(this.gameObject);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape) && !FadeManager.Instance.isFading && m_BackKeyAction != null)
        {
            m_BackKeyAction.Invoke();
        }
    }

    public void SetBackKeyAction(UnityAction _action)
    {
        // Replaces any earlier action, because only one slot exists.
        m_BackKeyAction = _action;
    }

    public void RemoveBackKeyAction()
    {
        m_BackKeyAction = null;
    }
}
