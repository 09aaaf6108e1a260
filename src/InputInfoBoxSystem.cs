/*
 * Delegate for input-box handlers: it takes a type code and the entered string and returns an int.
 */
using UnityEngine;

public delegate int InputInfoBoxDelegate(int type, string inpoutStr);
