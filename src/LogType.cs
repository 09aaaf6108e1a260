/*
 * Log message categories: good, error or normal, with good at 0 as the default.
 */
using UnityEngine;

public enum LogType
{
    LogType_good,
    LogType_error,
    LogType_normal,
}
