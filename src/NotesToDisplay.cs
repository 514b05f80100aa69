/*
 * Passes this GameObject's name to GameManager, then additively loads the ReviewNotes scene.
 */
using UnityEngine;

public class NotesToDisplay : MonoBehaviour
{
    public string buttonText;
    public string localFileName;

    void OnRetrieveNotes()
    {
        string buttonName = gameObject.name;
        GameManager.instance.SetButtonName(buttonName);
        Application.LoadLevelAdditive("ReviewNotes");
    }

}
