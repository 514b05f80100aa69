/*
 * A user input task with one extra flag, shouldSave.
 */
using UnityEngine;

public class SummaryTask : UserInputActivityTask
{
	public bool shouldSave;
}
