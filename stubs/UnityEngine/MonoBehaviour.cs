// Stand-in for the Unity engine (not the real product): the part of the player loop that the game calls.
namespace UnityEngine
{
    public class MonoBehaviour
    {
    }
}
