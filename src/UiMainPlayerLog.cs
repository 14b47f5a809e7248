using UnityEngine;
using UnityEngine.UI;

//プレイヤーへのログ表示
public class UiMainPlayerLog : MonoBehaviour
{
    public static UiMainPlayerLog I { get; private set; }

    [SerializeField]
    private Text m_LogText;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public void SetLog(string _text)
    {
        m_LogText.text = _text;
        Debug.Log("Log: " + _text);
    }
}
