/*
 * Sends analytics events to Mixpanel and AppsFlyer behind a single isActive switch. init
 * identifies the device, registers platform, game id and version properties, and then sends a
 * start-up event, so events tracked later carry those registered properties. Each public send
 * method builds its parameters and tracks a named event, except sendLevelSelect, which sends
 * nothing.
 */
using UnityEngine;
using SoshiLibs.SoshiUnity;
using System.Collections.Generic;

public class StatsManager
{
	/// <summary>
	/// Setting this to false stops every send method from tracking.
	/// </summary>
	public bool isActive = true;
	private static StatsManager instance = new StatsManager();
	
	public static StatsManager Instance 
	{ 
		get { return StatsManager.instance; } 
	}
	
	public void init()
	{
		if(isActive)
		{
			// The game id is the selected language's enum name, read from the scene controller's
			// model, so that controller must exist before init runs.
			string version = ((Language)FSMSceneComponent.instance.controller.model.selected_id).ToString();
			
			// The device's unique identifier becomes the analytics user id.
			mixpanel.Mixpanel.Identify(SystemInfo.deviceUniqueIdentifier);	
			mixpanel.Mixpanel.Register("Platform", _getPlatform());
			mixpanel.Mixpanel.Register("Game ID", version);
			mixpanel.Mixpanel.Register("Game Version", "v2");
			
			sendStartSession();
		}
	}
	
	private void sendStartSession()
	{
		if(isActive)
		{
			mixpanel.Value parameters = new mixpanel.Value();
			mixpanel.Mixpanel.Track("Game Start Up", parameters);
			
			Dictionary<string, string> eventValue = new Dictionary<string, string>();
			AppsFlyer.trackRichEvent ("gamestartup", eventValue);
		}
	}
	
	public void sendAppsFlyerInstall(string conversionData)
	{
		if(isActive)
		{
			mixpanel.Value parameters = new mixpanel.Value();
			parameters["Conversion"] = conversionData;
			mixpanel.Mixpanel.Track("Apps Flyer Intall", parameters);
		}
	}
	
	public void sendDifficultySelect(string difficulty)
	{
		if(isActive)
		{
			mixpanel.Value parameters = new mixpanel.Value();
			parameters["Level"] = difficulty;
			mixpanel.Mixpanel.Track("Selected Difficulty", parameters);
		}
	}
	
	public void sendLevelSelect(string difficulty, string level, bool unlocked)
	{
	}
	
	/// <summary>
	/// Mixpanel receives all four values, while AppsFlyer receives all of them except the category.
	/// </summary>
	public void sendLevelComplete(string difficulty, string category, string level, string rating)
	{
		if(isActive)
		{
			mixpanel.Value parameters = new mixpanel.Value();
			parameters["Difficulty"] = difficulty;
			parameters["Category"] = category;
			parameters["Level"] = level;
			parameters["Stars"] = rating;
			mixpanel.Mixpanel.Track("Level Complete", parameters);
			
			Dictionary<string, string> eventValue = new Dictionary<string, string>();
			eventValue.Add("difficulty", difficulty);
			eventValue.Add("level", level);
			eventValue.Add("stars", rating);
			AppsFlyer.trackRichEvent ("gamecomplete", eventValue);
		}
	}
	
	public void sendAdClick(string location)
	{
		if(isActive)
		{
			mixpanel.Value parameters = new mixpanel.Value();
			parameters["Location"] = location;
			mixpanel.Mixpanel.Track("Advert Click", parameters);
		}
	}

	public void sendPurchaseComplete(Difficulty difficulty)
	{
		if(isActive)
		{
			mixpanel.Value parameters = new mixpanel.Value();
			parameters["Difficulty"] = difficulty.ToString();
			mixpanel.Mixpanel.Track("App Purchase", parameters);
		}
	}

	private string _getPlatform ()
	{
		// The platform label is fixed rather than detected.
		return "Android";
	}
}
