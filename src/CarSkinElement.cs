/*
 * A component with no members; the scene puts one on each of the car's two skin nodes.
 */
using UnityEngine;

public class CarSkinElement : MonoBehaviour
{
}
