/*
 * Delegate type for handlers that receive a single float value.
 */
using UnityEngine;

public delegate void UseSpecialPower(float value);
