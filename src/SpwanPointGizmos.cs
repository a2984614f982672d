/*
 * Draws editor markers for spawn points in the Scene view. Each active child of a Mine child gets
 * a red marker, each active child of an Enemy child gets a blue one, and their active children get
 * smaller yellow markers. A marker is a wire sphere with an arrow along the transform's forward
 * direction, so it shows both position and facing. Only these two levels are drawn; deeper
 * descendants are ignored, and a missing Mine or Enemy child just skips that side.
 */
using UnityEngine;

public class SpwanPointGizmos : MonoBehaviour
{
    void OnDrawGizmos()
    {
        if (enabled)
        {
            Transform minetf = this.transform.Find("Mine");
            if (minetf != null)
            {
                foreach (Transform heroTf in minetf)
                {
                    if (!heroTf.gameObject.activeInHierarchy)
                        continue;
                    Vector3 pos = heroTf.position;
                    // The color is set again for each hero because the inner loop leaves
                    // Gizmos.color yellow.
                    Gizmos.color = Color.red;
                    Gizmos.DrawWireSphere(pos, 0.2f);
                    // For a hero at the origin facing +Z, the shaft runs from (0, 0, 0.2) to (0,
                    // 0, 0.5) and the two head lines go back to (0.1, 0, 0.4) and (-0.1, 0, 0.4).
                    // Rotating the head offsets by heroTf.rotation keeps the arrowhead aligned
                    // with the facing.
                    Gizmos.DrawLine(pos + heroTf.forward * 0.2f, pos + heroTf.forward * 0.5f);
                    Gizmos.DrawLine(pos + heroTf.forward * 0.5f, pos + heroTf.forward * 0.5f + heroTf.rotation * new Vector3(0.1f, 0, -0.1f));
                    Gizmos.DrawLine(pos + heroTf.forward * 0.5f, pos + heroTf.forward * 0.5f + heroTf.rotation * new Vector3(-0.1f, 0, -0.1f));
                    foreach (Transform subTf in heroTf)
                    {
                        if (!subTf.gameObject.activeInHierarchy)
                            continue;
                        pos = subTf.position;
                        Gizmos.color = Color.yellow;
                        Gizmos.DrawWireSphere(pos, 0.1f);
                        // Sub-point arrows are shorter, with the shaft running from 0.2 to 0.3
                        // along forward and the same 0.1-sized head.
                        Gizmos.DrawLine(pos + subTf.forward * 0.2f, pos + subTf.forward * 0.3f);
                        Gizmos.DrawLine(pos + subTf.forward * 0.3f, pos + subTf.forward * 0.3f + subTf.rotation * new Vector3(0.1f, 0, -0.1f));
                        Gizmos.DrawLine(pos + subTf.forward * 0.3f, pos + subTf.forward * 0.3f + subTf.rotation * new Vector3(-0.1f, 0, -0.1f));
                    }
                }
            }
            Transform enemytf = this.transform.Find("Enemy");
            if (enemytf != null)
            {
                foreach (Transform heroTf in enemytf)
                {
                    if (!heroTf.gameObject.activeInHierarchy)
                        continue;
                    Vector3 pos = heroTf.position;
                    // Enemy markers match the Mine ones except that the hero spheres and arrows
                    // are blue.
                    Gizmos.color = Color.blue;
                    Gizmos.DrawWireSphere(pos, 0.2f);
                    Gizmos.DrawLine(pos + heroTf.forward * 0.2f, pos + heroTf.forward * 0.5f);
                    Gizmos.DrawLine(pos + heroTf.forward * 0.5f, pos + heroTf.forward * 0.5f + heroTf.rotation * new Vector3(0.1f, 0, -0.1f));
                    Gizmos.DrawLine(pos + heroTf.forward * 0.5f, pos + heroTf.forward * 0.5f + heroTf.rotation * new Vector3(-0.1f, 0, -0.1f));
                    foreach (Transform subTf in heroTf)
                    {
                        if (!subTf.gameObject.activeInHierarchy)
                            continue;
                        pos = subTf.position;
                        Gizmos.color = Color.yellow;
                        Gizmos.DrawWireSphere(pos, 0.1f);
                        Gizmos.DrawLine(pos + subTf.forward * 0.2f, pos + subTf.forward * 0.3f);
                        Gizmos.DrawLine(pos + subTf.forward * 0.3f, pos + subTf.forward * 0.3f + subTf.rotation * new Vector3(0.1f, 0, -0.1f));
                        Gizmos.DrawLine(pos + subTf.forward * 0.3f, pos + subTf.forward * 0.3f + subTf.rotation * new Vector3(-0.1f, 0, -0.1f));
                    }
                }
            }
        }
    }
}
