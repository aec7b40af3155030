/*
 * Moves the target back to the teleport point whenever CheckAndTeleport is called while the target
 * is at least distanceZone away from that point. The selected-object gizmo draws a sphere of that
 * radius.
 */
using UnityEngine;

public class NotInZoneTeleportScript : MonoBehaviour
{
    public float distanceZone = 1;
    public GameObject teleportPosition;
    public GameObject target;
    public void CheckAndTeleport()
    {
        if(IsInZone())
            return;

        target.transform.position = teleportPosition.transform.position;
    }

    bool IsInZone(){
        // The comparison is strict: with distanceZone 1, a target exactly 1 unit away counts as
        // outside and is teleported.
        if(Vector3.Distance(target.transform.position, teleportPosition.transform.position) < distanceZone)
            return true;
        return false;
    }

    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.yellow;
        // The sphere is drawn around this object's own position, while IsInZone measures from
        // teleportPosition.
        Gizmos.DrawWireSphere(transform.position, distanceZone);
    }
}
