/// <summary>
/// How Tips animates a floating text: A pops, a rises and fades, B jumps, N stays still.
/// </summary>
public enum TweenType { A, a, B, N }
