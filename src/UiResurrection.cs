using UnityEngine;

/// <summary>
/// Asked after a miss: carry on (back to Gaming) or give up (to the result).
/// </summary>
public class UiResurrection : MonoBehaviour
{
    public static UiResurrection I { get; private set; }

    [SerializeField]
    private GameObject m_PanelObj;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    public void OpenPanel()
    {
        SoundMgr.I.PlaySe(SeType.OpenPanel);
        m_PanelObj.SetActive(true);
    }

    //続ける
    public void PushContinue()
    {
        if (!MainFlow.I.IsCurrentState(MainFlow.State.WcallResurrect))
        {
            return;
        }
        SoundMgr.I.PlaySe(SeType.Button_Act);
        m_PanelObj.SetActive(false);
        MainFlow.I.ChangeState(MainFlow.State.Gaming);
    }

    //諦める
    public void PushGiveUp()
    {
        if (!MainFlow.I.IsCurrentState(MainFlow.State.WcallResurrect))
        {
            return;
        }
        SoundMgr.I.PlaySe(SeType.Button_Cancel);
        m_PanelObj.SetActive(false);
        MainFlow.I.ChangeState(MainFlow.State.Result);
    }
}
