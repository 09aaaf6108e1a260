/*
 * Names the distribution platforms, with Platform_Tap first at 0 and so the default value.
 */
using UnityEngine;

public enum MyPlatformType
{
    Platform_Tap,
    Platform_Ios,
    Platform_haouyou,
    Platform_4399,
}
