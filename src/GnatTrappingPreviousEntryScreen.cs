// Lists the saved gnat trapping entries: the date of each, with the gnat trapped when it has one.
using UnityEngine;
using System.Collections.Generic;

public class GnatTrappingPreviousEntryScreen : MonoBehaviour
{
	/// <summary>
	/// Negative, because each entry goes this far below the one before it in local y.
	/// </summary>
	const float DISTANCE_BETWEEN_ENTRIES = -450.0f;

	[SerializeField] GameObject entryPrefab;
	[SerializeField] Vector3 startPointForInstantiationLocalPos;
	[SerializeField] Transform scrollableAreaContent;
	[SerializeField] tk2dUIScrollableArea scrollableArea;

	public void Initialize()
	{
		// Entries from an earlier call are removed, so calling Initialize again rebuilds the list.
		foreach (Transform child in scrollableAreaContent)
		{
			Destroy(child.gameObject);
		}

		Vector3 startPoint = startPointForInstantiationLocalPos;

		if (PlayerPrefsManager.HasPreviousEntry(PlayerPrefKeys.ACTIVITY_ENUM.TRAP_A_GNAT))
		{
			// An entry's key is the activity's key followed by the time it was saved
			int dateStart = PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(PlayerPrefKeys.ACTIVITY_ENUM.TRAP_A_GNAT).Length;
			foreach (string entryKey in PlayerPrefsManager.LoadPreviousEntries(new PlayerPrefKeys.ACTIVITY_ENUM[] { PlayerPrefKeys.ACTIVITY_ENUM.TRAP_A_GNAT }))
			{
				GameObject entry = (GameObject)Instantiate(entryPrefab);
				entry.transform.parent = scrollableAreaContent;
				entry.transform.localPosition = startPoint;

				string gnat = GetGnatName(entryKey);
				tk2dTextMesh tm = entry.GetComponentInChildren<tk2dTextMesh>();
				// An entry with no gnat answer shows only its date; otherwise the gnat's name sits
				// on the line above the date.
				tm.text = gnat == null ? entryKey.Substring(dateStart) : gnat + System.Environment.NewLine + entryKey.Substring(dateStart);
				tm.Commit();

				startPoint.y += DISTANCE_BETWEEN_ENTRIES;
			}
		}

		// The length is how far the entries reach below the start. For example, a start y of 0
		// with three entries leaves y at -1350, giving a length of 1350.
		scrollableArea.ContentLength = -startPoint.y;
	}

	/// <summary>
	/// Returns the gnat name from the entry's first answer that has one, or null if no answer names
	/// a gnat.
	/// </summary>
	private string GetGnatName(string entryKey)
	{
		foreach (Dictionary<string, object> answer in PlayerPrefsManager.GetAllResponsesFromEntry(entryKey))
		{
			if (answer.ContainsKey(DictionaryKeys.GNAT))
			{
				return (string)answer[DictionaryKeys.GNAT];
			}
		}
		return null;
	}
}
