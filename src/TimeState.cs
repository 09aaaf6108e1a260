/*
 * Three-value status: state_init at 0 as the default, then state_success or state_fail.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public enum TimeState
{
    state_init,
    state_success,
    state_fail,
}
