/*
 * Example pages for one button: text assets, scenes and titles, aligned by index.
 */
using UnityEngine;

public class ExampleDefinition : MonoBehaviour
{
   
    public TextAsset[] textAssets;
    public string[] scenesToLoad;
    public string[] screenTitles;

}
