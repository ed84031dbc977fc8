using UnityEngine;
using System;

[Serializable]
public class PersistentData
{
    public float highScore;
    public int totalPlays;
    public int adsShown;
    public bool muted;
	public bool showFTUE = true;
}

[Serializable]
public class RuntimeData
{
    public float score;
    public bool newHighScore;
}

public class DefaultData
{
	public static Color TRANSITION_COLOR         = Color.black;
	
	public const float  TRANSITION_TIME          = 0.3f;
	
	public const string CITYSTREETS              = "citystreets";
	public const string OSCORP                   = "oscorp";
	public const string TIMESSQUARE              = "timessquare";
	public const string TUTORIAL                 = "tutorial";
	
#if UNITY_IPHONE || UNITY_ANDROID
	public const string TUTORIAL_INTRODUCTION_MOVIE_URL = "";
	public const string CITYSTREET_INTRODUCTION_MOVIE_URL = "LevelIntroductionMovies/AS2_ZALROVOS_STREET_CHASE_FINAL_TEXTED_FULLVOLUME_1080i_HD_H264_2997.mp4";
	public const string TIMESSQUARE_INTRODUCTION_MOVIE_URL = "LevelIntroductionMovies/AS2_ZALROVOS_TIMES_SQUARE_FINAL_TEXTED_FULLVOLUME_1080i_HD_H264_2997.mp4";
	public const string OSCORP_INTRODUCTION_MOVIE_URL = "LevelIntroductionMovies/AS2_ZALROVOS_OSCORP_FINAL_TEXTED_FULLVOLUME_STEREO_1080i_HD_H264_2997.mp4";
	public const string INFORMATION_MOVIE_URL    = "http://www.movie-site.example/site";
	
	public const int    INFORMATION_RELEASED_MONTH = 5;
	public const int    INFORMATION_RELEASED_DAY = 2;
	public const int    INFORMATION_RELEASED_YEAR = 2014;
	
	public const string EMAIL_MARKER_NAME        = "Marker.jpg";
	public const string EMAIL_MARKER_SUBJECT     = "The Amazing Me!";
	public const string EMAIL_MARKER_BODY        = "The Amazing Spider-Man? More like The Amazing ME! Check out how you too can get Spider-Man's powers! Just look for specially marked packages of Zalrovo’s® Cheez-It, Club crackers, Pringles crisps and Pop-Tarts! Are you up for the challenge? Download The Amazing Spider-Man 2 Web Slinger Challenge app and see for yourself!";
	
	public const string INFORMATION_COMMING_SOON_STATUS = "IN THEATERS MAY 2 2014";
	public const string INFORMATION_OUT_NOW_STATUS = "OUT NOW";
	public const string INFORMATION_MOVIE_URL_DISPLAY = "movie-site.example";
	
	public const string POOLED_OBJECTS           = "ReusableObjects";
	
	public const string FLURRY_IOS_ID            = "YOUR_FLURRY_IOS_API_KEY";
	public const string FLURRY_ANDROID_ID        = "YOUR_FLURRY_ANDROID_API_KEY";
	
	public const string TWITTER_CONSUMER_KEY     = "YOUR_TWITTER_CONSUMER_KEY";
	public const string TWITTER_CONSUMER_SECRET  = "YOUR_TWITTER_CONSUMER_SECRET";
	
	public const int TUTORIAL_MAX_SCORE = 20000;

	public const string INTRO_VIDEO_URL = "IntroVideo/SpidermanAppOpen w Audio 20140205v005_2.mp4";
#endif
}
