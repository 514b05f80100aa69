/*
 * An Example that also carries smiley sprite IDs and their sprite collections.
 */
using UnityEngine;

public class ExampleWithSmileys : Example 
{

    public int[] smileySpritesIds;

    public tk2dSpriteCollectionData[] spriteCollectionData;

}
