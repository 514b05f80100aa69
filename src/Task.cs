/*
 * Plain serializable record of one planned activity's day, time and text.
 */
using UnityEngine;

[System.Serializable]
public class Task
{
	public string day;
	public string time;
	public string activity;
}
