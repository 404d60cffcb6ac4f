using UnityEngine;
using UnityEngine.UI;

namespace EllaLio.ProjectX.Runtime.UI
{
    /// <summary>
    /// A filled radar (spider) chart drawn as a UI graphic: one axis a value, the first axis
    /// pointing up and the others following clockwise at equal angles. A value of 1 reaches the
    /// edge of the rect (the smaller of half its width and half its height), 0 the centre.
    /// </summary>
    public class UIRadarChart : MaskableGraphic
    {
        public float[] values = new float[0];

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
            if (values == null || values.Length < 3)
            {
                return;
            }
            Rect rect = rectTransform == null ? new Rect(0f, 0f, 0f, 0f) : rectTransform.rect;
            Vector2 center = rect.center;
            float radius = Mathf.Min(rect.width, rect.height) * 0.5f;

            UIVertex vertex = UIVertex.simpleVert;
            vertex.color = color;
            vertex.position = new Vector3(center.x, center.y, 0f);
            vh.AddVert(vertex);

            int count = values.Length;
            for (int i = 0; i < count; i++)
            {
                float angle = Mathf.PI * 0.5f - 2f * Mathf.PI * i / count;
                float length = radius * Mathf.Clamp01(values[i]);
                vertex.position = new Vector3(center.x + Mathf.Cos(angle) * length, center.y + Mathf.Sin(angle) * length, 0f);
                vh.AddVert(vertex);
            }
            for (int i = 0; i < count; i++)
            {
                vh.AddTriangle(0, i + 1, (i + 1) % count + 1);
            }
        }
    }
}
