/// <summary>
/// Tutorial table ids that start chains of steps: ST when fishing first starts, RE at the first
/// reeling; EN, the last step, opens the whole play UI.
/// </summary>
public enum eTutorial
{
    ST = 1,
    RE = 200,
    EN = 300,
}
