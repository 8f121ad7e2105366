/*
 * Empty GameControllerSingleton type deriving from Singleton with itself as argument.
 */
using UnityEngine;

public class GameControllerSingleton : Singleton<GameControllerSingleton> {
}
