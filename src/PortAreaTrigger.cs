using UnityEngine;

/// <summary>
/// The port's area at the start of the sea; the boat is in port while its bounds touch it.
/// </summary>
public class PortAreaTrigger : MonoBehaviour
{
    [SerializeField] private Vector3 m_size = new Vector3(8f, 4f, 1f);

    public Bounds bounds { get { return new Bounds(transform.position, m_size); } }

    public void showAreaTitle(eAreaType type)
    {
        UIPlayScene uiPlayScene = NLib.MonoSingleton<GameSceneManager>.instance.getCurrentUI<UIPlayScene>();
        uiPlayScene.uiAreaTitle.run(type);
    }
}
