/*
 * Shows the name of the current area: run restarts the object and sets the title to the port, to
 * the current map at sea, or to the aquarium. onEnd hides it again.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using NLib;

public class UIAreaTitle : MonoBehaviour
{
    [SerializeField]
    private Text                        m_text;
    [SerializeField]
    private RectTransform               m_rectDecoLeft;
    [SerializeField]
    private RectTransform               m_rectDecoRight;

    #region MonoBehaviour
    private void Awake()
    {
        Console.assert(m_text != null);
        Console.assert(m_rectDecoLeft != null);
        Console.assert(m_rectDecoRight != null);
    }
    #endregion // MonoBehaviour

    public void run(eAreaType type)
    {
        // Deactivating and then activating forces a disable/enable cycle even when the title is
        // already shown, so enable-driven behaviour on the object and its children starts over.
        setActive(false);
        setActive(true);
        if (type == eAreaType.Port)
        {
            m_text.setText(StringHelper.get(eString.Port));
        }
        else if (type == eAreaType.Sea)
        {
            // At sea the name comes from the Map table row of the user's current map; an area type
            // not listed here keeps the previous text.
            var mapRow = NonMonoSingleton<GameTableManager>.instance.getRow<MapRow>((uint)eTable.Map, NonMonoSingleton<User>.instance.userMap.curMapId);
            m_text.setText(StringHelper.get(mapRow.mapNameId));
        }
        else if (type == eAreaType.Aquarium)
        {
            m_text.setText(StringHelper.get(eString.Aquarium));
        }
    }

    public void setActive(bool active)
    {
        if (this.gameObject.activeSelf != active)
        {
            this.gameObject.SetActive(active);
        }
    }

    public void onEnd()
    {
        setActive(false);
    } 
}
