/*
 * Declares five handler signatures, each returning void and taking nothing or one GameObject,
 * string, int or bool.
 */
using UnityEngine;

// Button handlers that PanelBase.RegisterBtn wraps.
public delegate void RegisterNull();
public delegate void RegisterGameObj(GameObject go);
public delegate void RegisterName(string name);
public delegate void RegisterNum(int num);
public delegate void RegisterBool(bool b);
