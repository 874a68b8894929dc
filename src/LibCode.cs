/*
 * Runs the character library screen: init builds the prefab, restores the page saved on the last
 * exit, handles newly unlocked characters and draws the cells. process is then called each frame,
 * sending a cell tap to the detail state, switching between the two pages, or returning to intro.
 * The page and the selected cell go through static fields on MainProcessCode, so leaving and
 * returning keeps the same page.
 */
using UnityEngine;

[System.Serializable]
public class LibCode : MonoBehaviour
{
	public static MainProcessCode mainProcessCode;
	public static GameObject objectLibBase;
	public static int page;
	public virtual void Start ()
	{
		mainProcessCode = ((MainProcessCode)((GameObject.Find ("System/MainProcessCode")).GetComponent (typeof(MainProcessCode))));
	}
	
	public virtual void init ()
	{
		int open_count = 0;
	
		// for sure
		mainProcessCode.destroyAll ();
		
		MainProcessCode.main_state = MainProcessCode.STATE_LIB;
		MainProcessCode.sub_state = 0;
		MainProcessCode.wait_timer = 0;
		
		objectLibBase = GameObject.Instantiate (Resources.Load ("Prefabs/prefabLibBase", typeof(GameObject))) as GameObject;
		
		// A value of 1 means the second page, so the content is shifted left by 5.6 to match the
		// position left by the base_right animation.
		page = MainProcessCode.lib_page_transaction;
		
		if (page == 1) {
			Vector3 position = objectLibBase.transform.FindChild ("anim/base/anim/base").transform.localPosition;
			position.x = -5.6f;
			objectLibBase.transform.FindChild ("anim/base/anim/base").transform.localPosition = position;
		}

		// get chara open
		open_count = mainProcessCode.checkOpenCharas (0);
		
		// for sure, saveData
		mainProcessCode.saveData ();
		
		if (open_count != 0) {
			mainProcessCode.showNewChara (open_count);
		}
		
		// View menu
		setStatus ();
		
		// showTrap is called only when no new-character popup was raised.
		if (open_count == 0) {
			mainProcessCode.showTrap ();
		}
	}
	
	public virtual void destroy ()
	{
		// don’t touch!
		Object.Destroy (objectLibBase);
		
		objectLibBase = null;
		Resources.UnloadAsset (objectLibBase);
	}
	
	/// <summary>
	/// Cells 0 to 7 are under set0 and all later cells under set1, matching the two pages. Locked
	/// cells show the hide and lock covers; unlocked cells show the new badge only while data_new
	/// is 1.
	/// </summary>
	public virtual void setStatus ()
	{
		int i = 0;
		
		GameObject objectFaceHide = null;
		
		GameObject objectFaceLock = null;
		
		GameObject objectNew = null;
		
		for (i = 0; i < DataCode.CHARA_MAX; i++) {
			if (i <= 7) {
				objectFaceHide = objectLibBase.transform.FindChild ("anim/base/anim/base/set0/INPUT_BUTTON_CELL_" + i + "/face_hide").gameObject;
				objectFaceLock = objectLibBase.transform.FindChild ("anim/base/anim/base/set0/INPUT_BUTTON_CELL_" + i + "/face_lock").gameObject;
			
				objectNew = objectLibBase.transform.FindChild ("anim/base/anim/base/set0/INPUT_BUTTON_CELL_" + i + "/new").gameObject;
			} else {
				objectFaceHide = objectLibBase.transform.FindChild ("anim/base/anim/base/set1/INPUT_BUTTON_CELL_" + i + "/face_hide").gameObject;
				objectFaceLock = objectLibBase.transform.FindChild ("anim/base/anim/base/set1/INPUT_BUTTON_CELL_" + i + "/face_lock").gameObject;
			
				objectNew = objectLibBase.transform.FindChild ("anim/base/anim/base/set1/INPUT_BUTTON_CELL_" + i + "/new").gameObject;
			}
		
			if (MainProcessCode.data_open [i] == 0) {
				objectFaceHide.SetActive (true);
				
				objectFaceLock.SetActive (true);
				
				objectNew.SetActive (false);
			} else {
				objectFaceHide.SetActive (false);
				
				objectFaceLock.SetActive (false);
				
				objectNew.SetActive (false);
				
				if (MainProcessCode.data_new [i] == 1) {
					objectNew.SetActive (true);
				}
			}
		}
	}
	
	public virtual void process ()
	{
		int index = -1;
		
		// A result of -1 means no cell was tapped this frame.
		index = mainProcessCode.checkCellInput ();
		
		if (index != -1) {
			SoundCode.playSE (0, true);
			
			// Viewing a character clears its new flag, and the flag is saved at once.
			if (MainProcessCode.data_new [index] == 1) {
				MainProcessCode.data_new [index] = 0;
				
				// for sure
				mainProcessCode.saveData ();
			}
			
			MainProcessCode.lib_selected_index = index;
			// The page is stored so init can restore it when the detail screen returns here.
			MainProcessCode.lib_page_transaction = page;
			
			mainProcessCode.setChangeState (MainProcessCode.STATE_GIRL, 0);
			
			mainProcessCode.hideTrap ();
		}
		
		if (true == mainProcessCode.checkInput (10000160)) {
			SoundCode.playSE (0, true);
			
			// The page buttons act only when they change the page, and they set a 0.2 wait while
			// the slide animation runs.
			if (page == 1) {
				page = 0;
	
				mainProcessCode.setAnimation ((Animation)(objectLibBase.transform.Find ("anim/base/anim")).GetComponent (typeof(Animation)), "base_left");
				
				MainProcessCode.wait_timer = 0.2f;
			}
		}
		
		if (true == mainProcessCode.checkInput (10000170)) {
			SoundCode.playSE (0, true);
			
			if (page == 0) {
				page = 1;
	
				mainProcessCode.setAnimation ((Animation)(objectLibBase.transform.Find ("anim/base/anim")).GetComponent (typeof(Animation)), "base_right");
				
				MainProcessCode.wait_timer = 0.2f;
			}
		}
		
		if (true == mainProcessCode.checkInput (10000130)) {
			SoundCode.playSE (0, true);
			
			// Leaving for intro resets the stored page, so the next visit opens on the first page.
			MainProcessCode.lib_page_transaction = 0;
			
			mainProcessCode.setChangeState (MainProcessCode.STATE_INTRO, 0);
			
			mainProcessCode.hideTrap ();
		}
	}
	
	public virtual void Main ()
	{
	}
}
