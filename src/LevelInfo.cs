using UnityEngine;

/// <summary>
/// The vehicles a level can force, in the order of GameController.vehicleArray.
/// </summary>
public enum VEHICLES_ENUM {
	VEHICLE_0,
	VEHICLE_1,
	VEHICLE_2
}

/// <summary>
/// One level of GameController.levelInfo, set in the inspector.
/// </summary>
[System.Serializable]
public class LevelInfo {
	public bool isDifferentVehiclesInLevels;
	public VEHICLES_ENUM currentLevelPlayerVehicle;
	public Transform vehiclePosition;
	public float levelTime;
	public GameObject parentLevelObject;
	public GameObject[] objectsToEnable;
	public GameObject[] objectsToDisable;
}
