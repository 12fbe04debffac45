/// <summary>
/// Telemetry wrapper - sends events to all telemetry platform services supported by BudgeTelemetryWrapper class.
/// </summary>

using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Turns game and UI moments into analytics events and hands every one, except the SDK setup in
/// Initialize, to BudgeTelemetryWrapper. It builds events in two ways. Most methods make a flat
/// event name and append any variable part, such as a result, location, button or recipe name,
/// after an underscore, so each distinct value reaches the platform as its own event name. The IAP
/// methods keep a fixed event name and pass a string dictionary of parameters instead. Timed events
/// are started and ended by name in matching pairs, and the class keeps no state of its own between
/// calls.
/// </summary>
public static class Telemetry 
{
	/// <summary>
	/// Sets up the Flurry SDK by calling FlurryTracking directly, not through the wrapper that
	/// every other method uses.
	/// </summary>
	public static void Initialize()
	{
		// Initialize Flurry telemetry SDK
		FlurryTracking.Instance.Initialize("YOUR_FLURRY_API_KEY");
	}
	
	public static void Announcements_All_Impressions()
	{
		BudgeTelemetryWrapper.LogEvent("Announcement_All_Impressions");
	}
	
	public static void Announcements_Incremental_Impressions()
	{
		BudgeTelemetryWrapper.LogEvent("Announcements_Incremental_Impressions");
	}
	
	public static void Announcements_All_Clicked()
	{
		BudgeTelemetryWrapper.LogEvent("Announcement_All_Clicked");
	}
	
	public static void Announcements_Incremental_Clicked()
	{
		BudgeTelemetryWrapper.LogEvent("Announcements_Incremental_Clicked");
	}
	
	public static void Announcements_All_NumberCode_Appear()
	{
		BudgeTelemetryWrapper.LogEvent("Announcement_All_NumberCode_Appear");
	}
	
	public static void Announcements_Incremental_NumberCode_Views()
	{
		BudgeTelemetryWrapper.LogEvent("Announcements_Incremental_NumberCode_Appear");
	}
	
	/// <summary>
	/// Each result value yields a separate event name, for example a result of "Pass" logs
	/// "Announcement_All_NumberCode_Result_Pass"; a null result concatenates as empty, leaving the
	/// trailing underscore.
	/// </summary>
	public static void Announcements_All_NumberCode_Result(string result)
	{
		string theEvent = "Announcement_All_NumberCode_Result_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void Announcements_Incremental_NumberCode_Result(string result)
	{
		string theEvent = "Announcements_Incremental_NumberCode_Result_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void StorePageViewed(string location)
	{
		string theEvent = "Store_PageViewed_" + location;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void StorePack_Clicked(string location)
	{
		string theEvent = "Store_Pack_Clicked_" + location;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void StoreNumberCodeAppear(string location)
	{
		string theEvent = "Store_NumberCode_Appear_" + location;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	/// <summary>
	/// The result comes before the location in the name, for example result "Pass" and location
	/// "Home" give "Store_NumberCode_Result_Pass_Home"; swapping the arguments changes the event
	/// name, since both are plain strings.
	/// </summary>
	public static void StoreNumberCodeResult(string result, string location)
	{
		string theEvent = "Store_NumberCode_Result_" + result + "_" + location;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void RateAppPopUpAppear()
	{
		BudgeTelemetryWrapper.LogEvent("RateAppPopUp_Appear");
	}
	
	/// <summary>
	/// The button name becomes part of the event name, so each button is counted as its own event.
	/// </summary>
	public static void RateAppPopUpAction(string buttonName)
	{
		string theEvent = "RateAppPopUp_Action_" + buttonName;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void RateAppPopUpEmailSent()
	{
		BudgeTelemetryWrapper.LogEvent("RateAppPopUp_EmailSent");
	}
	
	/// <summary>
	/// Unlike the store methods, this name includes the fixed segment "Location_" before the
	/// appended value.
	/// </summary>
	public static void ParentPageClicked(string location)
	{
		string theEvent = "ParentPage_Clicked_Location_" + location;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void ParentPageAgeGate_Views()
	{
		BudgeTelemetryWrapper.LogEvent("ParentPage_AgeGate_Views");
	}
	
	public static void ParentPageAgeGate_Result(string result)
	{
		string theEvent = "ParentPage_AgeGate_Result_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void ParentPageAlbumClicked()
	{
		BudgeTelemetryWrapper.LogEvent("ParentPage_AlbumClicked");
	}
	
	public static void ParentPageAlbumClicked_PictureSavedtoDevice(string result)
	{
		string theEvent = "ParentPage_AlbumClicked_PictureSavedtoDevice_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void ParentPageAlbumClicked_PictureEmailShare(string result)
	{
		string theEvent = "ParentPage_AlbumClicked_PictureEmailShare_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void ParentPageAlbumClicked_PictureFacebookShare(string result)
	{
		string theEvent = "ParentPage_AlbumClicked_PictureFacebookShare_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void ParentPageTimeout()
	{
		BudgeTelemetryWrapper.LogEvent("ParentPage_Timeout");
	}
	
	public static void MoreAppsingame_Views()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_InGame_Views");
	}
	
	public static void MoreAppshomescreen_Views()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_Homescreen_Views");
	}
	
	public static void MoreAppsingame_Clicked()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_InGame_Clicked");
	}
	
	public static void MoreAppshomescreen_Clicked()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_Homescreen_Clicked");
	}
	
	public static void MoreAppsingame_Numbercodeviews()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_InGame_NumberCodeViews");
	}
	
	public static void MoreAppshomescreen_Numbercodeviews()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_Homescreen_NumberCodeViews");
	}
	
	public static void MoreAppsingame_Numbercoderesult(string result)
	{
		string theEvent = "MoreApps_InGame_NumberCodeResult_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void MoreAppshomescreen_Numbercoderesult(string result)
	{
		string theEvent = "MoreApps_Homescreen_NumberCodeResult_" + result;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	public static void MoreAppsingame_Timeout()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_InGame_Timeout");
	}
	
	public static void MoreAppshomescreen_Timeout()
	{
		BudgeTelemetryWrapper.LogEvent("MoreApps_Homescreen_Timeout");
	}
	
	/// <summary>
	/// Each recipe name creates its own event, so the set of event names grows with the number of
	/// distinct recipes reported.
	/// </summary>
	public static void GameEventsrecipescomplete(string recipeName)
	{
		string theEvent = "GameEvents_RecipeComplete_" + recipeName;
		BudgeTelemetryWrapper.LogEvent(theEvent);
	}
	
	/// <summary>
	/// Starts the timer "IAP_First_Served_Timer"; MainMenuIAP_First_Served ends it, and the time
	/// measured runs between those two calls.
	/// </summary>
	public static void MainMenuSession_Start()
	{
		BudgeTelemetryWrapper.StartTimedEvent("IAP_First_Served_Timer");
	}
	
	public static void MainMenuIAP_First_Served()
	{
		BudgeTelemetryWrapper.EndTimedEvent("IAP_First_Served_Timer");
	}
	
	/// <summary>
	/// Ends a timed event named "IAP_First_Purchase"; no method in this class starts a timer under
	/// that name.
	/// </summary>
	public static void MainMenuTimeToPurchase()
	{
		BudgeTelemetryWrapper.EndTimedEvent("IAP_First_Purchase");
	}
	
	/// <summary>
	/// Sends location and result as named parameters under one fixed event name, instead of folding
	/// them into the name as the flat events do.
	/// </summary>
	public static void IAP_Store_Served(string location, string result)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters["location"] = location;
		parameters["result"] = result;
		BudgeTelemetryWrapper.LogEvent("IAP_Store_Served", parameters);
	}
	
	/// <summary>
	/// Same parameter keys as IAP_Store_Served, but the arguments come in the order result,
	/// location.
	/// </summary>
	public static void IAP_AgeGate_served(string result, string location)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters["result"] = result;
		parameters["location"] = location;
		BudgeTelemetryWrapper.LogEvent("IAP_AgeGate_served", parameters);
	}
	
	public static void IAP_StoreItem_Click(string result)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters["result"] = result;
		BudgeTelemetryWrapper.LogEvent("IAP_StoreItem_Click", parameters);
	}
	
	/// <summary>
	/// The event is logged as "Restore_Purchases", without the IAP_ prefix that the method name
	/// carries.
	/// </summary>
	public static void IAPRestore_Purchases(string result, string location)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters["result"] = result;
		parameters["location"] = location;
		BudgeTelemetryWrapper.LogEvent("Restore_Purchases", parameters);
	}
	
	/// <summary>
	/// Starts "IAP_Timer"; IAP_End closes it under the same name, so both must use the identical
	/// string for the duration to pair up.
	/// </summary>
	public static void IAP_Start()
	{
		BudgeTelemetryWrapper.StartTimedEvent("IAP_Timer");
	}
	
	public static void IAP_End()
	{
		BudgeTelemetryWrapper.EndTimedEvent("IAP_Timer");
	}
}
