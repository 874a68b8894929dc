/*
 * Runs the resource-loading screen: init builds its prefab and resets the shared state fields of
 * MainProcessCode, and process, called repeatedly, steps a sub-state machine. That machine starts
 * the data-table download on ConnectionCode and polls its status, then either saves launch data
 * and switches to the intro state or shows an error popup whose confirm input restarts the
 * download.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResourceCode : MonoBehaviour
{
    /// <summary>
    /// Shared statics set by Start from fixed scene paths; init and process use them, so Start must
    /// have run first.
    /// </summary>
    public static MainProcessCode mainProcessCode;
    public static ConnectionCode connectionCode;

    public static GameObject objectResourceBase;

    //准备
    public virtual void Start()
    {
        mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
        connectionCode = (ConnectionCode)GameObject.Find("System/ConnectionCode").GetComponent(typeof(ConnectionCode));
    }

    public virtual void init()
    {
        mainProcessCode.destroyAll();

        MainProcessCode.main_state = MainProcessCode.STATE_RESOURCE;
        MainProcessCode.sub_state = 0;
        MainProcessCode.wait_timer = 0;

        objectResourceBase = GameObject.Instantiate(Resources.Load("Prefabs/prefabResourceBase", typeof(GameObject))) as GameObject;

        // The error popup root is enabled while its anim/base child starts hidden; the error
        // branch in process drives it with the popup_in animation.
        objectResourceBase.transform.FindChild("popupError").gameObject.SetActive(true);
        objectResourceBase.transform.FindChild("popupError/anim/base").gameObject.SetActive(false);

        MainProcessCode.wait_timer = 2;
    }

    public virtual void destroy()
    {
        GameObject.Destroy(objectResourceBase);
        objectResourceBase = null;

        Resources.UnloadAsset(objectResourceBase);
    }

    public virtual void process()
    {
        switch (MainProcessCode.sub_state)
        {
            case 0:
                StartCoroutine(connectionCode.connectionDataTable());
                MainProcessCode.sub_state = 1;
                break;
            case 1:
                // Any other status leaves sub-state 1 unchanged, so it is polled again on the next
                // call.
                switch (ConnectionCode.connection_status)
                {
                    case ConnectionCode.CONNECTION_SUCCESS:
                        MainProcessCode.sub_state = 2;
                        MainProcessCode.wait_timer = 0;
                        connectionCode.connectionNull();
                        break;
                    case ConnectionCode.CONNECTION_ERROR:
                        MainProcessCode.sub_state = 3;
                        connectionCode.connectionNull();
                        mainProcessCode.setAnimation((Animation)objectResourceBase.transform.Find("popupError/anim").GetComponent(typeof(Animation)), "popup_in");
                        break;
                }
                break;
            case 2:
                // Random.Range with int bounds excludes the maximum, so the +1 makes
                // TRAP_CENTER_COUNT_RAND itself reachable; with 3 the result is 0 to 3.
                MainProcessCode.trap_count = Random.Range(0, DataCode.TRAP_CENTER_COUNT_RAND + 1);

                MainProcessCode.data_launch_count++;

                mainProcessCode.saveData();

                mainProcessCode.setChangeState(MainProcessCode.STATE_INTRO, 0);
                break;
            case 3:
                if (true == mainProcessCode.checkInput(10000150))
                {
                    SoundCode.playSE(0, true);

                    // Returning to sub-state 0 restarts the download on the next call.
                    MainProcessCode.sub_state = 0;

                    mainProcessCode.setAnimation((Animation)objectResourceBase.transform.Find("popupError/anim").GetComponent(typeof(Animation)), "popup_out");
                }
                break;
        }
    }

    public virtual void Main()
    {
    }
}
