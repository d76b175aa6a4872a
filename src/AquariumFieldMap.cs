using UnityEngine;
using NLib;

/// <summary>
/// The aquarium's tank: one swimming fish per filled slot of the current aquarium, tapped for its
/// info. The tank is m_areaSize around the map's position.
/// </summary>
public class AquariumFieldMap : FieldMap
{
    [SerializeField] private Vector2 m_areaSize = new Vector2(8f, 10f);

    public override void initialize()
    {
        var userAquarium = NonMonoSingleton<User>.instance.userAquarium;
        var slots = userAquarium.getSlotEnumerator(NonMonoSingleton<User>.instance.userInfo.curAquariumId);
        while (slots.MoveNext())
        {
            UserAquarium.Slot slot = slots.Current.Value;
            if (0 < slot.fishId)
            {
                addFish(slot);
            }
        }
    }

    public override Rect getFieldArea()
    {
        Vector3 pos = transform.position;
        return new Rect(pos.x - m_areaSize.x * 0.5f, pos.y - m_areaSize.y * 0.5f, m_areaSize.x, m_areaSize.y);
    }

    private void addFish(UserAquarium.Slot slot)
    {
        Fish fish = MonoSingleton<GamePoolManager>.instance.pop<Fish>(getFishPath(slot.fishId));
        fish.cachedTransform.SetParent(transform);

        var createData = new FishCreateData();
        createData.createType = Fish.eCreateType.Aquarium;
        createData.slotFishUID = slot.uid;
        fish.initialize(createData);
        fish.setStateCase(Fish.eState.Patrol);

        m_fishes.Add(fish);
    }

    /// <summary>
    /// The sold fish leaves the tank and goes back to the pool.
    /// </summary>
    public void removeFish(int slotFishUID)
    {
        Fish fish = m_fishes.Find(x => x.slotFishUID == slotFishUID);
        if (fish != null)
        {
            m_fishes.Remove(fish);
            fish.Dispose();
        }
    }
}
