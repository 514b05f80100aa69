/*
 * Shows one gallery entry. It puts the name in the screen title, copies both descriptions into
 * text meshes, sets the sprite and help clip, and spawns the entry's animation prefab in place of
 * the previous one. The audio button is shown and hidden together with the window.
 */
using UnityEngine;

public class GnatInfoWindow : MonoBehaviour
{

    [SerializeField]
    tk2dTextMesh gnatTitle;

    [SerializeField]
    tk2dTextMesh gnatBoldDescription;

    [SerializeField]
    tk2dTextMesh gnatLongDescription;

    [SerializeField]
    tk2dSprite sprite;

    public float tapTolerance;

    GameObject prefabObject;

    [SerializeField]
    Transform animationTransformParent;

    public PlayAudioButton audioButton;

    void OnEnable()
    {
        audioButton.gameObject.SetActive(true);
    }

    void OnDisable()
    {
        audioButton.gameObject.SetActive(false);
    }

    public void Initialise(GnatGalleryDefinition gNATinfo)
    {
        // Destroys the previous entry's animation, so switching entries leaves one instance under
        // the parent.
        if(prefabObject != null)
        {
            Destroy(prefabObject);
        }

        AppManager.SetScreenTitle(gNATinfo.gnatName);
        gnatBoldDescription.text = gNATinfo.topDescriptionText.text;
        // Commit makes tk2d rebuild the mesh with the new text.
        gnatBoldDescription.Commit();
        gnatLongDescription.text = gNATinfo.descriptionText.text;
        gnatLongDescription.Commit();
        sprite.SetSprite(gNATinfo.gNatImageName);

        audioButton.clipToPlay = gNATinfo.helpClip;

        if (animationTransformParent != null)
        {
            prefabObject = (GameObject)Instantiate(gNATinfo.animationPrefab);
            prefabObject.transform.parent = animationTransformParent;
            prefabObject.transform.localPosition = Vector3.zero;
        }

        // Stops any help clip still playing from the previous entry.
        tk2dUIAudioManager.Instance.StopHelpAudio();
    }
}
