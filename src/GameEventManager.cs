/*
 * Keeps an ordered list of GameEvents and advances them each tick. InitInfo clears the list and
 * seeds one ADSProfit with a 60 s delay, and other code appends events with AddGameEvent.
 */
using System.Collections.Generic;
using UnityEngine;
public class GameEventManager : IGameManager
{
    public GameEventManager()
    {
    }

    public void InitInfo()
    {
         gameEventList.Clear();

        ADSProfit adsEvent = new ADSProfit(60);
        gameEventList.Add(adsEvent);
    }

    /// <summary>
    /// 添加游戏事件
    /// </summary>
    /// <param name="gameevent">Gameevent.</param>
    public void AddGameEvent(GameEvent gameevent)
    {
            gameEventList.Add(gameevent);
    }


    public void RemoveGameEvent(GameEvent gameevent)
    {
            gameEventList.Remove(gameevent);
    }

    /// <summary>
    /// 事件队列最上面的事件
    /// </summary>
    /// <returns>The game event.</returns>
    public GameEvent TopGameEvent()
    {
        int count = gameEventList.Count;
        if (0 < count)
        {
            return gameEventList[0];
        }
        return null;
    }

    public void RemoveAllEvent()
    {
        gameEventList.Clear();
    }

    /// <summary>
    /// 游戏事件每帧执行
    /// </summary>
    public bool UpdateEvent(float dt)
    {
        // Finished events are purged first. Pending events are then stepped in list order until
        // one returns true, which stops the pass and returns true; events after it wait for a
        // later tick.
        RmoveDoneEvent();
        for (int i = 0; i < gameEventList.Count; i++)
        {
            GameEvent ge = gameEventList[i];
            if (!ge.IsDone)
            {
                bool eventStep = ge.Step(dt);
                //如果执行事件后，GameEventList被访问.则终止执行
                if (eventStep)
                {
                    RmoveDoneEvent();
                    return eventStep;
                }
            }
        }
        RmoveDoneEvent();
        return false;
    }
    //移除已经执行完毕的事件
    void RmoveDoneEvent()
    {
        // Walking from the end lets RemoveAt run without skipping the element that shifts into the
        // removed slot.
        for (int i = gameEventList.Count - 1; 0 <= i; i--)
        {
            if(gameEventList[i].IsDone)
            {
                gameEventList.RemoveAt(i);
            }
        }
    }
    private List<GameEvent> gameEventList = new List<GameEvent>();
}
