// Stand-ins for two outside parts: the ad service's AdsManager (always there; an interstitial only
// prints that it would show) and the controller library's CharacterController2D (its trigger entry
// points raise its events).
using System;
using UnityEngine;

public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();

    public void ShowInterestial() { Engine.Say("[ad] interstitial would show"); }
}

public class CharacterController2D : MonoBehaviour
{
    public event Action<Collider2D> onTriggerEnterEvent, onTriggerStayEvent, onTriggerExitEvent;

    public void OnTriggerEnter2D(Collider2D col) { if (onTriggerEnterEvent != null) onTriggerEnterEvent(col); }
    public void OnTriggerStay2D(Collider2D col) { if (onTriggerStayEvent != null) onTriggerStayEvent(col); }
    public void OnTriggerExit2D(Collider2D col) { if (onTriggerExitEvent != null) onTriggerExitEvent(col); }
}
