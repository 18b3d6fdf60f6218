/*
 * Builds an endless downward track of pooled parts and recycles them as the tracked pelvis falls.
 * Start lays 30 parts 5.8 units apart below the start point. Each Update checks the pelvis height;
 * once it drops far enough, the oldest part is despawned, the index advances and a new part is
 * spawned at the bottom. The index also drives one-time achievements, a harder part mix and speed
 * steps on the attached ZombieController.
 */
using System.Collections.Generic;
using UnityEngine;
using Jumper;

public class Level2Generator : MonoBehaviour
{
  public GameObject partPrefabDif0;
  public GameObject[] partsPrefabsDif1;
  public GameObject pelvis;
  public Transform startSpawnPosition;
  /// <summary>
  /// Random.Range(0, 3) gives 0, 1 or 2, and only 0 picks a hard part, so the default yields about
  /// one hard part in three.
  /// </summary>
  public int blockDifficulty = 3;
  private int currentPartNum;
  private float partDistance = 5.8f;
  private int prespawnCount = 30;
  private int blocksToIncreaseSpeed = 30;
  private Queue<GameObject> queue = new Queue<GameObject>();
  private GameObject currentPart;
  private GameObject previousPart;
  private GameObject nextPart;
  private int is100MetersAch;
  private int is150MetersAch;
  private float prevTotalDistance;

  public int CurrentPartNum => this.currentPartNum;

  private void Start()
  {
    this.is100MetersAch = PlayerPrefs.GetInt("is100MetersAch", 0);
    this.is150MetersAch = PlayerPrefs.GetInt("is150MetersAch", 0);
    for (int index = 0; index < this.prespawnCount; ++index)
    {
      // The first five parts are always the easy prefab, giving a safe opening stretch.
      if (index < 5)
        this.currentPart = TrashMan.spawn(this.partPrefabDif0, this.startSpawnPosition.position - new Vector3(0.0f, this.partDistance * index, 0.0f), Quaternion.identity);
      else if (Random.Range(0, this.blockDifficulty) != 0)
        this.currentPart = TrashMan.spawn(this.partPrefabDif0, this.startSpawnPosition.position - new Vector3(0.0f, this.partDistance * index, 0.0f), Quaternion.identity);
      else
        this.currentPart = TrashMan.spawn(this.partsPrefabsDif1[Random.Range(0, this.partsPrefabsDif1.Length)], this.startSpawnPosition.position - new Vector3(0.0f, this.partDistance * index, 0.0f), Quaternion.identity);
      this.queue.Enqueue(this.currentPart);
    }
  }

  private void Update()
  {
    // Thresholds are absolute world heights: with currentPartNum 0 the pelvis must drop below
    // -11.6 before the first recycle.
    if (this.pelvis.transform.position.y < (this.currentPartNum + 2) * -this.partDistance)
    {
      TrashMan.despawn(this.queue.Dequeue());
      ++this.currentPartNum;
      // The flags cached from PlayerPrefs make each unlock happen once per device, not once per
      // run.
      if (this.currentPartNum > 100 && this.is100MetersAch == 0)
      {
        PlayerPrefs.SetInt("is100MetersAch", 1);
        PlayerPrefs.Save();
        this.is100MetersAch = 1;
        GameObject.FindGameObjectWithTag("PanelManager").GetComponent<CustomPanelManager>().UnlockAchievement(GPGSIDs.achievement_100_meters_dash);
        GameObject.FindGameObjectWithTag("PanelManager").GetComponent<CustomPanelManager>().ShowAchievementsUI();
      }
      if (this.currentPartNum > 150 && this.is150MetersAch == 0)
      {
        PlayerPrefs.SetInt("is150MetersAch", 1);
        PlayerPrefs.Save();
        this.is150MetersAch = 1;
        GameObject.FindGameObjectWithTag("PanelManager").GetComponent<CustomPanelManager>().UnlockAchievement("ACHIEVEMENT_ID_150_METERS");
        GameObject.FindGameObjectWithTag("PanelManager").GetComponent<CustomPanelManager>().ShowAchievementsUI();
      }
      // Index currentPartNum + 29 lands directly after the lowest existing part; after the first
      // recycle that is index 30, 174 units below the start.
      if (Random.Range(0, this.blockDifficulty) != 0)
        this.currentPart = TrashMan.spawn(this.partPrefabDif0, this.startSpawnPosition.position - new Vector3(0.0f, this.partDistance * (this.currentPartNum + this.prespawnCount - 1), 0.0f), Quaternion.identity);
      else
        this.currentPart = TrashMan.spawn(this.partsPrefabsDif1[Random.Range(0, this.partsPrefabsDif1.Length)], this.startSpawnPosition.position - new Vector3(0.0f, this.partDistance * (this.currentPartNum + this.prespawnCount - 1), 0.0f), Quaternion.identity);
      // This runs after the roll, so it only affects later spawns; with 1 the roll always returns
      // 0, making every later part a hard one.
      if (this.currentPartNum < 100)
        this.blockDifficulty = 1;
      else if (this.currentPartNum < 200)
        this.blockDifficulty = 0;
      this.queue.Enqueue(this.currentPart);
    }
    // Checked every frame, and doubling the threshold makes each speed step fire once: at the
    // first recycle (31 > 30), then at 31 parts, then at 91.
    if (this.currentPartNum + this.prespawnCount > this.blocksToIncreaseSpeed)
    {
      this.blocksToIncreaseSpeed *= 2;
      this.GetComponent<ZombieController>().IncreaseSpeed(1f);
    }
    Debug.Log(this.currentPartNum);
  }
}
