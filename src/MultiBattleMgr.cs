/*
 * Does anything only when GameArchive.I.IsBattle is set at Start, the only place a DuelClient is
 * created. Without a client, Update, SendUseActiveCardModule and DisconectBattle do nothing, and
 * CheckOtherPlayerIn reports a win. Each frame, Update handles the greeting first, then drains
 * incoming messages into Receive, then sends the bomb count if it changed, then counts down the
 * enemy-button lock. The first HELLO received sets m_Met, which stops the greeting from re-arming
 * and turns on bomb sync.
 */
using UnityEngine;

/// <summary>
/// The duel: joins a room on the duel server, meets the rival, relays active cards and bomb counts,
/// and settles the rating. The loss is booked when the duel starts, so leaving early still costs it;
/// m_MyTruePreRating keeps the rating from before.
/// Messages: "HELLO,rating,bombs", "BOMB,bombs", "CARD,type,value".
/// </summary>
public class MultiBattleMgr : MonoBehaviour
{
    public static MultiBattleMgr I { get; private set; }

    /// <summary>
    /// The rating from before this duel's booked loss. Both rating updates start from this value,
    /// never from the saved one.
    /// </summary>
    public int m_MyTruePreRating;
    public int m_OtherRating;
    public int m_OtherBombNum;

    private DuelClient m_Client;
    private bool m_SentHello = false;
    private bool m_Met = false;
    /// <summary>
    /// The bomb count last sent, compared against BombNum on every frame once the rival is met.
    /// </summary>
    private int m_SentBombNum = -1;
    private float m_CantEnemyButtonTimer = 0f;

    private void Awake()
    {
        if (I != null)
        {
            Destroy(gameObject);
            return;
        }
        I = this;
    }

    private void Start()
    {
        if (!GameArchive.I.IsBattle)
        {
            return;
        }
        m_MyTruePreRating = LocalDataMgr.I.m_RankingData.m_DuelRating;
        m_Client = DuelServer.Join(GameArchive.I.PlayerName, GameArchive.I.LockRoom);
    }

    private void Update()
    {
        if (m_Client == null)
        {
            return;
        }

        //相手が入ったら挨拶（会う前に抜けた相手の席に入った次の相手にも）
        if (!m_Met && m_Client.Players.Count < 2)
        {
            m_SentHello = false;
        }
        if (!m_SentHello && m_Client.Players.Count >= 2)
        {
            m_SentHello = true;
            // The count sent in the greeting becomes m_SentBombNum, so BOMB messages follow only
            // later changes.
            m_SentBombNum = MainManager.I.BombNum;
            m_Client.Send("HELLO," + m_MyTruePreRating + "," + m_SentBombNum);
        }

        foreach (string message in m_Client.Receive())
        {
            Receive(message.Split(','));
        }

        // For example, BombNum going from 3 to 2 sends "BOMB,2" once.
        if (m_Met && MainManager.I.BombNum != m_SentBombNum)
        {
            m_SentBombNum = MainManager.I.BombNum;
            m_Client.Send("BOMB," + m_SentBombNum);
        }

        if (m_CantEnemyButtonTimer > 0f)
        {
            m_CantEnemyButtonTimer -= SelnobexTime.GetWorldSpeed();
        }
    }

    private void Receive(string[] _message)
    {
        switch (_message[0])
        {
            case "HELLO":
                // Every HELLO refreshes the rival's rating and bomb count, but only the first one
                // books the loss.
                m_OtherRating = int.Parse(_message[1]);
                m_OtherBombNum = int.Parse(_message[2]);
                if (!m_Met)
                {
                    m_Met = true;
                    // 途中で抜けても負け扱いになるよう先に負け分を引いておく
                    LocalDataMgr.I.m_RankingData.m_DuelRating = m_MyTruePreRating + CommonDefine.GetLoserAddRate(m_MyTruePreRating, m_OtherRating);
                    // If GetLoserAddRate returned -16 for a 1500 rating, 1484 is saved here.
                    LocalDataMgr.I.Save(LOCAL_DATA.RankingData);
                    // Moves to ChangingStage only if the flow is in BattleWait. Any other state is
                    // left as it is.
                    if (MainFlow.I.IsCurrentState(MainFlow.State.BattleWait))
                    {
                        MainFlow.I.ChangeState(MainFlow.State.ChangingStage);
                    }
                }
                break;
            case "BOMB":
                m_OtherBombNum = int.Parse(_message[1]);
                break;
            case "CARD":
                BuffMgr.I.OtherPlayerUseCardModule(int.Parse(_message[1]), int.Parse(_message[2]));
                break;
        }
    }

    public void SendUseActiveCardModule(int _moduleType, int _value)
    {
        if (m_Client == null)
        {
            return;
        }
        m_Client.Send("CARD," + _moduleType + "," + _value);
    }

    //敵機ボタンを一定時間使えなくする
    public void CantEnemyButton(float _time)
    {
        // Overwrites any running lock instead of adding to it. Update counts the timer down by
        // world speed.
        m_CantEnemyButtonTimer = _time;
    }

    public bool CanUseEnemyButton { get { return m_CantEnemyButtonTimer <= 0f; } }

    //相手がいなくなっていたらこちらの勝ち
    public void CheckOtherPlayerIn()
    {
        if (m_Client != null && m_Client.Players.Count >= 2)
        {
            return;
        }
        // Also reached when no client exists, for example after DisconectBattle.
        MainManager.I.m_BattleResult = BATTLE_RESULT.Win;
        MainFlow.I.ChangeState(MainFlow.State.Result);
    }

    //勝者のレート（保存は呼び出し側）
    public void SetWinnerRating()
    {
        // Starts from m_MyTruePreRating, so it replaces the booked loss. With 1500 and a winner
        // add of +16, 1516 replaces 1484.
        LocalDataMgr.I.m_RankingData.m_DuelRating = m_MyTruePreRating + CommonDefine.GetWinnerAddRate(m_MyTruePreRating, m_OtherRating);
    }

    public void DisconectBattle()
    {
        if (m_Client == null)
        {
            return;
        }
        m_Client.Leave();
        // Clearing the client stops Update and further sends, and makes a second call return at
        // once.
        m_Client = null;
    }
}
