/*
 * A component with no members; the scene puts one on the free camera.
 */
using UnityEngine;

public class TouchLookCam : MonoBehaviour
{
}
