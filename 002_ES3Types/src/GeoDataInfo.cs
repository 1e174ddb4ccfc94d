/*
 * Result of a geolocation lookup read from JSON; IsSuccess holds only when status exactly equals
 * "success", and ToString writes the fields back to JSON.
 */
using System;
using UnityEngine;

[Serializable]
public class GeoDataInfo
{
    public const string SuccessResult = "success";

    public string status;

    public string country;

    public bool IsSuccess
    {
        get
        {
            return this.status == GeoDataInfo.SuccessResult;
        }
    }

    public override string ToString()
    {
        return JsonUtility.ToJson(this);
    }
}
