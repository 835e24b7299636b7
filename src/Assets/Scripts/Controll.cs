/*
 * Drives one round participant, either the human player or a bot as chosen by the Bot flag,
 * through movement, sliding attacks, item pickups, kills and death. Start caches child objects and
 * GameManager data, then disables the component, so Update and FixedUpdate run only once it is
 * enabled again. Update plans bot targets and starts bot slashes. FixedUpdate counts down every
 * timer, ends expired pickups and performs the slide. The two share stopMove as the signal that a
 * slash should begin. OnTriggerStay sets the countdown fields from pickups, and CollisionDo turns
 * contact during an armed period or a slide into a kill or a push on another Controll.
 */
using System;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Controll : MonoBehaviour
{
	private bool tutorial;

	public Sprite Icon;

	public bool Bot;

	public bool Shield;

	public GameObject botTarget;

	/// <summary>
	/// Seconds before a bot re-plans its target; any negative value forces a new plan on the next
	/// Update.
	/// </summary>
	public float timerHoldTarget;

	/// <summary>
	/// Scene objects tagged Pivot, used by bots as random wander and detour waypoints.
	/// </summary>
	private GameObject[] pivots;

	private GameObject[] weaponSkins;

	private int pivotCount;

	public float speed;

	private float speedBonus;

	public GameObject weapon;

	public GameObject jetpackPlayer;

	private GameObject jetpackDressed;

	/// <summary>
	/// Seconds left in the armed period; a positive value means contact with a Player kills.
	/// </summary>
	[HideInInspector]
	public float iAttack;

	[HideInInspector]
	public GameObject weaponSkin;

	[HideInInspector]
	public int attackType;

	/// <summary>
	/// Full length of the current armed period, recorded at pickup.
	/// </summary>
	[HideInInspector]
	public float iAttackMax;

	[HideInInspector]
	public float iSpeed;

	/// <summary>
	/// Seconds left of the wider camera view; -9999 marks that the view has already been reset.
	/// </summary>
	[HideInInspector]
	public float iCamera;

	[HideInInspector]
	public float iShield;

	[HideInInspector]
	public float iJetpack;

	public int killCount;

	public int killCountRowCur;

	/// <summary>
	/// Longest kill streak reached; killCountRowCur returns to 0 whenever an armed period ends.
	/// </summary>
	public int killCountRowMax;

	private int attackRandom;

	private Rigidbody rb;

	private Animator animator;

	private GameObject skin;

	public float attackDelay;

	/// <summary>
	/// Seconds since the last slash began, compared against attackDelay; it starts at 999 so the
	/// first slash is allowed at once.
	/// </summary>
	public float ad_temp;

	private bool stopMove;

	public string nicks;

	private float stunTimer;

	private float voiceTimer;

	private float slashTimer;

	public float attackMoveMax;

	/// <summary>
	/// Slide length in seconds for the next slash; FixedUpdate sets it back to attackMoveMax
	/// whenever no slide is running.
	/// </summary>
	private float attackMove;

	/// <summary>
	/// Seconds of slide left; a positive value means mid-slash, which blocks movement input and bot
	/// planning.
	/// </summary>
	private float am_temp;

	private float slashTemp;

	/// <summary>
	/// Either 1 or -1; -1 makes MovePlayer drive and face away from the target, so a bot flees.
	/// </summary>
	private int invers;

	private float slashBonus;

	/// <summary>
	/// Latched armed state, so the arm and disarm steps in FixedUpdate run once per change instead
	/// of every tick.
	/// </summary>
	private bool impostor;

	private GameObject deadAnim;

	private GameObject textureSkin;

	private GameObject downCircle;

	private GameObject effectSpeed;

	private GameObject effectSlash;

	private GameObject wayCircle;

	private GameObject playerName;

	private GameObject RefreshSlash;

	private GameObject RefreshKiller;

	private GameObject shieldEffect;

	private float timerRaycast;

	public bool startPlay;

	public float bonusKillerTime;

	public void StopAnimator()
	{
		skin.GetComponent<Animator>().enabled = false;
	}

	private void Start()
	{
		voiceTimer = 3f;
		tutorial = GameObject.Find("GameManager").GetComponent<GameManager>().tutorial;
		weaponSkins = GameObject.Find("GameManager").GetComponent<GameManager>().WeaponSkins;
		speed = GameObject.Find("GameManager").GetComponent<GameManager>().playerSpeed;
		if (!Bot)
		{
			// One-shot start boost: the flag is cleared as it is read, so the 1.4 speed factor
			// applies only to the next start that finds it set.
			if (PlayerPrefs.GetInt("SpeedStart") == 1)
			{
				PlayerPrefs.SetInt("SpeedStart", 0);
				speed *= 1.4f;
			}
			// Player mass is 2 against the bot default; FixedUpdate restores these masses after
			// each slide.
			GetComponent<Rigidbody>().mass = 2f;
		}
		// Random offsets stagger the bots' 0.3 s wall checks and first automatic slash, so they do
		// not all fire on the same frame.
		timerRaycast = UnityEngine.Random.Range(0f, 0.49f);
		invers = 1;
		slashTimer = UnityEngine.Random.Range(0.5f, 13f);
		speedBonus = 1f;
		slashBonus = 1f;
		pivots = GameObject.FindGameObjectsWithTag("Pivot");
		pivotCount = pivots.Length;
		weapon.active = false;
		ad_temp = 999f;
		am_temp = -1f;
		// Children are matched by exact name, and shieldEffect, deadAnim and the others are used
		// right after the loop, so each named child must exist.
		foreach (Transform item in base.transform)
		{
			if (item.name == "skin")
			{
				skin = item.gameObject;
			}
			if (item.name == "deadAnim")
			{
				deadAnim = item.gameObject;
			}
			if (item.name == "texture")
			{
				textureSkin = item.gameObject;
			}
			if (item.name == "downCircle")
			{
				downCircle = item.gameObject;
			}
			if (item.name == "effect_speed")
			{
				effectSpeed = item.gameObject;
			}
			if (item.name == "effect_slash")
			{
				effectSlash = item.gameObject;
			}
			if (item.name == "wayCircle")
			{
				wayCircle = item.gameObject;
			}
			if (item.name == "playerName")
			{
				playerName = item.gameObject;
			}
			if (item.name == "RefreshSlash")
			{
				RefreshSlash = item.gameObject;
			}
			if (item.name == "RefreshKiller")
			{
				RefreshKiller = item.gameObject;
			}
			if (item.name == "shieldEffect")
			{
				shieldEffect = item.gameObject;
			}
		}
		shieldEffect.active = false;
		// Bots get a minimap marker and lose the player-only guides, and their ground circle stays
		// fully transparent until they are armed.
		if (Bot)
		{
			GameObject.Find("map").GetComponent<miniMap>().CreateOnMap(base.gameObject);
			UnityEngine.Object.Destroy(wayCircle.gameObject);
			UnityEngine.Object.Destroy(RefreshSlash.gameObject);
			downCircle.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
		}
		else
		{
			downCircle.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
		}
		// Outside the menu the name label and refresh indicators are detached, so they stop
		// inheriting this object's movement and rotation.
		if (!GameObject.Find("GameManager").GetComponent<GameManager>().inMenu)
		{
			playerName.transform.parent = null;
		}
		if (!GameObject.Find("GameManager").GetComponent<GameManager>().inMenu)
		{
			RefreshSlash.transform.parent = null;
		}
		if (!GameObject.Find("GameManager").GetComponent<GameManager>().inMenu)
		{
			RefreshKiller.transform.parent = null;
		}
		effectSlash.GetComponent<TrailRenderer>().emitting = false;
		deadAnim.active = false;
		effectSpeed.active = false;
		rb = GetComponent<Rigidbody>();
		animator = skin.GetComponent<Animator>();
		// Update and FixedUpdate stop here until the component is enabled again.
		base.enabled = false;
		GameObject[] hats = GameObject.Find("GameManager").GetComponent<GameManager>().Hats;
		GameObject parent = weapon.transform.parent.gameObject;
		GameObject hat = base.gameObject;
		int hatIndex;
		if (Bot)
		{
			// Worked example: with 5 hats, Range(-10, 5) gives 15 equally likely values. The 11
			// from -10 to 0 all become hat 0, and hats 1 to 4 get one chance each.
			hatIndex = UnityEngine.Random.Range(-10, hats.Length);
			if (hatIndex < 0)
			{
				hatIndex = 0;
			}
			hat = UnityEngine.Object.Instantiate(hats[hatIndex], parent.transform.position, parent.transform.rotation);
		}
		if (!Bot)
		{
			// The player's hat comes from the stored CurHat index, which must be a valid index
			// into Hats.
			hat = UnityEngine.Object.Instantiate(hats[PlayerPrefs.GetInt("CurHat")], parent.transform.position, parent.transform.rotation);
		}
		// Parented to the weapon's holder at zero local offset, so the hat follows that holder.
		hat.transform.parent = parent.transform;
		hat.transform.localPosition = Vector3.zero;
	}

	private void FixedUpdate()
	{
		// Inside FixedUpdate, Time.deltaTime equals the fixed step, so every timer below falls by
		// the same amount each tick.
		float deltaTime = Time.deltaTime;
		ad_temp += deltaTime;
		am_temp -= deltaTime;
		iAttack -= deltaTime;
		iSpeed -= deltaTime;
		iJetpack -= deltaTime;
		iShield -= deltaTime;
		if (iCamera != -9999f)
		{
			iCamera -= deltaTime;
		}
		slashTemp += deltaTime;
		stunTimer -= deltaTime;
		slashTimer -= deltaTime;
		timerRaycast -= deltaTime;
		// Expiry checks come after the countdown, so an effect ends on the first tick its timer
		// goes negative.
		if (stunTimer < 0f && animator.GetBool("Stun"))
		{
			animator.SetBool("Stun", false);
		}
		if (iShield < 0f && Shield)
		{
			Shield = false;
			shieldEffect.active = false;
		}
		if (iJetpack < 0f && jetpackDressed)
		{
			UnityEngine.Object.Destroy(jetpackDressed);
			slashBonus = 1f;
		}
		// The camera pickup ends once. The player's camera receives SetFieldView(16, -1), and
		// iCamera is pinned at -9999, so neither this block nor its countdown runs again until the
		// next pickup.
		if (iCamera < 0f && iCamera != -9999f)
		{
			if (!Bot && Camera.main.GetComponent<CameraMovement>())
			{
				Camera.main.GetComponent<CameraMovement>().SetFieldView(new Vector2(16f, -1f));
			}
			iCamera = -9999f;
		}
		// The speed bonus is reset only while iSpeed is between -1.5 and 0. Past that window
		// nothing runs until a new Speed pickup sets iSpeed to 8.
		if (iSpeed < 0f && iSpeed > -1.5f)
		{
			if (speedBonus > 1f)
			{
				effectSpeed.active = false;
			}
			speedBonus = 1f;
		}
		// Arms while armed time is positive and there is no stun. A stun during an armed period
		// drops into the disarm branch, and the first tick after the stun re-arms if iAttack is
		// still positive.
		if (iAttack > 0f && stunTimer < 0f)
		{
			if (!impostor)
			{
				if (attackType == 0)
				{
					weapon.active = true;
				}
				impostor = true;
			}
		}
		else if (impostor)
		{
			if (weaponSkin)
			{
				UnityEngine.Object.Destroy(weaponSkin);
			}
			killCountRowCur = 0;
			if (!Bot)
			{
				downCircle.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 1f);
			}
			else
			{
				downCircle.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0f);
			}
			base.gameObject.tag = "Player";
			// Disarming clears the streak and restores the Player tag, so others treat this object
			// as a target again. It also asks GameManager for a new item with a random index from
			// 0 to 3.
			GameObject.Find("GameManager").GetComponent<GameManager>().NewItem(UnityEngine.Random.Range(0, 4));
			if (weapon.active)
			{
				weapon.active = false;
			}
			impostor = false;
		}
		if (!Bot)
		{
			// Holding the button moves with the stick. The axes are scaled by 100, so MovePlayer
			// scales the larger component back to exactly 1; for example, axes (0.3, 0.1) become
			// (30, 10) and then (1, 0.33).
			if (Input.GetMouseButton(0) && am_temp < 0f && stunTimer < 0f && (CnInputManager.GetAxis("Horizontal") != 0f || CnInputManager.GetAxis("Vertical") != 0f))
			{
				if (!animator.GetBool("Run"))
				{
					GameObject.Find("s_steps").GetComponent<AudioSource>().Play();
				}
				MovePlayer(new Vector2(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical")) * 100f);
				animator.SetBool("Run", true);
			}
			if (Input.GetMouseButtonUp(0))
			{
				stopMove = true;
				GameObject.Find("s_steps").GetComponent<AudioSource>().Stop();
			}
		}
		// stopMove is consumed only when there is no stun, so a release during a stun waits until
		// the stun ends.
		if (stopMove && stunTimer <= 0f)
		{
			stopMove = false;
			animator.SetBool("Run", false);
			// A slash needs no slide running and more than attackDelay seconds since the last one.
			// Mass 10 lets the slide shove lighter bodies.
			if (am_temp < 0f && ad_temp > attackDelay)
			{
				if (!Bot)
				{
					GameObject.Find("s_slide").GetComponent<AudioSource>().Play();
				}
				animator.SetBool("Attack", true);
				am_temp = attackMove;
				ad_temp = 0f;
				if (GetComponent<Rigidbody>())
				{
					GetComponent<Rigidbody>().mass = 10f;
				}
				effectSlash.GetComponent<TrailRenderer>().emitting = true;
			}
		}
		// While the slide lasts, the body moves forward at 0.4 of speed, doubled by a jetpack. The
		// early return skips the end-of-slide reset below.
		if (am_temp > 0f && stunTimer <= 0f)
		{
			base.transform.Translate(Vector3.forward * speed * 0.4f * Time.fixedDeltaTime * slashBonus);
			return;
		}
		// On the first tick after a slide, mass returns to 1 for bots or 2 for the player, and the
		// trail stops.
		if (animator.GetBool("Attack"))
		{
			attackMove = attackMoveMax;
			if (Bot)
			{
				GetComponent<Rigidbody>().mass = 1f;
			}
			if (!Bot)
			{
				GetComponent<Rigidbody>().mass = 2f;
			}
			effectSlash.GetComponent<TrailRenderer>().emitting = false;
		}
		animator.SetBool("Attack", false);
		attackMove = attackMoveMax;
		if (attackMove > attackMoveMax)
		{
			attackMove = attackMoveMax;
		}
	}

	private void Update()
	{
		if (Bot)
		{
			timerHoldTarget -= Time.deltaTime;
			// Bot planning happens only while no slide is running.
			if (am_temp < 0f)
			{
				// Coming within 1 unit of the target forces a re-plan.
				if (botTarget && Vector3.Distance(botTarget.transform.position, base.transform.position) < 1f)
				{
					timerHoldTarget = -1f;
				}
				GameObject enemy = null;
				// Enemies are searched only when the timer is above 1.5 or negative. The loop
				// keeps the last Enemy-tagged object returned, and a timer above 1.5 is cut to
				// 0.5–1.2 s.
				if (timerHoldTarget > 1.5f || timerHoldTarget < 0f)
				{
					foreach (GameObject candidate in GameObject.FindGameObjectsWithTag("Enemy"))
					{
						enemy = candidate;
						if (timerHoldTarget > 1.5f)
						{
							timerHoldTarget = UnityEngine.Random.Range(0.5f, 1.2f);
						}
					}
				}
				// With no enemy found, on a wall-check tick, any item within 5.5 units becomes the
				// target, and the last such item wins.
				if (!enemy && timerRaycast < 0f)
				{
					foreach (GameObject item in GameObject.FindGameObjectsWithTag("Item"))
					{
						if (Vector3.Distance(item.transform.position, base.transform.position) < 5.5f)
						{
							botTarget = item;
						}
					}
				}
				// A re-plan defaults to a random pivot for 0.7–8 s, moving toward it.
				if (timerHoldTarget < 0f)
				{
					botTarget = pivots[UnityEngine.Random.Range(0, pivotCount)];
					timerHoldTarget = UnityEngine.Random.Range(0.7f, 8f);
					invers = 1;
					if (iAttack > 0f)
					{
						timerHoldTarget = UnityEngine.Random.Range(0.5f, 2f);
					}
					else if (enemy && Vector3.Distance(enemy.transform.position, base.transform.position) < 7.5f)
					{
						// An unarmed bot within 7.5 units of an enemy flees: invers -1 with the
						// enemy as target drives it away. This applies only inside the square from
						// -11 to 11 on x and z; outside it, the timer forces an immediate re-plan.
						invers = -1;
						if (base.transform.position.x > -11f && base.transform.position.x < 11f && base.transform.position.z > -11f && base.transform.position.z < 11f)
						{
							botTarget = enemy;
						}
						else
						{
							timerHoldTarget = -1f;
						}
					}
					// Range(-1, 2) on integers yields -1, 0 or 1, so an armed bot hunts the
					// nearest other Player on about one re-plan in three.
					attackRandom = UnityEngine.Random.Range(-1, 2);
					if (iAttack > 0f && attackRandom > 0)
					{
						float nearestDistance = 9999f;
						foreach (GameObject player in GameObject.FindGameObjectsWithTag("Player"))
						{
							if (Vector3.Distance(player.transform.position, base.transform.position) < nearestDistance && player != base.gameObject)
							{
								nearestDistance = Vector3.Distance(player.transform.position, base.transform.position);
								botTarget = player;
							}
						}
					}
				}
				// Every 0.3 s, if a wall lies within 2 units toward the target, up to 15 random
				// pivots are tried. The first with a clear 2-unit ray is kept; if all 15 are
				// blocked, the last one tried stays.
				if (timerRaycast < 0f)
				{
					timerRaycast = 0.3f;
					if (botTarget)
					{
						LayerMask layerMask = LayerMask.GetMask("Wall");
						if (Physics.Raycast(base.transform.position, botTarget.transform.position - base.transform.position, 2f, layerMask))
						{
							int attempts = 15;
							while (attempts > 0)
							{
								attempts--;
								botTarget = pivots[UnityEngine.Random.Range(0, pivotCount)];
								if (!Physics.Raycast(base.transform.position, botTarget.transform.position - base.transform.position, 2f, layerMask))
								{
									attempts = 0;
								}
							}
							timerHoldTarget = UnityEngine.Random.Range(0.8f, 2f);
						}
					}
					else
					{
						timerHoldTarget = -1f;
					}
				}
			}
			// Steering and automatic slashes need no slide running, a target and no stun.
			if (!(am_temp < 0f) || !botTarget || !(stunTimer < 0f))
			{
				return;
			}
			// When slashTimer expires it raises stopMove, which FixedUpdate turns into a slash;
			// armed bots get the shorter 0.5–5 s interval.
			if (slashTimer < 0f)
			{
				stopMove = true;
				if (iAttack < 0f)
				{
					slashTimer = UnityEngine.Random.Range(0.5f, 10f);
				}
				if (iAttack > 0f)
				{
					slashTimer = UnityEngine.Random.Range(0.5f, 5f);
				}
			}
			// The XZ offset to the target is passed unnormalized, and MovePlayer scales it.
			MovePlayer(new Vector2(botTarget.transform.position.x - base.transform.position.x, botTarget.transform.position.z - base.transform.position.z));
			animator.SetBool("Run", true);
		}
		else if (Input.GetMouseButtonUp(0))
		{
			// The player's button release is also caught here, because GetMouseButtonUp is true
			// for a single rendered frame and FixedUpdate may not run on that frame.
			stopMove = true;
			GameObject.Find("s_steps").GetComponent<AudioSource>().Stop();
		}
	}

	/// <summary>
	/// Scales move so its larger component has magnitude 1 when either exceeds 1, then sets
	/// horizontal velocity and turns toward the movement. For example, (3, 1.5) gets scale 1/3 and
	/// becomes (1, 0.5), and (0.5, 4) passes the x check and is scaled by 1/4 to (0.125, 1).
	/// </summary>
	public void MovePlayer(Vector2 move)
	{
		float x = move.x;
		float y = move.y;
		float scale = 1f / x;
		if (x > 1f || x < -1f)
		{
			x *= Mathf.Abs(scale);
			y *= Mathf.Abs(scale);
		}
		if (y > 1f || y < -1f)
		{
			scale = 1f / y;
			x *= Mathf.Abs(scale);
			y *= Mathf.Abs(scale);
		}
		move = new Vector2(x, y);
		// Vertical velocity is kept, so gravity still applies; invers -1 reverses both horizontal
		// components.
		rb.velocity = new Vector3(move.x * speed * Time.fixedDeltaTime * 10f * speedBonus * invers, rb.velocity.y, move.y * speed * Time.fixedDeltaTime * 10f * speedBonus * invers);
		// Atan2(x, y) gives the yaw with +z as 0 degrees. LerpAngle covers fixedDeltaTime * 10 of
		// the remaining turn per call, which is 0.2 at a 0.02 s step.
		float targetAngle = Mathf.Atan2(move.x * invers, move.y * invers) * Mathf.Rad2Deg;
		float angle = Mathf.LerpAngle(base.transform.eulerAngles.y, targetAngle, Time.fixedDeltaTime * 10f);
		base.transform.eulerAngles = new Vector3(0f, angle, 0f);
	}

	/// <summary>
	/// Pickups apply while the trigger overlaps and startPlay is set, and each branch destroys the
	/// item. The weapon branches share one result: 8 s plus bonusKillerTime armed, a red ground
	/// circle, the Enemy tag that bots flee or chase, and an immediate bot re-plan.
	/// </summary>
	private void OnTriggerStay(Collider other)
	{
		if (other.tag == "Item" && startPlay)
		{
			if (other.name == "Knife")
			{
				if (tutorial)
				{
					GameObject.Find("GameManager").GetComponent<GameManager>().tutorStage = 2;
				}
				// The knife uses the built-in weapon object. Other weapons instantiate a skin from
				// WeaponSkins indexed by attackType, so that array needs entries 1 to 3.
				attackType = 0;
				if (weaponSkin)
				{
					UnityEngine.Object.Destroy(weaponSkin);
				}
				weapon.active = true;
				UnityEngine.Object.Destroy(other.gameObject);
				iAttack = 8f + bonusKillerTime;
				downCircle.GetComponent<SpriteRenderer>().color = Color.red;
				timerHoldTarget = -1f;
				base.gameObject.tag = "Enemy";
				iAttackMax = iAttack;
				if (!Bot)
				{
					GameObject.Find("s_getSword").GetComponent<AudioSource>().Play();
					GameObject itemUpText = GameObject.Find("t_itemUp");
					itemUpText.GetComponent<Text>().text = "捡到武器";
					itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
				}
			}
			if (other.name == "Shotgun")
			{
				attackType = 1;
				if (weaponSkin)
				{
					UnityEngine.Object.Destroy(weaponSkin);
				}
				GameObject newSkin = UnityEngine.Object.Instantiate(weaponSkins[attackType], weapon.transform.position, weapon.transform.rotation);
				newSkin.transform.parent = weapon.transform.parent;
				newSkin.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
				newSkin.AddComponent<OnOtherWeapon>();
				// Tracked in weaponSkin, so the next weapon pickup or the disarm step destroys it.
				weaponSkin = newSkin;
				GameObject.Find("s_gunreload").GetComponent<AudioSource>().Play();
				UnityEngine.Object.Destroy(other.gameObject);
				iAttack = 8f + bonusKillerTime;
				downCircle.GetComponent<SpriteRenderer>().color = Color.red;
				timerHoldTarget = -1f;
				base.gameObject.tag = "Enemy";
				iAttackMax = iAttack;
				if (!Bot)
				{
					GameObject itemUpText = GameObject.Find("t_itemUp");
					itemUpText.GetComponent<Text>().text = "捡到武器";
					itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
				}
			}
			if (other.name == "Flamegun")
			{
				attackType = 2;
				if (weaponSkin)
				{
					UnityEngine.Object.Destroy(weaponSkin);
				}
				if (tutorial)
				{
					GameObject.Find("GameManager").GetComponent<GameManager>().tutorStage = 2;
				}
				GameObject newSkin = UnityEngine.Object.Instantiate(weaponSkins[attackType], weapon.transform.position, weapon.transform.rotation);
				newSkin.transform.parent = weapon.transform.parent;
				newSkin.transform.localScale = new Vector3(0.005f, 0.005f, 0.005f);
				newSkin.AddComponent<OnOtherWeapon>();
				weaponSkin = newSkin;
				GameObject.Find("s_flame").GetComponent<AudioSource>().Play();
				UnityEngine.Object.Destroy(other.gameObject);
				iAttack = 8f + bonusKillerTime;
				downCircle.GetComponent<SpriteRenderer>().color = Color.red;
				timerHoldTarget = -1f;
				base.gameObject.tag = "Enemy";
				iAttackMax = iAttack;
				if (!Bot)
				{
					GameObject itemUpText = GameObject.Find("t_itemUp");
					itemUpText.GetComponent<Text>().text = "捡到武器";
					itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
				}
			}
			if (other.name == "Sawchain")
			{
				attackType = 3;
				if (weaponSkin)
				{
					UnityEngine.Object.Destroy(weaponSkin);
				}
				GameObject.Find("s_chainsaw").GetComponent<AudioSource>().Play();
				GameObject newSkin = UnityEngine.Object.Instantiate(weaponSkins[attackType], weapon.transform.position, weapon.transform.rotation);
				newSkin.transform.parent = weapon.transform.parent;
				newSkin.transform.localScale = new Vector3(0.008f, 0.008f, 0.008f);
				newSkin.AddComponent<OnOtherWeapon>();
				weaponSkin = newSkin;
				UnityEngine.Object.Destroy(other.gameObject);
				iAttack = 8f + bonusKillerTime;
				downCircle.GetComponent<SpriteRenderer>().color = Color.red;
				timerHoldTarget = -1f;
				base.gameObject.tag = "Enemy";
				iAttackMax = iAttack;
				if (!Bot)
				{
					GameObject itemUpText = GameObject.Find("t_itemUp");
					itemUpText.GetComponent<Text>().text = "捡到武器";
					itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
				}
			}
			// Speed multiplies movement by 1.5 for 8 s, and FixedUpdate resets it after expiry.
			if (other.name == "Speed")
			{
				UnityEngine.Object.Destroy(other.gameObject);
				iSpeed = 8f;
				speedBonus = 1.5f;
				effectSpeed.active = true;
				if (!Bot)
				{
					GameObject.Find("s_speedUp").GetComponent<AudioSource>().Play();
					GameObject itemUpText = GameObject.Find("t_itemUp");
					itemUpText.GetComponent<Text>().text = "增加速度";
					itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
				}
			}
			if (other.name == "Cam")
			{
				UnityEngine.Object.Destroy(other.gameObject);
				iCamera = 8f;
				if (!Bot)
				{
					GameObject.Find("s_iOther").GetComponent<AudioSource>().Play();
					Camera.main.GetComponent<CameraMovement>().SetFieldView(new Vector2(18f, 1f));
					GameObject itemUpText = GameObject.Find("t_itemUp");
					itemUpText.GetComponent<Text>().text = "增加视野";
					itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
				}
			}
			if (other.name == "Shield")
			{
				UnityEngine.Object.Destroy(other.gameObject);
				iShield = 8f;
				Shield = true;
				shieldEffect.active = true;
				if (!Bot)
				{
					GameObject.Find("s_iShield").GetComponent<AudioSource>().Play();
					GameObject itemUpText = GameObject.Find("t_itemUp");
					itemUpText.GetComponent<Text>().text = "无敌护盾";
					itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
				}
			}
			// Any item name other than Jetpack ends here. A Jetpack doubles slide speed through
			// slashBonus for 8 s; FixedUpdate destroys the dressed model and restores slashBonus
			// when iJetpack runs out.
			if (other.name != "Jetpack")
			{
				return;
			}
			UnityEngine.Object.Destroy(other.gameObject);
			iJetpack = 8f;
			GameObject holder = weapon.transform.parent.gameObject;
			jetpackDressed = UnityEngine.Object.Instantiate(jetpackPlayer, holder.transform.position, jetpackPlayer.transform.rotation);
			jetpackDressed.transform.parent = holder.transform;
			jetpackDressed.transform.localEulerAngles = Vector3.zero;
			jetpackDressed.transform.localPosition = Vector3.zero;
			jetpackDressed.transform.localScale = new Vector3(0.02f, 0.02f, 0.02f);
			slashBonus = 2f;
			if (!Bot)
			{
				GameObject.Find("s_iOther").GetComponent<AudioSource>().Play();
				GameObject itemUpText = GameObject.Find("t_itemUp");
				itemUpText.GetComponent<Text>().text = "捡到武器";
				itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
			}
		}
	}

	/// <summary>
	/// Only melee contact, attackType 0, reaches CollisionDo through this callback.
	/// </summary>
	private void OnCollisionStay(Collision collision)
	{
		if (attackType == 0)
		{
			CollisionDo(collision.collider.gameObject);
		}
	}

	/// <summary>
	/// Handles two outcomes against a Player-tagged object: an unarmed slide pushes it, and an
	/// armed hit on an unshielded one counts a kill. Both cases need the other object to carry
	/// Controll.
	/// </summary>
	public void CollisionDo(GameObject other)
	{
		if (other.tag == "Player" && am_temp > 0f && iAttack < 0f)
		{
			other.gameObject.GetComponent<Controll>().TakePush(base.gameObject);
		}
		if (iAttack > 0f && other.tag == "Player" && !other.gameObject.GetComponent<Controll>().Shield)
		{
			killCount++;
			killCountRowCur++;
			if (killCountRowMax < killCountRowCur)
			{
				killCountRowMax = killCountRowCur;
			}
			GameObject.Find("s_kill").GetComponent<AudioSource>().Play();
			if (!Bot)
			{
				GameObject itemUpText = GameObject.Find("t_itemUp");
				itemUpText.GetComponent<Text>().text = "x" + killCountRowCur + " 击败";
				itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
			}
			// When VideoAppear is 1 and the victim's name matches the stored Nickname, the kill
			// goes through only if RePlayerIndex is above 1. Otherwise the reward panel is shown
			// and moved on screen, and the victim stays alive. shieldRevival sets RePlayerIndex to
			// 10, so the next such hit kills.
			if (GlobalValue.VideoAppear == 1 && other.gameObject.name == PlayerPrefs.GetString("Nickname"))
			{
				if (PlayerPrefs.GetInt("RePlayerIndex") > 1)
				{
					other.gameObject.GetComponent<Controll>().YouGotKilled();
					timerHoldTarget = -1f;
				}
				else
				{
					GameObject videoPanel = GameObject.Find("FreeVideoPanel");
					videoPanel.SendMessage("ShowRewardWindow");
					videoPanel.transform.localPosition = new Vector3(0f, 0f, 0f);
				}
			}
			else
			{
				other.gameObject.GetComponent<Controll>().YouGotKilled();
				timerHoldTarget = -1f;
			}
			if (attackType == 0)
			{
				weapon.GetComponent<Animation>().Play();
			}
			if (attackType == 1)
			{
				GameObject.Find("s_shotgun").GetComponent<AudioSource>().Play();
			}
			if (attackType == 2)
			{
				GameObject.Find("s_flame").GetComponent<AudioSource>().Play();
			}
			if (attackType == 3)
			{
				GameObject.Find("s_chainsaw").GetComponent<AudioSource>().Play();
			}
		}
	}

	public void RevivalPanel()
	{
	}

	/// <summary>
	/// Sets time scale back to 1, moves the video panel far up and grants the same 8 s shield as
	/// the Shield pickup.
	/// </summary>
	public void shieldRevival()
	{
		Time.timeScale = 1f;
		PlayerPrefs.SetInt("RePlayerIndex", 10);
		GameObject.Find("FreeVideoPanel").transform.localPosition = new Vector3(0f, 9999f, 0f);
		iShield = 8f;
		Shield = true;
		shieldEffect.active = true;
		if (!Bot)
		{
			GameObject.Find("s_iShield").GetComponent<AudioSource>().Play();
			GameObject itemUpText = GameObject.Find("t_itemUp");
			itemUpText.GetComponent<Text>().text = "无敌护盾";
			itemUpText.transform.parent.gameObject.AddComponent<textInfo>();
		}
	}

	/// <summary>
	/// Passes this object and the Bot flag to GameManager.SetPlayerPlace before untagging, and
	/// removing the tag stops bots and CollisionDo from treating it as a target. Collider,
	/// Rigidbody and this component are destroyed last; Unity destroys them at the end of the
	/// frame, so the GetComponent calls in between still find them.
	/// </summary>
	public void YouGotKilled()
	{
		GameObject.Find("GameManager").GetComponent<GameManager>().SetPlayerPlace(base.gameObject, Bot);
		base.gameObject.tag = "Untagged";
		deadAnim.active = true;
		textureSkin.active = false;
		skin.active = false;
		downCircle.active = false;
		effectSpeed.active = false;
		playerName.active = false;
		if (!Bot)
		{
			wayCircle.active = false;
			RefreshSlash.active = false;
			RefreshKiller.active = false;
			GameObject.Find("s_steps").GetComponent<AudioSource>().Stop();
			GameObject.Find("s_death").GetComponent<AudioSource>().Play();
		}
		UnityEngine.Object.Destroy(GetComponent<CapsuleCollider>());
		GameObject.Find("GameManager").GetComponent<GameManager>().GetKill();
		UnityEngine.Object.Instantiate(GameObject.Find("GameManager").GetComponent<GameManager>().Effects[0], base.transform.position, base.transform.rotation);
		UnityEngine.Object.Destroy(GetComponent<Rigidbody>());
		UnityEngine.Object.Destroy(this);
	}

	/// <summary>
	/// Clears the stun pose and hides the skin without the rest of the death steps.
	/// </summary>
	public void HideBody()
	{
		animator.SetBool("Stun", false);
		textureSkin.active = false;
		skin.active = false;
	}

	/// <summary>
	/// Pushes only once stunTimer is below -0.5, at least 0.5 s after the last stun ended, so
	/// contact over consecutive ticks causes one stun. Facing the attacker and pushing along
	/// negative forward sends the body straight away from it with an impulse of 5. The hit sound
	/// plays when either side is the human player.
	/// </summary>
	public void TakePush(GameObject fromPlayer)
	{
		if (stunTimer < -0.5f)
		{
			if (!Bot)
			{
				GameObject.Find("s_kickHit").GetComponent<AudioSource>().Play();
			}
			if (!fromPlayer.GetComponent<Controll>().Bot)
			{
				GameObject.Find("s_kickHit").GetComponent<AudioSource>().Play();
			}
			animator.speed = 1f;
			base.transform.LookAt(fromPlayer.transform);
			GetComponent<Rigidbody>().AddForce(-base.transform.forward * 5f, ForceMode.Impulse);
			stunTimer = 1.5f;
			animator.SetBool("Stun", true);
		}
	}

	/// <summary>
	/// Same as TakePush, except that the stun lasts 2 s instead of 1.5 s.
	/// </summary>
	public void TakeDiePush(GameObject fromPlayer)
	{
		if (stunTimer < -0.5f)
		{
			if (!Bot)
			{
				GameObject.Find("s_kickHit").GetComponent<AudioSource>().Play();
			}
			if (!fromPlayer.GetComponent<Controll>().Bot)
			{
				GameObject.Find("s_kickHit").GetComponent<AudioSource>().Play();
			}
			animator.speed = 1f;
			base.transform.LookAt(fromPlayer.transform);
			GetComponent<Rigidbody>().AddForce(-base.transform.forward * 5f, ForceMode.Impulse);
			stunTimer = 2f;
			animator.SetBool("Stun", true);
		}
	}
}
