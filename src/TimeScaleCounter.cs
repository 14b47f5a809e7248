/// <summary>
/// Shows Time.timeScale in the Text on the same object and rewrites it only when the value changes;
/// without a Text, the component removes itself in Start.
/// </summary>
public class TimeScaleCounter : UnityEngine.MonoBehaviour {
    private UnityEngine.UI.Text m_CounterText;
    private float m_preCount;

    private void Start() {
        m_CounterText = GetComponent<UnityEngine.UI.Text>();
        if (!m_CounterText) {
            Destroy(this);
        }
    }

    private void Update() {
        if (!m_CounterText) {
            return;
        }
        float timeScale = UnityEngine.Time.timeScale;
        if (timeScale != m_preCount) {
            m_preCount = timeScale;
            m_CounterText.text = m_preCount.ToString();
        }
    }
}
