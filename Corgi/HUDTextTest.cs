/*
 * Test harness that, on each click, pushes a random HUD text message into the CorgiHUDText
 * component found on the assigned prefab object.
 */
using Corgi;
using Corgi.GameLogic;
using Corgi.UI;
using UnityEngine;

public class HUDTextTest : MonoBehaviour
{
    [SerializeField] private GameObject m_hudPrefab;

	/// <summary>
	/// 단순 숫자 출력용
	/// </summary>
    [SerializeField] private string m_testText;

	/// <summary>
	/// Text 출력권장
	/// 텍스트 만드는으로 전환하여 만들어 사용하면됩니다.(LevelContentTable 사용주의)
	/// </summary>
	[SerializeField] private string m_testTextRight;
    [SerializeField] private string m_testTextLeft;

    private CorgiHUDText m_hud;

    private void Awake()
    {
        m_hud = m_hudPrefab.GetComponent<CorgiHUDText>();
    }

    public void OnClick()
    {
        // Random.Range with ints excludes the upper bound, so each term is 0 to 9 and dmg is 0 to
        // 99; for example 4 and 7 give 47. A non-empty m_testText replaces the number.
        int dmg = Random.Range(0, 10)*10 + Random.Range(0, 10);
        string text = string.IsNullOrEmpty(m_testText) ? dmg.ToString() : m_testText;

		// Picks one of the TextUIType values 0 to 8.
		TextUIType type = (TextUIType)Random.Range(0, 9);

		// Each side text is empty half the time, overwriting the inspector values; the
		// four-argument message is used when at least one side has text.
		m_testTextRight = Random.Range(0, 2) != 0 ? string.Empty : "[ff001a]우리모두다함께 손뼉을..";
		m_testTextLeft = Random.Range(0, 2) != 0 ? string.Empty : "[ff001a]우리모두다함께 손뼉을..";
		
		if ((!string.IsNullOrEmpty(m_testTextRight)) || (!string.IsNullOrEmpty(m_testTextLeft)))
		{
			TextUIMessage msgver2 = new TextUIMessage((TextUIType)type, text, m_testTextRight, m_testTextLeft);
			m_hud.Add(msgver2);
		}
		else
		{
			TextUIMessage msg = new TextUIMessage((TextUIType)type, text);
			m_hud.Add(msg);
		}
    }
}
