// On the Options scene: its Start button and title follow the chill-out activity chosen in the menu.
using UnityEngine;

public class ChillOutOptions : MonoBehaviour
{
	[SerializeField] private SceneToLoad startButton;

	void Awake()
	{
		startButton.sceneToLoad = GetComponent<ScreenComponent>().screenTitle = GameManager.instance.activity;
	}
}
