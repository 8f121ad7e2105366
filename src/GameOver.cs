/*
 * Component that only holds a public GamePlayController reference named GameC.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    public GamePlayController GameC;
}
