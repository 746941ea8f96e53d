/*
 * Holds the tag strings that code compares against GameObject tags, as SkillEffect01 does with
 * Enemy.
 */
using UnityEngine;

public class Tags
{
	public static string Hero = "Hero";
	public static string Enemy = "Enemy";
	public static string Ground = "Ground";
	public static string Boss = "Boss";
}
