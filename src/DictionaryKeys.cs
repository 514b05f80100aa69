// Keys of the dictionaries that the screens save and read back.
public static class DictionaryKeys
{
	/// <summary>
	/// These values are the keys inside saved answers, so changing one stops answers saved earlier
	/// from matching it.
	/// </summary>
	public const string PAGE_TITLE = "PageTitle";
	public const string SCREEN_TYPE = "ScreenType";
	public const string SMILEYS = "Smiley";
	public const string SPRITE_ID = "SpriteId";
	public const string SPRITE_COLLECTION_NAME = "SpriteCollectionName";
	public const string SCROLLBAR_HEADER = "ScrollbarHeader";
	public const string SCROLLBAR_VALUE = "ScrollbarValue";
	public const string IS_BEFORE_QUESTIONS = "IsBeforeQuestions";
	public const string THOUGHTS_CHOSEN = "ThoughtsChosen";
	/// <summary>
	/// CoreBeliefManager counts an answer with this key and no CORE_BELIEF_CHOSEN_DATE as a new
	/// choice; with the date, the answer names a belief chosen earlier.
	/// </summary>
	public const string CORE_BELIEF_CHOSEN_NAME = "CoreBeliefChosenName";
	public const string CORE_BELIEF_CHOSEN_DATE = "CoreBeliefChosenDate";
	/// <summary>
	/// GnatTrappingPreviousEntryScreen labels an entry with the first answer holding this key.
	/// </summary>
	public const string GNAT = "Gnat";
	public const string GNAT_RESPONSE = "GnatResponse";
	public const string RESPONSES = "Responses";
	public const string SELECTED_KEY = "SelectedKey";
	public const string HEALTH_LIFE_PLANNER_SUBSCREEN_TITLE = "HealthLifePlannerSubscreenTitle";
	public const string HEALTH_LIFE_PLANNER_SUBSCREEN_VALUE = "HealthLifePlannerSubscreenValue";
}
