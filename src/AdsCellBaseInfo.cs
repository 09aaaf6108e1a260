/*
 * Base type for one ad slot: subclasses override IsReday, Ready, Play and DisposeAds, and report
 * each load or play outcome through LoadFinish, which passes it, along with the sending cell, to
 * myloadPlayEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdsCellBaseInfo
{
	public MyDelegate myloadPlayEvent;
	/// <summary>
	/// 当前广告类型
	/// </summary>
	protected AdsType type;
	/// <summary>
	/// 当前广告ID
	/// </summary>
	protected string adsId;
	public AdsCellBaseInfo()
	{
	}
	/// <summary>
	/// 广告加载触发状态
	/// </summary>
	protected bool IsRedayIng
	{
		get;
		set;
	}
	/// <summary>
	/// 展示类型
	/// </summary>
	public int ShowType
	{
		get;
		set;
	}
	/// <summary>
	/// 当前广告是否可以播放
	/// </summary>
	public virtual bool IsReday()
    {
      return false;
    }
    public virtual void Ready()
    {
    }
    public virtual void Play()
    {
    }
    /// <summary>
    /// 状态回调
    /// </summary>
    /// <param name="adsState"></param>
    public virtual void LoadFinish(AdsState adsState)
    {
        // Every reported state, whether load or play, clears the in-flight flag; with no
        // subscriber the state is dropped.
        IsRedayIng = false;
        if (myloadPlayEvent != null)
        {
            myloadPlayEvent(this, adsState);
        }
    }
    /// <summary>
    /// 销毁广告
    /// </summary>
    public virtual void DisposeAds()
    {
    }
    public delegate void MyDelegate(AdsCellBaseInfo adsCell, AdsState state);
}
