/*
 * Three-stage DuBo state: ready at 0 (the default), then in progress, then ended.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

internal enum DuBoState
{
    DuBoState_ready,
    DuBoState_ing,
    DuBoState_end,
}
