// Stand-in for the AnimatedTextureUV script (scrolls a texture's UV frames): added to fire objects; animates nothing.
using UnityEngine;

public class AnimatedTextureUV : MonoBehaviour
{
}
