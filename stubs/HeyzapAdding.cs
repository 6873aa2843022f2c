// Stand-in for the ad component that UIController adds on Pause: ads are not rebuilt here, so it
// is an empty MonoBehaviour that shows no ad.
using UnityEngine;

public class HeyzapAdding : MonoBehaviour
{
}
