/*
 * Level definition that LevelSpawner loads from Resources prefabs: spawn points, enemies, timer,
 * reward, finish point and intro lines.
 */
using UnityEngine;

public class LevelDetails : MonoBehaviour
{
	public Transform player;
	public GangstersData[] gangsters;
	public EnemyData[] enemies;
	public float timer;
	public int reward;
	public Transform  finish;
	public Transform[] cameraPositions;
	public bool isEscapelevel;
	public string[] mainString;
}
