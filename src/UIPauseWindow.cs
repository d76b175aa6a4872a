/// <summary>
/// Covers the screen while the game is in the background; the start opens it on pause and closes it
/// on resume, when it also stops and restarts the boat's tweens. Touch and Escape are blocked.
/// </summary>
public class UIPauseWindow : UIGameWindow {
}
