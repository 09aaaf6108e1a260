/*
 * Callback type that receives a TimeState value: init, success or fail.
 */
using UnityEngine;
using UnityEngine.Networking;
using UnityEngine.UI;

public delegate void NetWorkTimeDel(TimeState info);
