/*
 * Shows an effect object only while the play scene's day value lies strictly between two inspector
 * bounds. Unlike the light object, it reads the effect's activeSelf instead of keeping its own
 * flag. Start only caches the scene, so the effect keeps its scene-authored state until the first
 * Update.
 */
using UnityEngine;
using NLib;

public class ShootingStarMapObject : MonoBehaviour
{
    [SerializeField]
    GameObject m_objEffect = null;
    PlayScene m_playScene;
    [SerializeField, Range(0, 1)]
    float m_activeStartEvaluate = 0;
    [SerializeField, Range(0, 1)]
    float m_activeEndEvaluate = 0;

    void Awake()
    {
        Console.assert( m_objEffect != null );
    }
    void Start()
    {
        m_playScene = MonoSingleton<GameSceneManager>.instance.getCurrentScene<PlayScene>();
    }
    void Update()
    {
        if ( m_playScene != null )
        {
            // Strict bounds: with 0.2 and 0.4, a day value of 0.3 shows the effect, while 0.2 or
            // 0.4 hides it.
            if ( m_activeStartEvaluate < m_playScene.dayController.dayEvaluate && m_playScene.dayController.dayEvaluate < m_activeEndEvaluate )
            {
                if ( !m_objEffect.activeSelf )
                {
                    m_objEffect.SetActive( true );
                }
            }
            else
            {
                if ( m_objEffect.activeSelf )
                {
                    m_objEffect.SetActive( false );
                }
            }
        }
    }
}
