using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Gamestrap
{
    /// <summary>
    /// Base of the Gamestrap mesh effects: hands the graphic's vertices, as a triangle list, to
    /// ModifyVerticesWrapper.
    /// </summary>
    public abstract class GamestrapEffect : BaseMeshEffect
    {
        public abstract void ModifyVerticesWrapper(List<UIVertex> vertexList);

        public override void ModifyMesh(VertexHelper vh)
        {
            List<UIVertex> vertexList = new List<UIVertex>();
            vh.GetUIVertexStream(vertexList);
            ModifyVerticesWrapper(vertexList);
            vh.Clear();
            vh.AddUIVertexTriangleStream(vertexList);
        }
    }
}
