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
        GameManager.instance.SetButtonName(gameObject.name);
        Application.LoadLevelAdditive("ReviewNotes");
    }

}
