/*
 * Recycles parts like the second level does, but with a fixed difficulty and no speed or
 * achievement logic. Thirty parts are pre-spawned 5.8 units apart, and one is moved from top to
 * bottom each time the pelvis falls past the next threshold. Reaching 70 recycled parts stores the
 * isMode2 flag that unlocks the second mode.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelGenerator : MonoBehaviour
{
  public GameObject partPrefabDif0;
  public GameObject[] partsPrefabsDif1;
  public GameObject pelvis;
  public Transform startSpawnPosition;
  public int blockDifficulty = 3;
  private int currentPartNum;
  private float partDistance = 5.8f;
  private int prespawnCount = 30;
  private int blocksToIncreaseSpeed = 30;
  private Queue<GameObject> queue = new Queue<GameObject>();
  private GameObject currentPart;
  private GameObject previousPart;
  private GameObject nextPart;
  private int is50MetersAch;
  private int is100MetersAch;
  private int is150MetersAch;
  private int is200MetersAch;
  private float prevTotalDistance;

  public int CurrentPartNum => this.currentPartNum;

  private void Start()
  {
    // Resets the global time scale to 1, since Time.timeScale persists across scene loads.
    Time.timeScale = 1f;
    this.is50MetersAch = PlayerPrefs.GetInt("is50MetersAch", 0);
    this.is100MetersAch = PlayerPrefs.GetInt("is100MetersAch", 0);
    this.is150MetersAch = PlayerPrefs.GetInt("is150MetersAch", 0);
    this.is200MetersAch = PlayerPrefs.GetInt("is200MetersAch", 0);
    for (int index = 0; index < this.prespawnCount; ++index)
    {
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
    // The oldest queued part is the highest one, so removing it and adding one at the bottom keeps
    // 30 parts in order.
    if (this.pelvis.transform.position.y < (this.currentPartNum + 2) * -this.partDistance)
    {
      TrashMan.despawn(this.queue.Dequeue());
      ++this.currentPartNum;
      if (Random.Range(0, this.blockDifficulty) != 0)
        this.currentPart = TrashMan.spawn(this.partPrefabDif0, this.startSpawnPosition.position - new Vector3(0.0f, this.partDistance * (this.currentPartNum + this.prespawnCount - 1), 0.0f), Quaternion.identity);
      else
        this.currentPart = TrashMan.spawn(this.partsPrefabsDif1[Random.Range(0, this.partsPrefabsDif1.Length)], this.startSpawnPosition.position - new Vector3(0.0f, this.partDistance * (this.currentPartNum + this.prespawnCount - 1), 0.0f), Quaternion.identity);
      // This is written on every recycle from part 70 onward; LevelManager reads the key in Awake
      // to enable the mode 2 button.
      if (this.currentPartNum >= 70)
      {
        PlayerPrefs.SetInt("isMode2", 1);
        PlayerPrefs.Save();
      }
      this.queue.Enqueue(this.currentPart);
    }
  }
}
