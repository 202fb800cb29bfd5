using UnityEngine;

/**
 * Defines the type of achievement.
 */

public enum GPAchievementType
{
    /**
     * Standard achievement type.
     */
    TYPE_STANDARD,

    /**
     * Incremental achievement type.
     */
    TYPE_INCREMENTAL,
}
