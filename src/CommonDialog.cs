/*
 * Runs a first-in, first-out queue of messages, each paired with its display time, on one panel.
 * The panel's active state shows whether a message is up. AddText starts display only while the
 * panel is hidden. After that, Update counts each message down and calls ShowNext, which hides the
 * panel once the queue is empty. For example, AddText("A", 2) then AddText("B", 1) shows A for two
 * seconds, then B for one, then hides.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows messages one after another, each for its own time (unscaled).
/// </summary>
public class CommonDialog : MonoBehaviour
{
    public static CommonDialog I { get; private set; }

    [SerializeField]
    private GameObject m_PanelObj;
    [SerializeField]
    private Text m_Text;

    private Queue<KeyValuePair<string, float>> m_Queue = new Queue<KeyValuePair<string, float>>();
    private float m_Timer;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
        DontDestroyOnLoad(gameObject);
    }

    public void AddText(string _text, float _time)
    {
        m_Queue.Enqueue(new KeyValuePair<string, float>(_text, _time));
        if (!m_PanelObj.activeSelf)
        {
            ShowNext();
        }
    }

    private void ShowNext()
    {
        if (m_Queue.Count == 0)
        {
            m_PanelObj.SetActive(false);
            return;
        }
        KeyValuePair<string, float> next = m_Queue.Dequeue();
        m_Text.text = next.Key;
        // A time of 0 or less still shows the text until the next Update replaces or hides it.
        m_Timer = next.Value;
        m_PanelObj.SetActive(true);
        Debug.Log("Dialog: " + next.Key);
    }

    private void Update()
    {
        if (!m_PanelObj.activeSelf)
        {
            return;
        }
        m_Timer -= Time.unscaledDeltaTime;
        if (m_Timer <= 0f)
        {
            ShowNext();
        }
    }
}
