/*
 * Holds the data for one gallery gnat, which GnatInfoWindow reads to fill its title, texts,
 * sprite, animation and help audio.
 */
using UnityEngine;

    [System.Serializable]
    public class GnatGalleryDefinition : MonoBehaviour
    {
        public string gnatName;
        public string gNatImageName;
        public tk2dTextMesh topDescriptionText;
        public tk2dTextMesh descriptionText;
        public GameObject animationPrefab;
        public AudioClip helpClip;
    }
