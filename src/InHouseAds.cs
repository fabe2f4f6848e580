/*
 * Shows an in-house promotion panel on every Nth request until the player accepts it. Awake
 * publishes the component through the static Instance and restores the accepted flag from
 * PlayerPrefs. ShowInHouseAds counts requests in a static counter. The Yes callback saves
 * acceptance and opens URL.
 */
using UnityEngine;

public class InHouseAds : MonoBehaviour
{
  public GameObject InHouseAdsCtn;

  public string URL = "tizenstore://ProductDetail/at.dalrolor.carparking";
  public int SHOW_EVERY_NTH_TIME = 3;
  public bool STOP_IF_CLICKED_ONCE = true;

  protected static int ShowCounter = 0;
  protected static bool OfferAccepted = false;

  [System.NonSerialized]
  public static InHouseAds Instance = null;
  private static InHouseAds _instance;

  // Use this for initialization
  void Awake()
  {
    InHouseAds.Instance = this;
    InHouseAds.OfferAccepted = PlayerPrefs.GetInt("InHouseAdOfferAccepted", 0) == 1;
  }

  // Update is called once per frame
  void Update()
  {
    if (Input.GetKeyDown(KeyCode.Escape))
    {
      if (InHouseAdsCtn.activeSelf)
      {
        InHouseAdsNoCallback();
      }
    }
  }

  public static void ShowInHouseAds()
  {
    if (!InHouseAds.Instance || (InHouseAds.OfferAccepted && InHouseAds.Instance.STOP_IF_CLICKED_ONCE))
    {
      return;
    }
    InHouseAds.ShowCounter++;
    // With SHOW_EVERY_NTH_TIME at 3, the 3rd, 6th and 9th calls show the panel; the value must be
    // nonzero because it is the modulo divisor.
    if (InHouseAds.ShowCounter % InHouseAds.Instance.SHOW_EVERY_NTH_TIME == 0)
    {
      InHouseAds.Instance.InHouseAdsCtn.SetActive(true);
    }
  }

  public void InHouseAdsNoCallback()
  {
    this.InHouseAdsCtn.SetActive(false);
  }

  public void InHouseAdsYesCallback()
  {
    InHouseAds.OfferAccepted = true;
    this.InHouseAdsCtn.SetActive(false);
    PlayerPrefs.SetInt("InHouseAdOfferAccepted", 1);
    PlayerPrefs.Save();
    Application.OpenURL(URL);
  }
}
