/*
 * Runs a match scene, or only shows the level label when inMenu is set. Awake spawns the player's
 * saved skin on a random Respawn point, or enters tutorial mode when there are none. Update then
 * runs a countdown while bots fill the remaining Respawn points, drops items on a growing interval
 * and watches for the end. FinishGameOnce shows the results, places the survivors through
 * SetPlayerPlace and saves gold and level progress in PlayerPrefs. countPlayers is lowered by
 * GetKill and recounted by CreatePlayer, and it is read by end detection, placing and the gold
 * formula.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public static int indexScene;

	public Text levelShow;

	public AudioClip startClip;

	public bool inMenu;
    public bool gameFinished;
	public float playerSpeed;

	public GameObject[] Skins;
    public GameObject[] Hats;
    public GameObject BoxAir;
    public GameObject FreeVideoPanel;
	public GameObject[] Items;
	public GameObject[] WeaponSkins;
	private float itemTimer;
	private float itemTimerLonger;
	/// <summary>
	/// Zero means idle; FinishGameOnce sets a small positive value to start counting toward showing
	/// b_nothx again.
	/// </summary>
	private float timer_hideButton;

	public GameObject PlayerCharacter;
	private float timeRestart;
	public int countPlayers;
	/// <summary>
	/// Number of Respawn points found in Start, shown as the denominator of the player count and
	/// used in the gold formula.
	/// </summary>
	private int countPlayersMax;
	public GameObject[] Effects;
	private GameObject t_countPlayers;
	private float respTimer;
	private float startTimer;
	private float levelTimer;
	private bool gameStarted;
	private int startingStage;
	private bool startedWeap;
	public bool tutorial;
	private GameObject boxAir;
	private GameObject EnemyTutor;
	private GameObject arrowWeapon;
	[HideInInspector]
	public int tutorStage;
	private float tutorTimer;

	private GameObject b_nothx;
	private GameObject waitPlayers;
	private GameObject gameStarting;
	private int place12busy;
	/// <summary>
	/// Zero means no end has been detected yet; a positive value is the time since it was detected.
	/// </summary>
	private float endTimer;
	private bool playerDead;
	private bool goldEarned;
	public int goldEarn;
	private int level;
	private int level10;
	private int totalPlayers;
	private bool showRate;
	private int killCount;

	void Awake()
	{
		if (!inMenu) {
			level = PlayerPrefs.GetInt ("Level");
			levelShow.text = "第 " + PlayerPrefs.GetInt ("LevelShow").ToString () + " 关";
			// Moves the results panel far up out of view; FinishGameOnce brings it back by setting
			// its local position to zero.
			GameObject.Find ("GameFinished").transform.Translate (Vector3.up * 9999);
			t_countPlayers = GameObject.Find("t_countPlayers");
			waitPlayers = GameObject.Find("waitPlayers");
			gameStarting = GameObject.Find("gameStarting");
			b_nothx = GameObject.Find("b_nothx");
			Debug.Log(t_countPlayers);
			Debug.Log(waitPlayers);
			Debug.Log(gameStarting);
			Debug.Log(b_nothx);
			// Each spawned character uses up a Respawn point, which is then destroyed so it can't
			// be used again.
			GameObject[] posSpawn = GameObject.FindGameObjectsWithTag("Respawn");
			if (posSpawn.Length != 0) {
				int spawnIndex = UnityEngine.Random.Range (0, posSpawn.Length);
				// Spawns 0.2 units below the point, as CreatePlayer does for bots.
				GameObject player = Instantiate (Skins [PlayerPrefs.GetInt ("CurSkin")], posSpawn [spawnIndex].transform.position - new Vector3 (0, 0.2f, 0), base.transform.rotation);
				PlayerCharacter = player;
				Camera.main.GetComponent<CameraMovement> ().hero = player;
				Destroy (posSpawn [spawnIndex]);
			} else {
				// No spawn points means a tutorial scene: the first existing Player-tagged object
				// becomes the player, and countPlayers starts at 2.
				PlayerCharacter = GameObject.FindGameObjectsWithTag ("Player") [0];
				countPlayers = 2;
				totalPlayers++;
				tutorial = true;

			}
		
			totalPlayers++;
			// Stays hidden until the countdown falls below 3.5 seconds in Update.
			gameStarting.active = false;
		} else {
			levelShow.text = "第 " + PlayerPrefs.GetInt ("LevelShow").ToString () + " 关";
		}
	}
	// Use this for initialization
	void Start()
	{
		GameObject[] posSpawn = GameObject.FindGameObjectsWithTag("Respawn");
		// Counted before any bots spawn, so it is the capacity of the match.
		countPlayersMax = posSpawn.Length;
		if (!inMenu) {
			itemTimer = 2f;
			timeRestart = 4;
			startTimer = 7;
			LevelVisualUI (level);
		}
		if (!inMenu) {
			// NotReward counts matches played. At exactly 3 the claim offers x5 and above 3 it
			// offers x7, which with the base gold already saved match the multipliers 4 and 6 in
			// ReceiveClaim.
			PlayerPrefs.SetInt("NotReward", PlayerPrefs.GetInt("NotReward") + 1);
			if(PlayerPrefs.GetInt("NotReward") == 3) {
				GameObject.Find("text_claim").GetComponent<Text>().text = "免费奖励 x5";
			}
			if(PlayerPrefs.GetInt("NotReward") > 3) {
				GameObject.Find("text_claim").GetComponent<Text>().text = "免费奖励 x7";
			}
		}
		if (tutorial) {
			startingStage = 1;
			// A negative startTimer with startingStage 1 starts the match on the first Update and
			// skips the countdown.
			startTimer = -0.01f;
			boxAir = GameObject.Find ("Box_air"); boxAir.active = false;
			EnemyTutor = GameObject.Find ("Enemy"); EnemyTutor.active = false;
			arrowWeapon = GameObject.Find ("arrowWeapon"); arrowWeapon.active = false;
		}
	}

	/// <summary>
	/// Splits the field level into a group and a step within it. For a saved Level of 23 the loop
	/// leaves level at 3 and level10 at 3, destroys c3, c2 and c1, and labels the bar 3 to 4. The
	/// lvl argument is not read, and FinishGameOnce later compares this reduced level with 9.
	/// </summary>
	void LevelVisualUI(int lvl) {
		level10 = 1;
		while (level > 9) {
			level -= 10;
			level10++;
		}

		for (int i = level; i>0; i--) {
			Destroy(GameObject.Find("c" + i));
		}


		GameObject.Find("t_levelL").GetComponent<Text>().text = "" + level10;
		GameObject.Find("t_levelR").GetComponent<Text>().text = "" + (level10+1);

		
	}
	void Update()
	{
		// Tutorial steps: 0 waits for a click; 1 waits 1.5 seconds, shows the arrow and parks at
		// -1, which no branch here handles, so it moves on only when tutorStage is set to 2 from
		// outside; 2 brings in the enemy; GetKill sets 5, which returns to the menu after 2.5
		// seconds.
		if (tutorial) {
			if (tutorStage == 0 && Input.GetMouseButtonDown (0)) {
				Destroy(GameObject.Find("tutorialMove"));
				boxAir.active = true;
				tutorStage++;
			}
			if (tutorStage == 1) {
				tutorTimer += Time.deltaTime;
				if (tutorTimer > 1.5f) {
					arrowWeapon.active = true;
					tutorStage = -1;
					GameObject.Find("tutor1").transform.localPosition = new Vector3(0,240,0);
				}
			}
			if (tutorStage == 2) {
				// Reset here so the 2.5 second wait at stage 5 counts from zero, since stages -1
				// and 3 don't advance the timer.
				tutorTimer = 0;
				EnemyTutor.active = true;
				arrowWeapon.active = false;
				Destroy (GameObject.Find ("tutor1"));
				EnemyTutor.GetComponent<Controll>().speed = 5;
				GameObject.Find("tutor2").transform.localPosition = new Vector3(0,240,0);
				tutorStage = 3;
			}
			if (tutorStage == 5) {
				tutorTimer += Time.deltaTime;
				if (tutorTimer > 2.5f && tutorTimer < 100) {

						Application.LoadLevel ("MainMenu");

			}
			}
		}
		if (!inMenu) {

			levelTimer += Time.deltaTime;

			if (!gameStarted) {
				respTimer -= Time.deltaTime;
				startTimer -= Time.deltaTime;

				if (startingStage == 0 && startTimer < 3.5f) {
					startingStage = 1;
					waitPlayers.active = false;
					gameStarting.active = true;
					GameObject.Find("s_timer").GetComponent<AudioSource>().Play();
				}
				if (startingStage == 1)
				{
					// WeaponStart 1 drops an early item on the player, and NewItem sets it to 2 on
					// that call, so with item spawn areas present this runs once.
					if (PlayerPrefs.GetInt("WeaponStart") == 1)
                    {
                        NewItem(UnityEngine.Random.Range(0, 4));
						base.GetComponent<AudioSource>().PlayOneShot(startClip);

					}
					if (GameObject.Find("t_textStarting"))
                    GameObject.Find("t_textStarting").GetComponent<Text>().text = "" + (int)startTimer;
					// At zero the match starts: every Player-tagged Controll is enabled, and if no
					// early item was given a random item 0 to 3 is dropped; WeaponStart is then
					// cleared.
					if (startTimer <= 0)
					{
						GameObject.Find("s_startPlaying").GetComponent<AudioSource>().Play();
						if(!tutorial)
						Destroy(GameObject.Find("tutorialMove"));
						waitPlayers.active = false;
						gameStarting.active = false;


						gameStarted = true;
						GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Player");
						foreach (GameObject g in Enemies)
						{
							g.GetComponent<Controll>().enabled = true;
							g.GetComponent<Controll>().startPlay = true;
						}
						if (PlayerPrefs.GetInt("WeaponStart") < 1)
						{
							NewItem(UnityEngine.Random.Range(0, 4));
						}
						PlayerPrefs.SetInt("WeaponStart", 0);
					}
				}
				// respTimer starts at zero, so bots spawn from the first frame, one every 0.05 to
				// 0.31 seconds, until no Respawn points remain or the countdown ends.
				if (respTimer < 0)
				{
					respTimer = UnityEngine.Random.Range(0.05f, 0.31f);
						CreatePlayer();
				}
			} else
			{
				itemTimer -= Time.deltaTime;
				if (itemTimer < 0)
				{
					NewItem(UnityEngine.Random.Range(4, Items.Length));
					// The interval grows by one second after each drop: the first drop comes 2
					// seconds after the start, and later drops come 1, 2, then 3 seconds apart.
					itemTimer = 1 + itemTimerLonger;
					itemTimerLonger += 1;
				}

			

				if (!gameFinished) {
					// The match ends 1.5 seconds after one character remains or the player's
					// Rigidbody is gone, which counts as its death. gameFinished stops this from
					// running again, and the tutorial skips the results.
					if (endTimer == 0) {
						if (countPlayers <= 1) {
							endTimer = 0.01f;
						}
						if (PlayerCharacter.GetComponent<Rigidbody> () == null && !playerDead) {
							endTimer = 0.01f;
							playerDead = true;
						}
					} else {
						endTimer += Time.deltaTime;
						if (endTimer > 1.5f) {
							if (!tutorial)
							FinishGameOnce ();
							
							gameFinished = true;
							endTimer = 0;
						}
					}
				}

			}

			if (timer_hideButton > 0) {
				// Shows the b_nothx button again 2.2 seconds after FinishGameOnce hid it.
				timer_hideButton += Time.deltaTime;
				if (timer_hideButton > 2.2f) {
					b_nothx.active = true;
					timer_hideButton = 0;
				}
			}

		}
	}
    
    
	
	void FinishGameOnce()
	{
		


		b_nothx.active = false;
		timer_hideButton = 0.01f;
		GameObject.Find("GameFinished").transform.localPosition = Vector3.zero;
		Camera.main.GetComponent<CameraMovement>().SetFieldView(new Vector2(19, 1));

		if(!playerDead){
			GameObject.Find("t_endStatus").GetComponent<Text>().text = "胜利";
		} else {
			GameObject.Find("t_endStatus").GetComponent<Text>().text = "失败";
		}
		Camera.main.GetComponent<Service>().CallShowAds();

		// With one character left, every remaining Player or Enemy that has a Controll is placed
		// at countPlayers, normally 1, and its Controll is removed so it stops.
		if (countPlayers <= 1)
		{
			GameObject[] Enemies = GameObject.FindGameObjectsWithTag("Player");
			foreach (GameObject g in Enemies)
			{
				if (g.GetComponent<Controll>())
				{
					print(g.GetComponent<Controll>().killCount);
					SetPlayerPlace(g, g.GetComponent<Controll>().Bot);
					Destroy(g.GetComponent<Controll>());
				}
			}
			Enemies = GameObject.FindGameObjectsWithTag("Enemy");
			foreach (GameObject g in Enemies)
			{
				if (g.GetComponent<Controll>())
				{
					print(g.GetComponent<Controll>().killCount);
					SetPlayerPlace(g, g.GetComponent<Controll>().Bot);
					Destroy(g.GetComponent<Controll>());
				}
			}
			if (!playerDead)
			{
				GameObject.Find("s_victory").GetComponent<AudioSource>().Play();
			}
		}else {
			if (!playerDead) {
				GameObject.Find("t_endStatus").GetComponent<Text>().text = "死亡";
			}
		}
		// goldEarned limits the gold and level reward to one award per match.
		if (!goldEarned)
		{
			GameObject.Find("t_goldEarn").GetComponent<Text>().text = goldEarn + "";
			PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") + goldEarn);
			goldEarned = true;
			// Level 9 is the last step of a group, so Level jumps by 2 and CurrentStage advances;
			// for a saved Level of 19, level is 9 and Level becomes 21.
			if (level == 9)
			{
				PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 2);
				PlayerPrefs.SetInt("CurrentStage", PlayerPrefs.GetInt("CurrentStage") + 1);
			}
			else
			{
				PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
			}
		}

		// Picks indexScene 1 or 2 with even odds.
		if(UnityEngine.Random.Range(0, 100) < 50) {
			indexScene = 1;
		} else {
			indexScene = 2;
		}
	}

	#region Game Fanctions

	public void GetKill()
	{
		// The label shows remaining over capacity, for example 5/12.
		countPlayers--;
		t_countPlayers.GetComponent<Text>().text = countPlayers + "/" + countPlayersMax;
		if (tutorial) {
			Destroy (GameObject.Find ("tutor2"));
			GameObject.Find ("tutor3").transform.localPosition = new Vector3 (0, 85, 0);
			tutorStage = 5;
		}

	}

	public void freeVideoRevivalYes () {
		Camera.main.GetComponent<Service>().CallVideo(5);
	}

	public void goOnGame () {
		PlayerCharacter.GetComponent<Controll>().shieldRevival();
	}

	public void freeVideoRevivalNo () {

		// Restores normal time speed before the player is killed.
		Time.timeScale = 1f;

		PlayerCharacter.GetComponent<Controll>().YouGotKilled();
		PlayerCharacter.GetComponent<Controll>().timerHoldTarget = 1f;

		// Hides the panel by moving it far up.
		FreeVideoPanel.transform.localPosition = new Vector3(0,9999,0);
	}

	public void SetPlayerPlace(GameObject pl, bool bot)
	{
		if (!bot)
		{
			// Gold is 2 for each character no longer in play, 5 per kill and 2 per kill in the
			// best streak. With 12 points, 1 left, 3 kills and a streak of 2, that is 22 + 15 + 4
			// = 41.
			goldEarn = (countPlayersMax - countPlayers) * 2 + pl.GetComponent<Controll>().killCount * 5 + pl.GetComponent<Controll>().killCountRowMax * 2;
			killCount = pl.GetComponent<Controll>().killCount;
			GameObject.Find("t_killsMax").GetComponent<Text>().text = "" + killCount;
			GameObject.Find("t_killsRow").GetComponent<Text>().text = "" + pl.GetComponent<Controll>().killCountRowMax;
			
		}
		// Places 1 to 12 each have their own row. A non-bot ranked lower is written into row 12
		// with its real place, and place12busy then keeps a character ranked 12th from overwriting
		// that row.
		if (countPlayers <= 12 - place12busy)
		{
			// Winning as the character named after the saved Nickname raises the displayed level.
			if (countPlayers == 1 && pl.name == PlayerPrefs.GetString("Nickname"))
			{
				PlayerPrefs.SetInt("LevelShow", PlayerPrefs.GetInt("LevelShow") + 1);
				MonoBehaviour.print("level++");
			}
			GameObject.Find("place" + countPlayers).GetComponent<placePlaneMenu>().SetPlayerText(countPlayers, pl.name, pl.GetComponent<Controll>().killCount, bot);
		}else {
			if(!bot) {
			place12busy = 1;
			GameObject.Find("place" + 12).GetComponent<placePlaneMenu>().SetPlayerText(countPlayers, pl.name, pl.GetComponent<Controll>().killCount, bot);
			}
		}
	}

	public void NewItem(int num)
	{
		GameObject[] posSpawn = GameObject.FindGameObjectsWithTag("ItemRespawn");
		int spawnIndex = UnityEngine.Random.Range(0, posSpawn.Length);
		if (posSpawn.Length != 0)
		{
			// Picks a point inside the area's footprint: an area at x 10 with scale 4 gives an x
			// between 8 and 12; y is always 0.
			float x = UnityEngine.Random.Range(posSpawn[spawnIndex].transform.position.x - posSpawn[spawnIndex].transform.localScale.x / 2, posSpawn[spawnIndex].transform.position.x + posSpawn[spawnIndex].transform.localScale.x / 2);
			float z = UnityEngine.Random.Range(posSpawn[spawnIndex].transform.position.z - posSpawn[spawnIndex].transform.localScale.z / 2, posSpawn[spawnIndex].transform.position.z + posSpawn[spawnIndex].transform.localScale.z / 2);
			GameObject obj = Instantiate(BoxAir, new Vector3(x, 0, z), base.transform.rotation);
			// With WeaponStart 1, the early item is moved onto the player and gives
			// bonusKillerTime 7. Otherwise, an item below 4 comes with a second box holding a
			// later item in the same area.
			if (PlayerPrefs.GetInt("WeaponStart") == 1)
			{
				if(num < 4) {
					obj.transform.position = PlayerCharacter.transform.position;
					PlayerCharacter.GetComponent<Controll>().bonusKillerTime = 7;
					PlayerPrefs.SetInt("WeaponStart", 2);
					obj.GetComponent<BoxAir>().SetItem(num);
				}
			}else {
				obj.GetComponent<BoxAir>().SetItem(num);
				if (num < 4)
				{
					x = UnityEngine.Random.Range(posSpawn[spawnIndex].transform.position.x - posSpawn[spawnIndex].transform.localScale.x / 2, posSpawn[spawnIndex].transform.position.x + posSpawn[spawnIndex].transform.localScale.x / 2);
					z = UnityEngine.Random.Range(posSpawn[spawnIndex].transform.position.z - posSpawn[spawnIndex].transform.localScale.z / 2, posSpawn[spawnIndex].transform.position.z + posSpawn[spawnIndex].transform.localScale.z / 2);
					obj = Instantiate(BoxAir, new Vector3(x, 0, z), base.transform.rotation);
					obj.GetComponent<BoxAir>().SetItem(UnityEngine.Random.Range(4, Items.Length));
				}		
			}
		}
	}

	public void CreatePlayer()
	{
		GameObject[] posSpawn = GameObject.FindGameObjectsWithTag("Respawn");
		int spawnIndex = UnityEngine.Random.Range(0, posSpawn.Length);
		if (posSpawn.Length != 0)
		{
			GameObject.Find("s_createPlayer").GetComponent<AudioSource>().Play();
			GameObject player = Instantiate (Skins [UnityEngine.Random.Range(0, Skins.Length)], posSpawn [spawnIndex].transform.position - new Vector3 (0, 0.2f, 0), base.transform.rotation);
			player.GetComponent<Controll> ().Bot = true;

			totalPlayers++;
			// Untagging before the deferred Destroy keeps this point out of later tag searches in
			// the same frame.
			posSpawn [spawnIndex].tag = "Untagged";
			Destroy (posSpawn [spawnIndex].gameObject);
			// Recounted from the Player tag instead of incremented, so the tally matches the
			// characters in the scene.
			countPlayers = GameObject.FindGameObjectsWithTag("Player").Length;
			t_countPlayers.GetComponent<Text>().text =  countPlayers + "/" + countPlayersMax;
		}
	}
	#endregion

	#region Buttons
	public void ButtonNoThx()
	{
		if (GameObject.Find("ADS"))
			GameObject.Find("ADS").SendMessage("ShowInterstitial", "finished_game");
		Application.LoadLevel("MainMenu");
	}

	public void ReceiveClaim()
	{
		// The multipliers 2, 4 and 6 are added on top of the gold FinishGameOnce already saved.
		if (PlayerPrefs.GetInt ("NotReward") < 3) {
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + goldEarn * 2);
		}
		if (PlayerPrefs.GetInt ("NotReward") == 3) {
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + goldEarn * 4);
		}
		if (PlayerPrefs.GetInt ("NotReward") > 3) {
			PlayerPrefs.SetInt ("Gold", PlayerPrefs.GetInt ("Gold") + goldEarn * 6);
		}
		Application.LoadLevel("MainMenu");

	}

	public void ButtonClaim3()
	{
		// VideoAppear 1 plays a video before the claim, 0 claims directly, and any other value
		// does nothing.
		if (GlobalValue.VideoAppear == 1)
		{
			Camera.main.GetComponent<Service>().CallVideo(4);
		} else 
		if (GlobalValue.VideoAppear == 0)
		{
			ReceiveClaim();
		}
	}
	#endregion

}
