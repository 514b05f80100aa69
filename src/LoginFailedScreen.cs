    /*
     * Handles the OK button on a login failure screen, with the GameObject's name choosing the
     * path.
     */
    using UnityEngine;

    public class LoginFailedScreen : MonoBehaviour
    {

        [SerializeField]
        private GameObject accessScreen;

        void OnOkPressed()
        {
            // A screen named "SoftLoginFail" loads the ObbDownloader scene; any other screen hides
            // itself and shows the access screen.
            if (this.gameObject.name == "SoftLoginFail")
            {
                Application.LoadLevel("ObbDownloader");
            }
            else
            {
                this.gameObject.SetActive(false);
                accessScreen.SetActive(true);
            }
        }
    }
