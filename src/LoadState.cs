/*
 * Three-stage loading state: ready at 0 (the default), then in progress, then finished.
 */
using UnityEngine;
using UnityEngine.UI;

internal enum LoadState
{
    LoadState_ready,
    LoadState_ing,
    LoadState_finish,
}
