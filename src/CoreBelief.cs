/// <summary>
/// A chosen core belief's name and the saved time of its entry.
/// </summary>
[System.Serializable]
public class CoreBelief
{
	public string coreBeliefName;
	public string coreBeliefDateTime;
}
