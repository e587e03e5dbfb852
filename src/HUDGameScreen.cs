using UnityEngine;

// The base of the in-game HUDs: a screen that the level itself holds.
public class HUDGameScreen : UIScreen
{
}
