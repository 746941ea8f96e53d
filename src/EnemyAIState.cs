/// <summary>
/// Six AI states; by declaration order Idle is 0 and Damage is 5.
/// </summary>
public enum EnemyAIState
{
    Idle,
    Walk,
    Atk,
    Stop,
    Die,
    Damage
}
