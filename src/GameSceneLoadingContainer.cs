using System.Collections;
using System.Collections.Generic;
using NLib;

/// <summary>
/// Runs its loading items one after another on the scene manager.
/// </summary>
public class GameSceneLoadingContainer
{
    private List<GameLoadingItemLoadScene> m_items = new List<GameLoadingItemLoadScene>();

    public void add(GameLoadingItemLoadScene item)
    {
        m_items.Add(item);
    }

    public void start()
    {
        MonoSingleton<GameSceneManager>.instance.StartCoroutine(coLoad());
    }

    private IEnumerator coLoad()
    {
        foreach (var item in m_items)
        {
            yield return item.load();
        }
    }
}
