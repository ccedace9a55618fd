using UnityEngine;

/// <summary>
/// Marker component that identifies the handset object for raycast hits.
/// </summary>
public class TagSaleTelephone : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
