/*
 * Turns a light object on while the play scene's day value lies strictly between two inspector
 * bounds, and off otherwise. Start sets the state at once. After that, Update switches it only
 * when the value crosses a bound, and a cached flag keeps SetActive from being called every frame.
 */
using UnityEngine;
using NLib;

public class LightMapObject : MonoBehaviour
{
    [SerializeField]
    GameObject m_objLight = null;
    PlayScene m_playScene;
    /// <summary>
    /// Mirrors the state last given to m_objLight, so Update calls SetActive only on a change.
    /// </summary>
    bool m_isNight = false;
    [SerializeField, Range(0,1)]
    float m_nightStartEvaluate = 0;
    [SerializeField, Range(0, 1)]
    float m_nightEndEvaluate = 0;
    void Awake()
    {
        Console.assert( m_objLight != null );
    }
    void Start()
    {
        m_playScene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();

        // Both comparisons are strict. With bounds 0.7 and 0.9, a day value of 0.8 lights the
        // object, but 0.7 or 0.9 does not. A start bound at or above the end bound never lights
        // it.
        if ( m_nightStartEvaluate < m_playScene.dayController.dayEvaluate && m_playScene.dayController.dayEvaluate < m_nightEndEvaluate )
        {
            m_objLight.SetActive( true );
            m_isNight = true;
        }
        else
        {
            m_isNight = false;
            m_objLight.SetActive( false );
        }
    }
    void Update()
    {
        // Stays idle if Start found no current play scene.
        if ( m_playScene != null )
        {
            if ( m_nightStartEvaluate < m_playScene.dayController.dayEvaluate && m_playScene.dayController.dayEvaluate < m_nightEndEvaluate )
            {
                if ( !m_isNight )
                {
                    m_isNight = true;

                    m_objLight.SetActive( true );
                }
            }
            else
            {
                if ( m_isNight )
                {
                    m_isNight = false;

                    m_objLight.SetActive( false );
                }
            }
        }
    }
}
