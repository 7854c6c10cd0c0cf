/*
 * Delegate type for handlers that receive a SkinProperties script reference.
 */
using UnityEngine;

public delegate void SkinSelect(SkinProperties script);
