/*
 * Lists the core beliefs chosen before: the saved answers of every activity that hold a chosen core
 * belief, dated by their entry. Answers that name a belief chosen earlier (with its date) are not
 * new choices.
 */
using System.Collections.Generic;

public class CoreBeliefManager : Singleton<CoreBeliefManager>
{
	public List<CoreBelief> CoreBeliefs
	{
		get
		{
			List<CoreBelief> coreBeliefs = new List<CoreBelief>();
			foreach (PlayerPrefKeys.ACTIVITY_ENUM activity in System.Enum.GetValues(typeof(PlayerPrefKeys.ACTIVITY_ENUM)))
			{
				if (!PlayerPrefsManager.HasPreviousEntry(activity))
				{
					continue;
				}

				// An entry's key is the activity's key followed by the time it was saved
				int dateStart = PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activity).Length;
				foreach (string entryKey in PlayerPrefsManager.LoadPreviousEntries(new PlayerPrefKeys.ACTIVITY_ENUM[] { activity }))
				{
					foreach (Dictionary<string, object> answer in PlayerPrefsManager.GetAllResponsesFromEntry(entryKey))
					{
						if (answer.ContainsKey(DictionaryKeys.CORE_BELIEF_CHOSEN_NAME) && !answer.ContainsKey(DictionaryKeys.CORE_BELIEF_CHOSEN_DATE))
						{
							CoreBelief coreBelief = new CoreBelief();
							coreBelief.coreBeliefName = (string)answer[DictionaryKeys.CORE_BELIEF_CHOSEN_NAME];
							coreBelief.coreBeliefDateTime = entryKey.Substring(dateStart);
							coreBeliefs.Add(coreBelief);
						}
					}
				}
			}
			return coreBeliefs;
		}
	}
}
