/// <summary>
/// Quest slots; NONE is the fixed first quest (table id 1), Normal and Hard are rolled.
/// </summary>
public enum eQuestSlot
{
    NONE,
    Normal,
    Hard,
}
