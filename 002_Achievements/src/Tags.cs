/*
 * Holds string constants for GameObject tags, with Player as the only one.
 */
using UnityEngine;

public class Tags
{
	public const string Player = "Player";
}
