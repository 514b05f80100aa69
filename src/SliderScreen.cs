/*
 * Builds up to three labelled sliders from thought text, sets them up for a rating taken before or
 * after questions, and saves each visible slider's header and percentage. Enabled takes thoughts
 * from the task-set page whose title matches THOUGHTS_SCREEN_TITLE, and
 * InitializeScreenFromPreviousEntry takes headers from a saved record of this screen. Both pass
 * their list to InitializeScrollersHeaders, which shows one slider per header and hides the rest.
 * AdditionalInitialization stores the before/after flag and resets the tabs of the shown sliders,
 * and SaveInfoFromScreen later writes that flag with the slider records. InitializeForSummary
 * switches on summary mode, in which saving adds nothing beyond the base data.
 */
using UnityEngine;
using System.Collections.Generic;

public class SliderScreen : UserInputScreenBase 
{
	/// <summary>
	/// Index i is treated as the same slider in scrollbars, scrollbarHeaders and
	/// gnatSwattingSliders, so the three arrays are filled in matching order.
	/// </summary>
	[SerializeField] GnatSwattingSlider [] scrollbars;
	[SerializeField] tk2dTextMesh [] scrollbarHeaders;
	[SerializeField] GnatSwattingSlider [] gnatSwattingSliders;

	const int MAXIMUM_NUMBER_OF_THOUGHTS = 3;
	
	const string THOUGHTS_SCREEN_TITLE = "Describe Your Negative Thoughts";

	bool isBeforeQuestions = false;
	bool isSummary = false;

	public override void Enabled (List<object> listForTaskSet)
	{
		foreach(Dictionary<string, object> dictionary in listForTaskSet)
		{
			string taskTitle = (string)dictionary[DictionaryKeys.PAGE_TITLE];
			if(taskTitle == THOUGHTS_SCREEN_TITLE)
			{
				List<string> listOfStrings = new List<string>();
				// Reads keys "0", "1" and "2" and stops at the first missing key. Empty thoughts
				// are dropped, so later ones move up: "0"="A", "1"="", "2"="C" gives headers
				// ["A","C"] and shows two sliders.
				for(int i = 0; i < MAXIMUM_NUMBER_OF_THOUGHTS; i ++)
				{
					if(dictionary.ContainsKey(i.ToString()))
					{
						string thought = (string)dictionary[i.ToString()];
						if( thought != string.Empty)
						{
							listOfStrings.Add(thought);
						}
					}
					else
					{
						break;
					}
				}
				InitializeScrollersHeaders(listOfStrings);
			}
		}
	}

	public void InitializeScreenFromPreviousEntry(List<object> data)
	{
		List<string> listOfHeardings = new List<string>();

		foreach(Dictionary<string, object> dictionary in data)
		{
			Debug.Log((string)dictionary[DictionaryKeys.SCREEN_TYPE]);
			// A record belongs to this screen when its screen type equals the GameObject's name,
			// and only the first such record is used because of the break below.
			if((string)dictionary[DictionaryKeys.SCREEN_TYPE] == name)
			{
				for(int i = 0; i < MAXIMUM_NUMBER_OF_THOUGHTS; i ++)
				{
					if(dictionary.ContainsKey(i.ToString()))
					{
						Dictionary<string, object> scrollerInfoRecord = 
							(Dictionary<string, object>) dictionary[i.ToString()];
						
						string scrollerTextValue = (string)scrollerInfoRecord [DictionaryKeys.SCROLLBAR_HEADER];
						if(scrollerTextValue != string.Empty)
						{
							listOfHeardings.Add(scrollerTextValue);
						}
					}
					else
					{
						break;
					}
				}
				InitializeScrollersHeaders(listOfHeardings);
				break;
			}
		}
	}

	public void AdditionalInitialization(bool isBeforeQuestions)
	{
		this.isBeforeQuestions = isBeforeQuestions;
		
		if(isBeforeQuestions)
		{
			InitializeNegativeTabsOnScrollers();
		}
		else
		{
			InitializePositiveTabsOnScrollers();
		}
	}

	public void InitializeForSummary(List<object> data) 
	{
		isSummary = true; 
		foreach(Dictionary<string, object> dictionary in data)
		{
			string screenType = (string)dictionary[DictionaryKeys.SCREEN_TYPE];
			if(screenType == name)
			{
				// if is overlay for before and after
				if(!dictionary.ContainsKey(DictionaryKeys.IS_BEFORE_QUESTIONS))
				{
					continue;
				}
				// This local hides the field. The tab side is chosen for each record, and matching
				// records are not stopped after the first, so one slider can get both a negative
				// and a positive tab.
				bool isBeforeQuestions = (bool) dictionary[DictionaryKeys.IS_BEFORE_QUESTIONS];
				for(int i = 0; i < MAXIMUM_NUMBER_OF_THOUGHTS; i ++)
				{
					if(dictionary.ContainsKey(i.ToString()))
					{
						Dictionary<string, object> scrollerInfoRecord = 
							(Dictionary<string, object>) dictionary[i.ToString()];

						if(isBeforeQuestions)
						{
							// The stored value is boxed as a long, so it has to be unboxed as long
							// before narrowing. Unboxing it straight to int would throw
							// InvalidCastException.
							gnatSwattingSliders[i].EnableNegativeTab((int)(long)scrollerInfoRecord [DictionaryKeys.SCROLLBAR_VALUE]);
						}
						else
						{
							gnatSwattingSliders[i].EnablePositiveTab((int)(long)scrollerInfoRecord [DictionaryKeys.SCROLLBAR_VALUE]);
						}
					}
					else
					{
						break;
					}
				}
			}
		}
	}

	public void InitializePositiveTabsOnScrollers()
	{
		// Only active sliders are reset to 0, so call this after the headers have chosen which
		// sliders are shown.
		for(int i = 0; i < scrollbars.Length; i ++)
		{
			if(scrollbars[i].gameObject.activeSelf)
			{
				scrollbars[i].EnablePositiveTab(0);
			}
		}
	}
	
	public void InitializeNegativeTabsOnScrollers()
	{
		for(int i = 0; i < scrollbars.Length; i ++)
		{
			if(scrollbars[i].gameObject.activeSelf)
			{
				scrollbars[i].EnableNegativeTab(0);
			}
		}
	}
	
	public void InitializeScrollersHeaders(List<string> fieldHeaders)
	{
		// Driven by the header array, so extra field headers are ignored. With three header slots
		// and two strings, sliders 0 and 1 are shown and slider 2 is hidden.
		for(int i = 0; i < scrollbarHeaders.Length; i ++)
		{
			if(i < fieldHeaders.Count)
			{
				scrollbarHeaders[i].text = fieldHeaders[i];
				scrollbarHeaders[i].Commit();
				scrollbars[i].gameObject.SetActive(true);
			}
			else
			{
				scrollbars[i].gameObject.SetActive(false);
			}
		}
	}

	protected override Dictionary<string, object> SaveInfoFromScreen ()
	{
		Dictionary<string, object> parameters = base.SaveInfoFromScreen ();

		// In summary mode the screen only displays earlier values, so no slider data is added.
		if(!isSummary)
		{
			for(int i = 0; i < scrollbars.Length; i ++)
			{
				if(scrollbars[i].gameObject.activeSelf)
				{
					Dictionary<string, object> childDictionary = new Dictionary<string, object>();
					
					childDictionary.Add(DictionaryKeys.SCROLLBAR_HEADER, scrollbarHeaders[i].text);
					childDictionary.Add(DictionaryKeys.SCROLLBAR_VALUE, gnatSwattingSliders[i].GetPercentageFromScrollbar());
					
					// The key is the slider index as a string, which is the form the loading
					// methods look up.
					parameters.Add(i.ToString(), childDictionary);
				}
			}

			parameters.Add(DictionaryKeys.IS_BEFORE_QUESTIONS, isBeforeQuestions);
		}

		return parameters;
	}
}
