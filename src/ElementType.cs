/*
 * Serializable enum that classifies element kinds with fixed integer values.
 */
using System;

[Serializable]
public enum ElementType
{
    SingleLaneObstacle = 0,
    MultiLaneObstacle = 1,
    /// <summary>
    /// No member uses value 2, so casting 2 yields an unnamed value.
    /// </summary>
    Currency = 3,
    Powerup = 4,
    Null = 5,
    Destroyable = 6
}
