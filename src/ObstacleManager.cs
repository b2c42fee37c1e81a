using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Holds the obstacles taken out of play in endless mode; the list exists while a manager does.
/// </summary>
public class ObstacleManager : MonoBehaviour
{
	public static List<Obstacle> obstaclesInSceneList;

	void Awake()
	{
		obstaclesInSceneList = new List<Obstacle>();
	}
}
