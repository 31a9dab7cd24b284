/*
 * Serializable inspector data for one wave: a text label and up to five enemy prefabs, each paired
 * with a spawn count.
 */
using UnityEngine;

[System.Serializable]
public class Wave
{
	public string text;

	public GameObject prefabEnemy1;
	public int numEnemy1;

	public GameObject prefabEnemy2;
	public int numEnemy2;

	public GameObject prefabEnemy3;
	public int numEnemy3;

	public GameObject prefabEnemy4;
	public int numEnemy4;

	public GameObject prefabEnemy5;
	public int numEnemy5;

}
