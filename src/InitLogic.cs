/*
 * Drives the start menu scene. Start resets the menu panels and fixes the target frame rate. It
 * reads the lifetime kill and hit counts saved under Config keys, shows them as colored rich text,
 * and opens the terms panel until acceptance is stored. StartGame swaps to the loading overlay and
 * loads build scene 1 asynchronously, while Update mirrors the load progress on the bar. Escape
 * opens the quit confirmation.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InitLogic : MonoBehaviour
{
  // container startup
  public GameObject loadingOverlayCnt;
  public GameObject mainCnt;
  public GameObject quitCnt;
  public GameObject termsCnt;

  public Image progressBar;
  public TextMeshProUGUI statsLbl;

  private AsyncOperation async;

  // Use this for initialization
  void Start()
  {
    this.mainCnt.SetActive(true);
    this.loadingOverlayCnt.SetActive(false);
    this.quitCnt.SetActive(false);

    Cursor.lockState = CursorLockMode.None;



    // Make sure Application runs at 60fps
    Application.targetFrameRate = 60;

    // Turn off gyro to increase performance
    Input.gyro.enabled = false;

    // DOTween
    DOTween.Init(false, false);

    // load player stats
    int iTargetsKilled = PlayerPrefs.GetInt(Config.PPKey_KilledTargets, 0);
    int iCiviliansKilled = PlayerPrefs.GetInt(Config.PPKey_KilledCivilians, 0);
    int iTrafficLightsHit = PlayerPrefs.GetInt(Config.PPKey_HitTrafficLights, 0);
    int iTrashCansHit = PlayerPrefs.GetInt(Config.PPKey_HitTrashCans, 0);

    string strStats = string.Format("\n<color=green>Killed {0} Targets</color>", iTargetsKilled);
    strStats += string.Format("\n<color=red>Killed {0} Civilians</color>", iCiviliansKilled);
    strStats += string.Format("\n<color=#7d8187>Hit {0} Traffic lights</color>", iTrafficLightsHit);
    strStats += string.Format("\n<color=#3588a3>Hit {0} Trash cans</color>", iTrashCansHit);

    this.statsLbl.text = strStats;

    // Any stored value below 1, including the missing-key default of 0, shows the terms panel
    // again on every launch.
    if (PlayerPrefs.GetInt("termsAccepted", 0) < 1)
    {
      this.termsCnt.SetActive(true);
    }
  }

  // Update is called once per frame
  void Update()
  {
    // async stays null until StartGame runs, so the bar is driven only while loading.
    if (async != null)
    {
      this.progressBar.fillAmount = async.progress;
    }

    if (Input.GetKeyDown(KeyCode.Escape))
    {
      ShowQuitGame();
    }
  }

  public void StartGame()
  {
    this.mainCnt.SetActive(false);
    this.loadingOverlayCnt.SetActive(true);

    StartCoroutine(StartGameLoadLevelAsync());
  }

  private IEnumerator StartGameLoadLevelAsync()
  {
    // Index 1 refers to the build settings order, not to a scene name.
    async = SceneManager.LoadSceneAsync(1);

    yield return async;
  }

  public void RateGame()
  {
    Application.OpenURL("market://details?id=at.dalrolor.gta");
  }

  public void ShowQuitGame()
  {
    this.quitCnt.SetActive(true);
  }

  public void QuitGame()
  {
    Application.Quit();
  }

  public void DontQuitGame()
  {
    this.quitCnt.SetActive(false);
  }

  public void TermsYesBtnPressed()
  {
    // Saving right away keeps the acceptance even if the app is closed straight after.
    PlayerPrefs.SetInt("termsAccepted", 1);
    PlayerPrefs.Save();
    this.termsCnt.SetActive(false);
  }
}
