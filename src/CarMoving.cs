using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The bus's seats, brake flag, dive position and fuel slider, set by the level.
/// </summary>
public class CarMoving : MonoBehaviour {

	public int carLimit;
	public bool bbreak;
	public float divePos;
	public Slider uiSlider;
}
