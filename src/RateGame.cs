/*
 * Shows a rating prompt unless the GameRated pref is 1; yes stores that flag, saves prefs and
 * opens Config.RATE_LINK, no only hides the prompt.
 */
using UnityEngine;

public class RateGame : MonoBehaviour
{
  public GameObject RateGameCtn;

  [System.NonSerialized]
  public static RateGame Instance = null;

  void Awake()
  {
    // The last awoken instance wins; Show does nothing while none is alive.
    RateGame.Instance = this;
  }

  public static void Show()
  {
    if (RateGame.Instance && PlayerPrefs.GetInt("GameRated", 0) != 1)
    {
      RateGame.Instance.RateGameCtn.SetActive(true);
    }
  }

  public void RateYesCallback()
  {
    PlayerPrefs.SetInt("GameRated", 1);
    PlayerPrefs.Save();
    this.RateGameCtn.SetActive(false);
    Application.OpenURL(Config.RATE_LINK);
  }

  public void RateNoCallback()
  {
    this.RateGameCtn.SetActive(false);
  }
}
