using System.Collections.Generic;
using UnityEngine;
using MiniJSON;

public class ActivityPlannerSaveDataManager : SceneSingleton<ActivityPlannerSaveDataManager>
{
	const string TITLE_KEY = "TITLE";
	List<object> dataList;
	
	public ActivityPlannerSaveDataManager()
	{
		dataList = new List<object>(){null,null,null};
	}

	void Start()
	{
		LoadData();
	}

	// slotNumber is a 0 indexed value, corresponds with the user's 1,2,3 selection
	// data is standard key-value pairs to be serialized based on corresponding selectScreen slot
	public void SaveData(int slotNumber, Dictionary<string, object> data)
	{
        dataList[slotNumber] = data;

		string json = Json.Serialize( dataList ); 

		PlayerPrefsManager.SaveKey( PlayerPrefKeys.ACTIVITY_MANAGER_KEY, json );

		LoadData();
	}

	// Rebuilds the datalist from the entries saved in the player prefs, if any
	public void LoadData()
	{
		if( PlayerPrefs.HasKey( PlayerPrefKeys.ACTIVITY_MANAGER_KEY ) )
		{
			string json = PlayerPrefsManager.GetStringDataFromKey( PlayerPrefKeys.ACTIVITY_MANAGER_KEY );
			
			dataList = (List<object>)Json.Deserialize( json );
		}
	}

	// enables data access to corresponding data entry if not Null on serialized dataList

	public Dictionary<string, object> GetData( int slotNumber )
	{
		if (dataList[slotNumber] != null)
		{
			return (Dictionary<string, object>)dataList[slotNumber];
		}
		else 
		
		return null;
	}
	
	// returns the title stored in the given slot, or null if there is none
	public string GetTitle( int slotNumber )
	{
		if ( dataList[slotNumber] != null )
		{
			Dictionary<string, object> dictionary = (Dictionary<string, object>)dataList[slotNumber]; 
				if ( dictionary.ContainsKey( TITLE_KEY ) )
				{
						return (string)dictionary[ TITLE_KEY ];
				}
		}
		return null;
	}

	public void RemoveData( int slotNumber )
	{
		dataList[slotNumber] = new Dictionary<string, object>();
		PlayerPrefsManager.SaveKey( PlayerPrefKeys.ACTIVITY_MANAGER_KEY, Json.Serialize( dataList ) );
	}
}
