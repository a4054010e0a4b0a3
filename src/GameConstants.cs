/*
 * Holds three static session values that start as environment 1 and two false flags.
 */
using UnityEngine;

public static class GameConstants {
	
	public static int enviormentNo = 1;
	public static bool animalPicked = false;
	public static bool soomlaInit = false;

}
