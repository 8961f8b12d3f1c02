/*
 * Keeps its GameObject alive across scene loads, from Awake onward.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    private void Awake()
    {
		DontDestroyOnLoad(gameObject);
    }
}
