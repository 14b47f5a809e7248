using UnityEngine;

//共通の基底クラス
public class SelnobexMonoBehaviour : MonoBehaviour
{
}
