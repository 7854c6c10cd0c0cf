/*
 * Delegate type for handlers that receive which InterfacesName screen was loaded.
 */
using UnityEngine;

public delegate void InterfaceWasLoaded(InterfacesName screen);
