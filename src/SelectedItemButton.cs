using UnityEngine;

public class SelectedItemButton : MonoBehaviour {

    [SerializeField]
    GameObject highlight;
    [SerializeField]
    tk2dSprite sprite;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
