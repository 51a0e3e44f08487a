// The analytics service is not part of this build: logEvent writes each event to the log.
using UnityEngine;
using System.Collections.Generic;

public class FlurryManager : MonoBehaviour {

	public const string Weapon = "Weapon";
	public const string WeaponBought = "WeaponBought";
	public const string LevelCompleteWeaponBought = "LevelCompleteWeaponBought";
	public const string LevelStatus = "LevelStatus";

	public void logEvent(string pEventName, Dictionary<string, string> pParameters)
	{
		string line = "Flurry event " + pEventName;
		foreach(KeyValuePair<string, string> parameter in pParameters)
			line += " " + parameter.Key + "=" + parameter.Value;
		Debug.Log(line);
	}
}
