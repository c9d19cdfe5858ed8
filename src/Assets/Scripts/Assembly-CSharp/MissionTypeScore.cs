/*
 * Serializable pairing of a mission difficulty with an integer point count.
 */
using System;

[Serializable]
public class MissionTypeScore
{
    public MissionDifficulty difficulty;
    public int points;
}
