/*
 * Owns the crew, line, hook and boat, sets them up in initialize together with an endless bobbing
 * and rocking tween, and moves the boat along x. Because updateMove clears the direction every
 * frame, move has to be called each frame while input is held; it sets the direction and raises
 * acceleration. updateMove, run from update, translates the boat, keeps x between 0 and the boat
 * and map limits, and lets acceleration decay once calls stop. update also advances the hook and
 * line, and fixedUpdate the hook.
 */
using DG.Tweening;
using NLib;
using UnityEngine;

public class Player : MonoBehaviour {
	[SerializeField] Crew m_crew = null;
	[SerializeField] FishLine m_fishLine = null;
	[SerializeField] FishHook m_fishHook = null;
	[SerializeField] Boat m_boat = null;
	[SerializeField] Transform m_defaultCameraDummy = null;

	public enum MoveDirection {
		None, 
		Right, 
		Left, 
	}

	MoveDirection m_moveDirection = MoveDirection.None;

	Transform m_cachedTransform = null;
	float m_moveXVelocity = 0.0f;

	float m_acceleration = 0.0f;
	public float mapMoveEndPosX { get; set; }
	public float boatMoveEndPosX { get; set; }
	float m_moveClampX = 0.0f;

	public Crew crew => m_crew;
	public FishLine fishLine => m_fishLine;
	public FishHook fishHook => m_fishHook;
	public Boat boat => m_boat;
	public Transform defaultCameraDummy => m_defaultCameraDummy;
	public float acceleration => m_acceleration;
	
	public Vector3 position { 
		get => m_cachedTransform.position; 
		set => m_cachedTransform.position = value; 
	}

	Tweener m_rotTweener;
	Tweener m_moveYTweener = null;
	void Awake() {
		Console.assert(m_crew != null);
		Console.assert(m_fishLine != null);
		Console.assert(m_fishHook != null);
		Console.assert(m_boat != null);
		Console.assert(m_defaultCameraDummy != null);
		
		// position reads and writes this cached transform, so Awake has to run before it is used.
		m_cachedTransform = this.transform;
	}

	public void initialize() {
		m_crew.initialize(User.instance.userCrew.equipId);
		m_fishLine.initialize(m_crew.rodEndRigidbody.transform, m_fishHook.transform);
		m_fishHook.initialize(m_crew);
		m_boat.initialize(User.instance.userBoat.equipId);
		
		// Bobs 0.1 on local y and rocks between -0.5 and 0.5 degrees on z, each half cycle 2
		// seconds, looping forever as a yoyo.
		m_moveYTweener = transform.DOLocalMoveY(0.1f, 2.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
		transform.localRotation = Quaternion.Euler(0.0f, 0.0f, -0.5f);
		m_rotTweener = transform.DOLocalRotate(new Vector3(0.0f, 0.0f, 0.5f), 2.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutQuad);
	}

	public void pauseTwenner() {
		m_moveYTweener.Pause();
		m_rotTweener.Pause();
	}

	public void resumeTwenner() {
		// Restart rather than Play, so resuming starts each tween again from its start values.
		m_moveYTweener.Restart();
		m_rotTweener.Restart();
	}

	public void move(MoveDirection direction) {
		m_moveDirection = direction;
		
		if (m_moveDirection == MoveDirection.Right) {
			if (m_boat.isParticleFlip) {
				m_boat.flipParticle(false);
			}

			m_moveXVelocity = 1.0f;
		} else if (m_moveDirection == MoveDirection.Left) {
			if (!m_boat.isParticleFlip) {
				m_boat.flipParticle(true);
			}

			m_moveXVelocity = -1.0f;
		}

		// Acceleration rises by 0.6 × boatSpeed per second and is capped at boatSpeed; e.g. speed
		// 5 at 50 fps adds 0.06 per frame, so after 6 frames it reaches 0.36, above 0.35, and the
		// boat starts moving.
		float speed = User.instance.userStatus.boatSpeed;
		m_acceleration += Time.deltaTime * speed * 0.6f;
		m_acceleration = Mathf.Clamp(m_acceleration, 0.0f, speed);
	}

	public void stop() {
		m_acceleration = 0.0f;
		m_moveDirection = MoveDirection.None;
	}

	void updateMove() {
		// At 0.35 or below the boat does not move; above it, with no direction given this frame,
		// acceleration falls by 0.5 × boatSpeed per second.
		if (0.35f < m_acceleration) {
			if (m_moveDirection == MoveDirection.None) {
				float speed = User.instance.userStatus.boatSpeed;
				m_acceleration -= Time.deltaTime * speed * 0.5f;
				m_acceleration = Mathf.Clamp(m_acceleration, 0.0f, speed);
			}

			m_cachedTransform.Translate(new Vector3(m_acceleration * m_moveXVelocity * Time.deltaTime, 0.0f));
			float minX = 0.0f;
			float XPos;
			// Past the map limit the no-more-move effect is posted and x is clamped to the smaller
			// of the two limits; past only the boat limit the boat-limit effect is posted;
			// otherwise x is held in [0, boatMoveEndPosX].
			if (mapMoveEndPosX < this.transform.position.x) {
				MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIPopDontMoveTriggerTextEffect(StringHelper.get(eString.NoMoreMove)));
				XPos = Mathf.Clamp(this.transform.position.x, minX, Mathf.Min(mapMoveEndPosX, boatMoveEndPosX));
			} else if (boatMoveEndPosX < this.transform.position.x) {
				MonoSingleton<GameMsgManager>.instance.addMsg(new MsgUIPopDontMoveTriggerTextEffect(StringHelper.get(eString.NoMoreBoatMove)));
				XPos = Mathf.Clamp(this.transform.position.x, minX, boatMoveEndPosX);
			}
			else {
				XPos = Mathf.Clamp(transform.position.x, minX, boatMoveEndPosX);
			}

			// Reaching a limit zeroes acceleration, which lets FishingStateMachineMove return to
			// Idle once input stops.
			if (XPos == minX || XPos == boatMoveEndPosX || XPos == mapMoveEndPosX) {
				m_acceleration = 0.0f;
			}

			ExtensionHelper.setPositionVec2(m_cachedTransform, new Vector2(XPos, transform.position.y));

			// Cleared every frame, so without another move call the next frame decelerates.
			m_moveDirection = MoveDirection.None;
		}
	}

	public void update()
	{
		updateMove();
		
		m_fishHook.update();
		m_fishLine.update();
	}

	public void fixedUpdate()
	{
		m_fishHook.fixedUpdate();
	}
}
