using UnityEngine;
using NLib;

/// <summary>
/// The play and aquarium camera: it follows its target in a way set by its state, and can blur the
/// view behind a window.
/// </summary>
public class CameraController : MonoBehaviour
{
    public enum eCamera
    {
        Idle,
        Move,
        CastingReady,
        Casting,
        Follow,
    }

    [SerializeField] private Camera m_camera;
    [SerializeField] private GameObject m_objBlur;
    [SerializeField] private float m_idleSpeed = 2f;
    [SerializeField] private float m_moveSpeed = 8f;
    [SerializeField] private float m_followSpeed = 4f;

    private eCamera m_eCamera = eCamera.Idle;
    private Transform m_target;
    private float m_remainTime;

    public bool isBlurred { get; private set; }

    private void Awake()
    {
        Console.assert(m_camera != null);
        Console.assert(m_objBlur != null);
    }

    public void initialize()
    {
        setActiveBlur(false);
    }

    /// <summary>
    /// Casting takes the hook's flight time, so the camera reaches the hook as it lands.
    /// </summary>
    public void setStateCase(eCamera type, Transform target, params object[] args)
    {
        m_eCamera = type;
        m_target = target;
        if (type == eCamera.Casting)
        {
            m_remainTime = (float)args[0];
        }
    }

    public void setActiveBlur(bool active)
    {
        isBlurred = active;
        m_objBlur.SetActive(active);
    }

    public void setForceCameraPosition(Vector3 position)
    {
        m_camera.transform.position = new Vector3(position.x, position.y, m_camera.transform.position.z);
    }

    private void LateUpdate()
    {
        // Wound up to cast, the camera holds still.
        if (m_target == null || m_eCamera == eCamera.CastingReady)
        {
            return;
        }

        float t;
        switch (m_eCamera)
        {
            case eCamera.Idle: t = m_idleSpeed * Time.deltaTime; break;
            case eCamera.Move: t = m_moveSpeed * Time.deltaTime; break;
            case eCamera.Casting:
                // The rest of the way is covered in the rest of the flight.
                t = m_remainTime <= Time.deltaTime ? 1f : Time.deltaTime / m_remainTime;
                m_remainTime -= Time.deltaTime;
                break;
            default: t = m_followSpeed * Time.deltaTime; break;
        }

        Vector3 cur = m_camera.transform.position;
        Vector3 pos = Vector3.Lerp(cur, m_target.position, t);
        m_camera.transform.position = new Vector3(pos.x, pos.y, cur.z);
    }
}
