using UnityEngine;

/// <summary>
/// Several sit on the object named "SpawnManager"; LazyFloodFill calls each once the world is built.
/// </summary>
public class SpawnManager : MonoBehaviour
{
    [SerializeField] private GameObject prefab;
    [SerializeField] private int amount;
    [SerializeField] private int range;

    public void SpawnObjects()
    {
        for (int i = 0; i < amount; i++)
        {
            // Integer Range excludes its max, so each coordinate is a whole number from 0 to range - 1.
            Vector3 pos = new Vector3(Random.Range(0, range), Random.Range(0, range), 0);
            Instantiate(prefab, pos, Quaternion.identity);
        }
    }
}
