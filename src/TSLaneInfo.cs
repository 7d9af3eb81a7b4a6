/*
 * Serializable lane record for a traffic network: centre points, width, speed limit, end
 * connectors, point and connector arrays, neighbour links and occupancy figures. The XML uses
 * short element names, so renaming a tag stops existing files from loading into that field.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using UnityEngine;

[Serializable]
public class TSLaneInfo
{
	[XmlArray("a16")]
	[XmlArrayItem("a17")]
	public List<Vector3> middlePoints = new List<Vector3>();

	[XmlElement("a18")]
	public float laneWidth = 2.5f;

	[XmlElement("a19", typeof(int))]
	public TSLaneInfo.VehicleType vehicleType = (TSLaneInfo.VehicleType)(-1);

	[XmlElement("a20")]
	public float maxSpeed = 50f;

	[XmlElement("a14")]
	public Vector3 conectorA;

	[XmlElement("a15")]
	public Vector3 conectorB;

	[XmlArray("a21")]
	[XmlArrayItem("a22")]
	[SerializeField]
	public TSPoints[] points;

	[XmlArray("a23")]
	[XmlArrayItem("a24")]
	[SerializeField]
	public TSLaneConnector[] connectors;

	[XmlElement("a25")]
	public int laneLinkRight = -1;

	[XmlElement("a26")]
	public int laneLinkLeft = -1;

	[XmlElement("a27")]
	public float trafficDensity = 1f;

	[XmlElement("a28")]
	public float totalOcupation;

	[XmlElement("a28a")]
	public float maxTotalOcupation = 75f;

	[XmlElement("a29")]
	public float totalDistance;

	/// <summary>
	/// Left out of XML.
	/// </summary>
	[XmlIgnore]
	public TSTrafficLight trafficLight;

	public enum VehicleType
	{
		Taxi,
		Bus,
		Light,
		Medium,
		Heavy,
		Train,
		Heavy_Machinery,
		Pedestrians
	}
}
