/*
 * Emits the tuner-ready event, with itself as dispatcher, when OnRatioStationMoveComplete runs.
 */
using UnityEngine;

public class DialObject : MonoBehaviour
{
    public void OnRatioStationMoveComplete()
    {
        Events.OnTunerReady.Emit(this);
    }
}
