/*
 * Base for UI Text components that show a counted value: on Awake it caches the Text on the same
 * object and registers with TextCounterManager, and it unregisters on destroy. Subclasses override
 * setCount to format the value.
 */
using UnityEngine;
using NLib;
using UnityEngine.UI;

public abstract class TextCounterListener : MonoBehaviour
{
    protected Text m_text;

    private void Awake()
    {
        m_text = GetComponent<Text>();
        Console.assert(m_text != null);

        MonoSingleton<TextCounterManager>.instance.addListener(this);
    }

    private void OnDestroy()
    {
        MonoSingleton<TextCounterManager>.instance.removeListener(this);
    }

    public virtual void setCount(float count)
    {
        m_text.setText(count.ToString());
    }

    
}
