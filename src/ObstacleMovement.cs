/*
 * Each frame moves the first two obstacles along x in opposite directions by a sine of elapsed
 * time, so they swing as a mirrored pair.
 */
using UnityEngine;
using System.Collections.Generic;
using Models;

public class ObstacleMovement : MonoBehaviour 
{
    /// <summary>
    /// Update reads entries 0 and 1, so the list needs at least two.
    /// </summary>
    public List<GameObject> obstacles = new List<GameObject>();

    void Update () 
    {
        obstacles[0].transform.position = obstacles[0].transform.position + 0.005f * Mathf.Sin(Time.time) * Vector3.right;
        obstacles[1].transform.position = obstacles[1].transform.position - 0.005f * Mathf.Sin(Time.time) * Vector3.right;
	}
}
