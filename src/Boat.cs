using UnityEngine;
using NLib;

/// <summary>
/// The player's boat: its look from the boat row, the wake particle behind it and its bounds.
/// </summary>
public class Boat : MonoBehaviour
{
    [SerializeField] private SpriteRenderer m_renderer;
    [SerializeField] private ParticleSystem m_wakeParticle;
    [SerializeField] private Vector3 m_size = new Vector3(3f, 1.5f, 1f);

    /// <summary>
    /// The wake is flipped (negative x scale) while the boat heads left.
    /// </summary>
    public bool isParticleFlip { get { return m_wakeParticle.transform.localScale.x < 0f; } }
    public Bounds bounds { get { return new Bounds(transform.position, m_size); } }

    private void Awake()
    {
        Console.assert(m_renderer != null);
        Console.assert(m_wakeParticle != null);
    }

    public void initialize(int id)
    {
        setBoat(id);
        setActiveEmmision(false);
    }

    public void setBoat(int id)
    {
        var row = NonMonoSingleton<GameTableManager>.instance.getRow<BoatRow>(eTable.Boat, id);
        m_renderer.sprite = MonoSingleton<ResourceManager>.instance.getSprite(row.spriteName);
    }

    public void flipParticle(bool flip)
    {
        Vector3 scale = m_wakeParticle.transform.localScale;
        scale.x = flip ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
        m_wakeParticle.transform.localScale = scale;
    }

    public void setActiveEmmision(bool active)
    {
        var emission = m_wakeParticle.emission;
        emission.enabled = active;
    }
}
