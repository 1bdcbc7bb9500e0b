/*
 * Tints each vertex between centerColor and white by its distance from the center divided by
 * radius, clamped to 0..1. Vertices at or beyond radius are multiplied by white and stay
 * unchanged. centerPosition.x offsets x and centerPosition.y offsets z, while vertex y is used as
 * is.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    [AddComponentMenu("UI/Gamestrap UI/Directional Gradient")]
    public class RadialGradientEffect : GamestrapEffect
    {
        public Vector2 centerPosition;
        public float radius;
        public Color centerColor = Color.white;

        public void OnDrawGizmos()
        {
            Gizmos.DrawSphere(new Vector3(transform.position.x + centerPosition.x, transform.position.y,
                transform.position.z + centerPosition.y), 2.0f);
        }

        public override void ModifyVerticesWrapper(List<UIVertex> vertexList)
        {
            // Meshes with fewer than four vertices are left alone.
            if (!IsActive() || vertexList.Count < 4)
            {
                return;
            }

            // A zero radius is replaced by 1 in the field itself, which avoids dividing by zero.
            if (radius == 0.0f)
            {
                radius = 1.0f;
            }

            for (int i = 0; i < vertexList.Count; ++i)
            {
                UIVertex vt = vertexList[i];

                // For example, with radius 10 and center (0, 0), a vertex at (3, 4, 0) is 5 away,
                // so t is 0.5 and it is multiplied by the midpoint color.
                vt.color *= Color.Lerp(centerColor, Color.white,
                    Mathf.Clamp01(new Vector3(vt.position.x - centerPosition.x, vt.position.y,
                                      vt.position.z - centerPosition.y).magnitude / radius));

                vertexList[i] = vt;
            }
        }
    }
}
