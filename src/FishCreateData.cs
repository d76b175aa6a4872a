/// <summary>
/// What a field map hands a fish it spawns: the hook it follows (field) or its aquarium slot.
/// </summary>
public class FishCreateData
{
    public FishHook target;
    public Fish.eCreateType createType;
    public int slotFishUID;
}
