/*
 * Delegate type for handlers that receive a single bool value.
 */
using UnityEngine;

public delegate void SpecialButtonActive(bool value);
