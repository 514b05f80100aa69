/*
 * Makes an image blink by switching an eyes overlay on and off with Invoke timers: a random first
 * delay, a short visible blink, then a random wait before the next blink, repeating for as long as
 * the object lives.
 */
using UnityEngine;

    public class GalleryBlinker : MonoBehaviour
    {
        public GameObject eyes;
        public GameObject image;
        public float startBlinkingDelayMax = 8f;
        public float blinkTime = 0.3f;
        public float minTimeBetweenBlinks = 3f;
        public float maxTimeBetweenBlinks = 5f;

// Use this for initialization
        void Start()
        {
            eyes.SetActive(false);
            tk2dSprite eyeSprite = eyes.GetComponent<tk2dSprite>();
            // Copies the image's alpha onto the eye sprite, so eyes on a half-faded gallery entry
            // fade to match.
            Color fadeFix = eyeSprite.color;
            fadeFix.a = image.GetComponent<tk2dSprite>().color.a;
            eyeSprite.color = fadeFix;
            float delay = Random.Range(0f, startBlinkingDelayMax);
            Invoke("blink", delay);
        }

        void blink()
        {
            eyes.SetActive(true);
            Invoke("stopBlink", blinkTime);
        }

        void stopBlink()
        {
            eyes.SetActive(false);
            // Float Random.Range includes both ends, so by default the gap between blinks is 3 to
            // 5 seconds.
            float timeUntilNextBlink = Random.Range(minTimeBetweenBlinks, maxTimeBetweenBlinks);
            Invoke("blink", timeUntilNextBlink);
        }
    }
