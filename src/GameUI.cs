/*
 * Holds the round's four panels and four labels, switching a panel on or filling labels when
 * asked; no show method turns another panel off, so HideAllUi is what clears them.
 */
using TMPro;
using UnityEngine;

/// <summary>
/// The round's panels and labels; GameLogic shows the panel of its state.
/// </summary>
public class GameUI : MonoBehaviour
{
  public GameObject welcomeCnt;
  public GameObject playingCnt;
  public GameObject pausedCnt;
  public GameObject successCnt;

  public TextMeshProUGUI targetsLbl;
  public TextMeshProUGUI timeLbl;
  public TextMeshProUGUI ingameMessageLbl;
  public TextMeshProUGUI successStatsLbl;

  public void HideAllUi()
  {
    this.welcomeCnt.SetActive(false);
    this.playingCnt.SetActive(false);
    this.pausedCnt.SetActive(false);
    this.successCnt.SetActive(false);
  }

  public void ShowWelcome()
  {
    this.welcomeCnt.SetActive(true);
  }

  public void ShowPlaying(int targetsKilled, int targetsAmount, float sessionTime)
  {
    this.playingCnt.SetActive(true);
    this.targetsLbl.text = string.Format("{0} / {1}", targetsKilled, targetsAmount);
    this.timeLbl.text = FormatTime(sessionTime);
  }

  public void ShowPaused()
  {
    this.pausedCnt.SetActive(true);
  }

  public void ShowSuccess()
  {
    this.successCnt.SetActive(true);
  }

  public void StartGame()
  {
    this.ingameMessageLbl.text = "";
  }

  public void ShowIngameMessage(string message)
  {
    this.ingameMessageLbl.text = message;
    // The label is cleared two seconds of game time after each call; a second message sent 1.5 s
    // after the first is cleared by the first timer only 0.5 s later.
    Util.ExecuteDelayed(this, () => this.ingameMessageLbl.text = "", 2.0f);
  }

  /// <summary>
  /// The color tags are rich-text markup that the label renders.
  /// </summary>
  public void ShowGameSuccess(float sessionTime, int targetsKilled, int civiliansKilled, int trafficLightsHit, int trashCansHit)
  {
    string strStats = "Time " + FormatTime(sessionTime);
    strStats += string.Format("\n<color=green>Killed {0} Targets</color>", targetsKilled);
    strStats += string.Format("\n<color=red>Killed {0} Civilians</color>", civiliansKilled);
    strStats += string.Format("\n<color=#7d8187>Hit {0} Traffic lights</color>", trafficLightsHit);
    strStats += string.Format("\n<color=#3588a3>Hit {0} Trash cans</color>", trashCansHit);
    this.successStatsLbl.text = strStats;
  }

  private static string FormatTime(float seconds)
  {
    // Seconds are truncated, and minutes never roll into hours, so 125.7 gives 2:05 and 3725 gives
    // 62:05.
    return string.Format("{0}:{1:00}", (int)seconds / 60, (int)seconds % 60);
  }
}
