/*
 * Reads and writes small player settings in PlayerPrefs: the sound state, the current icon id and
 * one unlock flag per icon. Each is stored under a fixed key or, for icons, a key built from the
 * id.
 */
using UnityEngine;
/// <summary>
/// 游戏保存本地存储
/// </summary>
public static class GameData
{
    static public string GetSoundKey()
    {
        return "sound";
    }

    static public int GetSoundState()
    {
        return PlayerPrefs.GetInt(GetSoundKey(), 1);
    }

    static public string GetCurIconIdKey()
    {
        return "curIconId";
    }

    static public int GetCurIconId()
    {
        return PlayerPrefs.GetInt(GetCurIconIdKey(), 0);
    }

    static public void SetCurIconId(int iconid)
    {
        PlayerPrefs.SetInt(GetCurIconIdKey(), iconid);
    }

    public static string GetIconKey(int iconId)
    {
        return "icon"+iconId;
    }

    /// <summary>
    /// Icons 0 and 1 always report 1 whatever is stored. Any other icon reads 0 until
    /// SetBgCellIsUnLock stores a value; icon 3, for example, is read from key icon3.
    /// </summary>
    static public int GetBgCellIsUnLock(int iconId)
    {
        int value = PlayerPrefs.GetInt(GetIconKey(iconId), 0);
        if(iconId == 0 || iconId ==1)
        {
            value = 1;
        }
        return value;
    }

    static public void SetBgCellIsUnLock(int iconId, int state)
    {
        PlayerPrefs.SetInt(GetIconKey(iconId), state);
    }
    /// <summary>
    /// 设置保存
    /// </summary>
    /// <param name="type">关闭0 -  按键1</param>
    static public void SetSoundState(int type)
    {
        PlayerPrefs.SetInt(GetSoundKey(), type);
    }
}
