using UnityEngine;

/// <summary>
/// Order matters: StartMenu casts indices 0 to 3 to these values.
/// </summary>
public enum GameMode{ClassicMode, ArcadeMode, BuddhistMode, RelayMode}

public delegate void Event0();
