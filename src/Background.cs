/*
 * The hub's background: one object per ActivityScreenTypes value, in the enum's order; SetBackground
 * shows that screen type's one and hides the others.
 */
using UnityEngine;

public class Background : SceneSingleton<Background>
{
	[SerializeField]
	private GameObject[] backgrounds;

	public void SetBackground(ActivityScreenTypes screenType)
	{
		for (int i = 0; i < backgrounds.Length; i++)
		{
			backgrounds[i].SetActive(i == (int)screenType);
		}
	}
}
