/*
 * Delegate for popup box handlers: it takes a type code and returns an int.
 */
using UnityEngine;

public delegate int PopBoxDelegate(int type);
