/*
 * Drives the settings panel and its subpages: sound, effects and push toggles stored through
 * EncryptedPlayerPrefs, language choice passed to Localization and saved, and Google Play Games
 * cloud upload and download. Awake replays the stored toggles through the click handlers so
 * buttons, stored values and SoundManager agree. Each subpage swaps contents_main out, and
 * OnEnable always resets to the main page. Cloud work is split across calls: a button starts the
 * request, and uploadResult or OnSavedGameDataRead re-enable closing and show the outcome. A
 * download is only written after OnClickYesDownload confirms the data held in loadObject.
 */
using UnityEngine;
using System.Collections.Generic;

using System;


public class SettingsManager : MonoBehaviour
{
    private const string CLOUD_SAVE_KEY = "ZOMBIE_DATA";

    public GameObject contents_main;
    public GameObject contents_language;
    public GameObject contents_quality;
    public GameObject contents_cloud;
    public GameObject contents_help;

    public UILabel quality;
    public UILabel language;
    public UISprite social_sprite;
    public UILabel social_label;

    public GameObject settingTitle;
    public BoxCollider closeButton;
    public UILabel labelSetMessage;

    public GameObject buttonMusicOn;
    public GameObject buttonMusicOff;
    public GameObject buttonSFXOn;
    public GameObject buttonSFXOff;
    public GameObject buttonPushOn;
    public GameObject buttonPushOff;

    public GameObject cloudDialog;
    public UILabel labelMessage;
    public GameObject buttonYes;
    public GameObject buttonNo;
    public GameObject buttonOk;

    public GameObject cloudDownloadDialog;
    public UILabel labelGold;
    public UILabel labelDia;
    public UILabel labelBrain;
    public UILabel labelDNA;
    public UILabel labelDay;

    /// <summary>
    /// Assigned only in UpdateSoundSetting, which Awake calls; every click handler plays its sound
    /// through it.
    /// </summary>
    private SoundManager _soundManager;

    /// <summary>
    /// Holds the save read by OnSavedGameDataRead until OnClickYesDownload writes it; null until
    /// the first successful read.
    /// </summary>
    private AllData loadObject;

    private static Dictionary<string, int> dic_quality;
    private static Dictionary<string, int> dic_language;
    private static Dictionary<string, int> dic_control;
    private static Dictionary<string, int> dic_nickName;
    private static Dictionary<string, int> dic_social;

    void Awake()
    {
        UpdateSoundSetting();
    }

    public void UpdateSoundSetting()
    {
        // Must be assigned first, because each OnClick_* call below plays its click sound through
        // this field.
        _soundManager = Singleton<SoundManager>.GetInstance;

        // Any stored value other than exactly Off counts as on. Passing the off button as current
        // takes OnClick_Music's Button_off branch when that object has that name, which stores On
        // again, unmutes and shows the on button.
        if (!EncryptedPlayerPrefs.GetString("musicOnOff").Equals("Off"))
        {
            OnClick_Music(buttonMusicOff, buttonMusicOn);
        }
        else
        {
            OnClick_Music(buttonMusicOn, buttonMusicOff);
        }

        if (!EncryptedPlayerPrefs.GetString("sfxOnOff").Equals("Off"))
        {
            OnClick_SFX(buttonSFXOff, buttonSFXOn);
        }
        else
        {
            OnClick_SFX(buttonSFXOn, buttonSFXOff);
        }

        if (!EncryptedPlayerPrefs.GetString("pushOnOff").Equals("Off"))
        {
            OnClick_Push(buttonPushOff, buttonPushOn);
        }
        else
        {
            OnClick_Push(buttonPushOn, buttonPushOff);
        }
    }

    /// <summary>
    /// Every time the panel opens, it starts on the main page with all subpages and dialogs hidden,
    /// so a panel closed mid-flow doesn't reopen there.
    /// </summary>
    void OnEnable()
    {
        settingTitle.gameObject.SetActive(true);
        contents_main.SetActive(true);

        contents_language.SetActive(false);
        contents_quality.SetActive(false);
        contents_cloud.SetActive(false);
		contents_help.SetActive(false);
        cloudDialog.SetActive(false);
        cloudDownloadDialog.SetActive(false);
    }


    #region ------[[ 1. 메인 세팅 창 ]] --------

    public void OnClick_CloseButton()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.DisableSetting();
    }

    /// <summary>
    /// The action comes from the button's name, not from which argument it is: Button_on means
    /// music is being switched off (stores Off, mutes BGM), and Button_off switches it on. Any
    /// other name changes nothing stored but still swaps the two buttons.
    /// </summary>
    public void OnClick_Music(GameObject currentButton, GameObject switchButton)
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        switch (currentButton.name)
        {
            case "Button_on":
                EncryptedPlayerPrefs.SetString("musicOnOff", "Off");
                // Save writes the changed preferences to disk now rather than at quit, so the
                // choice survives an abrupt exit.
                PlayerPrefs.Save();
                Singleton<SoundManager>.GetInstance.SetMuteBGM(true);
                break;
            case "Button_off":
                EncryptedPlayerPrefs.SetString("musicOnOff", "On");
                PlayerPrefs.Save();
                Singleton<SoundManager>.GetInstance.SetMuteBGM(false);
                break;
        }

        currentButton.SetActive(false);
        switchButton.SetActive(true);
    }

    /// <summary>
    /// Same name-driven rule as OnClick_Music, applied to sfxOnOff and SoundManager's effect mute.
    /// </summary>
    public void OnClick_SFX(GameObject currentButton, GameObject switchButton)
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        switch (currentButton.name)
        {
            case "Button_on":
                EncryptedPlayerPrefs.SetString("sfxOnOff", "Off");
                PlayerPrefs.Save();
                Singleton<SoundManager>.GetInstance.SetMuteSFX(true);
                break;
            case "Button_off":
                EncryptedPlayerPrefs.SetString("sfxOnOff", "On");
                PlayerPrefs.Save();
                Singleton<SoundManager>.GetInstance.SetMuteSFX(false);
                break;
        }

        currentButton.SetActive(false);
        switchButton.SetActive(true);
    }

    /// <summary>
    /// Only records the choice under pushOnOff and swaps the buttons; nothing in this method
    /// schedules or cancels notifications.
    /// </summary>
    public void OnClick_Push(GameObject currentButton, GameObject switchButton)
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        switch (currentButton.name)
        {
            case "Button_on":
                EncryptedPlayerPrefs.SetString("pushOnOff", "Off");
                break;
            case "Button_off":
                EncryptedPlayerPrefs.SetString("pushOnOff", "On");
                break;
        }

        currentButton.SetActive(false);
        switchButton.SetActive(true);
    }

    #endregion


    #region ------[[ 2. 언어 설정 창 ]] --------

    public void OnClick_Language()
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        contents_language.SetActive(true);
        contents_main.SetActive(false);
    }

    public void OnClick_Language_Select(GameObject button)
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        // A button name that matches no case leaves the language unchanged, but the page still
        // returns to the main settings below.
        switch (button.name)
        {
            case "Button_english":
                {
                    SetLanguage("English");
                    break;
                }
            case "Button_korean":
                {
                    SetLanguage("Korean");
                    break;
                }
            case "Button_japanese":
                {
                    SetLanguage("日本語");
                    break;
                }
            case "Button_Indonesian":
                {
                    SetLanguage("Indonesian");
                    break;
                }
            case "Button_Spanish":
                {
                    SetLanguage("Español");
                    break;
                }
            case "Button_Russian":
                {
                    SetLanguage("русский");
                    break;
                }
            case "Button_German":
                {
                    SetLanguage("German");
                    break;
                }
            case "Button_Arabic":
                {
                    SetLanguage("العربية");
                    break;
                }
            case "Button_Chinese":
                {
                    SetLanguage("中文");
                    break;
                }
        }

        // The object is looked up by name, and AppendUserName is called only when it exists, so
        // the call is skipped in scenes without it.
        if (GameObject.Find("ZombieSlicer") != null)
            GameObject.Find("ZombieSlicer").GetComponent<ZombieSlicerUpgrade>().AppendUserName();

        contents_language.SetActive(false);
        contents_main.SetActive(true);
    }

    /// <summary>
    /// Static so it can run without a settings panel, as SetSystemLanguage does. The string must
    /// match a language name in the Localization data, and it is stored in plain PlayerPrefs under
    /// LanguageSelection.
    /// </summary>
    public static void SetLanguage(string lan)
    {
        Localization.language = lan;
        PlayerPrefs.SetString("LanguageSelection", lan);
        PlayerPrefs.Save();
    }

    public static void SetSystemLanguage()
    {
        // Default: any system language without a case below, such as French, ends up as English.
        string system_lan = "English";

        switch (Application.systemLanguage)
        {
            case SystemLanguage.Arabic:
                system_lan = "العربية";
                break;
            case SystemLanguage.Chinese:
                system_lan = "中文";
                break;
            case SystemLanguage.English:
                system_lan = "English";
                break;
            case SystemLanguage.German:
                system_lan = "German";
                break;
            case SystemLanguage.Indonesian:
                system_lan = "Indonesian";
                break;
            case SystemLanguage.Japanese:
                system_lan = "日本語";
                break;
            case SystemLanguage.Korean:
                system_lan = "Korean";
                break;
            case SystemLanguage.Russian:
                system_lan = "русский";
                break;
            case SystemLanguage.Spanish:
                system_lan = "Español";
                break;
        }

        // Saved through SetLanguage, so the detected language is stored just as a manual pick
        // would be.
        SetLanguage(system_lan);
    }
    #endregion



    #region ------[[ 3. Cloud 창 ]] --------

    public void OnClick_Cloud()
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        if (Social.localUser.authenticated == true)
        {
            contents_cloud.SetActive(true);
            contents_main.SetActive(false);
        }
        else
        {
            // Passes itself as the callback, so once sign-in reports back, the authentication
            // check runs again and opens the cloud page if it succeeded.
            Singleton<GameServiceManager>.GetInstance.SignInGoogle(OnClick_Cloud);
        }
    }

    public void OnClick_Cloud_Select(GameObject button)
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        switch (button.name)
        {
            case "Button_edit":
                {
                    Singleton<GameServiceManager>.GetInstance.ShowSelectUI();
                    break;
                }
            // Upload only opens the Yes/No confirmation; the actual save starts in
            // OnClickYesUpload.
            case "Button_upload":
                {
                    contents_cloud.SetActive(false);
                    contents_main.SetActive(false);
                    labelMessage.text = Localization.Get("cloudDesc");
                    buttonYes.gameObject.SetActive(true);
                    buttonNo.gameObject.SetActive(true);
                    buttonOk.gameObject.SetActive(false);
                    cloudDialog.SetActive(true);
                    break;
                }
            // Download starts at once. The player confirms later, after the data arrives and
            // OnSavedGameDataRead shows its preview.
            case "Button_download":
                {
                    contents_cloud.SetActive(false);
                    contents_main.SetActive(false);
                    cloudDialog.SetActive(false);
                    Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("cloud_now_downloading"));
                    // Closing is blocked while the request is pending; OnSavedGameDataRead turns
                    // it back on.
                    closeButton.enabled = false;
                    labelSetMessage.text = Localization.Get("cloud_now_downloading");
                    labelSetMessage.gameObject.SetActive(true);

                    Singleton<GameServiceManager>.GetInstance.LoadFromCloud();
                    break;
                }
            default:
                break;
        }
    }

    public void OnClickYesUpload()
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        cloudDialog.SetActive(false);
        Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("cloud_now_uploading"));
        // Blocked until uploadResult re-enables it.
        closeButton.enabled = false;
        labelSetMessage.text = Localization.Get("cloud_now_uploading");
        labelSetMessage.gameObject.SetActive(true);

        Singleton<GameServiceManager>.GetInstance.SaveToCloud();
    }

    /// <summary>
    /// On success, only OK is left to dismiss. On failure, Yes and No come back, so the player can
    /// retry through OnClickYesUpload.
    /// </summary>
    public void uploadResult(bool success)
    {
        if (success == true)
        {
            labelMessage.text = Localization.Get("cloud_save_success");
            buttonYes.gameObject.SetActive(false);
            buttonNo.gameObject.SetActive(false);
            buttonOk.gameObject.SetActive(true);
        }
        else
        {
            labelMessage.text = Localization.Get("cloud_save_fail");
            buttonYes.gameObject.SetActive(true);
            buttonNo.gameObject.SetActive(true);
            buttonOk.gameObject.SetActive(false);
        }

        closeButton.enabled = true;
        cloudDialog.SetActive(true);
        labelSetMessage.gameObject.SetActive(false);
    }


    public void OnSavedGameDataRead(GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus status, byte[] _data)
    {
        if (status == GooglePlayGames.BasicApi.SavedGame.SavedGameRequestStatus.Success)
        {
            labelSetMessage.gameObject.SetActive(false);

            // The whole save is decoded, but nothing is written yet; the player still chooses in
            // cloudDownloadDialog.
            loadObject = GameDataManager.Deserialize<AllData>(_data);

            // Only gold goes through GetNumberFormat; the other counts are shown with plain
            // ToString.
            labelGold.text = Singleton<GameUtil>.GetInstance.GetNumberFormat(loadObject.stageData.gold);
            labelDia.text = loadObject.stageData.diamond.ToString();
            labelBrain.text = loadObject.stageData.zombieBrain.ToString();
            labelDay.text = loadObject.stageData.day.ToString();

            cloudDownloadDialog.SetActive(true);
        }
        else
        {
            // On failure, the cloud dialog is shown again with whatever message and buttons it
            // last had.
            Singleton<DialogManager>.GetInstance.NotificationMessage(Localization.Get("cloud_download_fail"));
            labelSetMessage.gameObject.SetActive(false);
            cloudDialog.SetActive(true);
        }
        closeButton.enabled = true;
    }

    /// <summary>
    /// Reachable only from cloudDownloadDialog, which is shown only after a successful read, so
    /// loadObject is set. UpdateData runs on the current data before the downloaded data is saved.
    /// Then the Intro scene is reloaded so the game starts again from the saved data.
    /// </summary>
    public void OnClickYesDownload()
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        Singleton<GameServiceManager>.GetInstance.allData.UpdateData();
        Singleton<GameDataManager>.GetInstance.Save(loadObject);

        Application.LoadLevel("Intro");
    }

    /// <summary>
    /// Shared by both cloud dialogs and returns to the cloud page. loadObject is kept but replaced
    /// by the next successful download.
    /// </summary>
    public void OnClickNo()
    {
        _soundManager.PlaySFX(en_effectSound.Button);

        contents_main.SetActive(false);
        cloudDownloadDialog.SetActive(false);
        cloudDialog.SetActive(false);
        contents_cloud.SetActive(true);
    }

    #endregion






    /// <summary>
    /// Opens the game's store listing through a market URI.
    /// </summary>
    public void OnClick_Rate()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Application.OpenURL("market://details?id=com.example.games.zombie");
    }

    /// <summary>
    /// Showing and hiding the guide popup are left to DialogManager.
    /// </summary>
    public void OnClickHelp()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.EnableGuidePopup();
    }

    public void OnClickHelpClose()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Singleton<DialogManager>.GetInstance.DisableGuidePopup();
    }

    public void OnClickFBPage()
    {
        _soundManager.PlaySFX(en_effectSound.Button);
        Application.OpenURL("https://www.facebook.com/example.studio/");
    }

    /// <summary>
    /// Closing the panel sets the normal game speed, replacing whatever time scale was in effect
    /// while it was open.
    /// </summary>
    void OnDisable()
    {
        Time.timeScale = ConfigGame.gameSpeed_normal;
    }
}
