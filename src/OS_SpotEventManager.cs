/*
 * Holds time-limited bonus events from syncData, keyed by string, and answers queries for their
 * bonus value, title and end time. An event is active only while the local hour lies in
 * [start_hour, end_hour). OnSpotEventUpdated fires after each completed sync.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections;
using System.Collections.Generic;
using System;

[System.Serializable]
public class OS_SpotEvent {
	public float extra_percent_value;
	public string key;
	public string title;
	public BRANELORFloatNumber _extra_percent_value;
	public float start_hour;
	public float end_hour;
}

public class OS_SpotEventManager : MonoBehaviour {
	public List<OS_SpotEvent>  _events;
	
	public static event System.Action OnSpotEventUpdated;
	
	private Hashtable events;
	
	public static OS_SpotEventManager  instance = null;

	private void Awake()
	{
		instance = this;
		_events = new List<OS_SpotEvent>();
		
		events = new Hashtable();


	}

	public float getSpotEventValue(string key)
	{
		if (events.ContainsKey(key))
		{
			OS_SpotEvent se = events[key] as OS_SpotEvent;
			// Reads the copy stored in the BRANELORFloatNumber during syncData, not
			// extra_percent_value.
			return se._extra_percent_value.Hidden();;
		}
		return 0;
	}
	
	public string getSpotEventTitle(string key)
	{
		if (events.ContainsKey(key))
		{
			OS_SpotEvent se = events[key] as OS_SpotEvent;
			return se.title;
		}
		return "NOT_DEFINED_SPOT_EVENT";
	}
	
	public bool isEventValid(string key)
	{		
		int hour = DateTime.Now.Hour;
		if (events.ContainsKey(key))
		{
			OS_SpotEvent se = events[key] as OS_SpotEvent;
			// Both hours are truncated to int. With start 9 and end 18, the event is valid from
			// 09:00 through 17:59 local time.
			return hour >= (int)se.start_hour && hour < (int)se.end_hour;
		}
		return false;
	}


	
	public DateTime getEndHour(string key)
	{
		if (events.ContainsKey(key))
		{
			DateTime cur = DateTime.Now;
			OS_SpotEvent se = events[key] as OS_SpotEvent;
			
			string raw = string.Format("{0}-{1}-{2} {3}:{4}:{5}", cur.Year, cur.Month, cur.Day, se.end_hour, "00", "00");
			// Hour 24 is not a valid time of day, so the end of the day is written as 23:59:59.
			if (se.end_hour == 24)
			{
				raw = string.Format("{0}-{1}-{2} 23:59:59", cur.Year, cur.Month, cur.Day);
			}
			// Convert.ToDateTime parses the string using the current culture.
			return Convert.ToDateTime(raw);
		}
		return DateTime.MinValue;
	}
	
	public float getSpotEventValueEffective(string key)
	{
		if (isEventValid(key))
			return getSpotEventValue(key);
		return 0;
	}
	
	public void syncData(ArrayList raw)
	{
		events.Clear();
		
		// Each item must hold key, extra_percent, title, start_hour and end_hour as strings;
		// float.Parse throws on a missing or malformed number.
		foreach (Hashtable item in raw)
		{
			OS_SpotEvent se = new OS_SpotEvent();
			se._extra_percent_value = new BRANELORFloatNumber();
			se.key = item["key"] as string;
			se.extra_percent_value = float.Parse(item["extra_percent"] as string);
			se.title = item["title"] as string;
			se.start_hour = float.Parse(item["start_hour"] as string);
			se.end_hour = float.Parse(item["end_hour"] as string);
			se._extra_percent_value = new BRANELORFloatNumber();
			se._extra_percent_value.setValue(se.extra_percent_value);
			_events.Add(se);
			// A repeated key makes Hashtable.Add throw, which ends the sync before the update
			// event fires.
			events.Add(se.key, se);
		}

		if (OnSpotEventUpdated != null)
		{
			OnSpotEventUpdated();
		}
	}
}
