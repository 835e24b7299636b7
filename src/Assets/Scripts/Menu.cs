/*
 * Runs the main menu. It shows a stage picker locked by saved progress, switches between main,
 * skin and hat screens, unlocks random skins and hats for gold or rewarded video, edits the
 * nickname, and starts a game. Nearly all state lives in PlayerPrefs (Gold, Level, CurrentStage,
 * StartGameCount, the Skin and Hat keys, Nickname). UI objects are looked up by name on each call,
 * so they must exist and be active in the scene. Video and toast requests go through the Service
 * component on the main camera; ads and purchases go by SendMessage to objects named ADS and IAP.
 */
using UnityEngine;
using UnityEngine.UI;


public class Menu : MonoBehaviour {

	private Vector3 cameraStartPos;
	/// <summary>
	/// One-based index into Levels and LevelHeader; ButtonNoThx also uses it as the name of the
	/// scene to load.
	/// </summary>
	public int currentStage;

	// Levels and Names
	public Sprite[] Levels;
	public string[] LevelHeader;

	public GameObject freeGold1;
	public GameObject freeGold2;

	private bool priceSet;

	/// <summary>
	/// Pool that GetInputName draws a nickname from at random.
	/// </summary>
	public static string[] names = new string[] {"不想长大","春田花花","我自豪","笨蛋","天使之翼","小猪猪","彩虹独角兽","秀秀","该死的温柔","吴一饭","强迫症患者","小怪兽","初夏听雪","皮皮虾我们走","雪花姐姐","果酱吖","张紫妍","天使的初吻","新手上路","柠檬少女","狂踩大神","隐世少年","漂亮兰兰","掠夺你的心","妖精的仆人","拇指姑娘","青春不朽","大学舍友","冰雪","天然萌","独秀","蚂蚁吃象","在校学生","一天一个样","怪咖","迪迦奥特曼","西瓜太郎","乡镇小青年","老村长","一口茅台酒","低情商男人","你，是我的人","可爱污女的萌大叔","起司猫君","東方可爱`≧-≦","呆萌迷糊","嗨-龙猫","笨小蛋〞","≧高冷萌杀手≦","從未唄超越℡","竹溪独逸","Devil邪少","风随心动","哥哥很拽","霸气春哥","饥渴网恋狗","该用户已经成仙","天网恢恢肥而不腻","鼻涕大佬","肥趴","首席养猪执行官","国际辣条协会会长","悦悦大哥","思苦","江月","执笔江山","醉态萌生","阳光正好只欠拥抱","迷失了自我","爱恨都随风","用余生告别","小哥哥","娇软的酷","另类导师","宿凌倾","残影风","沐云枫","傲辰夜","月离沧","泽千天","绅士的刺客","你奈我何","坦然面对","深情失套路","青春不终场","南境野鬼","往事干杯","旧情复燃","枕边旧宠","风姿傲骨","哪个二逼发明了考试","酷到一无所有","撩梦首席官","小野马","稳场学长","笙歌歇尽","口不择言","深爱醉人","孤傲像匹狼","饮尽忌酒","又酷又帅","独占尤物","不用留退路","手提另类笔","痴情男痞","拥友如狗","请叫我英雄","樱野猫少女","贝兰萌雪","无暇阿萌","半傻半疯半纯洁","草莓味甜唇","甜宠软妹","几味少女","调小鱼的小花猫","澡澡猫会发光","吱吱兔","萌萌乖喵兔兔唔","柠檬味妹纸","软软可可爱了","甜度超标","懒灬猫","喵咕酱","软草莓","初雪未央","七姑娘","仙气女孩","仙女味的小可爱","粉红酸果酱","脚踩棉花糖","幼龄少女","幼稚园萌小疯","喝露水长大的仙女","清晨的小鹿","海风少女","月光里","倒影","橘子味的香蕉","萌兔公主","苩衣慕膤","茶笺油灯","西窗过雨","挽风入耳","辞半夏","一笑动君心","黛尽青丝","雾影飘渺","清墨悲秋","北巷南猫","花香和花","彼岸星光ぐ","清晓花浅笑","苍行衣","薄荷初夏╮","夜雨微澜","凡尘如梦","萌雪甜心","指尖凝香","一袭可爱风","南风与猫","恰似半夏风","初遇未遇","搅碎一池星月","树上猫","萌动莼喵","薰衣草得香","雨歇梧桐泪","细雨无眠","哥对爱情过敏","小瓶盖","小肥宅","长的省流量","美少女壮士","拯救胡萝卜","飞吧皮卡丘","猩猩点灯","越王够贱","我胸小随我爸","萌得无药可救","心已空、梦已醒","帅的不敢出门","囧囧有神","清白路人","软嘟嘟","神经侠侣","无情的泡面","标准衰哥"};

	// Use this for initialization
	void Start () {

		GameObject.Find ("InputField").GetComponent<InputField> ().text = PlayerPrefs.GetString ("Nickname");

		if(GameObject.Find ("ADS"))
			GameObject.Find ("ADS").SendMessage ("HideBanner");

		cameraStartPos = Camera.main.transform.position;

		RefreshGold ();

		currentStage = PlayerPrefs.GetInt ("CurrentStage");

		// The saved stage is clamped to the number of level sprites; the upper clamp is written
		// back to PlayerPrefs, the lower one is not.
		if(currentStage > Levels.Length){
			currentStage = Levels.Length;
			PlayerPrefs.SetInt ("CurrentStage", Levels.Length);
		}
		if(currentStage < 1){
			currentStage = 1;
		}

		ShowLevelMenu (currentStage);

		if (GlobalValue.VideoAppear == 1) {
			freeGold1.SetActive (true);
			freeGold2.SetActive (true);
		
		} else {
			freeGold1.SetActive (false);
			freeGold2.SetActive (false);
		}

		// A GameManager scene index of 1 or 2 opens the hat screen right away.
		if (GameManager.indexScene == 1 ) {
			ButtonHat ();
		}else if (GameManager.indexScene == 2) {
			ButtonHat ();
		}
	}

	void Update(){
		// Reapplied every frame, so the free-gold buttons follow changes to
		// GlobalValue.VideoAppear made after Start.
		if (GlobalValue.VideoAppear == 1) {
			freeGold1.SetActive (true);
			freeGold2.SetActive (true);

		} else {
			freeGold1.SetActive (false);
			freeGold2.SetActive (false);
		}
	}

	public void ButtonBuySkins(){
		// The purchase request goes only to an object named IAP; nothing happens if that object is
		// absent.
		if (GameObject.Find ("IAP"))
			GameObject.Find ("IAP").SendMessage ("BuyProductID", "buyallskins");
	}

	public void ButtonBuyHats(){
		if (GameObject.Find ("IAP"))
			GameObject.Find ("IAP").SendMessage ("BuyProductID", "buyallhats");
	}

	public void UnlockSkinsByVideo(){
		GameObject gm = GameObject.Find ("GameManager");
		GameObject[] skins = gm.GetComponent<GameManager> ().Skins;

		// Makes up to 99 random picks in 1 to Length-1; index 0 is never drawn, because
		// Random.Range excludes its upper bound. Setting i to 200 ends the loop after the first
		// unowned skin. If every pick hits an owned skin, nothing is unlocked.
		for (int i = 1; i < 100; i++) {
			int rnd = Random.Range (1, skins.Length);
			if (PlayerPrefs.GetInt ("Skin" + rnd) == 0) {
				i = 200;
				PlayerPrefs.SetInt ("Skin" + rnd, 1);

				MetricaSkinUnlock ("hero", rnd, 1);

				Debug.Log (rnd);

				// The unlocked skin's button under skinScreen is found by its name matching the
				// index. It is then selected as the current skin, and Start is run again on the
				// LockSkin of its lock child.
				foreach(Transform obj in GameObject.Find("skinScreen").transform)
				{
					if(obj.name == (rnd + "")){
						GameObject.Find("SkinPlace").GetComponent<SkinPlace>().RefreshSkin(obj.gameObject);

						foreach(Transform obj2 in obj)
						{
							if (obj2.name == "lock") {
								obj2.gameObject.GetComponent<LockSkin>().Start();
							}
						}
					}
				}
			}
		}
		CheckUnlockedSkins ();
	}

	public void UnlockHatsByVideo(){
		GameObject gm = GameObject.Find ("GameManager");
		GameObject[] hats = gm.GetComponent<GameManager> ().Hats;

		for (int i = 1; i < 100; i++) {
			// Same random search as for skins, over the Hat keys and the hatScreen buttons.
			int rnd = Random.Range (1, hats.Length);
			if (PlayerPrefs.GetInt ("Hat" + rnd) == 0) {
				Debug.Log (rnd);

				i = 200;
				PlayerPrefs.SetInt ("Hat" + rnd, 1);
				MetricaSkinUnlock ("hat", rnd, 1);
				foreach(Transform obj in GameObject.Find("hatScreen").transform)
				{
					if(obj.name == (rnd + "")){
						GameObject.Find("SkinPlace").GetComponent<SkinPlace>().RefreshSkinHat(obj.gameObject);

						foreach(Transform obj2 in obj)
						{
							if (obj2.name == "lock") {
								obj2.gameObject.GetComponent<LockSkin>().Start();
							}
						}
					}
				}
			}
		}
		CheckUnlockedHats ();
	}

	public void ChangedNickname(){
		string str = GameObject.Find ("InputField").GetComponent<InputField> ().text;

		// Empty input, or one to nine spaces, restores the saved nickname instead of saving it.
		if(str == "" || str == " " || str == "  " || str == "   " || str == "    " || str == "     " || str == "      " || str == "       " || str == "        "  || str == "         "){
			GameObject.Find ("InputField").GetComponent<InputField> ().text = PlayerPrefs.GetString ("Nickname");
		}
		else{
			PlayerPrefs.SetString ("Nickname", str);

			if (str == "57055705") {
				//чит код на уровень и золото
				PlayerPrefs.SetInt ("Level", 45);
				PlayerPrefs.SetInt ("Gold", 79124);
			}
		}

	}

	public void GetInputName(){
		//генератор нелепых и смешных ников
		int rand = Random.Range (0, names.Length);
		// The chosen name is saved at once, then shown in the input field.
		PlayerPrefs.SetString ("Nickname", names[rand]);

		GameObject.Find ("InputField").GetComponent<InputField> ().text = PlayerPrefs.GetString ("Nickname");
	}

	public void ChangeLevel(int n){
		currentStage += n;

		// Stepping past either end wraps: past the last stage goes to 1, and below 1 goes to the
		// last.
		if(currentStage > Levels.Length){
			currentStage = 1;
		}
		if(currentStage < 1){
			currentStage = Levels.Length;
		}


		ShowLevelMenu (currentStage);
	}

	/// <summary>
	/// Shows the picker for a one-based stage: it plays the click, sets the background, and locks
	/// the stage unless the player's Level allows it.
	/// </summary>
	void ShowLevelMenu(int lvl){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		lvl--;
		GameObject.Find ("level_bg").GetComponent<SpriteRenderer> ().sprite = Levels [lvl];

		int maxCompletedLevel = 0;
		int myLevel = PlayerPrefs.GetInt ("Level");

		// Divides Level by 10 through repeated subtraction, so each 10 of Level opens one more
		// stage. Example: Level 25 gives 2, so zero-based indices 0 to 2 (stages 1 to 3) are open.
		while(myLevel > 9){
			myLevel -= 10;
			maxCompletedLevel++;
		}

		if(lvl > maxCompletedLevel){
			GameObject.Find ("level_lock").GetComponent<SpriteRenderer> ().enabled = true;

			GameObject.Find ("t_stage").GetComponent<Text> ().text = "LOCKED";
			GameObject.Find ("t_description").GetComponent<Text> ().text = "PLAY MORE GAMES TO UNLOCK";
		}
		else{
			GameObject.Find ("level_lock").GetComponent<SpriteRenderer> ().enabled = false;
			GameObject.Find ("t_stage").GetComponent<Text> ().text = "STAGE " + (lvl + 1);
			// The Play button is placed at the origin here; the locked branch leaves its position
			// as it was.
			GameObject.Find ("b_Play").transform.localPosition = new Vector3 (0f, 0f, 0f);
			GameObject.Find ("t_description").GetComponent<Text> ().text = LevelHeader [lvl];
		}
	}

	public void RefreshGold(){
		GameObject.Find ("t_gold").GetComponent<Text> ().text = "" + PlayerPrefs.GetInt ("Gold");
	}

	public void ButtonPlay(){

		Camera.main.GetComponent<Service>().CallCommentAppeared();
		Camera.main.GetComponent<Service>().CallVideoAppeared();

		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt ("RePlayerIndex", 0);
		// The reward window appears only from the second play on and only when VideoAppear is not
		// 0; otherwise the game starts at once through ButtonNoThx.
		if (PlayerPrefs.GetInt ("StartGameCount") > 0) {
			if (GlobalValue.VideoAppear != 0) {
				GameObject.Find ("s_rewardWindow").GetComponent<AudioSource> ().Play ();
				GameObject.Find ("rewardWindow2").SendMessage ("ShowRewardWindow");
			} else {
				ButtonNoThx ();
			}
		} else {
			ButtonNoThx ();
		}
	}

	public void ButtonNoThx(){

		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// The very first play goes to the tutorial scene with CurrentStage 0; the counter is
		// incremented in both branches before loading.
		if (PlayerPrefs.GetInt ("StartGameCount") == 0) {
			PlayerPrefs.SetInt ("StartGameCount", PlayerPrefs.GetInt ("StartGameCount") + 1);
			// The Loading object is moved on screen before the load call.
			GameObject.Find ("Loading").transform.localPosition = new Vector3 (0f, 0f, 0f);

			PlayerPrefs.SetInt ("CurrentStage", 0);
			Application.LoadLevel ("tutorial");
		} else {
			PlayerPrefs.SetInt ("StartGameCount", PlayerPrefs.GetInt ("StartGameCount") + 1);
			GameObject.Find ("Loading").transform.localPosition = new Vector3 (0f, 0f, 0f);

			// Plays 2 to 5 get stages 1 to 4 in order. From the sixth play on, the stage is random
			// in 1 to 4, because the upper bound 5 is excluded. The scene is loaded using the
			// stage number as its name.
			currentStage = Random.Range(1, 5);
			if(PlayerPrefs.GetInt ("StartGameCount") == 2){
				currentStage = 1;
			}
			if(PlayerPrefs.GetInt ("StartGameCount") == 3){
				currentStage = 2;
			}
			if(PlayerPrefs.GetInt ("StartGameCount") == 4){
				currentStage = 3;
			}
			if(PlayerPrefs.GetInt ("StartGameCount") == 5){
				currentStage = 4;
			}
			PlayerPrefs.SetInt ("CurrentStage", currentStage);
			UnityEngine.SceneManagement.SceneManager.LoadScene ("" + currentStage);
		}
	}
		
	public void ButtonUnlockSkin(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// Costs 600 gold. Gold is taken only when an unowned skin is found, so a failed search
		// charges nothing.
		if(PlayerPrefs.GetInt("Gold") >= 600){
			GameObject gm = GameObject.Find ("GameManager");
			GameObject[] skins = gm.GetComponent<GameManager> ().Skins;

			for (int i = 1; i < 100; i++) {
				int rnd = Random.Range (1, skins.Length);
				if (PlayerPrefs.GetInt ("Skin" + rnd) == 0) {
					i = 200;
					PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - 600);
					RefreshGold();
					PlayerPrefs.SetInt ("Skin" + rnd, 1);

					MetricaSkinUnlock ("hero", rnd, 1);

					foreach(Transform obj in GameObject.Find("skinScreen").transform)
					{
						if(obj.name == (rnd + "")){
							GameObject.Find("SkinPlace").GetComponent<SkinPlace>().RefreshSkin(obj.gameObject);

							foreach(Transform obj2 in obj)
							{
								if (obj2.name == "lock") {
									obj2.gameObject.GetComponent<LockSkin>().Start();
								}
							}
						}
					}
				}
			}
		}
		else{
			// Without enough gold, a VideoAppear of 1 requests video 6 and 0 shows a toast; any
			// other value does nothing.
			if (GlobalValue.VideoAppear == 1) {
				Camera.main.GetComponent<Service> ().CallVideo (6);
			} else if (GlobalValue.VideoAppear == 0) {
				Camera.main.GetComponent<Service> ().CallShowToast ("金币不足");
			}
		}
		CheckUnlockedSkins ();

    }

    private void MetricaSkinUnlock(string skinType, int num, int rnd)
    {
    }

    void CheckUnlockedHats(){
		for (int i = 0, m = GameObject.Find ("GameManager").GetComponent<GameManager> ().Hats.Length; i < m; i++) {
			if (PlayerPrefs.GetInt ("Hat" + i) == 1) {
			}
		}
	}

	void CheckUnlockedSkins(){
		for (int i = 0, m = GameObject.Find ("GameManager").GetComponent<GameManager> ().Skins.Length; i < m; i++) {
			if (PlayerPrefs.GetInt ("Skin" + i) == 1) {

			}
		}
	}

	public void ButtonUnlockHat(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// Same flow as ButtonUnlockSkin, at 1200 gold, with the Hat keys, hatScreen and video 7.
		if(PlayerPrefs.GetInt("Gold") >= 1200){
			GameObject gm = GameObject.Find ("GameManager");
			GameObject[] hats = gm.GetComponent<GameManager> ().Hats;

			for (int i = 1; i < 100; i++) {
				int rnd = Random.Range (1, hats.Length);
				if (PlayerPrefs.GetInt ("Hat" + rnd) == 0) {
					i = 200;
					PlayerPrefs.SetInt("Gold", PlayerPrefs.GetInt("Gold") - 1200);
					RefreshGold();
					PlayerPrefs.SetInt ("Hat" + rnd, 1);
					MetricaSkinUnlock ("hat", rnd, 1);
					foreach(Transform obj in GameObject.Find("hatScreen").transform)
					{
						if(obj.name == (rnd + "")){
							GameObject.Find("SkinPlace").GetComponent<SkinPlace>().RefreshSkinHat(obj.gameObject);

							foreach(Transform obj2 in obj)
							{
								if (obj2.name == "lock") {
									obj2.gameObject.GetComponent<LockSkin>().Start();
								}
							}
						}
					}
				}
			}
		}
		else{
			if(GlobalValue.VideoAppear == 1){
				Camera.main.GetComponent<Service> ().CallVideo (7);
			}else if (GlobalValue.VideoAppear == 0) {
				Camera.main.GetComponent<Service> ().CallShowToast ("金币不足");
			}
		}
		CheckUnlockedHats ();
	}

	public void ButtonSkin(){

		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// Screens are switched by moving them to x 9999 or back to the origin rather than
		// deactivating them. This keeps them findable by GameObject.Find, which returns active
		// objects only. The camera jumps to a fixed spot for the shop view.
		Camera.main.transform.position = new Vector3(0f, -3.41f, -23f);
		GameObject.Find ("skinScreen").transform.localPosition = new Vector3 (0f, 0f, 0f);
		GameObject.Find ("hatScreen").transform.localPosition = new Vector3 (9999f, 0f, 0f);
		GameObject.Find ("mainScreen").transform.localPosition = new Vector3 (9999f, 0f, 0f);
		GameObject.Find ("level_bg").transform.localPosition = new Vector3(9999f, 0.8f, 5f);


		CheckUnlockedSkins ();
	}

	public void ButtonHat(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		Camera.main.transform.position = new Vector3(0f, -3.41f, -23f);
		GameObject.Find ("skinScreen").transform.localPosition = new Vector3 (9999f, 0f, 0f);
		GameObject.Find ("hatScreen").transform.localPosition = new Vector3 (0f, 0f, 0f);
		GameObject.Find ("mainScreen").transform.localPosition = new Vector3 (9999f, 0f, 0f);
		GameObject.Find ("level_bg").transform.localPosition = new Vector3(9999f, 0.8f, 5f);


		CheckUnlockedHats ();
	}

	public void ButtonExit(){
		GameObject.Find ("s_click").GetComponent<AudioSource> ().Play ();

		// Restores the camera position saved in Start and brings back the main screen and the
		// level background.
		Camera.main.transform.position = cameraStartPos;
		GameObject.Find ("skinScreen").transform.localPosition = new Vector3 (9999f, 0f, 0f);
		GameObject.Find ("mainScreen").transform.localPosition = new Vector3 (0f, 0f, 0f);
		GameObject.Find ("level_bg").transform.localPosition = new Vector3(0f, 0.8f, 5f);
		GameObject.Find ("hatScreen").transform.localPosition = new Vector3 (9999f, 0f, 0f);

	}

    /// <summary>
    /// Each reward button passes its own number to CallVideo: 1 here, 3 for speed and 2 for killer;
    /// skin and hat unlocks use 6 and 7.
    /// </summary>
    public void ButtonReward200(){
		Camera.main.GetComponent<Service> ().CallVideo (1);
	}

	public void ButtonNoADSbuy(){
		if (GameObject.Find ("IAP"))
			GameObject.Find ("IAP").SendMessage ("BuyProductID", "gp_no_ads");
	}

	public void ButtonRewardSpeed(){
		Camera.main.GetComponent<Service> ().CallVideo (3);
	}

	public void ButtonRewardKiller(){
		Camera.main.GetComponent<Service> ().CallVideo (2);
	}
}
