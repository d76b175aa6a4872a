/*
 * Drives one fish in a fishing field or an aquarium. It picks random patrol waypoints and steers
 * toward them each frame, and in the field it watches a FishHook target to decide whether to chase
 * it, bite it, or eat the bait and swim off. Behaviour runs on a state machine: Awake registers
 * begin, update and end handlers per eState, initialize reads table data, builds waypoints and
 * sets None, and a caller must call update every frame. A bite's outcome goes to the User
 * singleton, GameMsgManager messages and sounds. reset parks and hides the fish, and
 * reserveRespawn schedules a timer that reactivates it in Patrol.
 */
using Spine.Unity;
using Spine;
using NLib;
using UnityEngine;

public class Fish : GameBasePool
{
    public class eAnimation
    {
        /// <summary>
        /// Looped on track 0 from Awake; it is the only animation this class plays.
        /// </summary>
        public const string Animation = "animation";
    }

    /// <summary>
    /// None is the fishing field: the life area, the sea-surface clamp and bait detection apply.
    /// Aquarium uses the scene's field area, a touch collider and the aquarium speeds.
    /// </summary>
    public enum eCreateType
    {
        None = 0,
        Aquarium = 1,
    }

    /// <summary>
    /// Only Random produces motion in updateMove, by turning toward the target and moving along
    /// transform.right.
    /// </summary>
    public enum ePatrolType
    {
        None = 0,
        Path = 1,
        Random = 2,
    }

    /// <summary>
    /// Cast to int as keys in m_stateFunc. None has no handlers, so a fish in None stays still, and
    /// Compete's update does nothing.
    /// </summary>
    public enum eState
    {
        None = 0,
        Patrol,
        Follow,
        Bite,
        AttackAndReturn,
        EatAndReturn,
        Return,
        Compete
    }

    //**************************************
    // Inspector Variables
    //**************************************
    [SerializeField] private int m_tableId;
    /// <summary>
    /// A value above zero marks a summon fish (isSummonFish), which is never scheduled for respawn
    /// and is looked up in the Summon table when hooked.
    /// </summary>
    [SerializeField] private int m_summonTableId;
    /// <summary>
    /// Set when setActiveSummon shows the fish and cleared again in reset.
    /// </summary>
    private bool m_isSummoned;

    [Space]
    [SerializeField] private int m_uid;
    private int m_slotFishUID;

    [Space]
    [SerializeField] private SkeletonAnimation m_spine;
    /// <summary>
    /// Its Y scale is flipped by checkFlip so the sprite stays upright while the fish faces left.
    /// </summary>
    [SerializeField] private Transform m_root;

    //**************************************
    // Variables
    //**************************************
    private Bone m_head;

    /// <summary>
    /// These three values are filled from the Fish table row in initialize; m_power is compared
    /// with the user's power on a bite.
    /// </summary>
    private eSizeType m_eSizeType;
    private eCreateType m_eCreateType;
    private eFishType m_eFishType;

    private Transform m_defaultParent;
    private BoxCollider m_boxCollider;

    /// <summary>
    /// Handlers are registered once in Awake through addCases, before any setStateCase call can
    /// succeed.
    /// </summary>
    private StateFunction m_stateFunc = new StateFunction();

    /// <summary>
    /// The hook being watched; its position drives canFollow, Follow and the return states.
    /// </summary>
    private FishHook m_target;

    /// <summary>
    /// True only between the begin and end handlers of AttackAndReturn.
    /// </summary>
    private bool m_isAttacked;

    [Space]
    [SerializeField] ePatrolType m_patrolType;
    [SerializeField] private float m_mass;

    [SerializeField] private float m_followSpeed;
    [SerializeField] private float m_followRotSpeed;

    [SerializeField] private float m_patrolSpeed;
    [SerializeField] private float m_patrolRotSpeed;
    [SerializeField] private float m_patrolDelay;
    [SerializeField] private float m_aquariumPatrolSpeed;
    [SerializeField] private float m_aquariumPatrolRotSpeed;

    private float m_power;
    /// <summary>
    /// Spawn position captured in Awake. Random waypoints are always centred here, even in an
    /// aquarium, where only the field area's size is used.
    /// </summary>
    private Vector3 m_lifeAreaPoint = Vector3.zero;

    [Space]
    [SerializeField] private float m_lifeAreaDisX = 5.0f;
    [SerializeField] private float m_lifeAreaDisY = 5.0f;
    /// <summary>
    /// Radius from the body for noticing and losing the hook. The bite distance is measured from
    /// the head and is also the tolerance for reaching a waypoint or retreat point.
    /// </summary>
    [SerializeField] private float m_searchDistance = 3.0f;
    [SerializeField] private float m_biteDistance = 0.5f;
    [SerializeField] private float m_respawnTime = 60.0f;

    /// <summary>
    /// m_patrolPos is the waypoint currently steered to. m_lastPatrolPos is both the last patrolled
    /// position and the retreat target set by beginReturn.
    /// </summary>
    private int m_curPatrolPosIndex;
    private Vector3 m_lastPatrolPos = Vector3.zero;
    private Vector3 m_patrolPos = Vector3.zero;
    /// <summary>
    /// The array length sets the waypoint count; the last entry is forced far from the first so the
    /// wrap back to index 0 covers a long stretch.
    /// </summary>
    public Vector3[] m_patrolPoses = new Vector3[10];

    private Transform m_cachedTransform;

    //***********************
    // Property
    //***********************
    public float mass { get { return m_mass; } }
    public float lifeAreaDisX { get { return m_lifeAreaDisX; } set { m_lifeAreaDisX = value; } }
    public float lifeAreaDisY { get { return m_lifeAreaDisY; } set { m_lifeAreaDisY = value; } }

    public int uid { get { return m_uid; } set { m_uid = value; } }
    public int summonTableId { get { return m_summonTableId; } set { m_summonTableId = value; } }
    public bool isSummoned { get { return m_isSummoned; } }
    public int slotFishUID { get { return m_slotFishUID; } }

    public int tableId { get { return m_tableId; } }
    public eSizeType eSizeType { get { return m_eSizeType; } }
    public Transform cachedTransform { get { return m_cachedTransform; } }

    public bool isSummonFish { get { return 0 < m_summonTableId; } }

    //***********************
    // Unity
    //***********************
    private void Awake()
    {
        // The table id, root and spine must be assigned in the inspector.
        Console.assert( m_tableId != 0 );
        Console.assert( m_root != null );
        Console.assert( m_spine != null );

        m_cachedTransform = transform;

        m_defaultParent = m_cachedTransform.parent;

        // Captured before initialize moves the fish, so the life area stays anchored to the placed
        // position.
        m_lifeAreaPoint = m_cachedTransform.position;

        // The head bone acts as the mouth for bite distances, waypoint arrival and effect
        // placement.
        m_head = m_spine.Skeleton.FindBone("head");
        m_spine.state.SetAnimation(0, eAnimation.Animation, true);
        m_spine.loop = true;

        m_stateFunc.initialize();

        addCases();
    }

    /// <summary>
    /// The order matters: the create type must be set before the waypoints are built, and the
    /// waypoints must exist before updateCurPatrolPosIndex reads them. The fish is placed at the
    /// current index and then aims at the next one, e.g. it is placed at pose 0 and heads to pose
    /// 1.
    /// </summary>
    public void initialize( FishCreateData createData )
    {
        Console.assert( createData != null );

        m_target = createData.target;
        m_eCreateType = createData.createType;
        m_slotFishUID = createData.slotFishUID;

        var row = GameTableManager.instance.getRow<FishRow>(eTable.Fish, tableId);

        m_eSizeType = row.eSizeType;
        m_eFishType = row.fishType;
        m_power = row.power;

        initializePatrolPoses();
        updateCurPatrolPosIndex();
        // The fish stays idle in None until respawn or a caller sets Patrol.
        setStateCase(eState.None);

        // Only aquarium fish get a collider, which updateTouch raycasts against.
        if (m_eCreateType == eCreateType.Aquarium)
            initializeBoxCollider();

        setAlpha(1f);
    }

    public void initializeBoxCollider()
    {
        // Added once and reused; its size comes from the skeleton bounds at the moment it is
        // created.
        if (m_boxCollider == null)
        {
            m_boxCollider = gameObject.AddComponent<BoxCollider>();
            m_boxCollider.isTrigger = true;
            Rect rect = getBounds();
            m_boxCollider.size = rect.size;
        }
    }

    /// <summary>
    /// Each waypoint is drawn relative to the previous one, so consecutive points are far apart.
    /// The area is recomputed for every point, from the life area in the field or from the aquarium
    /// map when that scene is current.
    /// </summary>
    public void initializePatrolPoses()
    {
        Vector3 curPos = m_cachedTransform.position;
        int posLen = m_patrolPoses.Length;
        for (int i = 0; i < posLen; i++)
        {
            Rect area = new Rect();
            if (m_eCreateType == eCreateType.None)
            {
                area.center = m_lifeAreaPoint;
                area.size = new Vector2(m_lifeAreaDisX * 2, m_lifeAreaDisY * 2);
            }
            else
            {
                AquariumScene aquariumScene;
                if (MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene(eScene.Aquarium, out aquariumScene) == true)
                {
                    area = aquariumScene.mapMgr.getFieldArea();
                }
            }

            // Example: an area of 10 by 6 gives half extents of 5 and 3, so maxDist is 4.5, and
            // the last point is redrawn until it lies more than 4.5 from the first.
            if (i == posLen - 1)
            {
                float halfWidth = area.width * 0.5f;
                float halfHeight = area.height * 0.5f;

                float maxDist;
                if (halfWidth < halfHeight)
                    maxDist = halfHeight;
                else if (halfHeight < halfWidth)
                    maxDist = halfWidth;
                else
                    maxDist = halfWidth;

                maxDist *= 0.9f;

                while (true)
                {
                    curPos = getCalcRandomPatrolPos(curPos, area);
                    if (maxDist < Vector3.Distance(curPos, m_patrolPoses[0]))
                        break;
                }
            }
            else
            {
                curPos = getCalcRandomPatrolPos(curPos, area);
            }

            m_patrolPoses[i] = curPos;
        }

        // m_curPatrolPosIndex keeps its previous value here, so a reinitialised fish starts from
        // the waypoint it last aimed at.
        m_cachedTransform.position = m_patrolPoses[m_curPatrolPosIndex];
    }

    public void updateCurPatrolPosIndex()
    {
        // Pre-increments and wraps, so with ten poses an index of 9 becomes 0.
        m_curPatrolPosIndex = ( ++m_curPatrolPosIndex ) % m_patrolPoses.Length;
        m_patrolPos = m_patrolPoses[m_curPatrolPosIndex];
    }

    private void addCases()
    {
        m_stateFunc.addCase((int)eState.None, new StateFunctionCase());
        m_stateFunc.addCase((int)eState.Patrol, new StateFunctionCase() { update = updatePatrol } );
        m_stateFunc.addCase((int)eState.Follow, new StateFunctionCase() { begin = beginFollow, update = updateFollow });
        m_stateFunc.addCase((int)eState.Bite, new StateFunctionCase() { begin = beginBite });
        m_stateFunc.addCase((int)eState.AttackAndReturn, new StateFunctionCase() { begin = beginAttackAndReturn, update = updateAttackAndReturn, end = endAttackAndReturn });
        m_stateFunc.addCase((int)eState.EatAndReturn, new StateFunctionCase() { begin = beginEatAndReturn, update = updateEatAndReturn });
        m_stateFunc.addCase((int)eState.Return, new StateFunctionCase() { begin = beginReturn, update = updateReturn });
        m_stateFunc.addCase((int)eState.Compete, new StateFunctionCase() { update = updateCompete });
    }

    /// <summary>
    /// The args are forwarded to the begin handlers; none of the handlers here read them.
    /// </summary>
    public void setStateCase(eState state, params object[] args)
    {
        m_stateFunc.setCase( (int)state, args );
    }

    public eState getCurStateCase()
    {
        return (eState)m_stateFunc.curType;
    }

    private void beginFollow(params object[] args)
    {
        // The exclamation effect is parented to the fish so it follows it, and is placed at the
        // head.
        GameBasePool effect = MonoSingleton<GamePoolManager>.instance.pop<GameBasePool>(ePool.ExclamationEffect);
        if (effect != null)
        {
            effect.transform.SetParent(transform);
            effect.transform.position = getHeadPosition();
        }
    }

    /// <summary>
    /// Latch so the question effect pops once for each spell of canFollow being true; updatePatrol
    /// clears it when canFollow turns false.
    /// </summary>
    private bool m_isShowQuestionEffect;
    private void updateFollow()
    {
        // The fish moves first and is then checked. A hook y of 0 or below counts as under water,
        // matching the sea surface that limitMoveY enforces.
        updateMove(m_target.position, m_followSpeed, m_followRotSpeed);
        bool isTargetActive = m_target.position.y <= 0;
        if (isTargetActive == false ||
            NonMonoSingleton<User>.instance.userStatus.curBaitHp < 1 ||
            !MathHelper.isIn(m_target.position, m_cachedTransform.position, m_searchDistance))
        {
            // The fish gives up when the hook leaves the water, the bait is used up, or the hook
            // drifts out of search range of the body.
            setStateCase(eState.Return);
        }
        else if (MathHelper.isIn(m_target.position, getHeadPosition(), m_biteDistance))
        {
            var userStatus = NonMonoSingleton<User>.instance.userStatus;

            if (m_target.hangedFish != null)
            {
                //물린 물고기가 있을 경우 처리하지 않음.
            }
            else if (1 < userStatus.curBaitHp)
            {
                NonMonoSingleton<User>.instance.userInfo.fishingFailed = true;
                setStateCase(eState.AttackAndReturn);
            }
            else if (userStatus.curBaitHp == 1)
            {
                //낚을 수 없는 물고기일 경우 실패.
                if (((int)NonMonoSingleton<User>.instance.userStatus.eBaitSize + 1) < (int)m_eSizeType)
                {
                    NonMonoSingleton<User>.instance.userInfo.fishingFailed = true;
                    setStateCase(eState.EatAndReturn);
                    MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetFishingState(FishingStateMachine.eCase.Fail));
                    MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIPopTriggerTextEffect(UITriggerTextEffect.Type.Fishing, StringHelper.get(eString.NeedBiggerBait, eStringGrade.get((int)m_eSizeType - 1))));
                    MonoSingleton<SoundManager>.instance.play(eResource.SeFail, SoundType.SE);
                }
                else if (userStatus.power < m_power)
                {
                    NonMonoSingleton<User>.instance.userInfo.fishingFailed = true;
                    NonMonoSingleton<User>.instance.userInfo.fishingFailedCountByPower++;
                    NonMonoSingleton<User>.instance.userInfo.fishingFailedByPower = true;
                    setStateCase(eState.EatAndReturn);
                    MonoSingleton<GameMsgManager>.instance.addMsg(new MsgSetFishingState(FishingStateMachine.eCase.Fail));

                    // The rod level shown in the message is the one whose power covers this fish's
                    // power.
                    RodTable rodTable = NonMonoSingleton<GameTableManager>.instance.getTable<RodTable>(eTable.Rod);
                    var level = rodTable.getNeedLevelByPower(m_power);
                    MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIPopTriggerTextEffect(UITriggerTextEffect.Type.Fishing, StringHelper.get(eString.NeedMoreRodLevel, level)));

                    MonoSingleton<SoundManager>.instance.play(eResource.SeFail, SoundType.SE);
                }
                else if (m_power <= userStatus.power)
                {
                    // A summon fish can only be caught while the user's summon is active;
                    // otherwise the method returns and stays in Follow, retrying next frame. Only
                    // a matching summon row clears the field summon and removes it from the user.
                    if (isSummonFish)
                    {
                        if (NonMonoSingleton<User>.instance.userSummon.isCurSummoned == false)
                            return;

                        var row = NonMonoSingleton<GameTableManager>.instance.getRow<SummonRow>(eTable.Summon, m_summonTableId);
                        if (row.summonFishId == m_tableId)
                        {
                            PlayScene scene;
                            if (MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene(eScene.Play, out scene) == true)
                            {
                                var fieldMap = scene.mapMgr.getFieldMap<FishingFieldMap>();
                                fieldMap.setIgnoreActiveSummon(uid, m_summonTableId, false, false);
                                NonMonoSingleton<User>.instance.userSummon.removeSummon();
                            }
                        }
                    }
                    
                    // hangedFish is set before Bite so that other fish reaching the same hook take
                    // the empty branch above.
                    m_target.hangedFish = this;
                    setStateCase(eState.Bite);
                    MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIPopTriggerTextEffect(UITriggerTextEffect.Type.Fishing, StringHelper.get(eString.Success)));
                    MonoSingleton<SoundManager>.instance.play(eResource.SeSuccess, SoundType.SE);
                }
            }
        }
        
    }

    /// <summary>
    /// The angle is taken from the head to the target in the XY plane. Rotation moves a rotSpeed
    /// times deltaTime fraction toward it, then the fish advances along its facing. Example: a
    /// target straight above the head gives 90 degrees, turning the fish upward.
    /// </summary>
    private void updateMove(Vector3 targetPos, float speed, float rotSpeed)
    {
        if (m_patrolType == ePatrolType.Random)
        {
            var vec = (Vector2)(targetPos - getHeadPosition());
            float angle = Mathf.Atan2(vec.y, vec.x) * Mathf.Rad2Deg;

            m_cachedTransform.rotation = Quaternion.Lerp(m_cachedTransform.rotation, Quaternion.Euler(0, 0, angle), rotSpeed * Time.deltaTime);
            m_cachedTransform.position += m_cachedTransform.right * Time.deltaTime * speed;
        }
        else if (m_patrolType == ePatrolType.Path)
        {
        }
        
        // Flipping and the surface clamp run after every move, whatever the patrol type.
        checkFlip();
        limitMoveY();
    }

    private void updatePatrol()
    {
        switch (m_patrolType)
        {
            case ePatrolType.None:
                break;
            case ePatrolType.Path:
                patrolPath();
                break;
            case ePatrolType.Random:
                patrolRandom();
                break;
        }

        // This position becomes the retreat reference until beginReturn overwrites it.
        m_lastPatrolPos = m_cachedTransform.position;

        // Bait detection runs only in the fishing field and while bait points remain.
        if (m_eCreateType == eCreateType.None)
        {
            if (0 < NonMonoSingleton<User>.instance.userStatus.curBaitHp)
            {
                if (canFollow())
                {
                    // A hidden hook raises the question effect instead of starting a chase.
                    if (m_target.isHide == true)
                    {
                        showQuestionEffect();
                    }
                    else
                    {
                        float abil;
                        // BaitGuard makes fish whose size index is at most the ability value
                        // ignore the bait. Example: a value of 2 stops sizes 1 and 2, while size 3
                        // still follows.
                        if (NonMonoSingleton<User>.instance.userOptionItem.tryGetEquipAbilityValue(eAbilityType.BaitGuard, out abil))
                        {
                            if ((int)m_eSizeType <= abil)
                            {
                                showQuestionEffect();
                                return;
                            }
                        }

                        setStateCase(eState.Follow);
                    }
                }
                else
                {
                    m_isShowQuestionEffect = false;
                }
            }
        }
    }

    private void showQuestionEffect()
    {
        if (m_isShowQuestionEffect == false)
        {
            m_isShowQuestionEffect = true;

            GameBasePool effect = MonoSingleton<GamePoolManager>.instance.pop<GameBasePool>(ePool.QuestionEffect);
            if (effect != null)
            {
                effect.transform.SetParent(transform);
                effect.transform.position = getHeadPosition();
            }
        }
    }

    /// <summary>
    /// Uses 2D distance from the body and requires the hook strictly below 0, whereas updateFollow
    /// also accepts exactly 0.
    /// </summary>
    public bool canFollow()
    {
        if (MathHelper.isIn(m_target.positionVec2, m_cachedTransform.getPositionVec2(), m_searchDistance))
        {
            if (m_target.position.y < 0)
            {
                return true;
            }
        }

        return false;
    }

    private void beginBite(params object[] args)
    {
        // The hook takes the fish, and the bite costs one setDamage on the user's bait.
        m_target.hang(this);
        NonMonoSingleton<User>.instance.userStatus.setDamage();
    }

    private void beginEatAndReturn(params object[] args)
    {
        // Damage is applied before the retreat target is chosen.
        NonMonoSingleton<User>.instance.userStatus.setDamage();
        beginReturn();
    }

    private void updateEatAndReturn()
    {
        // Swims back at chase speed; patrol resumes when the head reaches the retreat point or the
        // hook leaves the water.
        updateMove(m_lastPatrolPos, m_followSpeed, m_followRotSpeed);
        if (MathHelper.isIn(m_lastPatrolPos, getHeadPosition(), m_biteDistance) || 0 < m_target.position.y)
        {
            setStateCase(eState.Patrol);
        }
    }

    private void beginAttackAndReturn(params object[] args)
    {
        // Raised here and cleared by endAttackAndReturn when the state is left.
        m_isAttacked = true;
        NonMonoSingleton<User>.instance.userStatus.setDamage();

        beginReturn();
    }

    private void updateAttackAndReturn()
    {
        updateMove(m_lastPatrolPos, m_followSpeed, m_followRotSpeed);
        if (MathHelper.isIn(m_lastPatrolPos, getHeadPosition(), m_biteDistance) || 0 < m_target.position.y)
        {
            setStateCase(eState.Patrol);
        }
    }

    private void endAttackAndReturn()
    {
        m_isAttacked = false;
    }

    /// <summary>
    /// Draws a uniform point in an area-sized rect centred on m_lifeAreaPoint, recursing until it
    /// is far enough from curPos; squared distances are compared. Example: half extents of 5 give a
    /// maxDist of 4.5, so the point must be at least 4.5 away. Field fish also reject points above
    /// the surface.
    /// </summary>
    private Vector3 getCalcRandomPatrolPos(Vector3 curPos, Rect area)
    {
        float halfWidth = area.width * 0.5f;
        float halfHeight = area.height * 0.5f;

        var pos = new Vector3(SystemRandom.range(m_lifeAreaPoint.x - halfWidth, m_lifeAreaPoint.x + halfWidth),
                              SystemRandom.range(m_lifeAreaPoint.y - halfHeight, m_lifeAreaPoint.y + halfHeight),
                              0);

        float dist = (pos - curPos).sqrMagnitude;
        float maxDist;
        if (halfWidth < halfHeight)
            maxDist = halfHeight;
        else if (halfHeight < halfWidth)
            maxDist = halfWidth;
        else
            maxDist = halfWidth;

        maxDist *= 0.9f;

        if (m_eCreateType == eCreateType.None)
        {
            if (dist < maxDist * maxDist || 0 < pos.y)
            {
                return getCalcRandomPatrolPos(curPos, area);
            }
            else
            {
                return pos;
            }
        }
        else
        {
            if (dist < maxDist * maxDist)
            {
                return getCalcRandomPatrolPos(curPos, area);
            }
            else
            {
                return pos;
            }
        }
    }

    private void patrolRandom()
    {
        if (m_eCreateType == eCreateType.None)
            updateMove(m_patrolPos, m_patrolSpeed, m_patrolRotSpeed);
        else
            updateMove(m_patrolPos, m_aquariumPatrolSpeed, m_aquariumPatrolRotSpeed);

        // The waypoint counts as reached when the head is within bite distance, which advances to
        // the next waypoint.
        if (MathHelper.isIn(m_patrolPos, getHeadPosition(), m_biteDistance))
        {
            updateCurPatrolPosIndex();
        }
    }

    private void patrolPath()
    {
        // Steers toward the current waypoint but never advances the index.
        if (m_eCreateType == eCreateType.None)
            updateMove(m_patrolPos, m_patrolSpeed, m_patrolRotSpeed);
        else
            updateMove(m_patrolPos, m_aquariumPatrolSpeed, m_aquariumPatrolRotSpeed);
    }

    /// <summary>
    /// Sets the retreat target beyond the current waypoint, on the side away from the fish.
    /// Example: a waypoint at x 2, the fish at x 4 and disX 5 give a target at x -3. When the x
    /// values are equal, the offset is twice disX in a direction chosen by SystemRandom.
    /// </summary>
    private void beginReturn(params object[] args)
    {
        Vector3 patrolPos = m_patrolPos;
        if (m_patrolPos.x < m_cachedTransform.position.x)
        {
            patrolPos.x -= lifeAreaDisX;
            m_lastPatrolPos = patrolPos;
        }
        else if (m_cachedTransform.position.x < m_patrolPos.x)
        {
            patrolPos.x += lifeAreaDisX;
            m_lastPatrolPos = patrolPos;
        }
        else
        {
            patrolPos.x = SystemRandom.range(0, 1) == 0 ? patrolPos.x - m_lifeAreaDisX * 2: patrolPos.x + m_lifeAreaDisX * 2;
            m_lastPatrolPos = patrolPos;
        }
    }

    private void updateReturn()
    {
        // Returns at patrol speed, unlike the eat and attack retreats, and can switch back to
        // Follow if the hook comes within search range again while bait remains.
        updateMove(m_lastPatrolPos, m_patrolSpeed, m_patrolRotSpeed);
        if (MathHelper.isIn(m_lastPatrolPos, getHeadPosition(), m_biteDistance) || 0 < m_target.position.y)
        {
            setStateCase(eState.Patrol);
        }
        else if (MathHelper.isIn(m_target.position, m_cachedTransform.position, m_searchDistance)
                      && 0 < NonMonoSingleton<User>.instance.userStatus.curBaitHp
                      && 0 < NonMonoSingleton<User>.instance.userStatus.curBaitHp)
        {
            setStateCase(eState.Follow);
        }
    }

    private void updateCompete()
    {

    }

    private void updateTouch()
    {
        // Only aquarium fish with a collider react; touches over UI or while any window is open
        // are ignored.
        if (m_eCreateType == eCreateType.Aquarium && m_boxCollider != null && Input.GetMouseButtonDown(0))
        {
            if (Input.touchCount < 1)
            {
                return;
            }

            if (UnityEngine.EventSystems.EventSystem.current.IsPointerOverGameObject(Input.GetTouch(0).fingerId))
            {
                return;
            }

            if (0 < MonoSingleton<GameUIManager>.instance.windowCount)
            {
                return;
            }

            Vector3 mousePos = Input.mousePosition;
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(mousePos);
            // The ray hits 3D colliders only, so the box collider added in initializeBoxCollider
            // is what makes the fish hittable.
            if (Physics.Raycast(ray, out hit))
            {
                if (hit.transform == cachedTransform)
                {
                    Console.trace("Fish Touched");
                    UIFishInfoWindowCreateData data = new UIFishInfoWindowCreateData();
                    data.tableId = m_tableId;
                    MonoSingleton<GameUIManager>.instance.openFishInfoWindow(data);
                    VibrationManager.triggerSelection();
                }
            }
        }
    }

    //***********************
    // Method
    //***********************
    public void update()
    {
        m_stateFunc.update();
        updateTouch();
    }

    public void reserveRespawn()
    {
        // Deactivates the fish immediately, and summon fish are not scheduled because
        // setActiveSummon brings them back.
        reset();

        if (isSummonFish == false)
        {
            // The callback finds the fish again by uid in the current Play scene instead of
            // capturing this, so it does nothing if that scene is no longer current.
            MonoSingleton<GameSchedulerManager>.instance.CreateScheduler(eScheduler.Fish, m_uid, System.DateTime.Now, System.TimeSpan.FromSeconds(m_respawnTime), (int result) =>
            {
                PlayScene scene;
                if (MonoSingleton<GameSceneManager>.instance.tryGetCurrentScene(eScene.Play, out scene) == true)
                {
                    var fieldMap = scene.mapMgr.getFieldMap<FishingFieldMap>();
                    if (fieldMap != null)
                    {
                        var fish = fieldMap.getFish(m_uid);
                        if (fish != null)
                        {
                            fish.respawn();
                        }
                    }
                }
            });
        }
    }

    public void respawn()
    {
        gameObject.SetActive( true );

        setStateCase(eState.Patrol);
    }

    /// <summary>
    /// Only fish with a summon table id react. Hiding fades when the object is active and resets at
    /// the end of the fade. An inactive object cannot run the coroutine, so it resets directly.
    /// </summary>
    public void setActiveSummon(bool active, bool immediate)
    {
        if (0 < m_summonTableId)
        {
            if (active == true)
            {
                m_isSummoned = true;
                gameObject.SetActive(true);
                if (immediate == false)
                {
                    // The helper reports each alpha step through the callback, which writes it to
                    // the skeleton.
                    StartCoroutine(NLib.CoroutineHelper.coFadeOutAlpha(1f, (float a, bool isDone)=> 
                    {
                        setAlpha(a);
                    }));
                }
                else
                {
                    setAlpha(1f);
                }
            }
            else
            {
                if (immediate == false)
                {
                    if (gameObject.activeSelf == true)
                    {
                        StartCoroutine(NLib.CoroutineHelper.coFadeInAlpha(1f, (float a, bool isDone)=> {
                            setAlpha(a);
                            if (isDone == true)
                            {
                                reset();
                            }
                        }));
                    }
                    else
                    {
                        reset();
                    }
                }
                else
                {
                    reset();
                }
            }
        }
    }

    /// <summary>
    /// Summon fish get full alpha back. The fish returns under its default parent, is parked at its
    /// target waypoint, aims at the following one, and goes to None before being deactivated.
    /// </summary>
    private void reset()
    {
        if (isSummonFish == true)
        {
            setAlpha(1f);
            m_isSummoned = false;
        }

        m_cachedTransform.parent = m_defaultParent;
        m_cachedTransform.position = m_patrolPos;
        updateCurPatrolPosIndex();
        setStateCase(eState.None);

        gameObject.SetActive(false);
    }

    public void setAlpha(float alpha)
    {
        // Sets the whole skeleton's alpha, so all attachments fade together.
        m_spine.Skeleton.a = alpha;
    }

    /// <summary>
    /// The position comes from the transform and only the width and height from the skeleton, so
    /// the Rect's corner is the fish's position.
    /// </summary>
    public Rect getBounds()
    {
        SkeletonBounds skeletonBounds = new SkeletonBounds();
        skeletonBounds.Update(m_spine.Skeleton, true);
        float x, y, width, height;
        float[] scratch = null;
        m_spine.Skeleton.GetBounds(out x, out y, out width, out height, ref scratch);

        return new Rect(m_cachedTransform.position.x, m_cachedTransform.position.y, width, height);
    }

    public Vector3 getHeadPosition()
    {
        return m_head.GetWorldPosition(m_spine.transform);
    }

    private void checkFlip()
    {
        // The dead zone between -0.2 and 0.2 keeps the current flip, so a near-vertical swim does
        // not flicker between orientations.
        if (m_cachedTransform.right.x < -0.2f)
        {
            var scale = m_root.localScale;
            scale.y = -1f;
            m_root.localScale = scale;
        }
        else if (0.2f < m_cachedTransform.right.x)
        {
            var scale = m_root.localScale;
            scale.y = 1;
            m_root.localScale = scale;
        }
    }

    private void limitMoveY()
    {
        // Aquarium fish may move above 0; only field fish are clamped.
        if (m_eCreateType == eCreateType.Aquarium)
            return;

        // 로직 내 해수면 기준은 0을 넘어서지 않도록.
        if (0 < m_cachedTransform.position.y)
        {
            var pos = m_cachedTransform.position;
            pos.y = 0;
            m_cachedTransform.setPositionVec2(pos);
        }
    }

    //***********************
    // Dispose
    //***********************
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            if (m_eCreateType == eCreateType.None)
            {
                Destroy(gameObject);
            }
            else if (m_eCreateType == eCreateType.Aquarium)
            {
                if (m_boxCollider != null)
                {
                    setStateCase(eState.None);
                    Destroy(m_boxCollider);
                    m_boxCollider = null;
                }

                base.Dispose(disposing);
            }
        }
    }
}
