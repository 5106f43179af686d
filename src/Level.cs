using UnityEngine;

/// <summary>
/// One mission's scene data: the player's start point, the object it shows and its objectives.
/// </summary>
[System.Serializable]
public class Level
{
    public Transform Player_Postion;
    public GameObject Level_Object;
    public bool Objective_Completed;
    public int No_of_Enemies;
}
