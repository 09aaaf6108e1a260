using UnityEngine;

public enum LogType
{
    LogType_good,
    LogType_error,
}
