/*
 * Declares an empty MonoBehaviour subclass that adds nothing.
 */
using UnityEngine;

public class AnimatorBehaviour : MonoBehaviour
{
}
