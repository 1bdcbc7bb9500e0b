/*
 * Builds a mirrored copy of a Unity UI mesh. ApplyMirror appends an unchanged copy of each vertex
 * in [start, end) and turns the original slot into that vertex's reflection below the lowest y, so
 * the unchanged copies sit later in the list than the reflection. The reflected y is minY − (y −
 * minY) × scale. The tint Lerp(top, bottom, t) and the skew both use t = (y − minY) / distY.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    [AddComponentMenu("UI/Gamestrap UI/Mirror")]
    public class MirrorEffect : GamestrapEffect
    {
        public float scale = 1.0f;
        public Vector2 offset = Vector2.zero;
        public Color top = Color.white;
        public Color bottom = Color.white;
        public float skew;

        public override void ModifyVerticesWrapper(List<UIVertex> vertexList)
        {
            if (!IsActive())
            {
                return;
            }

            ApplyMirror(vertexList, 0, vertexList.Count);
        }

        public void ApplyMirror(List<UIVertex> verts, int start, int end)
        {
            int mirrorCapacity = verts.Count * 2;
            // Reserving room for the doubled list up front avoids repeated reallocation as copies
            // are appended.
            if (verts.Capacity < mirrorCapacity) verts.Capacity = mirrorCapacity;
            // minY and maxY are taken over the whole list, not just the start to end range.
            float minY = verts.Min(t => t.position.y);
            float maxY = verts.Max(t => t.position.y);
            float distY = maxY - minY;

            for (int i = start; i < end; ++i)
            {
                UIVertex vt = verts[i];
                verts.Add(vt);
                vt.color = vt.color * Color.Lerp(top, bottom, (vt.position.y - minY) / distY);

                Vector3 position = vt.position;
                float normalizedPosY = (vt.position.y - minY) / distY;
                
                // With minY 0, maxY 100 and scale 1, a vertex at y 100 lands at y −100 with t 1,
                // so it gets the full skew and is multiplied by bottom; a vertex at y 0 stays put
                // and is multiplied by top.
                position.y = minY - (position.y - minY) * scale;
                position.x = Mathf.Lerp(position.x, position.x + skew, normalizedPosY);
                position.x += offset.x;
                // offset.y moves z, not y.
                position.z += offset.y;

                vt.position = position;

                verts[i] = vt;
            }
        }
    }
}
