/*
 * Delegate type for handlers with no parameters and no return value.
 */
using UnityEngine;

public delegate void NegativeTransitionDone();
