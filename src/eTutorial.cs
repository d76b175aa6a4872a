/// <summary>
/// Tutorial table ids that start and end the first tutorial chains (ST runs when fishing first
/// starts; EN, its last step, opens the whole play UI).
/// </summary>
public enum eTutorial
{
    ST = 1,
    EN = 300,
}
