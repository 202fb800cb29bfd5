using UnityEngine;

/// <summary>
/// Moves the boss (its Wisdom child): inert until the player comes near, then the castle darkens,
/// the boss wakes and holds the player; it attacks now and then, is knocked back by Damage and
/// defeated by Des, which lets the player run on and sets the castle on fire.
/// </summary>
public class WisdomMove : MonoBehaviour {

	[SerializeField]
	private Wisdom m_Wisdom = null;

	[SerializeField]
	private float m_WakeDistance = 12f;

	[SerializeField]
	private float m_AttackInterval = 3f;

	[SerializeField]
	private float m_KnockBack = 2f;

	[SerializeField]
	private float m_ReturnSpeed = 2f;

	// Shown from the crisis on.
	[SerializeField]
	private GameObject m_CrisisEffect = null;

	private float m_HomeZ;
	private float m_AttackTimer;
	private float m_PlayerSpeed;

	public bool isAwake { get; private set; }
	public bool isCrisis { get; private set; }
	public bool isDead { get; private set; }

	void Start() {
		m_HomeZ = transform.position.z;
		m_AttackTimer = m_AttackInterval;
	}

	void Update() {
		if (isDead || Pauser.isPause) {
			return;
		}
		if (!isAwake) {
			if (player.transform.position.z >= transform.position.z - m_WakeDistance) {
				Wake();
			}
			return;
		}
		Vector3 pos = transform.position;
		pos.z = Mathf.MoveTowards(pos.z, m_HomeZ, m_ReturnSpeed * Time.deltaTime);
		transform.position = pos;

		// Twice as often in crisis.
		m_AttackTimer -= Time.deltaTime * (isCrisis ? 2f : 1f);
		if (m_AttackTimer <= 0f) {
			m_AttackTimer = m_AttackInterval;
			m_Wisdom.Attack();
		}
	}

	PlayerController player {
		get {
			return Scene_Main.Instance.player;
		}
	}

	void Wake() {
		isAwake = true;
		m_PlayerSpeed = player.speed;
		player.speed = 0f;
		Scene_Main.Instance.Dark();
		m_Wisdom.Init();
	}

	public void Damage() {
		transform.position += Vector3.forward * m_KnockBack;
	}

	public void Crisis() {
		if (isCrisis) {
			return;
		}
		isCrisis = true;
		if (m_CrisisEffect != null) {
			m_CrisisEffect.SetActive(true);
		}
	}

	public void Des() {
		if (isDead) {
			return;
		}
		isDead = true;
		if (isAwake) {
			player.speed = m_PlayerSpeed;
		}
		Scene_Main.Instance.CastleFire();
		Destroy(gameObject, 1.5f);
	}
}
