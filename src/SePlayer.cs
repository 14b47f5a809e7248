/// <summary>
/// Plays the chosen sound effect through SoundMgr when PlaySe is called; volume and pitch stay 1
/// unless their flags draw them from 0.6–1 and 0.8–1.2, and SeType.None plays nothing.
/// </summary>
public class SePlayer : UnityEngine.MonoBehaviour {
    [UnityEngine.SerializeField]
    private SeType m_SeType;
    [UnityEngine.SerializeField]
    private bool m_RandmoPitch;
    [UnityEngine.SerializeField]
    private bool m_RandomVol;

    public void PlaySe() {
        if (m_SeType != SeType.None) {
            float vol = 1f;
            float pitch = 1f;
            if (m_RandomVol) {
                vol = UnityEngine.Random.Range(0.6f, 1f);
            }
            if (m_RandmoPitch) {
                pitch = UnityEngine.Random.Range(0.8f, 1.2f);
            }
            SoundMgr.I.PlaySe(m_SeType, vol, pitch, 0f);
        }
    }
}
