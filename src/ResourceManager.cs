using System.Collections.Generic;
using NLib;
using UnityEngine;

/// <summary>
/// Loads sprites by name (a Resources path), keeping each once loaded, and instantiates prefabs.
/// </summary>
public class ResourceManager : MonoSingleton<ResourceManager>
{
    private Dictionary<string, Sprite> m_sprites = new Dictionary<string, Sprite>();

    public Sprite getSprite(string name)
    {
        Sprite sprite;
        if (false == m_sprites.TryGetValue(name, out sprite))
        {
            sprite = Resources.Load<Sprite>(name);
            m_sprites.Add(name, sprite);
        }
        return sprite;
    }

    /// <summary>
    /// Instantiates the prefab at path under parent and returns its T, or null when there is no prefab.
    /// </summary>
    public T instantiate<T>(string path, Transform parent) where T : Component
    {
        var prefab = Resources.Load<GameObject>(path);
        if (null == prefab)
        {
            return null;
        }
        return Instantiate(prefab, parent).GetComponent<T>();
    }
}
