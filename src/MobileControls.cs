/*
 * Declares two serializable enums whose members carry explicit integer values, starting from one
 * and two rather than zero.
 */
using UnityEngine;

[System.Serializable]
public enum DofQualitySetting
{
    OnlyBackground = 1,
    BackgroundAndForeground = 2,
}

[System.Serializable]
public enum DofResolution
{
    High = 2,
    Medium = 3,
    Low = 4,
}
