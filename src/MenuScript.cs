using UnityEngine;

/// <summary>
/// The menu scene's script; its object's AudioSource plays the click sound for the menu's panels.
/// </summary>
public class MenuScript : MonoBehaviour {
}
