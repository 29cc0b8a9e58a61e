using UnityEngine;

/// <summary>
/// Destroys its GameObject lifetime seconds after Start.
/// </summary>
public class DestroyByTime : MonoBehaviour {

	public float lifetime;
	// Use this for initialization
	void Start () {
		Destroy (gameObject , lifetime);
		
	}
	


}
