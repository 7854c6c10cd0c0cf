/*
 * Delegate type for handlers that take a button GameObject and return nothing.
 */
using UnityEngine;

public delegate void ButtonDown(GameObject button);
