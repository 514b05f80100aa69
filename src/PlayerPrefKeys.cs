// PlayerPrefs keys of the saved answers and progress.
using System.Collections.Generic;

public static class PlayerPrefKeys
{
	// One member for each activity, named after its TaskID
	public enum ACTIVITY_ENUM
	{
		GNAT_TFB,
		GNAT_SPOTTING,
		TRAP_A_GNAT,
		GNAT_SWATTING,
		HIVE_HUNT,
		SPLAT_A_HIVE,
		THINKING_STRAIGHT,
		ACTIVITY_PLANNER,
	}

	public const string PREVIOUS_ENTRIES_KEYS = "PREVIOUSENTRIES";
	public const string MOST_RECENT_ENTRY_KEY = "MOSTRECENTENTRY";
	public const string GNAT_TRAPPING_SAVEKEY = "GNATTRAPPINGPROGRESS";
	public const string GNAT_INFO_RESPONSES = "GNATINFORESPONSES";
	public const string TFB_RESPONSES_COMPLETED_WITH_GNAT_TRAPPING = "TFBRESPONSESCOMPLETEDWITHGNATTRAPPING";
	public const string ACTIVITY_MANAGER_KEY = "ACTIVITYMANAGER";

	// Names of the notes saved by NoteManager
	public static List<string> playerNotes = new List<string>();

	public static string GetPlayerPrefKeyFromActivityEnum(ACTIVITY_ENUM activity)
	{
		return activity.ToString();
	}
}
