using UnityEngine;
using NLib;

/// <summary>
/// The scene's map: its field map (the sea on the play scene, the tank in the aquarium) is set by
/// the scene's view.
/// </summary>
public class MapManager : MonoBehaviour
{
    [SerializeField] private FieldMap m_fieldMap;

    private void Awake()
    {
        Console.assert(m_fieldMap != null);
    }

    public void initialize()
    {
        m_fieldMap.initialize();
    }

    public T getFieldMap<T>() where T : FieldMap
    {
        return m_fieldMap as T;
    }

    public Rect getFieldArea()
    {
        return m_fieldMap.getFieldArea();
    }

    public void removeAquariumFish(int uid)
    {
        getFieldMap<AquariumFieldMap>().removeFish(uid);
    }
}
