using UnityEngine;

/// <summary>
/// Marks an area button of the ranking list (tag "RankingButton"): Scene_Title opens that area's
/// ranking instead of starting it, and AreaButton shows no complete mark on it.
/// </summary>
[RequireComponent(typeof(AreaButton))]
public class RankingButton : MonoBehaviour
{
}
