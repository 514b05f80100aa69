// The gnat's page inside an activity: its name, texts, sprite, animation and help clip, as GnatInfoWindow shows them.
using UnityEngine;

public class GnatTrappingGnatInfoScreen : UserInputScreenBase
{
	[SerializeField] tk2dTextMesh gnatTitle;
	[SerializeField] tk2dTextMesh gnatBoldDescription;
	[SerializeField] tk2dTextMesh gnatLongDescription;
	[SerializeField] tk2dSprite sprite;
	[SerializeField] Transform animationTransformParent;
	[SerializeField] PlayAudioButton audioButton;

	GameObject prefabObject;

	/// <summary>
	/// Each call replaces the earlier gnat's texts, sprite, clip and animation, so one screen can
	/// show one gnat after another.
	/// </summary>
	public void Initialize(string gnatName, string paragraphOne, string paragraphTwo, string text, System.Action previousCallback, string spriteName, GameObject gnatPrefab, AudioClip gnatAudio)
	{
		base.Initialize(text, previousCallback);

		gnatTitle.text = gnatName;
		// A tk2d text mesh shows its new text only after Commit.
		gnatTitle.Commit();
		gnatBoldDescription.text = paragraphOne;
		gnatBoldDescription.Commit();
		gnatLongDescription.text = paragraphTwo;
		gnatLongDescription.Commit();
		sprite.SetSprite(spriteName);

		audioButton.clipToPlay = gnatAudio;

		// The animation from an earlier call is destroyed first, so only one stays under the
		// parent.
		if (prefabObject != null)
		{
			Destroy(prefabObject);
		}
		prefabObject = (GameObject)Instantiate(gnatPrefab);
		// It is parented first and then set to the parent's origin, so the animation sits at
		// animationTransformParent.
		prefabObject.transform.parent = animationTransformParent;
		prefabObject.transform.localPosition = Vector3.zero;
	}
}
