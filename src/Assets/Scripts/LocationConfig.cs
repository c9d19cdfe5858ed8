/*
 * Serializable location entry: its next location, appearing level and portal sprite.
 */
using System;
using UnityEngine;

[Serializable]
public class LocationConfig
{
    public LocationType Location;
    public LocationType NextLocation;
    public int LevelToAppear;
    public Sprite PortalPicture;
}
