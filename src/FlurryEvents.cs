/*
 * Holds analytics event names as string constants. Most are complete event names for sharing,
 * score and death events. Those that end in a colon and a space read as prefixes, so a detail such
 * as a marker name, stage name or state name can follow them.
 */
using UnityEngine;

public class FlurryEvents
{
	public const string TWITTER_SHARE_SCORE = "Twitter share score image";
	public const string FACEBOOK_SHARE_SCORE = "Facebook share score image";
	public const string EMAIL_SHARE_SCORE = "Email share score image";
	
	public const string TWITTER_SHARE_PIC = "Twitter share snap";
	public const string FACEBOOK_SHARE_PIC = "Facebook share snap";
	public const string EMAIL_SHARE_PIC = "Email share snap";
	
	public const string FOUND_MARKER = "Found marker: ";
	
	public const string SUBMITTED_SCORE = "Submitted Score";
	
	public const string STARTED_GAME = "Player started stage: ";
	
	public const string LEFT_GAME = "Player stopped playing stage: ";
	
	public const string PLAYER_DIED = "Player Died";
	public const string PLAYER_REACHED_MAX_SCORE = "Player reached max score";
	
	public const string ENTERED_STATE = "State Entered: ";
}
