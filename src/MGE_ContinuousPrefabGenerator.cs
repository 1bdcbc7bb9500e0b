/*
 * Spawns randomly chosen prefabs from createThese at fixed intervals. Each copy starts at the
 * generator's pose, is then shifted and rotated by random amounts within the per-axis ranges, and
 * is parented under the generator if asked. Spawning stops for good after stopAfter seconds when
 * that value is positive. In the editor, gizmos draw the spawn volume.
 */
using UnityEngine;

public class MGE_ContinuousPrefabGenerator : MonoBehaviour
{
    public GameObject[] createThese;
    public float createTimeIntervals;
    private float time;
    private float totalTime;
    public float stopAfter = -1;
    private bool stop;
    private GameObject justCreated;
    public bool parentUnderCreator;
    public float x_rnd;
    public float y_rnd;
    public float z_rnd;
    public float x_rot_rnd;
    public float y_rot_rnd;
    public float z_rot_rnd;
    private void Start()
    {
    }

    private void Update()
    {
        time += Time.deltaTime;
        totalTime += Time.deltaTime;
        // A stopAfter of zero or less, such as the default -1, never stops spawning, and once stop
        // is set it stays set.
        if (totalTime > stopAfter && stopAfter > 0)
        {
            stop = true;
        }
        if ((time > createTimeIntervals) && !stop)
        {
            CreatePrefab();
            // Subtracting the interval keeps the leftover time, but at most one prefab is spawned
            // per frame.
            time -= createTimeIntervals;
        }
    }

    private void CreatePrefab()
    {
        justCreated = (GameObject)Instantiate(createThese[Random.Range(0, createThese.Length)], transform.position, transform.rotation);
        // Transform.Translate defaults to self space, so the random offset follows the new
        // object's own axes.
        justCreated.transform.Translate(new Vector3(Random.Range(-x_rnd, x_rnd), Random.Range(-y_rnd, y_rnd), Random.Range(-z_rnd, z_rnd)));
        justCreated.transform.Rotate(new Vector3(Random.Range(-x_rot_rnd, x_rot_rnd), Random.Range(-y_rot_rnd, y_rot_rnd), Random.Range(-z_rot_rnd, z_rot_rnd)));
        if (parentUnderCreator)
        {
            justCreated.transform.parent = transform;
        }
    }

    private void OnDrawGizmos()
    {
        Gizmos.matrix = transform.localToWorldMatrix;
        // Each box side is twice the random range plus 0.1, so a range of zero still draws a small
        // cube.
        float _xnd = 0.1f + (x_rnd * 2);
        float _ynd = 0.1f + (y_rnd * 2);
        float _znd = 0.1f + (z_rnd * 2);
        Gizmos.DrawWireCube(Vector3.zero, new Vector3(_xnd, _ynd, _znd));
        float _yndoff = 0.25f + (y_rnd);
        Gizmos.DrawWireCube(new Vector3(0, _yndoff, 0), new Vector3(0.1f, 0.5f, 0.1f));
    }
}
