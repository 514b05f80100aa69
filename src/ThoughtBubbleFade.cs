/*
 * Pulses a thought bubble. BeginFade disables the button, then raises the alpha of bubble and
 * sprite by 0.1 every 0.1 seconds until it passes alphaFade. After a 0.5 second pause it lowers
 * the alpha back below the value recorded in Start and re-enables the button. Start must have run
 * first.
 */
using UnityEngine;
using System.Collections;

public class ThoughtBubbleFade : MonoBehaviour
{
    public float alphaFade;
    public tk2dSprite bubble;
    public tk2dSprite sprite;
    public tk2dTextMesh bubbleText;
    public tk2dUIItem button;

    Color startColor;
    Color finalColor;

    void Start()
    {
        startColor = bubble.color;
        finalColor = startColor;
        finalColor.a = alphaFade;
    }

    public void BeginFade()
    {
        // Stops an earlier pulse so two coroutines never step the alpha at once.
        StopAllCoroutines();

        button.enabled = false;
        StartCoroutine("Highlight");
    }

    IEnumerator Highlight()
    {
        // The loop exits only once alpha exceeds alphaFade, so it can end up to one 0.1 step above
        // it.
        while(bubble.color.a <= finalColor.a)
        {
            Color nextColour = bubble.color;
            nextColour.a += 0.1f;
            bubble.color = nextColour;
            sprite.color = nextColour;

            yield return new WaitForSeconds(0.1f);
        }

        StartCoroutine("Fade");
    }

    IEnumerator Fade()
    {
        yield return new WaitForSeconds(0.5f);

        while(bubble.color.a >= startColor.a)
        {
            Color nextColour = bubble.color;
            nextColour.a -= 0.1f;
            bubble.color = nextColour;
            sprite.color = nextColour;

            yield return new WaitForSeconds(0.1f);
        }

        button.enabled = true;
    }
}
