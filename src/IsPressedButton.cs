/*
 * A component with no members; the scene puts one on the siren.
 */
using UnityEngine;

public class IsPressedButton : MonoBehaviour
{
}
