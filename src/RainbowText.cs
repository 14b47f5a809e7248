/*
 * Each frame advances the hue by speed times unscaled time, wrapping at 1; at 0.5 a full cycle
 * takes two seconds.
 */
using UnityEngine;
using UnityEngine.UI;

//有効な間、文字色を虹色に回す
public class RainbowText : MonoBehaviour
{
    [SerializeField]
    private Text m_Text;
    [SerializeField]
    private float m_Speed = 0.5f;

    private float m_Hue;

    private void Update()
    {
        m_Hue = Mathf.Repeat(m_Hue + m_Speed * Time.unscaledDeltaTime, 1f);
        m_Text.color = Color.HSVToRGB(m_Hue, 1f, 1f);
    }
}
