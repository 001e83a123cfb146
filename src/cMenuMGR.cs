/*
 * Works as the menu scene's controller. Awake initializes the store, sets up ads when the platform
 * supports them and nothing has been bought, and publishes itself through menuMGR. It then
 * disconnects any existing NetworkManager session, swaps the main menu for the screen chosen in
 * cSettings.ScreenToOpenAfterLoad, and may show a video ad. The public methods load battle
 * settings into cSettings or scroll the campaign panel toward the first level still stored as -1.
 */
using UnityEngine;
using UnityEngine.Advertisements;

public class cMenuMGR : MonoBehaviour
{
    //Public Static
    public static cMenuMGR menuMGR;

    //Publics Objects
    public GameObject scr_Campaign;
	public GameObject scr_MainMenu;
	public GameObject scr_Multiplayer;
    public GameObject scr_Presentation;
    public GameObject scr_CampaignBattleSelection;
    public GameObject scr_Social;
    public GameObject Social_NumNewMsgs;
    public GameObject Social_PlayedChallengesTable;
    public GameObject Prefab_PlayedChallenge;
    public GameObject prefab_NetworkManager;
   
    public scrMap scr_Map;
   
    //public variables
    [HideInInspector]
    public eSceneName Scene;
    [HideInInspector]
    public eGameModality GameType;

    #region [ Init ]
    private void Awake()
    {
      Store.Initialize();

      if (Advertisement.isSupported && !Store.HasPurchasedAnything())
      {
        Advertisement.allowPrecache = true;
        Advertisement.Initialize("UNITY_ADS_GAME_ID");
      }
      else
      {
          Debug.LogWarning("UnityAds: Platform not supported");
      }


        // Assigned in Awake, so other scripts should read menuMGR only after this object has
        // woken.
        menuMGR = this;
        if (NetworkManager.Instance != null)
            NetworkManager.Disconnect();
        
        // Set chosen screen at the beginning
        GameObject chosenScreen = scr_MainMenu;
        switch (cSettings.ScreenToOpenAfterLoad)
        {
            case eMenuScenes.Default:
            case eMenuScenes.MainMenu:
                chosenScreen = this.scr_MainMenu; break;
            case eMenuScenes.Campaign_Map:
                chosenScreen = this.scr_Campaign; break;
            case eMenuScenes.Campaign_Versus:
                chosenScreen = this.scr_CampaignBattleSelection; break;
            case eMenuScenes.Multiplayer:
                chosenScreen = this.scr_Multiplayer; break;
            case eMenuScenes.Presentation:
                chosenScreen = this.scr_Presentation; break;
            case eMenuScenes.Challenges:
                chosenScreen = this.scr_Social; break;
        }

        // Enum values not matched above leave chosenScreen as the main menu, and then nothing is
        // toggled.
        if (chosenScreen != this.scr_MainMenu)
        {
            this.scr_MainMenu.SetActive(false);
            chosenScreen.SetActive(true);
        }



        if ( ShouldShowVideoAd() )
        {
          var options = new ShowOptions();
          options.pause = true;
          options.resultCallback = result =>
          {
            Debug.Log(result.ToString());
          };
          Advertisement.Show(null, options);
        }
    }

  private bool ShouldShowVideoAd()
  {
    if (!Advertisement.isReady()) return false;
    // Requires a ready ad plus saved game data whose GetLevelScore(3) is zero or more; missing
    // data blocks the ad.
    if( GameState.Data == null || GameState.Data.MyData.GetLevelScore(3 ) < 0 ) return false;

    return true;

  }

  public void Start()
  {
   }
    #endregion

    #region [ Methods ]
    public void SetCampaignOff()
    {
        cSettings.SessionType = eSessionType.BATTLE;
        string basicconfig = "Modality=MORE_COVER_IN_TIME,Level=NOTEBOOK,Player=(Radius=NORMAL, Speed=USE_RADIUS, Color=1, AI=HUMAN_1, Mesh=0, Name='Player'),Player=(Radius=NORMAL, Speed=USE_RADIUS, Color=5, AI=AI_HARD, Mesh=1, Name='Player')";

        // Without a saved MultiplayerData string, the built-in config with one human and one hard
        // AI player is deserialized.
        string s = PlayerPrefs.GetString("MultiplayerData", basicconfig);

        cSettings.DeSerialize(s);
    }

    public void OffsetCampaignPanelToLastLevel()
    {
      Transform panelTrans = this.scr_Campaign.transform.FindChild( "SlidingPanel" );

      // Example: screen 2 gives index 1, so the panel springs to x = -1665*1/2 = -832.5; the index
      // is clamped to 0..2.
      int screenOfLastLevel = GetScreenOfLastEnabledLevel() - 1;
      screenOfLastLevel = Mathf.Clamp(screenOfLastLevel, 0, 2);

      SpringPanel.Begin( panelTrans.gameObject, new Vector3(-1665f * screenOfLastLevel / 2f, 0, 0), 1000000 );

    }

    int GetScreenOfLastEnabledLevel()
    {
      for (int i = 1; i < 31; i++)
      {
        // Missing prefs read as -2, so only a stored -1 counts; level 15 gives floor(14/10)+1 =
        // screen 2, capped at 3.
        if (PlayerPrefs.GetInt("Level " + i + " Num Stars", -2) == -1)
        {
          return Mathf.Min(3, Mathf.FloorToInt((i - 1) / 10) + 1);
        }

      }

      // When no level from 1 to 30 is stored as -1, screen 1 is used.
      return 1;

    }

    public void OpenLocalBattleScreen(GameObject Button)
    {
        cSettings.SessionType = eSessionType.BATTLE;
        cSettings.LoadPlayerDescriptors();
        // Button must carry a UIButtonActivateEx component; it runs after the descriptors load.
        Button.GetComponent<UIButtonActivateEx>().Execute();
    }
    #endregion
}
