// Stands in for Unity's Standard Assets aeroplane controller, as this project changed it: only the settings
// PlayerCar sets. There is no flight model; the plane moves only where it is put.
using UnityEngine;

public class AeroplaneController : MonoBehaviour
{
	public float m_AerodynamicEffect;
	public float m_DragIncreaseFactor;
}
