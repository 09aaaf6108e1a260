/*
 * Game types; GameType_count sits last, so its value, 11, equals the number of real types and can
 * size arrays indexed by GameType.
 */
using UnityEngine;

public enum GameType
{
	GameType_kjxxl, 
	GameType_kjxxl2,
	GameType_yibixiao,
	GameType_litijihe6,
	GameType_lifangqishi,
	GameType_heibaidiedai,
	GameType_liusemipan,
	GameType_renshengzhilu,
    GameType_fanhkuaiguiwei,
    GameType_zhixingyingjkiu,
    GameType_shuzimiti,
    GameType_count,
}
