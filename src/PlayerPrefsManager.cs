/*
 * Stores each activity's answers in Unity PlayerPrefs as AES-encrypted strings. For each activity
 * it also keeps an encrypted, comma-separated list of entry keys and the key of the most recent
 * entry. A save must run in order: CreateSave builds a timestamped key in the shared static
 * activitySaveKey, SaveProgress writes the encrypted JSON under that key, and AddNewEntry appends
 * the key to the activity's list. GetCurrentData and SetMostRecentEntryForActivity also read
 * activitySaveKey. Gnat trapping progress, spot-a-gnat responses, the TFB entries already finished
 * through gnat trapping, and life planner data each live under their own fixed key, while the
 * remaining methods walk MiniJSON dictionaries to pull out particular responses.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using MiniJSON;
using System.Text;
using Common.Cryptography;

public static class PlayerPrefsManager
{
	
	#region Setup

	#region Setup Variables

	/// <summary>
	/// Only CreateSave assigns this. SaveProgress, AddNewEntry, GetCurrentData and
	/// SetMostRecentEntryForActivity all read it, so CreateSave must have run first in the same
	/// session.
	/// </summary>
	private static string activitySaveKey; // The save key for the current activity
	private static string lifePlannerSaveKey = "LifePlannerKey";
	/// <summary>
	/// Every Encrypt and Decrypt call in this class uses this one password, so changing it leaves
	/// every previously saved value unreadable.
	/// </summary>
	private static string password = "<encryption-password>";

	#endregion

	#region Setup Methods

	/// <summary>
	/// Returns the stored entry keys of all given activity types, concatenated in array order. A
	/// type with no list yet gets an empty list key written and saved, so afterwards
	/// HasPreviousEntry returns true for it even though nothing is added here.
	/// </summary>
	public static List<string> LoadPreviousEntries(PlayerPrefKeys.ACTIVITY_ENUM[] activityTypes)
	{
		List<string> previousEntries = new List<string>();

		for (int i = 0; i < activityTypes.Length; i++) 
		{
			// Lists are stored with a comma after every key, e.g. "K1,K2,". Splitting with
			// RemoveEmptyEntries drops the empty piece after the final comma, giving [K1, K2].
			string activityTypeSaveKeyString = PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activityTypes[i]);
			
			// We need to check to see if there is data, otherwise lets create this
			if(UnityEngine.PlayerPrefs.HasKey(activityTypeSaveKeyString + PlayerPrefKeys.PREVIOUS_ENTRIES_KEYS))
			{
				// We get the previous entries as a giant string
				string previousEntriesAsString = PlayerPrefs.GetString(activityTypeSaveKeyString + PlayerPrefKeys.PREVIOUS_ENTRIES_KEYS);

				// We can now decrypt!
				string previousEntriesAsPlainText = Common.Cryptography.AES.Decrypt(previousEntriesAsString, password);
				
				// We split the string!
				previousEntries.AddRange(previousEntriesAsPlainText.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries).ToList());
			}
			// Otherwise we create the save key
			else
			{
				PlayerPrefs.SetString(activityTypeSaveKeyString + PlayerPrefKeys.PREVIOUS_ENTRIES_KEYS, string.Empty);
				PlayerPrefs.Save();
			}

			//now after getting the entries, if it's the trap a gnat activity, we may need to remove some columns
			if (activityTypes[i] == PlayerPrefKeys.ACTIVITY_ENUM.TRAP_A_GNAT)
			{
				//had to create a special key to save down this info, so have to load it and then handle.
				List<string> tfbEntriesWhichHaveBeenCompleted = GetTFBEntriesWhichHaveBeenCompletedThroughGnatTrapping();
				// Only for TRAP_A_GNAT, this removes every key that also appears in the
				// completed-TFB list. It filters the whole accumulated list, so matching keys from
				// types earlier in the array are removed as well.
				for (int j = 0; j < tfbEntriesWhichHaveBeenCompleted.Count; j++ ){
					for (int k = 0; k < previousEntries.Count; k++){
						if (tfbEntriesWhichHaveBeenCompleted[j] == previousEntries[k]){
							previousEntries.RemoveAt(k);
							// Stepping k back after RemoveAt re-checks the element that slid into
							// index k. E.g. [A, A, B] with A completed removes index 0, re-checks
							// the new index 0 (A), removes it too, and leaves [B].
							k--;
						}
					}
				}
			}

	}
		
		// We return the entries
		return previousEntries;
		
	}
	
	#endregion
	
	#endregion
	
	#region Save Methods
	
	#region Save Method Variables

    /// <summary>
    /// Stored as its int value. PlayerPrefs.GetInt returns 0 for a missing key, so a fresh install
    /// reads as NO_PROGRESS. UpdateGnatTrappingProgress never writes INVALID.
    /// </summary>
    public enum gnatTrappingProgress
    {
        NO_PROGRESS = 0,
        SPOT_A_GNAT_COMPLETED_5_GNATS = 1,
        TRAP_A_GNAT_COMPLETED_5_GNATS = 2,
        SPOT_A_GNAT_COMPLETED_10_GNATS = 3,
        TRAP_A_GNAT_COMPLETED_10_GNATS = 4,
        INVALID = 5
    }

    private static gnatTrappingProgress currentProgress;

	#endregion
	
	#region Save Methods
	
	// This method is used to get the gnat trapping progress
	public static gnatTrappingProgress GetGnatTrappingCurrentProgress()
	{
        // The stored int is cast without a range check, so a value outside 0–5 comes back as an
        // unnamed enum value.
        currentProgress = (gnatTrappingProgress)PlayerPrefs.GetInt(PlayerPrefKeys.GNAT_TRAPPING_SAVEKEY); 

        return currentProgress;
    }
	
	// Method is used to see if there is a previous entry
	public static bool HasPreviousEntry(PlayerPrefKeys.ACTIVITY_ENUM activityType)
	{
		// We get the save key
		string activityTypeSaveKeyString = PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activityType);
		
		// We return if it has the key for previous entries
		return PlayerPrefs.HasKey(activityTypeSaveKeyString + PlayerPrefKeys.PREVIOUS_ENTRIES_KEYS);
		
	}
	
	// Method is used to create a save and set the save key
	public static void CreateSave(PlayerPrefKeys.ACTIVITY_ENUM activityEnum)
	{
		// We set the generic save key here
		System.DateTime saveTime = System.DateTime.Now;
		// Keys differ only by the formatted current time. Two calls for one activity that format
		// to the same text produce the same key, and the HasKey check then leaves that key's
		// existing contents in place.
		activitySaveKey = PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activityEnum) + saveTime.ToString();
		
		// We check to see if this has a save key already
		if(!PlayerPrefs.HasKey(activitySaveKey))
		{
			// Nothing is flushed to disk here; the empty placeholder is written by a later
			// PlayerPrefs.Save, such as the one in AddNewEntry.
			PlayerPrefs.SetString(activitySaveKey, string.Empty);
		}
	}
	
	// Method is used to save progress
	public static void SaveProgress(string serializedJson)
	{
		// We encrypt
		string encryptedEntry = Common.Cryptography.AES.Encrypt(serializedJson, password);
		
		// We set the player prefs
		PlayerPrefs.SetString(activitySaveKey, encryptedEntry);
	}
	
	// Method is used to add a new entry
	public static void AddNewEntry(PlayerPrefKeys.ACTIVITY_ENUM activityEnum, bool updateLastEntry)
	{
		// We need to load the previous entries first
		List<string> previousEntries = LoadPreviousEntries(new PlayerPrefKeys.ACTIVITY_ENUM[]{activityEnum});
		
		// We add the new entry
		previousEntries.Add(activitySaveKey);
		
		// We convert into a string holder
		string previousEntriesAsString = string.Empty;
		// Rebuilds the whole list with a comma after every key, e.g. [K1, K2] becomes "K1,K2,",
		// the format LoadPreviousEntries splits. For TRAP_A_GNAT the list loaded above already
		// lacks the keys filtered out as completed, so this write drops them from the stored list.
		for(int i=0; i<previousEntries.Count; i++)
		{
			previousEntriesAsString += previousEntries[i];
			
			previousEntriesAsString += ",";
		}
		
		// We check if need to update the last entry
		if(updateLastEntry)
		{
			// Points the activity's most recent entry at activitySaveKey, so CreateSave must have
			// run first.
			SetMostRecentEntryForActivity(activityEnum);
		}
		
		string encryptedEntry = Common.Cryptography.AES.Encrypt(previousEntriesAsString, password);
		
		// We can then save
		PlayerPrefs.SetString(PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activityEnum) + PlayerPrefKeys.PREVIOUS_ENTRIES_KEYS, encryptedEntry);
		// This Save also flushes the entry data written by SaveProgress and the most recent key
		// set above.
		PlayerPrefs.Save();
		
	}
	
	// Method is used to get the current data
	public static string GetCurrentData()
	{
		// Decrypts whatever is stored under the key from the last CreateSave; before SaveProgress
		// runs, that is the empty placeholder.
		return Common.Cryptography.AES.Decrypt (PlayerPrefs.GetString(activitySaveKey), password);
	}
	
	// Method is used to set the most recent entry for a particular activity
	public static void SetMostRecentEntryForActivity(PlayerPrefKeys.ACTIVITY_ENUM activityEnum)
	{
		PlayerPrefs.SetString(PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activityEnum) + PlayerPrefKeys.MOST_RECENT_ENTRY_KEY, activitySaveKey);
	}
	
	// Method is used to update gnat trapping progress
	public static void UpdateGnatTrappingProgress(gnatTrappingProgress progress)
	{
		// INVALID is ignored, leaving both the stored value and currentProgress unchanged. No
		// PlayerPrefs.Save follows, so the value reaches disk with the next save.
		if (progress != gnatTrappingProgress.INVALID){
			PlayerPrefs.SetInt(PlayerPrefKeys.GNAT_TRAPPING_SAVEKEY, (int)progress);
        	currentProgress = progress;
        }
	}
	
	// Method is used to check if there is a recent entry key
	public static bool HasRecentEntryKey(PlayerPrefKeys.ACTIVITY_ENUM activityEnum)
	{
		return PlayerPrefs.HasKey(PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activityEnum) + PlayerPrefKeys.MOST_RECENT_ENTRY_KEY);
	}
	
	// Method is used to get the most recent entry key
	public static string GetRecentEntryKey(PlayerPrefKeys.ACTIVITY_ENUM activityEnum)
	{
		if(HasRecentEntryKey (activityEnum))
		{
			return PlayerPrefs.GetString(PlayerPrefKeys.GetPlayerPrefKeyFromActivityEnum(activityEnum) + PlayerPrefKeys.MOST_RECENT_ENTRY_KEY);
		}
		else
		{
			// Returns null, not an empty string, when the activity never had a most recent entry
			// set.
			return null;
		}
	}
	
	// Method is used to return the string from an entry
	public static string GetStringDataFromKey(string key)
	{
		// We grab the data
		return Common.Cryptography.AES.Decrypt (PlayerPrefs.GetString(key), password);
	}
	
	// Method is used to set string data to global key
	public static void SaveKey(string key, string data)
	{
		// We encrypt the data
		string encryptedEntry = Common.Cryptography.AES.Encrypt(data, password);
		
		// We can then save
		PlayerPrefs.SetString(key, encryptedEntry);
		// Any caller-chosen key is written encrypted and saved at once; this also serves the life
		// planner slot and the overlay flag in ActivitiesMenu.
		PlayerPrefs.Save();
		
	}
	
	// Method is used to load previous gnat responses from the spot gnat activity
	public static void LoadPreviousGnatSpottingResponses(List<string> positiveResponseGnats, List<string> negativeResponseGnats, List<string> maybeResponseGnats)
	{
		// We check the key
		if(PlayerPrefs.HasKey(PlayerPrefKeys.GNAT_INFO_RESPONSES))
		{
			// We get the responses
			string gnatResponses = PlayerPrefs.GetString(PlayerPrefKeys.GNAT_INFO_RESPONSES);
			
			// We deserialize the responses
			Dictionary<string, object> data = (Dictionary<string, object>)Json.Deserialize(Common.Cryptography.AES.Decrypt (gnatResponses, password));
			
			// We grab the responses
			List<object> responses = (List<object>)data[DictionaryKeys.RESPONSES];
			
			// We go through all of them and categorize the responses
			foreach(Dictionary<string, object> dataDict in responses)
			{
				// Each response must be a dictionary holding a GNAT string and a GNAT_RESPONSE
				// number. The caller's three lists are only appended to, never cleared.
				string gnat = (string)dataDict[DictionaryKeys.GNAT];
				// MiniJSON yields whole numbers as long, which is why the comparisons below cast
				// the enum to long. A value matching none of the three cases is skipped.
				long gnatResponse = (long)dataDict[DictionaryKeys.GNAT_RESPONSE];
				
				if(gnatResponse == (long)Gnat_Response.POSITIVE)
				{
					positiveResponseGnats.Add(gnat);
				}
				else if(gnatResponse == (long)Gnat_Response.NEGATIVE)
				{
					negativeResponseGnats.Add(gnat);
				}
				else if(gnatResponse == (long)Gnat_Response.MAYBE)
				{
					maybeResponseGnats.Add(gnat);
				}
				
			}
		}
	}
	
	// Method is used to save responses from spotting a gnat
	public static void SavePreviousGnatSpottingResponses(List<object> responses)
	{
		// Wraps the list as {RESPONSES: [...]} so LoadPreviousGnatSpottingResponses can read it
		// back. This replaces any earlier saved responses rather than merging with them.
		Dictionary<string, object> dataHolder = new Dictionary<string, object>();
		dataHolder.Add(DictionaryKeys.RESPONSES, responses);
		
		// We convert into a serialized object
		string serializedObject = Json.Serialize(dataHolder);
		
		// We encrypt the object
		string encryptedEntry = Common.Cryptography.AES.Encrypt(serializedObject, password);
		
		// We save this as data
		PlayerPrefs.SetString(PlayerPrefKeys.GNAT_INFO_RESPONSES, encryptedEntry);
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// Reads the encrypted comma list of entry keys already completed through gnat trapping.
	/// Returns an empty list when that key was never written.
	/// </summary>
	public static List<string> GetTFBEntriesWhichHaveBeenCompletedThroughGnatTrapping()
	{
		List<string> ret = new List<string> ();
		
        if (UnityEngine.PlayerPrefs.HasKey(PlayerPrefKeys.TFB_RESPONSES_COMPLETED_WITH_GNAT_TRAPPING))
        {
            // We get the TFB entries as a giant string
			string tfbEntriesAsString = UnityEngine.PlayerPrefs.GetString(PlayerPrefKeys.TFB_RESPONSES_COMPLETED_WITH_GNAT_TRAPPING);

            // We can now decrypt!
            string tfbEntriesAsPlainText = Common.Cryptography.AES.Decrypt(tfbEntriesAsString, password);
            
            // We split the string!
            ret = tfbEntriesAsPlainText.Split(new char[]{','}, System.StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        return ret;
    }

	public static void SetTFBEntriesWhichHaveBeenCompletedThroughGnatTrapping(string key)
	{
		List<string> tfbEntriesWhichHaveAlreadyBeenCompletedThroughGnatTrapping = PlayerPrefsManager.GetTFBEntriesWhichHaveBeenCompletedThroughGnatTrapping();

        // Appends without a duplicate check, so saving the same key twice stores it twice;
        // LoadPreviousEntries removes every copy either way.
        tfbEntriesWhichHaveAlreadyBeenCompletedThroughGnatTrapping.Add(key);
        
        // We convert into a string holder
        string newTFBEntriesThatHaveBeenCompletedThroughGnatTrapping = string.Empty;
        for(int i = 0; i < tfbEntriesWhichHaveAlreadyBeenCompletedThroughGnatTrapping.Count; i++)
        {
			newTFBEntriesThatHaveBeenCompletedThroughGnatTrapping += tfbEntriesWhichHaveAlreadyBeenCompletedThroughGnatTrapping[i];
            
			newTFBEntriesThatHaveBeenCompletedThroughGnatTrapping += ",";
		}

        // No PlayerPrefs.Save follows, so this list reaches disk with the next save elsewhere.
        string encryptedEntry = Common.Cryptography.AES.Encrypt(newTFBEntriesThatHaveBeenCompletedThroughGnatTrapping, password);

        // We can then save
        PlayerPrefs.SetString(PlayerPrefKeys.TFB_RESPONSES_COMPLETED_WITH_GNAT_TRAPPING, encryptedEntry);

    }

	#endregion
	
	#endregion
	
	#region Load Methods
	
	#region Load Method Variables
	
	#endregion
	
	#region Load Methods

	// Method is used to return the TFB key from the trapped gnat data
	public static string GetTFBKeyFromTrappedGnatData(Dictionary<string, object> data)
	{
		// We go into the selected gnats
		foreach(List<object> gnatDataObjectList in data.Values)
		{
			// Expects the values of data to be lists of dictionaries whose values are, in turn,
			// lists of dictionaries. Each foreach casts its elements, so any other shape throws
			// InvalidCastException.
			foreach(Dictionary<string, object> gnatDataDict in gnatDataObjectList)
			{
				foreach(string key in gnatDataDict.Keys)
				{
					Debug.Log (key);
				}
				
				// We now go through all the values from this dictionary
				foreach(List<object> gnatObjects in gnatDataDict.Values)
				{
					// We look for the selected values
					foreach(Dictionary<string, object> answerDataDict in gnatObjects)
					{
						if(answerDataDict.ContainsKey(DictionaryKeys.SELECTED_KEY))
						{
							// The SELECTED_KEY value is itself a PlayerPrefs key. The first one
							// found is looked up and its decrypted contents returned; null comes
							// back only when no answer holds SELECTED_KEY.
							return Common.Cryptography.AES.Decrypt(PlayerPrefs.GetString((string)answerDataDict[DictionaryKeys.SELECTED_KEY]), password);
						}
					}
				}
			}	
		}
		
		return null;
	}

	// Method is used to get the responses from the first task set
	public static List<object> GetResponsesFromFirstActivityTaskSet(Dictionary<string, object> dict)
	{
		// We go through the dictionary and grab the task sets
		foreach(List<object> taskSets in dict.Values)
		{
			
			// Returns the first list value of the first dictionary in the first list, whatever its
			// key. If dict or those lists are empty, it logs an error and returns null.
			foreach(Dictionary<string, object> taskSet in taskSets)
			{
				Debug.Log ("Items in list: " + taskSet.Count);
				
				// Now we go through the values
				foreach(List<object> answerObject in taskSet.Values)
				{
					// We return just the first object
					return answerObject;	
				}
			}
		}
		
		Debug.LogError ("Has returned null");
		
		return null;	
	}
	
	// Method is used to get the responses from a particular task set
	public static List<object> GetResponsesFromTargetActivityTaskSet(Dictionary<string, object> dict, string targetActivityTaskSetName)
	{
		// We go through the dictionary and grab the task sets
		foreach(List<object> taskSets in dict.Values)
		{
			
			foreach(Dictionary<string, object> taskSet in taskSets)
			{
				Debug.Log ("Items in list: " + taskSet.Count);
				
				foreach(string key in taskSet.Keys)
				{
					Debug.Log (key);
				}
				
				// Now we go through the values
				foreach(List<object> answerObject in taskSet.Values)
				{

				}
			}
		}
		
		Debug.LogError ("Has returned null");
		
		return null;	
	}

	/// <summary>
	/// Collects every response dictionary, across all lists in dict, whose SCREEN_TYPE equals
	/// pageType. Every response must have SCREEN_TYPE or the lookup throws KeyNotFoundException.
	/// Returns an empty list, not null, when nothing matches.
	/// </summary>
	public static List<object> GetAllResponsesForScreenType(Dictionary<string, object> dict, string pageType)
	{
		List<object> matchingResponses = new List<object>();
		
		// We go through the dictionary and grab the task sets
		foreach(List<object> taskSets in dict.Values)
		{
			
			foreach(Dictionary<string, object> taskSet in taskSets)
			{
				Debug.Log ("Items in list: " + taskSet.Count);
				
				// Now we go through the values
				foreach(List<object> answerObject in taskSet.Values)
				{
					foreach(Dictionary<string, object> responseDict in answerObject)
					{
						if((string)responseDict[DictionaryKeys.SCREEN_TYPE] == pageType)
						{
							Debug.Log ((string)responseDict[DictionaryKeys.SCREEN_TYPE]);
							matchingResponses.Add(responseDict);
						}
					}
				}
			}
		}
		
		return matchingResponses;
	}
	
	// Every response saved in the entry under entryKey, across its task sets; none when it holds no JSON object
	public static List<Dictionary<string, object>> GetAllResponsesFromEntry(string entryKey)
	{
		List<Dictionary<string, object>> responses = new List<Dictionary<string, object>>();
		Dictionary<string, object> entry = Json.Deserialize(GetStringDataFromKey(entryKey)) as Dictionary<string, object>;
		if (entry != null)
		{
			foreach (List<object> taskSets in entry.Values)
			{
				foreach (Dictionary<string, object> taskSet in taskSets)
				{
					foreach (List<object> answers in taskSet.Values)
					{
						foreach (Dictionary<string, object> answer in answers)
						{
							responses.Add(answer);
						}
					}
				}
			}
		}
		return responses;
	}
	
	/// <summary>
	/// Overwrites the single life planner slot; GetPreviousLifePlannerData expects this data to be
	/// a JSON array.
	/// </summary>
	public static void SavePreviousLifePlannerData(string data)
	{
		// We can then save
		SaveKey(lifePlannerSaveKey, data);
	}
	
	// Method is used to get the life planner data
	public static List<object> GetPreviousLifePlannerData()
	{
		// We check to ensure we have the key
		if(PlayerPrefs.HasKey(lifePlannerSaveKey))
		{
			// We get the data
			string lifePlannerData = PlayerPrefs.GetString (lifePlannerSaveKey);
			
			// We decrypt this first
			string decryptedEntry = Common.Cryptography.AES.Decrypt(lifePlannerData, password);
			
			// We deserialize the data
			return (List<object>)Json.Deserialize(decryptedEntry);
		}
		
		// Null means no life planner data was ever saved.
		return null;
	}

	/// <summary>
	/// Counts through LoadPreviousEntries, so for a new activity it also creates an empty list key,
	/// and for TRAP_A_GNAT it excludes keys already completed through gnat trapping.
	/// </summary>
	public static int GetNumberOfResponses(PlayerPrefKeys.ACTIVITY_ENUM activityType){
		PlayerPrefKeys.ACTIVITY_ENUM[] activityTypes = {activityType};
		return LoadPreviousEntries (activityTypes).Count;
	}

	#endregion
	
	#endregion
	
}
