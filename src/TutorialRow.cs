/// <summary>
/// One tutorial step: the prefab under Tutorial/, its text (descId, 0 for none), the step after it
/// (nextId, 0 ends the chain) and its timing in real seconds.
/// </summary>
public class TutorialRow : TableRow
{
    public string prefabName { get; set; }
    public int nextId { get; set; }
    public int descId { get; set; }
    public bool useSkip { get; set; }
    public bool isTimeStop { get; set; }
    public float openDelayTime { get; set; }
    public float closeDelayTime { get; set; }
    public float fadeOpenTime { get; set; }
    public float fadeCloseTime { get; set; }
}
