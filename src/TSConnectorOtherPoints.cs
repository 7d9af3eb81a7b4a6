/*
 * Lane, connector and point indices, each -1 until set, written to XML as a1 to a3.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;

[System.Serializable]
public class TSConnectorOtherPoints
{
	[XmlElement("a1")]
	public int lane = -1;
	[XmlElement("a2")]
	public int connector = -1;
	[XmlElement("a3")]
	public int pointIndex = -1;
}
