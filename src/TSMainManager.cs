/*
 * Scene component that holds the traffic lane array and its settings: menu selections, line width,
 * sampling resolutions, curve speed multipliers, default vehicle type and named presets. Unity
 * adds a TSTrafficLightCheck alongside it.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[RequireComponent(typeof(TSTrafficLightCheck))]
public class TSMainManager : MonoBehaviour
{
	[Serializable]
	public class VehicleTypePresets
	{
		public TSLaneInfo.VehicleType vehicleType;

		public string name;
	}

	/// <summary>
	/// Lanes are written to XML as a Lanes list of Lane items.
	/// </summary>
	[SerializeField]
	[XmlArray("Lanes")]
	[XmlArrayItem("Lane")]
	public TSLaneInfo[] lanes;

	public int menuSelection;

	public int laneMenuSelection;

	public int connectionsMenuSelection;

	public int settingsMenuSelection;

	public bool junctionsProcessed;

	public float visualLinesWidth = 5f;

	public float resolution = 4f;

	public float resolutionConnectors = 2.3f;

	public float laneCurveSpeedMultiplier = 0.7f;

	public float connectorsCurveSpeedMultiplier = 0.7f;

	/// <summary>
	/// -1 matches no VehicleType member, as in TSLaneInfo.
	/// </summary>
	public TSLaneInfo.VehicleType defaultVehicleType = (TSLaneInfo.VehicleType)(-1);

	[SerializeField]
	public List<TSMainManager.VehicleTypePresets> vehicleTypePresets = new List<TSMainManager.VehicleTypePresets>();

	public float scaleFactor = 1f;
}
