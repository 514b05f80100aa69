/*
 * Holds inspector references to an image display, picture and photo buttons and rotation controls;
 * Start does nothing.
 */
using UnityEngine;

public class PhotoPicker : MonoBehaviour 
{
	[SerializeField] private ImageInfo imageDefinition;
	[SerializeField] private GameObject choosePictureButton;
	[SerializeField] private GameObject takePhotoButton;
	[SerializeField] private GameObject rotationButtons;

	// Use this for initialization
	void Start () 
	{
	
	}

}
