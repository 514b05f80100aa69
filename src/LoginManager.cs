/*
 * Picks the first login screen at startup from the saved AccessCodeVerified flag. A value of 1
 * opens PIN entry; any other value, or a missing key, opens access-code setup.
 */
using UnityEngine;

public class LoginManager : MonoBehaviour {

    [SerializeField]
    private GameObject pinLoginScreen;

    [SerializeField] 
    private GameObject questionScreen;

    [SerializeField]
    private GameObject accessCodeCreationScreen;

	// Use this for initialization

	void Start () 
    {
        if (PlayerPrefs.HasKey("AccessCodeVerified"))
        {
            if(PlayerPrefs.GetInt("AccessCodeVerified") == 1)
            {
                pinLoginScreen.SetActive(true);
            }
            else
            {
                accessCodeCreationScreen.SetActive(true);
            }
        }   
        else
        {
            accessCodeCreationScreen.SetActive(true);
        }
	}

}
