/*
 * Drives the game clock from Update: real elapsed time accumulates until it passes 0.2 seconds,
 * and then the game and its event manager are advanced. An update is also forced on resume and on
 * quit, and the game is saved on focus loss and on quit, except while the game is in its load-UI
 * state.
 */
using UnityEngine;

public class TurnBased : MonoBehaviour, IGameManager
{
    float curStep;
    float inittime;

    public void Reset()
    {
        curStep = 0;
        inittime = Time.realtimeSinceStartup;
    }

    public void InitInfo()
    {
        Reset();
    }

    public void UpdateEvent(bool isforceupdate)
    {
        curStep += Time.realtimeSinceStartup - inittime;
        inittime = Time.realtimeSinceStartup;
        float step = 0.2f;
        // Game.Instance gets the whole accumulated time; for example, frames of 0.1 and 0.15
        // seconds pass 0.25. The event manager always gets the fixed 0.2 step, and only when none
        // of the listed panels is showing.
        if (step < curStep || isforceupdate)
        {
            Game.Instance.UpdateEvent(curStep);
            if (!Game.Instance.PopBox.IsShowIng()
                && !Game.Instance.GuaJiUI.IsShowIng()
                && !Game.Instance.SignInUI.IsShowIng()
                && !Game.Instance.InputUI.IsShowIng()
                && !Game.Instance.RemoveadsUI.IsShowIng())
            {
                Game.GameDataManager.GameEventM.UpdateEvent(step);
            }

            curStep = 0;
        }
    }

    private bool IsEffective()
    {
        if (Game.Instance.GetGameState() == GameState.GameState_LoadUI)
            return false;
        return true;
    }

    void Update()
    {
        if (!IsEffective())
            return;
        UpdateEvent(false);
    }

    private void OnApplicationPause(bool pause)
    {
        if (!IsEffective())
            return;
        if (pause)
        {
            Debug.Log("暂停");
        }
        else
        {
            Debug.Log("运行");
            UpdateEvent(true);
        }
    }

    private int OffLineRevenueBox(int type)
    {
        return 0;
    }

    void OnApplicationFocus(bool focus)
    {
        if (!focus)
        {
            //程序失去焦点时的操作：程序退出时把游戏数据保存到磁盘上面
            if(IsEffective())
                Game.GameDataManager.SaveGame();
        }
    }

    // 退出了游戏
    private void OnApplicationQuit()
    {
        if (!IsEffective())
            return;
        UpdateEvent(true);
        Game.GameDataManager.SaveGame();
        Debug.Log("游戏退出了！！");
    }


}
