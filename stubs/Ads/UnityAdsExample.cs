// Stand-in for the Unity Ads sample component that GameManager keeps a reference to: it does nothing.
using UnityEngine;

public class UnityAdsExample : MonoBehaviour
{
}
