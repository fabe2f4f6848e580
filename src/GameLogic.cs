/*
 * Runs one play session of a target-hunting level. Start places target prefabs at shuffled spawn
 * points. Update redraws the GameUI panel for the current GameState every frame. KillHuman and
 * HitDestructible are called from other code to turn hits into ragdolls, counters and saved
 * statistics. The state moves from Welcome to Playing through StartGame, between Playing and
 * Paused through ToPaused and ToGame, and to Success once the last target dies. Pausing sets
 * Time.timeScale to 0, which also freezes the session timer.
 */
using System;
using MA;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameLogic : MonoBehaviour
{
  public int targetsAmount;
  public GameObject targetPrefab;
  public GameObject bloodPrefab;
  public GameUI gameLogicUi;

  int targetsAlive = 0;
  int targetsKilled = 0;
  int civiliansKilled = 0;
  int trafficLightsHit = 0;
  int trashCansHit = 0;
  float timePast = 0;

  public AudioClip[] deathSoundClips;

  public enum GameState
  {
    None = 0,
    Welcome = 100,
    Playing = 200,
    Paused = 300,
    Success = 400
  }
  public GameState gameState;
  float startGameTime = 0f;
  float currentSessionTime = 0f;
  private GameState lastState = GameState.None;
  /// <summary>
  /// Starts true so the first Update hides every UI panel before the welcome screen is shown.
  /// </summary>
  private bool bDirty = true;

  public bool IsPlaying
  {
    get
    {
      return gameState == GameState.Playing;
    }
  }

  private static GameLogic _instance;
  /// <summary>
  /// Looks for a GameLogic in the scene the first time it is needed; if there is none, it creates
  /// an empty GameObject carrying a new one, so callers always get an instance.
  /// </summary>
  public static GameLogic instance
  {
    get
    {
      if (!_instance)
      {
        _instance = FindObjectOfType<GameLogic>();

        if (!_instance)
        {
          // Auto instantiate 
          GameObject manager = new GameObject("MAGameLogic");
          _instance = manager.AddComponent<GameLogic>();
        }
      }
      return _instance;
    }
  }

  void OnApplicationPause(bool pause)
  {
    PlayerPrefs.Save();
  }

  // Use this for initialization
  void Awake()
  {
  }

  public void Start()
  {
    gameState = GameState.Welcome;
    targetsAlive = targetsAmount;
    targetsKilled = 0;
    civiliansKilled = 0;
    trafficLightsHit = 0;
    trashCansHit = 0;

    // Example: targetsAmount 5 asks for 12 spawned prefabs; with only 10 spawn points, cnt ends at
    // 10 and the warning below is logged.
    int targetsCnt = targetsAmount + 7;    // 7 spaces for NPCs
    SpawnPoint[] spawnPoints = GameObject.FindObjectsOfType<SpawnPoint>();
    // Shuffling first makes the used points differ between sessions, and every marker is then
    // deactivated, including the unused ones.
    Util.Shuffle(spawnPoints);
    foreach (SpawnPoint sp in spawnPoints)
    {
      sp.gameObject.SetActive(false);
    }

    int cnt = 0;
    foreach (SpawnPoint sp in spawnPoints)
    {
      Vector3 pos = sp.gameObject.transform.position;
      Quaternion rot = sp.gameObject.transform.rotation;

      GameObject target = Instantiate(targetPrefab);
      target.transform.position = pos;
      target.transform.rotation = rot;

      cnt++;
      if (cnt >= targetsCnt)
      {
        break;
      }
    }

    if (cnt != targetsCnt)
    {
      Debug.LogWarning("GameLogic.Start: Not enough spawnpoints for required targets amount!", this);
    }
  }

  // Update is called once per frame
  public void Update()
  {
    // Uses scaled delta, so the timer does not advance while ToPaused holds timeScale at 0;
    // StartGame resets it to 0.
    currentSessionTime += Time.deltaTime;

    if (Input.GetKeyDown(KeyCode.Escape))
    {
      ToPaused();
    }

    // A state change sets the dirty flag, so all panels are hidden once before the new state's
    // panel is shown; the Show call below still runs every frame.
    if (this.lastState != this.gameState)
    {
      this.bDirty = true;
    }

    if (this.bDirty)
    {
      this.bDirty = false;
      this.gameLogicUi.HideAllUi();
    }

    switch (this.gameState)
    {
      case GameState.Welcome:
        this.gameLogicUi.ShowWelcome();
        break;

      case GameState.Playing:
        this.gameLogicUi.ShowPlaying(targetsKilled, targetsAmount, currentSessionTime);
        break;

      case GameState.Success:
        this.gameLogicUi.ShowSuccess();
        break;

      case GameState.Paused:
        this.gameLogicUi.ShowPaused();
        break;

      default:
        break;
    }

    this.lastState = this.gameState;
  }

  public void KillHuman(GameObject humanGO, Vector3 hitPosition, Vector3 hitNormal)
  {
    // Blood is spawned before the checks, so hits on objects without Health, or on bodies already
    // dead, still splash.
    GameObject blood = Instantiate(this.bloodPrefab, hitPosition, Quaternion.LookRotation(hitNormal));
    Destroy(blood, 0.6f);


    Health h = humanGO.GetComponent<Health>();
    if (h == null)
    {
      return;
    }
    if (!h.isAlive)
    {
      return;
    }

    bool bIsTarget = false;
    if (humanGO.layer == LayerMask.NameToLayer("Targets"))
    {
      bIsTarget = true;
    }

    // Freezes physics and animation control so the ragdoll enabled below takes over the body.
    h.isAlive = false;
    h.health = 0;
    humanGO.GetComponent<Rigidbody>().isKinematic = true;
    humanGO.transform.GetComponent<Collider>().isTrigger = true;
    humanGO.transform.GetComponent<Animator>().enabled = false;

    if (humanGO.GetComponent<AICharacterControl>())
    {
      Destroy(humanGO.GetComponent<AICharacterControl>());
    }
    if (humanGO.GetComponent<UnityEngine.AI.NavMeshAgent>())
    {
      Destroy(humanGO.GetComponent<UnityEngine.AI.NavMeshAgent>());
    }
    if (humanGO.GetComponent<ThirdPersonCharacter>())
    {
      humanGO.GetComponent<ThirdPersonCharacter>().enabled = false;
    }

    Util.SetRagdollActive(humanGO.gameObject, true);


    // The int overload of Random.Range excludes its upper bound, so any clip index from 0 to
    // Length-1 can be picked.
    humanGO.GetComponent<AudioSource>().clip = deathSoundClips[UnityEngine.Random.Range(0, deathSoundClips.Length)];
    humanGO.GetComponent<AudioSource>().Play();
    Destroy(humanGO.gameObject, 10.0f);

    if (bIsTarget)
    {
      targetsAlive--;
      targetsKilled++;
      Config.UpdatePlayerPref(Config.PPKey_KilledTargets, 1);

      this.gameLogicUi.ShowIngameMessage("Killed Mobster!");
      RateGame.Show();

      if (targetsAlive == 0)
      {
        Util.ExecuteDelayed(this, () => GameSuccess(), 3.0f);
      }
    }
    else
    {
      civiliansKilled++;
      Config.UpdatePlayerPref(Config.PPKey_KilledCivilians, 1);
    }
  }

  public void HitDestructible(GameObject objectHit, Rigidbody rigidBody, Vector3 point, Vector3 impulse)
  {
    string tag = objectHit.tag;

    // Counts only objects whose tag contains Destructible and that are hit by a body moving faster
    // than 1.5 units per second.
    if (tag.Contains("Destructible"))
    {
      if (rigidBody.velocity.magnitude > 1.5f)
      {
        Rigidbody rb = objectHit.GetComponent<Rigidbody>();      
        // Only a kinematic object gets the impulse, so it is pushed once, when it is first knocked
        // loose.
        if( rb.isKinematic )
        {
          rb.isKinematic = false;

          rb.AddForceAtPosition(impulse, point);
        }

        Health h = objectHit.GetComponent<Health>();
        if (h == null)
        {
          return;
        }
        // Marking Health dead means each object adds to the hit counters only once.
        if (!h.isAlive)
        {
          return;
        }

        h.isAlive = false;
        h.health = 0;

        // Tags containing StreetLight feed the traffic light counter; other destructibles change
        // no counter.
        if (tag.Contains("StreetLight"))
        {
          trafficLightsHit++;
          Config.UpdatePlayerPref(Config.PPKey_HitTrafficLights, 1);
        }
        else if (tag.Contains("TrashCan"))
        {
          trashCansHit++;
          Config.UpdatePlayerPref(Config.PPKey_HitTrashCans, 1);
        }
      }
    }
  }

  public void ToWelcome()
  {
    Cursor.lockState = CursorLockMode.None;
  }

  public void ToPaused()
  {
    Cursor.lockState = CursorLockMode.None;
    this.gameState = GameState.Paused;
    Time.timeScale = 0f;
  }

  /// <summary>
  /// Resets the session timer; unlike ToGame, it leaves Time.timeScale unchanged.
  /// </summary>
  public void StartGame()
  {
    Cursor.lockState = CursorLockMode.Locked;
    this.gameState = GameState.Playing;
    this.gameLogicUi.StartGame();

    startGameTime = Time.time;
    currentSessionTime = 0f;
  }
  public void ToGame()
  {
    Cursor.lockState = CursorLockMode.Locked;
    this.gameState = GameState.Playing;
    Time.timeScale = 1f;
  }

  public void ToMainMenu()
  {
    Cursor.lockState = CursorLockMode.None;
    Time.timeScale = 1f;

    PlayerPrefs.Save();
    SceneManager.LoadScene("Init");
  }

  public void GameSuccess()
  {
    Cursor.lockState = CursorLockMode.None;
    this.gameState = GameState.Success;

    this.gameLogicUi.ShowGameSuccess(currentSessionTime, targetsKilled, civiliansKilled, trafficLightsHit, trashCansHit);

    PlayerPrefs.Save();
  }

}
