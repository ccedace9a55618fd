using UnityEngine;

/// <summary>
/// Door handle; a click is forwarded to the parent Porte.
/// </summary>
public class PoigneeDePorte : MonoBehaviour {
    Porte porte;
	// Use this for initialization
	void Start () {
        porte = GetComponentInParent<Porte>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void BeenTouched() {
        porte.PoigneeTouched();
    }
}
