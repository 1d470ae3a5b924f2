// Stand-in for NGUI's UIAtlas: the sprite sheet a UISprite draws from (the art is not here, so it
// holds nothing; sprites are referred to by name only).
using UnityEngine;

public class UIAtlas : MonoBehaviour { }
