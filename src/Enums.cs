/*
 * Game-wide enumerations for a two-level difficulty and for day or night.
 */
using UnityEngine;

public enum Difficulty
{
    easy,
    hard,
}

public enum DayTime
{
    day,
    night
}
