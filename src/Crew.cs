using System;
using System.Collections;
using Spine.Unity;
using UnityEngine;
using NLib;
using Console = NLib.Console;

/// <summary>
/// The angler on the boat: its Spine animations and the rod end the line and hook hang from.
/// </summary>
public class Crew : MonoBehaviour
{
    [SerializeField] private SkeletonAnimation m_spine;
    [SerializeField] private Rigidbody m_rodEndRigidbody;
    // Seconds from the start of the casting animation to the frame where the line is let go.
    [SerializeField] private float m_castingReleaseTime = 0.3f;

    private eCrewAni m_eAni;
    private Coroutine m_coCastingRelease;

    /// <summary>
    /// Run once at the casting animation's release point.
    /// </summary>
    public Action castingCallback { get; set; }
    public Rigidbody rodEndRigidbody { get { return m_rodEndRigidbody; } }

    private void Awake()
    {
        Console.assert(m_spine != null);
        Console.assert(m_rodEndRigidbody != null);
    }

    public void initialize(int id)
    {
        setCrew(id);
    }

    /// <summary>
    /// Dresses the skeleton as the crew row's skin and starts it idle.
    /// </summary>
    public void setCrew(int id)
    {
        var row = NonMonoSingleton<GameTableManager>.instance.getRow<CrewRow>(eTable.Crew, id);
        m_spine.Skeleton.SetSkin(row.spriteName);
        setAni(eCrewAni.Idle);
    }

    public void setAni(eCrewAni ani)
    {
        m_eAni = ani;
        // Only the casting animation plays once; it is the one with a release point.
        m_spine.state.SetAnimation(0, ani.ToString(), ani != eCrewAni.Casting);

        if (m_coCastingRelease != null)
        {
            StopCoroutine(m_coCastingRelease);
            m_coCastingRelease = null;
        }

        if (ani == eCrewAni.Casting)
        {
            m_coCastingRelease = StartCoroutine(coCastingRelease());
        }
    }

    public eCrewAni animationName()
    {
        return m_eAni;
    }

    private IEnumerator coCastingRelease()
    {
        yield return new WaitForSeconds(m_castingReleaseTime);
        m_coCastingRelease = null;

        // Cleared before the call, so one cast runs its callback once.
        Action callback = castingCallback;
        castingCallback = null;
        if (callback != null)
        {
            callback();
        }
    }
}
