using System;
using System.Collections;
using UnityEngine;
using NLib;
using Console = NLib.Console;

/// <summary>
/// The hook and its bait. It hangs under the rod end, is wound up and flies to the cast point, then
/// sinks below the surface (y 0) until it is reeled back; a fish that bites hangs on it.
/// </summary>
public class FishHook : MonoBehaviour
{
    public enum eState
    {
        Idle,
        CastingReady,
        Casting,
        Reeling,
    }

    [SerializeField] private SpriteRenderer m_bait;
    [SerializeField] private ParticleSystem m_waterTrail;
    [SerializeField] private GameObject m_objBaitGuardEffect;
    [SerializeField] private GameObject m_objHideBaitEffect;
    [SerializeField] private GameObject m_objSpecialHookEffect;

    [Space]
    [SerializeField] private float m_hangLength = 1f;
    [SerializeField] private float m_windUpDistance = 1f;
    [SerializeField] private float m_flySpeed = 12f;
    [SerializeField] private float m_flyHeight = 3f;
    [SerializeField] private float m_fallSpeed = 8f;
    [SerializeField] private float m_sinkSpeed = 1f;
    [SerializeField] private float m_maxDepth = 15f;
    [SerializeField] private float m_hookingDistance = 0.5f;

    // Bait colours by size: none, small, medium, large.
    private static readonly Color[] s_sizeColors = { new Color(1f, 1f, 1f), new Color(0.4f, 1f, 0.4f), new Color(0.4f, 0.6f, 1f), new Color(1f, 0.4f, 1f) };

    private StateFunction m_stateFunc = new StateFunction();
    private Rigidbody m_rigidbody;
    private Transform m_rodEnd;

    private Vector3 m_flyStart;
    private Vector3 m_flyEnd;
    private float m_flyTime;
    private Action m_flyCompleteCallback;

    private bool m_isReeled;
    private bool m_isHide;
    private Coroutine m_coHide;

    #region Property
    public Fish hangedFish { get; set; }
    public float totalFlyTime { get; private set; }
    public bool isHide { get { return m_isHide; } }
    public Vector3 position { get { return transform.position; } }
    public Vector2 positionVec2 { get { return transform.position; } }
    public Vector3 rigidBodyPosition { get { return m_rigidbody.position; } }
    /// <summary>
    /// The line's length: from the rod end to the hook.
    /// </summary>
    public float distance { get { return Vector3.Distance(m_rodEnd.position, transform.position); } }
    #endregion // Property

    private void Awake()
    {
        Console.assert(m_bait != null);
        Console.assert(m_waterTrail != null);
        Console.assert(m_objBaitGuardEffect != null);
        Console.assert(m_objHideBaitEffect != null);
        Console.assert(m_objSpecialHookEffect != null);

        m_rigidbody = GetComponent<Rigidbody>();
        Console.assert(m_rigidbody != null);

        m_stateFunc.initialize();
        m_stateFunc.addCase((int)eState.Idle, new StateFunctionCase() { update = updateHang });
        m_stateFunc.addCase((int)eState.CastingReady, new StateFunctionCase() { update = updateHang });
        m_stateFunc.addCase((int)eState.Casting, new StateFunctionCase() { begin = beginCasting, update = updateCasting });
        m_stateFunc.addCase((int)eState.Reeling, new StateFunctionCase());
    }

    public void initialize(Crew crew)
    {
        setJointConnectBody(crew.rodEndRigidbody);
        setActiveBaitGuardEffect(false);
        setActiveHideBaitEffect(false);
        setActiveSpecialHookEffect(false);
        setStateCase(eState.Idle);
    }

    /// <summary>
    /// Casting takes the callback run on landing as its last argument.
    /// </summary>
    public void setStateCase(eState state, params object[] args)
    {
        m_stateFunc.setCase((int)state, args);
    }

    public void setJointConnectBody(Rigidbody body)
    {
        m_rodEnd = body.transform;
    }

    public void update()
    {
        m_stateFunc.update();
    }

    /// <summary>
    /// In the water the hook falls to the surface, then sinks slowly down to its deepest point,
    /// unless the line held it by reeling since the last step.
    /// </summary>
    public void fixedUpdate()
    {
        if ((eState)m_stateFunc.curType != eState.Reeling || m_isReeled)
        {
            m_isReeled = false;
            return;
        }

        Vector3 pos = transform.position;
        if (0f < pos.y)
        {
            pos.y = Mathf.Max(0f, pos.y - m_fallSpeed * Time.deltaTime);
        }
        else
        {
            pos.y = Mathf.Max(-m_maxDepth, pos.y - m_sinkSpeed * Time.deltaTime);
        }
        transform.position = pos;
    }

    #region State
    private void updateHang()
    {
        // Ready to cast, the hook is swung back behind the rod end.
        Vector3 offset = new Vector3(0f, -m_hangLength, 0f);
        if ((eState)m_stateFunc.curType == eState.CastingReady)
        {
            offset.x = -m_windUpDistance;
        }
        transform.position = m_rodEnd.position + offset;
    }

    private void beginCasting(params object[] args)
    {
        m_flyCompleteCallback = args[args.Length - 1] as Action;
        m_flyTime = 0f;
        transform.position = m_flyStart;
    }

    private void updateCasting()
    {
        // An arc from the start to the end point that peaks m_flyHeight above the straight line.
        m_flyTime += Time.deltaTime;
        float t = Mathf.Clamp01(m_flyTime / totalFlyTime);
        transform.position = Vector3.Lerp(m_flyStart, m_flyEnd, t) + Vector3.up * (m_flyHeight * 4f * t * (1f - t));

        if (1f <= t && m_flyCompleteCallback != null)
        {
            Action callback = m_flyCompleteCallback;
            m_flyCompleteCallback = null;
            callback();
        }
    }
    #endregion // State

    public void setFlyPoints(Transform start, Transform end)
    {
        m_flyStart = start.position;
        m_flyEnd = end.position;
        totalFlyTime = Vector3.Distance(m_flyStart, m_flyEnd) / m_flySpeed;
    }

    public void reeling(float speed)
    {
        m_isReeled = true;
        transform.position = Vector3.MoveTowards(transform.position, m_rodEnd.position, speed * Time.deltaTime);
    }

    /// <summary>
    /// A jerk of the rod: the hook is pulled a short way toward the rod end.
    /// </summary>
    public void hooking()
    {
        transform.position = Vector3.MoveTowards(transform.position, m_rodEnd.position, m_hookingDistance);
        m_isReeled = true;
    }

    /// <summary>
    /// The fish is carried by the hook, its head on the hook, until it is caught or let go.
    /// </summary>
    public void hang(Fish fish)
    {
        hangedFish = fish;
        fish.cachedTransform.position += transform.position - fish.getHeadPosition();
        fish.cachedTransform.SetParent(transform, true);
    }

    public void setExecuteHide(bool active, float time)
    {
        if (m_coHide != null)
        {
            StopCoroutine(m_coHide);
            m_coHide = null;
        }

        m_isHide = active;
        if (active)
        {
            m_coHide = StartCoroutine(coHide(time));
        }
    }

    private IEnumerator coHide(float time)
    {
        yield return new WaitForSeconds(time);
        m_isHide = false;
        m_coHide = null;
    }

    public void setActiveBaitGuardEffect(bool active)
    {
        m_objBaitGuardEffect.SetActive(active);
    }

    public void setActiveHideBaitEffect(bool active)
    {
        m_objHideBaitEffect.SetActive(active);
    }

    public void setActiveSpecialHookEffect(bool active)
    {
        m_objSpecialHookEffect.SetActive(active);
    }

    public void setColorBySizeType(eSizeType type)
    {
        m_bait.color = s_sizeColors[(int)type];
    }

    public void setWaterTrailEmmision(float rate)
    {
        var emission = m_waterTrail.emission;
        emission.rateOverTime = rate;
    }
}
