/*
 * Lists every core belief held by CoreBeliefManager as a tappable row and, on a tap, sends the
 * chosen belief's name and date. Initialize builds the rows. Each row's UI item gets an attachment
 * that carries its CoreBelief, so the click handler can get the belief back from the button alone.
 */
using UnityEngine;
using System.Collections.Generic;

public class SplatAHiveChooseACoreBeliefScreen : UserInputScreenBase 
{
	const float DISTANCE_BETWEEN_COREBELIEFS = -450.0f;

	[SerializeField] GameObject coreBeliefPrefab;
	[SerializeField] Vector3 startPointForInstantiationLocalPos;
	[SerializeField] Transform scrollableAreaContent;
	[SerializeField] tk2dUIScrollableArea scrollableArea;
	private CoreBelief selectedCoreBelief;

	public override void Initialize(string text, System.Action previousCallback)
	{
		base.Initialize(text, previousCallback);
		LoadCoreBeliefs();
	}

	private void LoadCoreBeliefs()
	{
		List<CoreBelief> coreBeliefs = GetCoreBeliefs();
		for(int i = 0; i < coreBeliefs.Count; i ++)
		{
			GameObject newCoreBelief = (GameObject) Instantiate(coreBeliefPrefab);
			newCoreBelief.transform.parent = scrollableAreaContent;
			newCoreBelief.transform.localPosition = startPointForInstantiationLocalPos;

			tk2dTextMesh tm = newCoreBelief.GetComponentInChildren<tk2dTextMesh>();
			tm.text = coreBeliefs[i].coreBeliefName;
			tm.Commit();

			// The serialized start point itself is moved, so rows built by a second call would
			// carry on below the first set.
			startPointForInstantiationLocalPos.y += DISTANCE_BETWEEN_COREBELIEFS;

			tk2dUIItem itm = newCoreBelief.GetComponentInChildren<tk2dUIItem>();
			var attacher = itm.gameObject.AddComponent<CoreBeliefAttachmentScript>();
			attacher.coreBelief = coreBeliefs[i];

			itm.OnClickUIItem += OnButtonClicked;
		}

		// With start y 0 and three beliefs, rows sit at 0, -450 and -900, the point ends at -1350,
		// and the content length is 1350 - 225 = 1125.
		scrollableArea.ContentLength = -startPointForInstantiationLocalPos.y + -225.0f;
	}

	private List<CoreBelief> GetCoreBeliefs()
	{
		return Singleton<CoreBeliefManager>.Instance.CoreBeliefs;
	}

	private void OnButtonClicked(tk2dUIItem button)
	{
		selectedCoreBelief = button.GetComponent<CoreBeliefAttachmentScript>().coreBelief;
		// selectedCoreBelief is set only here, so saving depends on a row having been clicked
		// first.
		SendData(SaveInfoFromScreen());
	}

	protected override Dictionary<string, object> SaveInfoFromScreen()
	{
		Dictionary<string, object> dictionary = base.SaveInfoFromScreen();
		dictionary.Add(DictionaryKeys.CORE_BELIEF_CHOSEN_NAME, selectedCoreBelief.coreBeliefName);
		dictionary.Add(DictionaryKeys.CORE_BELIEF_CHOSEN_DATE, selectedCoreBelief.coreBeliefDateTime);
		return dictionary;
	}
}
