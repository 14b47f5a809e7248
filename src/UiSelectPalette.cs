/*
 * Lets the player pick the dock's color palette from the palettes they own and buy a random
 * unowned one for cash. SetSelectPalette builds one button per owned palette under
 * m_PaletteButtonParent and moves the selection sign. It uses m_PaletteButtonBase both as the
 * first button and as the template for clones, and hides the buy button once the button count
 * reaches the palette count. PushBuyButton and ChangeDockColor only act in Wait, and both store
 * the choice in GameArchive and call DockFlow.ChangeDockColor. A purchase also saves the owned
 * list, takes the cost and rebuilds the buttons.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class UiSelectPalette : StateObjectBase<UiSelectPalette, UiSelectPalette.State>
{
    [SerializeField]
    private Transform m_MainPanel;
    [SerializeField]
    private Image m_CancelImage;

    [SerializeField]
    private Text m_CostText;

    [SerializeField]
    private Transform m_PaletteButtonParent;
    [SerializeField]
    private GameObject m_PaletteButtonBase;
    [SerializeField]
    private GameObject m_BuyButtonObj;

    /// <summary>
    /// Selection marker that SetSign reparents onto whichever button is current.
    /// </summary>
    [SerializeField]
    private Transform m_CurrentSign;

    /// <summary>
    /// Button that receives the sign when CurrentSelectPalatte is -1.
    /// </summary>
    [SerializeField]
    private Transform m_DefaultButtonTransf;

    [SerializeField]
    private RectTransform m_ContentsRect;

    /// <summary>
    /// Cost of one purchase, fetched in SetSelectPalette and compared with cash by
    /// ChangeCostTextColor and PushBuyButton.
    /// </summary>
    private int m_Cost;

    public enum State
    {
        None,
        Wait,
    }

    // シングルトンとしての実装
    public static UiSelectPalette I
    {
        get;
        private set;
    }

    private void Awake()
    {
        if (I != null)
        {
            GameObject.Destroy(gameObject);
            return;
        }

        I = this;
    }

    // Use this for initialization
    void Start()
    {
        stateList.Add(new StatePaletteNone(this));
        stateList.Add(new StatePaletteWait(this));

        stateMachine = new StateMachine<UiSelectPalette>();

        SetSelectPalette();

        ChangeState(State.None);
    }

    public void OpenPanel()
    {
        if (!IsCurrentState(State.None))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.OpenPanel, 1.0f, 1.0f);

        // The list's scroll position is reset both when the panel is shown and again when the fade
        // completes.
        m_ContentsRect.anchoredPosition = Vector2.zero;
        m_MainPanel.localScale = Vector3.one;

        DockFlow.I.m_DockPanelFade.FadeOut(0.8f, () =>
        {
            m_ContentsRect.anchoredPosition = Vector2.zero;
            m_CancelImage.raycastTarget = true;
            m_CancelImage.enabled = true;

            ChangeState(State.Wait);

        }, 0.5f);
    }

    public void ClosePanel()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        ChangeState(State.None);
        SoundMgr.I.PlaySe(SeType.Button_Cancel, 1.0f, 1.0f);

        m_CancelImage.raycastTarget = false;
        m_CancelImage.enabled = false;

        DockFlow.I.m_DockPanelFade.FadeIn(0.5f, () =>
        {
            m_MainPanel.localScale = Vector3.zero;
            DockFlow.I.ChangeState(DockFlow.State.Wait);
        });
    }

    private void SetSelectPalette()
    {
        m_Cost = CommonDefine.GetCostBuyPalette();
        m_CostText.text = "x " + m_Cost;
        ChangeCostTextColor();

        // Existing buttons are counted from the parent's children, and owned indices up to this
        // count are skipped instead of cloned. For example, with three children buttonCount is 1,
        // so entry 0 only reconfigures the base button, entry 1 is skipped, and entry 2 onward
        // gets clones.
        int buttonCount = m_PaletteButtonParent.childCount - 2;

        if (buttonCount >= GameArchive.I.m_PaletteArray.Length)
        {
            m_BuyButtonObj.SetActive(false);
        }

        for (int i = 0; i < LocalDataMgr.I.m_HavePaletteData.m_HavePalette.Count; i++)
        {
            if (i <= buttonCount)
            {
                // Index 0 reuses the base button itself rather than a clone, and it is recolored
                // and activated.
                if (i == 0)
                {
                    PaletteButton pButton = m_PaletteButtonBase.GetComponent<PaletteButton>();

                    pButton.SetColor(LocalDataMgr.I.m_HavePaletteData.m_HavePalette[i]);

                    m_PaletteButtonBase.SetActive(true);

                    if (LocalDataMgr.I.m_HavePaletteData.m_HavePalette[i] == GameArchive.I.CurrentSelectPalatte)
                    {
                        SetSign(m_PaletteButtonBase.transform);
                    }
                    continue;
                }
                else
                {
                    continue;
                }
            }

            // Clones are created with worldPositionStays false, so they keep the template's local
            // layout under the parent. A clone without a PaletteButton component is destroyed and
            // skipped.
            GameObject paletteButtonClone = Instantiate(m_PaletteButtonBase, m_PaletteButtonParent, false);
            PaletteButton paletteButton = paletteButtonClone.GetComponent<PaletteButton>();

            if (paletteButton != null)
            {
                paletteButton.SetColor(LocalDataMgr.I.m_HavePaletteData.m_HavePalette[i]);

                if (LocalDataMgr.I.m_HavePaletteData.m_HavePalette[i] == GameArchive.I.CurrentSelectPalatte)
                {
                    SetSign(paletteButtonClone.transform);
                }
            }
            else
            {
                Destroy(paletteButtonClone);
                continue;
            }
        }

        // Runs after the loop, so for -1 the sign moves to the default button. Otherwise it stays
        // on the owned button that matched the selection.
        if (GameArchive.I.CurrentSelectPalatte == -1)
        {
            SetSign(m_DefaultButtonTransf);
        }

        // Recounted after cloning, now minus one instead of two, to hide the buy button once the
        // buttons cover the palette array.
        buttonCount = m_PaletteButtonParent.childCount - 1;

        if (buttonCount >= GameArchive.I.m_PaletteArray.Length)
        {
            m_BuyButtonObj.SetActive(false);
        }

        ChangeCostTextColor();
    }

    public void ChangeCostTextColor()
    {
        if (LocalDataMgr.I.m_GameData.m_Cash < m_Cost)
        {
            m_CostText.color = CommonDefine.DefaultTextColorRed;
        }
        else
        {
            m_CostText.color = CommonDefine.DefaultTextColor;
        }
    }

    public void PushBuyButton()
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        // Cash is checked again here rather than relying on the red cost text, so a press without
        // enough cash only plays the no-act sound.
        if (LocalDataMgr.I.m_GameData.m_Cash < m_Cost)
        {
            SoundMgr.I.PlaySe(SeType.Button_NoAct, 1.0f, 1.0f);
            return;
        }

        SoundMgr.I.PlaySe(SeType.Rescue, 1.0f, 1.0f);

        // For example, with five palettes and owned {0, 2} the list becomes [1, 3, 4].
        // Random.Range(0, 3) then returns 0, 1 or 2, picking one of those three.
        List<int> noHavePalette = new List<int>();

        //　どのカラーを持っていないかをリストに格納
        for (int i = 0, allNum = GameArchive.I.m_PaletteArray.Length; i < allNum; i++)
        {
            if (LocalDataMgr.I.m_HavePaletteData.m_HavePalette.Contains(i))
            {
                continue;
            }

            noHavePalette.Add(i);
        }

        // 持っていないカラーリストから、ランダムでパレットを一つ抽出
        int randNo = noHavePalette[UnityEngine.Random.Range(0, noHavePalette.Count)];

        // パレットリストへ追加
        LocalDataMgr.I.m_HavePaletteData.m_HavePalette.Add(randNo);
        // The owned list is saved before the cash is taken and the new palette selected.
        LocalDataMgr.I.Save(LOCAL_DATA.HavePaletteData);

        GameArchive.I.GetLostCash(-m_Cost);

        DockFlow.I.UpdateCashText();

        GameArchive.I.SetSelectPalette(randNo);

        // パレットを回したときにちゃんと色を切り替えてくれないので処理入れる。
        SetSelectPalette();

        // The dock is recolored only after the buttons and sign have been rebuilt for the new
        // palette.
        DockFlow.I.ChangeDockColor();
    }

    public void ChangeDockColor(int _paletteNo, Transform _buttonTransf)
    {
        if (!IsCurrentState(State.Wait))
        {
            return;
        }

        SoundMgr.I.PlaySe(SeType.SetWeaponMech, 1.0f, 1.0f);

        // For -1, m_CurrentPaletteNo is left unchanged, yet the game data is still saved and
        // GameArchive still receives -1, the value SetSelectPalette shows on the default button.
        if (_paletteNo != -1)
        {
            LocalDataMgr.I.m_GameData.m_CurrentPaletteNo = _paletteNo;
        }

        LocalDataMgr.I.Save(LOCAL_DATA.GameData);

        GameArchive.I.SetSelectPalette(_paletteNo);
        DockFlow.I.ChangeDockColor();

        SetSign(_buttonTransf);
    }

    /// <summary>
    /// 吹き出しマークを特定のトランスフォームに移動させる
    /// </summary>
    /// <param name="_transf"></param>
    private void SetSign(Transform _transf)
    {
        // SetParent keeps the world position, so local position and scale are reset afterwards to
        // centre the sign on the new button at unit scale.
        m_CurrentSign.SetParent(_transf);
        m_CurrentSign.localPosition = Vector3.zero;
        m_CurrentSign.localScale = Vector3.one;
    }

    #region 各ステートクラス



    /// <summary>
    /// ノーマル
    /// </summary>
    public class StatePaletteNone : State<UiSelectPalette>
    {
        public StatePaletteNone(UiSelectPalette owner) : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }

    /// <summary>
    /// 待機中
    /// </summary>
    public class StatePaletteWait : State<UiSelectPalette>
    {
        public StatePaletteWait(UiSelectPalette owner) : base(owner)
        {
        }

        public override void Enter()
        {
        }

        public override void Execute()
        {
        }

        public override void Exit()
        {
        }
    }


    #endregion
}
