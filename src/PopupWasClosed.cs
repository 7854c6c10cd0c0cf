/*
 * Delegate type for handlers that receive a parent GameObject and return nothing.
 */
using UnityEngine;

public delegate void PopupWasClosed(GameObject parent);
