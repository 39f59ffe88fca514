/*
 * An empty component that adds nothing to the object it is attached to.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour
{
}
