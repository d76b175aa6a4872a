using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using NLib;

/// <summary>
/// Pooled floating text over the play screen: the bait damage count or a fishing message. It rises
/// by m_moveY over its life (0 for the text that stays put) and goes back to the pool.
/// </summary>
public class UITriggerTextEffect : GameBasePool
{
    public enum Type
    {
        Damage,
        Fishing,
    }

    [SerializeField] private Text m_textDamage;
    [SerializeField] private Text m_textFishing;
    [SerializeField] private float m_moveY = 100f;
    [SerializeField] private float m_lifeTime = 1f;

    private void Awake()
    {
        Console.assert(m_textDamage != null);
        Console.assert(m_textFishing != null);
    }

    public void initialize(Type type, string text)
    {
        // Each type has its own styled text; only the one for this type is shown.
        m_textDamage.gameObject.SetActive(type == Type.Damage);
        m_textFishing.gameObject.SetActive(type == Type.Fishing);
        (type == Type.Damage ? m_textDamage : m_textFishing).setText(text);

        StartCoroutine(coRise());
    }

    private IEnumerator coRise()
    {
        var rect = (RectTransform)transform;
        Vector2 start = rect.anchoredPosition;
        for (float t = 0f; t < m_lifeTime; t += Time.unscaledDeltaTime)
        {
            rect.anchoredPosition = start + new Vector2(0f, m_moveY * t / m_lifeTime);
            yield return null;
        }

        Dispose();
    }
}
