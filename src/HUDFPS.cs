using TMPro;
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
  public float updateInterval = 0.3f;     // How often should the number update? (0.3 = 0,3s)

  void Start()
  {
    // Check for needed component
    if ( !GetComponent<TextMeshProUGUI>() )
    {
      Debug.Log( "UtilityFramesPerSecond needs a TextMeshProUGUI component!" );
      enabled = false;
      return;
    }

    this.guitext = GetComponent<TextMeshProUGUI>();
    this.timeleft = this.updateInterval;
  }

  private TextMeshProUGUI guitext;
  private float accum = 0;
  private int frames = 0;
  private float timeleft;

  void Update()
  {
    this.timeleft -= Time.unscaledDeltaTime;
    // Sums instantaneous frame rates, e.g. a 0.016 s frame at scale 1 adds 62.5. Shows 0 while
    // time scale, and so frame delta, is 0.
    this.accum += Time.deltaTime > 0 ? Time.timeScale / Time.deltaTime : 0;
    ++this.frames;

    if ( this.timeleft <= 0.0 )
    {
      // Mean of the per-frame rates over the interval.
      float fps = this.accum / this.frames;
      this.guitext.text = string.Format( "{0} FPS", ( int ) fps );

      this.timeleft = this.updateInterval;
      this.accum = 0.0f;
      this.frames = 0;
    }
  }
}
