/*
 * Drives the result screen after a play: init builds the prefab, hides the content of three popups
 * and starts a two-second timer, and process, called each frame, serves one layer at a time in
 * fixed priority: a level-up delay, the result popup, the TyuuNyuu gauge popup, the level-up
 * popup, then the base screen. The base screen reveals its next button after the timer and then
 * opens the score popup. Input then moves to the gauge popup, where stock score is poured into the
 * level gauge, and a filled gauge leads through the level-up popup back to the gauge popup.
 */
using UnityEngine;
using UnityEngine.UI;
using TapjoyUnity;

public class ResultCode : MonoBehaviour
{
    public static MainProcessCode mainProcessCode;

    public static GameObject objectResultBase;

    /// <summary>
    /// At most one of these is true at a time in process, because each one is set false before the
    /// next is set true; the true one marks which popup owns input.
    /// </summary>
    public static bool popupResult, popupTyuuNyuu, popupLevelUp;

    /// <summary>
    /// state is the base-screen step (0 waiting, 1 next button shown), time the seconds left before
    /// step 1, wait the level-up delay in seconds where any nonzero value blocks all input, and sub
    /// is only reset in init.
    /// </summary>
    public static int state;
    public static float time, wait;
    public static int sub;

    //準備
    public virtual void Start()
    {
        mainProcessCode = (MainProcessCode)GameObject.Find("System/MainProcessCode").GetComponent(typeof(MainProcessCode));
    }

    public virtual void init()
    {
        mainProcessCode.destroyAll();

        MainProcessCode.main_state = MainProcessCode.STATE_RESULT;
        MainProcessCode.sub_state = 0;
        MainProcessCode.wait_timer = 0;

        objectResultBase = GameObject.Instantiate(Resources.Load("Prefabs/prefabResultBase", typeof(GameObject))) as GameObject;

        // Each popup root is enabled with its anim/base child hidden, and the flags below mark all
        // three closed.
        objectResultBase.transform.FindChild("popupResult").gameObject.SetActive(true);
        objectResultBase.transform.FindChild("popupResult/anim/base").gameObject.SetActive(false);

        objectResultBase.transform.FindChild("popupTyuuNyuu").gameObject.SetActive(true);
        objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base").gameObject.SetActive(false);

        objectResultBase.transform.FindChild("popupLevelUp").gameObject.SetActive(true);
        objectResultBase.transform.FindChild("popupLevelUp/anim/base").gameObject.SetActive(false);

        popupResult = false;
        popupTyuuNyuu = false;
        popupLevelUp = false;

        state = 0;
        // Two seconds pass in state 0 before the next button appears.
        time = 2.0f;
        wait = 0;
        sub = 0;

        setStatus();
    }

    public virtual void destroy()
    {
        GameObject.Destroy(objectResultBase);
        objectResultBase = null;

        Resources.UnloadAsset(objectResultBase);
    }

    /// <summary>
    /// Applies the view for the current state and is called again on the switch to state 1; the
    /// message choice from babaa_dead is reapplied on every call.
    /// </summary>
    public virtual void setStatus()
    {
        float tmp_float = 0;

        switch (state)
        {
            case 0:
                // Passing false routes this sound to the single dedicated SE channel instead of
                // the rotating ones.
                SoundCode.playSE(5, false);

                if (Random.Range(0, 2) == 0)
                {
                    tmp_float = 0.1f;
                }
                else
                {
                    tmp_float = -0.1f;
                }
                Vector3 pos = objectResultBase.transform.FindChild("anim/base/player_dead").gameObject.transform.position;
                // Only the world x position is overwritten, so player_dead lands at -0.1 or 0.1
                // with equal chance while y and z keep their prefab values.
                pos.x = tmp_float;
                objectResultBase.transform.FindChild("anim/base/player_dead").gameObject.transform.position = pos;

                objectResultBase.transform.FindChild("anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(false);
                break;
            case 1:
                objectResultBase.transform.FindChild("anim/base/INPUT_BUTTON_NEXT").gameObject.SetActive(true);
                break;
        }
        if (true == MainProcessCode.babaa_dead)
        {
            objectResultBase.transform.FindChild("anim/base/message0").gameObject.SetActive(false);
            objectResultBase.transform.FindChild("anim/base/message1").gameObject.SetActive(true);
        }
        else
        {
            objectResultBase.transform.FindChild("anim/base/message0").gameObject.SetActive(true);
            objectResultBase.transform.FindChild("anim/base/message1").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Fills the score popup with the last score, the high score and the stocked score.
    /// </summary>
    public virtual void setStatusPopupResult()
    {
        int i = 0;
        string tmp_s = string.Empty;
        string tmp_s0 = string.Empty;
        string tmp_s1 = string.Empty;
        string buffer = string.Empty;
        // Each score is printed with two decimals in invariant culture so the separator is always
        // a dot, then split there and the fraction wrapped in a size tag: 7.5 becomes "7.50" and
        // then "7<size=80>.50</size>".
        tmp_s = MainProcessCode.score.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        tmp_s0 = tmp_s.Substring(0, tmp_s.IndexOf("."));
        tmp_s1 = tmp_s.Substring(tmp_s.IndexOf(".") + 1);
        buffer = tmp_s0 + "<size=80>." + tmp_s1 + "</size>";
        ((TextMesh)objectResultBase.transform.FindChild("popupResult/anim/base/scoreBase/num0").GetComponent(typeof(TextMesh))).text = buffer;
        i = 0;
        // The same text is copied into the four children named 0 to 3 under num0, so those
        // children must exist in the prefab.
        while (i < 4)
        {
            ((TextMesh)objectResultBase.transform.FindChild("popupResult/anim/base/scoreBase/num0/" + i).GetComponent(typeof(TextMesh))).text = buffer;
            i++;
        }

        tmp_s = MainProcessCode.data_hi_score.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        tmp_s0 = tmp_s.Substring(0, tmp_s.IndexOf("."));
        tmp_s1 = tmp_s.Substring(tmp_s.IndexOf(".") + 1);
        // High and stock scores use a smaller fraction size of 64.
        buffer = tmp_s0 + "<size=64>." + tmp_s1 + "</size>";
        ((TextMesh)objectResultBase.transform.FindChild("popupResult/anim/base/scoreBase/num1").GetComponent(typeof(TextMesh))).text = buffer;
        i = 0;
        while (i < 4)
        {
            ((TextMesh)objectResultBase.transform.FindChild("popupResult/anim/base/scoreBase/num1/" + i).GetComponent(typeof(TextMesh))).text = buffer;
            i++;
        }

        tmp_s = MainProcessCode.data_stock_score.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        tmp_s0 = tmp_s.Substring(0, tmp_s.IndexOf("."));
        tmp_s1 = tmp_s.Substring(tmp_s.IndexOf(".") + 1);
        buffer = tmp_s0 + "<size=64>." + tmp_s1 + "</size>";
        ((TextMesh)objectResultBase.transform.FindChild("popupResult/anim/base/scoreBase/num2").GetComponent(typeof(TextMesh))).text = buffer;
        i = 0;
        while (i < 4)
        {
            ((TextMesh)objectResultBase.transform.FindChild("popupResult/anim/base/scoreBase/num2/" + i).GetComponent(typeof(TextMesh))).text = buffer;
            i++;
        }
    }

    /// <summary>
    /// Refreshes the gauge popup from the shared data; it is called on opening and after each
    /// transfer so the numbers and bar follow the data.
    /// </summary>
    public virtual void setStatusPopupTyuuNyuu()
    {
        int i = 0;
        int tmp_i = 0;
        float tmp_f = 0;
        string tmp_s = string.Empty;
        string tmp_s0 = string.Empty;
        string tmp_s1 = string.Empty;
        string buffer = string.Empty;

        //分数
        tmp_s = MainProcessCode.data_stock_score.ToString("F2", System.Globalization.CultureInfo.InvariantCulture);
        tmp_s0 = tmp_s.Substring(0, tmp_s.IndexOf("."));
        tmp_s1 = tmp_s.Substring(tmp_s.IndexOf(".") + 1);
        buffer = tmp_s0 + "<size=64>." + tmp_s1 + "</size>";
        ((TextMesh)objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base/scoreBase/num2").GetComponent(typeof(TextMesh))).text = buffer;
        i = 0;
        while (i < 4)
        {
            ((TextMesh)objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base/scoreBase/num2/" + i).GetComponent(typeof(TextMesh))).text = buffer;
            i++;
        }

        //レベル関係
        ((TextMesh)objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base/gauge/gauge_side0/num").GetComponent(typeof(TextMesh))).text = string.Empty + MainProcessCode.data_level;
        // The next level shown is capped: at LEVEL_MAX-1 or above it shows LEVEL_MAX itself.
        if (MainProcessCode.data_level + 1 < DataCode.LEVEL_MAX)
            tmp_i = MainProcessCode.data_level + 1;
        else
            tmp_i = DataCode.LEVEL_MAX;
        ((TextMesh)objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base/gauge/gauge_side1/num").GetComponent(typeof(TextMesh))).text = string.Empty + tmp_i;
        //減分ゲージ
        tmp_f = checkLevelUpScore();
        // The bar's x scale is the gauge score as a fraction of the score needed for the next
        // level, e.g. 50 of 200 gives 0.25; at the top level the bar is drawn full regardless.
        tmp_f = MainProcessCode.data_gauge_score / tmp_f;
        if (MainProcessCode.data_level == DataCode.LEVEL_MAX)
            tmp_f = 1;
        Vector3 scale = objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base/gauge/gauge_side_full").transform.localScale;
        scale.x = tmp_f;
        objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base/gauge/gauge_side_full").transform.localScale = scale;
    }

    /// <summary>
    /// Only one branch runs per call, chosen by the level-up delay first and then by which popup
    /// flag is set.
    /// </summary>
    public virtual void process()
    {
        int tmp_i = 0;
        float tmp_f = 0;

        //gauge_wait
        if (wait != 0)
        {
            // When the delay crosses zero the gauge popup is swapped for the level-up popup, with
            // the hideTrap/showTrap pair bracketing the swap as elsewhere in this method.
            wait -= Time.deltaTime * 1.0f;

            if (wait <= 0)
            {
                wait = 0;

                popupTyuuNyuu = false;
                mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupTyuuNyuu/anim").GetComponent(typeof(Animation)), "popup_out");
                mainProcessCode.hideTrap();

                popupLevelUp = true;
                mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupLevelUp/anim").GetComponent(typeof(Animation)), "popup_in");
                mainProcessCode.showTrap();
            }
        }
        else
        {
            if (popupResult == true)
            {
                if (true == mainProcessCode.checkInput(10000240))
                {
                    SoundCode.playSE(0, true);

                    popupResult = false;
                    mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupResult/anim").GetComponent(typeof(Animation)), "popup_out");
                    mainProcessCode.hideTrap();

                    setStatusPopupTyuuNyuu();

                    popupTyuuNyuu = true;
                    mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupTyuuNyuu/anim").GetComponent(typeof(Animation)), "popup_in");
                    mainProcessCode.showTrap();
                }
            }
            else if (popupTyuuNyuu == true)
            {
                if (true == mainProcessCode.checkInput(10000250))
                {
                    SoundCode.playSE(6, true);

                    tmp_f = checkLevelUpScore();
                    // Each transfer moves one twentieth of the score needed for the next level
                    // from stock to gauge, and only if the stock covers the whole step; with 200
                    // needed a step is 10, and a stock of 9 transfers nothing.
                    float tmp_add = tmp_f / 20.0f;
                    if (MainProcessCode.data_stock_score >= tmp_add)
                    {
                        MainProcessCode.data_stock_score -= tmp_add;
                        MainProcessCode.data_gauge_score += tmp_add;
                        setStatusPopupTyuuNyuu();

                        mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupTyuuNyuu/anim/base/gauge").GetComponent(typeof(Animation)), "gauge_zoom");

                        //升级时，时间调整
                        if (MainProcessCode.data_gauge_score >= tmp_f)
                        {
                            wait = 1.0f;
                        }
                    }
                }

                // These two inputs are checked in the same call as the transfer input and leave
                // for the intro or play state without clearing the popup flag here.
                if (true == mainProcessCode.checkInput(10000130))
                {
                    SoundCode.playSE(0, true);

                    mainProcessCode.setChangeState(MainProcessCode.STATE_INTRO, 0);
                    mainProcessCode.hideTrap();
                }

                if (true == mainProcessCode.checkInput(10000140))
                {
                    SoundCode.playSE(0, true);

                    mainProcessCode.setChangeState(MainProcessCode.STATE_PLAY, 0);
                    mainProcessCode.hideTrap();
                }
            }
            else if (popupLevelUp == true)
            {
                if (true == mainProcessCode.checkInput(10000150))
                {
                    SoundCode.playSE(0, true);
                    // The gauge is reset to zero below, so any excess over the requirement from
                    // the last step is dropped.
                    MainProcessCode.data_level += 1;
                    
                    // ###### TapJoy - Check if current level is the level we configured in CPE action ######
                    Debug.Log("### TapJoy DataCode.TAPJOY_CPE_LV is:" + DataCode.TAPJOY_CPE_LV);
                    // The Tapjoy action is reported only when the new level equals TAPJOY_CPE_LV
                    // exactly.
                    if (MainProcessCode.data_level == DataCode.TAPJOY_CPE_LV)
                    {
                        Debug.Log("###TapJoy CPE send start!");
                        Tapjoy.ActionComplete("YOUR_TAPJOY_ACTION_ID");
                        Debug.Log("###TapJoy CPE send finish!");
                    }
                    // ###### TapJoy end ######

                    MainProcessCode.data_gauge_score = 0;

                    mainProcessCode.saveData();

                    popupLevelUp = false;
                    mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupLevelUp/anim").GetComponent(typeof(Animation)), "popup_out");
                    mainProcessCode.hideTrap();

                    // A nonzero result from checkOpenCharas is passed to showNewChara, and in that
                    // case showTrap is skipped; data is saved again after the check.
                    tmp_i = mainProcessCode.checkOpenCharas(1);

                    mainProcessCode.saveData();

                    if (tmp_i != 0)
                    {
                        mainProcessCode.showNewChara(tmp_i);
                    }

                    // The gauge popup reopens with the new level and an empty bar, so further
                    // transfers continue toward the next level.
                    setStatusPopupTyuuNyuu();
                    popupTyuuNyuu = true;
                    mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupTyuuNyuu/anim").GetComponent(typeof(Animation)), "popup_in");

                    if (tmp_i == 0)
                    {
                        mainProcessCode.showTrap();
                    }
                }
            }
            else
            {
                switch (state)
                {
                    case 0:
                        // Countdown scaled by frame time; on expiry setStatus reveals the next
                        // button.
                        time -= Time.deltaTime * 1.0f;

                        if (time <= 0)
                        {
                            time = 0;
                            state = 1;
                            setStatus();

                            mainProcessCode.showTrap();
                        }
                        break;
                    case 1:
                        if (true == mainProcessCode.checkInput(10000230))
                        {
                            SoundCode.playSE(0, true);

                            // checkBGM returns the BGM index, or -1 when stopped, so track 0 is
                            // restarted unless it is already the current track.
                            if (SoundCode.checkBGM() == 0)
                            {
                            }
                            else
                            {
                                SoundCode.playBGM(0, true);
                            }

                            setStatusPopupResult();
                            mainProcessCode.hideTrap();

                            popupResult = true;
                            mainProcessCode.setAnimation((Animation)objectResultBase.transform.FindChild("popupResult/anim").GetComponent(typeof(Animation)), "popup_in");
                            mainProcessCode.showTrap();
                        }
                        break;
                }
            }
        }
    }

    //计算到下一个等级所需的分数
    public virtual float checkLevelUpScore()
    {
        int i = 0;
        float tmp_f = 0;

        // The result is LEVEL_UP_SCORE_FIRST_NUM multiplied by LEVEL_UP_CALC once per level above
        // 1; at level 1 or below the loop does not run. With a first value of 100 and factor 1.5,
        // level 3 needs 100 × 1.5 × 1.5 = 225.
        tmp_f = DataCode.LEVEL_UP_SCORE_FIRST_NUM;

        i = 1;
        while (i < MainProcessCode.data_level)
        {
            tmp_f *= DataCode.LEVEL_UP_CALC;
            i++;
        }

        return tmp_f;
    }

    public virtual void Main()
    {
    }
}
