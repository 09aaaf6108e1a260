/*
 * Game event kinds as an int-backed enum; event_null comes first at 0, so it is the value a
 * default-initialized GameEventType holds.
 */
using UnityEngine;
using UnityEngine.Events;

public enum GameEventType
{
	event_null,
	event_payoff,
	event_tips,
	event_pause,
	event_nextday,
	event_dailySettlement,
	event_baohufei,
	event_chafangshijian,
	event_leaveJob,
	event_palyAds,
	event_yanchanghui,
	event_nopeopleTips,
	event_peichang,
	event_xingzhengbu,
	event_caiwubu,
	event_gongchengbu,
	event_kefangbu,
	event_dianmingzhou,
	event_unlockcanyinbu,
	event_unlockkanglebu,
	event_updateStar,
	event_xinguan,
	event_kakaBirthday,
	event_otherBirthday,
	event_nianzhongjiang,
	event_dong3,
	/// <summary>
	/// Appending new members after event_yuyue keeps existing numeric values; inserting one earlier
	/// shifts every later value.
	/// </summary>
	event_yuyue,
	}
