/*
 * Runs the loading screen. Show resets it to the ready state, which asks NetWorkTime for the time
 * and waits for its callback. A success moves it to the in-progress state, where Update advances a
 * progress bar to 100 and then reveals the button that enters the game. A failure opens a PopBox
 * whose button retries the request. The screen also shows one of two promotion objects depending
 * on the current date, and opens a store page for them chosen by platform type.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadUI : MonoBehaviour, IUIManager {
    [SerializeField]
    private Button gotogamebtn;

    [SerializeField]
    private Text processText;
    [SerializeField]
    private Image processImg;

    /// <summary>
    /// Ready, in progress or finish; Update only acts in the in-progress state.
    /// </summary>
    private LoadState loadsate;

    /// <summary>
    /// Progress percent from 0 to 100, advanced by Update and clamped by SetProcess.
    /// </summary>
    private int curprocess;

    /// <summary>
    /// curStep grows by 0.02 each frame, and one percent is added each time it reaches this 0.1.
    /// </summary>
    private float stepTime = 0.1f;
    private float curStep = 0;

    [SerializeField]
    private GameObject gameob;
    [SerializeField]
    private GameObject gameob2;
    public void Init() {
        
    }

    public void Show() {
        this.transform.gameObject.SetActive(true);
        transform.SetAsLastSibling();
        SetLoadState(LoadState.LoadState_ready);
        AdsManager.Instance.Ready();
        UpdateGameShow();
    }

    private void UpdateGameShow() {
        MyPlatformType pt = Game.Instance.PlatformType;
        int year = System.DateTime.Now.Year;
        int month = System.DateTime.Now.Month;
        int day = System.DateTime.Now.Day;
        // Before a fixed calendar cutoff both promotions stay hidden. After it, odd days of the
        // month show gameob and even days show gameob2, so day 15 shows gameob.
        if(year == 2021 && month == 8 && day<6) {
            gameob.SetActive(false);
            gameob2.SetActive(false);
        } else {
            Debug.Log(string.Format("{0}-{1}-{2}", year, month, day));
            if (day % 2 != 0) {
                gameob.SetActive(true);
                gameob2.SetActive(false);
            } else {
                gameob.SetActive(false);
                gameob2.SetActive(true);
            }
        }

    }
    /// <summary>
    /// Ready hides the enter button, zeroes the bar and starts the time request. The in-progress
    /// state changes nothing here because Update drives it, and any other state fills the bar and
    /// shows the button.
    /// </summary>
    private void SetLoadState(LoadState state) {
        loadsate = state;
        if (state == LoadState.LoadState_ready) {
            gotogamebtn.transform.gameObject.SetActive(false);
            curStep = 0;
            SetProcess(0);
            HandleData();
            return;

        } else if(state == LoadState.LoadState_ing) {
            return;
        } else {
            SetProcess(100);
            gotogamebtn.transform.gameObject.SetActive(true);
            return;
        }

    }
    private void HandleData() {
        GetTimeResult(TimeState.state_init);
        NetWorkTime nwt = Game.Instance.NetWorkTime;
        // The callback is assigned rather than added, so a retry through HandleData replaces it
        // instead of stacking a second one.
        nwt.onNetWorkTimeDelCallBack = GetTimeResult;
        nwt.InitTime();
    
    }

    private void FinishHandleData() {
        // Only a screen still in the ready state moves on, so a late or repeated success cannot
        // restart a running or finished load.
        if(loadsate == LoadState.LoadState_ready) {
            SetLoadState(LoadState.LoadState_ing);
        }
    }

    private void SetProcess(int v) {
        curprocess = v;
        // Only the top of the range is clamped; a value of 37 gives a fill of 0.37 and the text
        // "37%".
        curprocess = Mathf.Min(100, curprocess);
        float fillnum = curprocess / 100.0f;
        processImg.fillAmount = fillnum;
        this.processText.text = string.Format("{0}%", curprocess);
    }

    public void Hide() {
        this.transform.gameObject.SetActive(false);
    }

    void Update()
    {
        if(loadsate == LoadState.LoadState_ing) {
            // A fixed step per frame, not scaled by Time.deltaTime, so the bar's speed follows the
            // frame rate.
            curStep += 0.02f;
            if(curStep>= stepTime) {
                curStep = 0;
                curprocess += 1;
            }
            SetProcess(curprocess);
            if (100 <= curprocess) {
                SetLoadState(LoadState.LoadState_finish);
            }
            
        }
    }

    public void GoToGame() {
        Game.Instance.EnterGame();
    }

    public void GameClick() {
        // Default page for platform types not matched below.
        string url = "https://tap.example/app/100001";
        MyPlatformType pt = Game.Instance.PlatformType;
        if (pt == MyPlatformType.Platform_Ios) {
            url = "https://ios.example/app/id100001";
        } else if(pt == MyPlatformType.Platform_Tap) {
            url = "https://tap.example/app/100001";
        } else if(pt == MyPlatformType.Platform_haouyou) {
            url = "https://haoyou.example/a/100001.htm";
        } else if(pt == MyPlatformType.Platform_4399) {
            url = "https://tap.example/app/100001";
        }
        Application.OpenURL(url);
    }
    public void GameClick2() {
        string url = "https://tap.example/app/100002";
        MyPlatformType pt = Game.Instance.PlatformType;
        switch (pt) {
            case MyPlatformType.Platform_Tap:
                url = "https://tap.example/app/100002";
                break;
            case MyPlatformType.Platform_Ios:
                url = "https://ios.example/app/id100002";
                break;
            case MyPlatformType.Platform_haouyou:
                url = "https://haoyou.example/a/100002.htm";
                break;
            case MyPlatformType.Platform_4399:
                url = "http://game4399.example/game-id-100002.html";
                break;
        }
  
        Application.OpenURL(url);
    }

    private void GetTimeResult(TimeState state) {
        // HandleData reports the init state first, and it needs no action.
        if(state == TimeState.state_init) {

        }else if(state == TimeState.state_success) {
            FinishHandleData();
        } else if(state == TimeState.state_fail) {
            StartCoroutine(GetDataError());
        }
    }

    IEnumerator GetDataError() {
        // Waits one frame before opening the error box.
        yield return null;
        Debug.Log("get time fail");
        PopBoxInfo info = new PopBoxInfo(string.Empty);
        info.title = string.Empty;
        info.des = LgManager.GetLgById(265);
        info.btnTitle[0] = LgManager.GetLgById(266);
        // With no close button, the retry button is the only way out. GetDataErrorBoxClick returns
        // 0, so the box hides once the retry starts.
        info.isShowClose = false;
        info.onClickEvent = GetDataErrorBoxClick;
        Game.Instance.PopBox.Show(info);
    }
    private int GetDataErrorBoxClick(int type) {
        if(type ==0) {
            HandleData();
        }
        return 0;
    }

}
