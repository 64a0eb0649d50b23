/*
 * Serializable holder for a time-service response: date and time, offset, weekday, zone and file
 * time.
 */
using UnityEngine;

[System.Serializable]
public class WorldClock{
	public string currentDateTime;
	public string utcOffset,dayOfTheWeek,timeZoneName;
	public long currentFileTime;
	public string ordinalDate,serviceResponse;
}
