/*
 * Runs the title screen: init tears down whatever was on screen, builds the intro prefab, shows a
 * random unlocked character, may raise a review or new-character popup, and sets the menu buttons
 * from saved settings. process is then called each frame while the main state is intro; it moves
 * the small player sprite and turns button input into state changes, settings writes or external
 * links. All state sits in static fields shared with MainProcessCode, so init must run before
 * process, and Start must have cached mainProcessCode before either.
 */
using UnityEngine;

[System.Serializable]
public class IntroCode : MonoBehaviour
{
	public static MainProcessCode mainProcessCode;
	public static GameObject objectIntroBase;
	public static GameObject objectCharaBase;
	public static GameObject refarencePlayerBase;
	public static bool popupOpenInfo;
	public static int count;
	public static int player_side;
	public static float player_attack_time;
	public virtual void Start ()
	{
		// Looked up once by scene path; every other method calls through this static reference.
		mainProcessCode = ((MainProcessCode)((GameObject.Find ("System/MainProcessCode")).GetComponent (typeof(MainProcessCode))));
	}
	
	/// <summary>
	/// Order matters: the old screen is cleared and the state set before anything new is built, and
	/// setStatus runs last so the labels reflect any save made by the popups above.
	/// </summary>
	public virtual void init ()
	{
		int index = 0;
		bool ok_review = false;
		
		// for sure
		mainProcessCode.destroyAll ();
		
		MainProcessCode.main_state = MainProcessCode.STATE_INTRO;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;
		
		objectIntroBase = GameObject.Instantiate (Resources.Load ("Prefabs/prefabIntroBase", typeof(GameObject))) as GameObject;
		
		// The sprite reference is static and looked up only while null, so a later init keeps an
		// existing reference.
		if (refarencePlayerBase == null) {
			refarencePlayerBase = objectIntroBase.transform.FindChild ("anim/base/objectPlayerBase").gameObject;
		}
		
		// The popup container stays active but its content starts hidden, and process reads
		// popupOpenInfo to decide which input set applies.
		objectIntroBase.transform.FindChild ("popupOpenInfo").gameObject.SetActive (true);
		objectIntroBase.transform.FindChild ("popupOpenInfo/anim/base").gameObject.SetActive (false);
		popupOpenInfo = false;
		
		// local
		count = 0;
		player_side = 0;
		player_attack_time = 0;
		
		// chara view
		index = getCharaIndex ();
		setChara (index);
		
		// open review popup
		if (MainProcessCode.data_is_review == 0 && DataCode.REVIEW_TO_BONUS == 1) {
			// The review popup needs review not yet given, the feature switched on, and more
			// launches than the threshold; with a threshold of 5, the sixth launch is the first to
			// qualify.
			if (MainProcessCode.data_launch_count > DataCode.REVIEW_TO_BONUS_COUNT) {
				ok_review = true;
				mainProcessCode.showReview ();
			}
		}
		
		// new chara view
		if (ok_review == false) {
			index = mainProcessCode.checkOpenCharas (0);
			// for sure, saveData
			mainProcessCode.saveData ();
	
			// A result of 0 means no newly unlocked character, so no popup is raised.
			if (index != 0) {
				mainProcessCode.showNewChara (index);
			}
		}
		
		// View menu
		setStatus ();
		
		if (SoundCode.checkBGM () != 0) {
			SoundCode.playBGM (0, true);
		}
		
		// The banner is destroyed and rebuilt on every intro entry, and shown only when the debug
		// flag allows ads.
		GameObject.Find ("AdMobBannerCode").SendMessage ("destroy");
		GameObject.Find ("AdMobBannerCode").SendMessage ("init");
		
		if (MainProcessCode.DEBUG_NO_AD == false) {
			GameObject.Find ("AdMobBannerCode").SendMessage ("show");
		}
	}
	
	public virtual void destroy ()
	{
		Object.Destroy (objectIntroBase);
		
		objectIntroBase = null;
		Resources.UnloadAsset (objectIntroBase);
		
		Object.Destroy (objectCharaBase);
		
		objectCharaBase = null;
		Resources.UnloadAsset (objectCharaBase);
	}
	
	/// <summary>
	/// Picks one unlocked character uniformly. It counts the open entries, draws rand in [0,
	/// count), then walks the array again until the rand-th open entry. Example: data_open =
	/// [1,0,1,1] gives count 3; rand 2 stops at the third open entry, index 3. When no entry is
	/// open, nothing matches and the result stays 0.
	/// </summary>
	public virtual int getCharaIndex ()
	{
		int i = 0;
		int count = 0;
		int index_temp = 0;
		int rand = 0;
		int image_index = 0;
	
		for (i = 0; i < DataCode.CHARA_MAX; i++) {
			if (MainProcessCode.data_open [i] == 1) {
				count++;
			}
		}

		rand = Random.Range (0, count);

		// Starting at -1 makes the first open entry count as position 0, matching rand's lower
		// bound.
		index_temp = -1;
		
		for (i = 0; i < DataCode.CHARA_MAX; i++) {
			if (MainProcessCode.data_open [i] == 1) {
				index_temp++;

				if (index_temp == rand) {
					image_index = i;
					
					break;
				}
			}
		}

		return image_index;
	}
	
	/// <summary>
	/// Replaces the displayed character with the prefab at index, which must be a valid index into
	/// mainProcessCode.prefabCharaBase.
	/// </summary>
	public virtual void setChara (int index)
	{
		// reset chara object
		if (objectCharaBase != null) {
			Object.Destroy (objectCharaBase);
			
			objectCharaBase = null;
			Resources.UnloadAsset (objectCharaBase);
		}
		
		if (objectCharaBase == null) {
			objectCharaBase = GameObject.Instantiate (mainProcessCode.prefabCharaBase [index]) as GameObject;
		}
		
		// Placed at the origin with z 3.0, whatever position the prefab carries.
		Vector3 position = objectCharaBase.transform.position;
		position.x = 0;
		position.y = 0;
		position.z = 3.0f;
		objectCharaBase.transform.position = position;
		
		// attach
		if (objectCharaBase.transform.FindChild ("center/set/parts_sub") != null) {
			objectCharaBase.transform.FindChild ("center/set/parts_sub").gameObject.SetActive (false);
		}
		
		objectCharaBase.transform.FindChild ("center/set/parts").gameObject.SetActive (false);
		objectCharaBase.transform.FindChild ("center/set/normal").gameObject.SetActive (false);
		objectCharaBase.transform.FindChild ("center/set/wake").gameObject.SetActive (false);
		objectCharaBase.SetActive (true);
	}
	
	/// <summary>
	/// Refreshes the menu from saved data; called from init and after every settings change in
	/// process.
	/// </summary>
	public virtual void setStatus ()
	{
		// The new-character label is shown when at least one character is both unlocked and still
		// flagged as new.
		if (checkNewCount () != 0) {
			objectIntroBase.transform.FindChild ("anim/base/label_mini_new_chara").gameObject.SetActive (true);
		} else {
			objectIntroBase.transform.FindChild ("anim/base/label_mini_new_chara").gameObject.SetActive (false);
		}

		((TextMesh)((objectIntroBase.transform.FindChild ("anim/base/level_text")).GetComponent (typeof(TextMesh)))).text = "現在のレベル " + MainProcessCode.data_level;

		if (DataCode.OSUSUME == 0) {
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME0").gameObject.SetActive (false);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME1").gameObject.SetActive (false);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME2").gameObject.SetActive (false);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME3").gameObject.SetActive (false);
		} else {
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME0").gameObject.SetActive (true);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME1").gameObject.SetActive (true);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME2").gameObject.SetActive (true);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_OSUSUME3").gameObject.SetActive (true);
		}

		// Sound counts as on only for a volume of exactly 1.0; process only ever writes 0 or 1.0.
		if (MainProcessCode.data_volume == 1.0f) {
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive (true);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive (false);
		} else {
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_SOUND_ON").gameObject.SetActive (false);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_SOUND_OFF").gameObject.SetActive (true);
		}
		
		if (MainProcessCode.data_vib == 1) {
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_VIB_ON").gameObject.SetActive (true);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_VIB_OFF").gameObject.SetActive (false);
		} else {
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_VIB_ON").gameObject.SetActive (false);
			objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_VIB_OFF").gameObject.SetActive (true);
		}
		
		// 未実装
		objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_VIB_ON").gameObject.SetActive (false);
		objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_VIB_OFF").gameObject.SetActive (false);
		
		// The review button takes the position of the vibration-on button, which stays in the
		// layout even while hidden.
		objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_REVIEW").transform.position = objectIntroBase.transform.FindChild ("anim/base/INPUT_BUTTON_VIB_ON").transform.position;
	}
	
	/// <summary>
	/// The popup branch and the menu branch exclude each other, so menu buttons are ignored while
	/// the info popup is open. In the menu branch each input id is tested on its own, so more than
	/// one can be acted on in a single frame.
	/// </summary>
	public virtual void process ()
	{
		int index = 0;
		
		runPlayer ();
		
		if (popupOpenInfo == true) {
			if (true == mainProcessCode.checkInput (10000150)) {
				SoundCode.playSE (0, true);
				
				popupOpenInfo = false;
				mainProcessCode.setAnimation ((Animation)((objectIntroBase.transform.FindChild ("popupOpenInfo/anim")).GetComponent (typeof(Animation))), "popup_out");
				
				mainProcessCode.hideTrap ();
			}
		} else {
			if (true == mainProcessCode.checkInput (10000100)) {
				SoundCode.playSE (0, true);
				
				// for from back button
				if (MainProcessCode.goto_help == true) {
					mainProcessCode.setChangeState (MainProcessCode.STATE_PLAY, 0);
				} else {
					MainProcessCode.goto_help = true;
					mainProcessCode.setChangeState (MainProcessCode.STATE_HELP, 0);
				}
				
				mainProcessCode.hideTrap ();
			}
			
			// help from intro
			if (true == mainProcessCode.checkInput (10000190)) {
				SoundCode.playSE (0, true);
				
				// for from back button
				MainProcessCode.help_from_intro = true;
				mainProcessCode.setChangeState (MainProcessCode.STATE_HELP, 0);
				
				mainProcessCode.hideTrap ();
			}
			
			if (true == mainProcessCode.checkInput (10000120)) {
				SoundCode.playSE (0, true);
				
				mainProcessCode.setChangeState (MainProcessCode.STATE_LIB, 0);
				
				mainProcessCode.hideTrap ();
			}
			
			// Each settings button writes the value, applies it to both BGM and SE volume, saves
			// at once, and then redraws the buttons through setStatus.
			if (true == mainProcessCode.checkInput (10000010)) {
				MainProcessCode.data_volume = 0;
				SoundCode.setBGMVolume (MainProcessCode.data_volume);
				SoundCode.setSEVolume (MainProcessCode.data_volume);

				mainProcessCode.saveData ();
				
				
				SoundCode.playSE (0, true);
				
				setStatus ();
			}
			
			if (true == mainProcessCode.checkInput (10000020)) {
				MainProcessCode.data_volume = 1.0f;
				SoundCode.setBGMVolume (MainProcessCode.data_volume);
				SoundCode.setSEVolume (MainProcessCode.data_volume);
				
				mainProcessCode.saveData ();
				
				
				SoundCode.playSE (0, true);
				
				setStatus ();
			}
			
			if (true == mainProcessCode.checkInput (10000030)) {
				MainProcessCode.data_vib = 0;
				
				mainProcessCode.saveData ();
				
				
				SoundCode.playSE (0, true);
				
				setStatus ();
			}
			
			if (true == mainProcessCode.checkInput (10000040)) {
				MainProcessCode.data_vib = 1;
				
				mainProcessCode.saveData ();
				
				
				SoundCode.playSE (0, true);
				
				setStatus ();
			}
			
			if (true == mainProcessCode.checkInput (10000000)) {
				SoundCode.playSE (0, true);
				
				mainProcessCode.reviewCall ();
			}
			
			if (true == mainProcessCode.checkInput (10000050)) {
				SoundCode.playSE (0, true);
				
				mainProcessCode.shareCall (DataCode.SOCIAL_MESSAGE, "share_image.png");
			}
			
			if (true == mainProcessCode.checkInput (10000500)) {
				SoundCode.playSE (0, true);
				
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.jalmezo.school");
			}
			
			if (true == mainProcessCode.checkInput (10000510)) {
				SoundCode.playSE (0, true);
				
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.jalmezo.nandakore");
			}

			if (true == mainProcessCode.checkInput (10000520)) {
				SoundCode.playSE (0, true);
				
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.jalmezo.pixelmap");
			}

			if (true == mainProcessCode.checkInput (10000530)) {
				SoundCode.playSE (0, true);
				
				Application.OpenURL ("https://play.google.com/store/apps/details?id=com.jalmezo.pixelmap2");
			}

			if (true == mainProcessCode.checkInput (10000900)) {
				SoundCode.playSE (0, true);
				
				Application.OpenURL ("http://www.melrefen.jp/SelvoBex/web/pp.html");
			}
			
			// Each press of input 1000 adds one to count; on exactly the hundredth press since
			// init, every character is marked unlocked in memory. Later presses go past 100 and
			// never repeat it, and nothing here saves the change.
			if (true == mainProcessCode.checkInput (1000)) {
				count++;
				
				if (count == 100) {
					SoundCode.playSE (0, true);
					
					// for confirm
					for (index = 0; index < DataCode.CHARA_MAX; index++) {
						MainProcessCode.data_open [index] = 1;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Moves the player sprite along an ellipse centred at (0, 3.5), 2.0 wide on each side and 0.8
	/// tall on each side, with a period of pi seconds at speed 2. At Time.time 0 the target is (0,
	/// 4.3).
	/// </summary>
	public virtual void runPlayer ()
	{
		float speed = 2.0f;
		Vector2 target = new Vector2 (0, 3.5f);
		float pos_temp = 0;
		int pre = 0;
		
		target.x += Mathf.Sin (Time.time * speed) * 2.0f;
		target.y += Mathf.Cos (Time.time * speed) * 0.8f;
	
		pos_temp = refarencePlayerBase.transform.localPosition.x;
		pre = player_side;

		// Comparing the new target with the last x tells the direction of travel: side 1 is moving
		// left, side 0 moving right.
		if (target.x < pos_temp) {
			player_side = 1;
		} else {
			player_side = 0;
		}
		
		// Scale is written only when the side changes, so the prefab's own scale holds until the
		// first turn after init resets player_side to 0.
		if (pre != player_side) {
			Vector3 scale = refarencePlayerBase.transform.localScale;
			if (player_side == 0) {
				scale.x = -0.6f;
			} else {
				scale.x = 0.6f;
			}
			refarencePlayerBase.transform.localScale = scale;
		}

		Vector3 position = refarencePlayerBase.transform.localPosition;
		position.x = target.x;
		position.y = target.y;
		refarencePlayerBase.transform.localPosition = position;
	}
	
	public virtual int checkNewCount ()
	{
		int i = 0;
		int count = 0;
		
		for (i = 0; i < DataCode.CHARA_MAX; i++) {
			if (MainProcessCode.data_open [i] == 1 && MainProcessCode.data_new [i] == 1) {
				count++;
			}
		}
		
		return count;
	}
	
	public virtual void Main ()
	{
	}
}
