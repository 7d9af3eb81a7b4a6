/*
 * Serializable data classes for a JSON document whose "slots" and "containers" lists share the
 * same per-entry JsonSlotData fields.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class JsonSlotData
{
    public string slotid;
    public long updatetime;
    public bool active;
    public string adurl;
    public string imgurl;

}
[Serializable]
public class JsonFileData
{
    public List<JsonSlotData> slots;
    public List<JsonSlotData> containers;
}
