/*
 * Registers its screen with AppManager. Screens with shouldDestroy false register on every enable;
 * others register once in Start, guarded by hasBeenAdded.
 */
using UnityEngine;

public class ScreenComponent : MonoBehaviour {
	
	#region Variables

	public bool hasBeenAdded;
	public bool shouldDestroy = true;
	public string screenTitle = "Name Me";

	#endregion

    #region Methods
    
    void OnEnable()
    {
        if (!shouldDestroy)
        {
            AppManager.SetNewActiveScreen(this);
        }
    }


	// Use this for initialization
	void Start () 
	{
        if (shouldDestroy && !hasBeenAdded)
        {
			AppManager.SetNewActiveScreen(this);
            hasBeenAdded = true;
        }
		
	}
	
	#endregion
	
}
