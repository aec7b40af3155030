/*
 * Contract for a tween that can be sequenced, timed and cancelled.
 */
using UnityEngine;
using UnityEngine.Events;

namespace ElRaccoone.Tweens.Core {
    public interface ITween
    {
        void SetSequenceDelay (float delay);
        float GetTotalDuration (bool includeDelay = false);
        void Cancel ();
    }
}
