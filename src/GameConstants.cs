/*
 * Shared game-wide settings: server and ad configuration URLs, keys, a support address, debug
 * button sizes and the life cap.
 */
using UnityEngine;

public class GameConstants
{
    #region URLs
    
    public const string FACEBOOK_POST_IMAGE = "https://game.example/NewSantaRunner/ShareImage/gold_santa.png";
    
    public const string SERVER_BASE_URL = "https://game.example/NewSantaRunner/";

	public const string GAME_NAME = "Santa Ranner";

    /// <summary>
    /// These are static fields rather than const, built from SERVER_BASE_URL when the class
    /// initializes, so they can't be used where a constant is required.
    /// </summary>
    public static string VEDO_ADS = SERVER_BASE_URL + "AD/VideoAds/config.json";
    
    public static string BANNER_ADS = SERVER_BASE_URL + "AD/BannerAds/config.json";
    
    public static string BIGBOARD_ADS = 
            SERVER_BASE_URL + "BigboardAd/config.json";   
    
    public static string LITLEBOARD_ADS = 
            SERVER_BASE_URL + "LitleboardAd/config.json";         


    public const string AppSecretKeyFacebook = "YOUR_FACEBOOK_APP_SECRET";

    #endregion
	public const string SUPPORT_EMAIL_FOR_IOS_CRASH_LOG = "support@mail.example";
	
    #region Security
    public const string SECRET_KEY = "YOUR_SECRET_KEY"; 
    #endregion

    public const string PLAY_GAME_URL = "https://apps.facebook.com/YOUR_APP_NAMESPACE";    
    #region Debug Menu
    private const float DEBUG_BUTTON_WIDTH = 200f;
    private const float DEBUG_BUTTON_HEIGHT = 65f;
    
    /// <summary>
    /// Each read builds a new GUILayoutOption, 200 wide or 65 high, to pass to GUILayout calls in
    /// the debug menu.
    /// </summary>
    public static GUILayoutOption DebugButtonWidth { get { return GUILayout.Width(DEBUG_BUTTON_WIDTH); }}
    public static GUILayoutOption DebugButtonHeight { get { return GUILayout.Height(DEBUG_BUTTON_HEIGHT);}}
    #endregion
      

    public const int MAX_LIFE = 3;
}
