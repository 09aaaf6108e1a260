/*
 * Names the UI screens the game can be in, with GameState_LoadUI first at 0.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public enum GameState
{
    GameState_LoadUI, 
    GameState_funcUI,
    GameState_JiuHuiUI,
    GameState_targetUI,
    GameState_chengJiuUI,
    GameState_settUI,
    GameState_zichanUI,
}
