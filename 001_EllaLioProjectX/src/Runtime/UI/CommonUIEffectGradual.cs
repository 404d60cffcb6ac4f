/*
 * Draws a multi-stop colour gradient as UI mesh geometry. A caller passes position/colour pairs to
 * SetUIGradualColorList, which clamps each position into 0..1, sorts the pairs and marks the
 * vertices dirty. The UI system then calls OnPopulateMesh, which rebuilds the mesh from the stored
 * list. Adjacent pairs become quads whose vertex colours the GPU interpolates, along the width or
 * the height depending on m_drawingDirection.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


namespace EllaLio.ProjectX.Runtime.UI
{
    public class CommonUIEffectGradual : Graphic
    {
        public enum DrawingDirection { Horizontal = 0, Vertical = 1 }

        [System.Serializable]
        public class ColorInfoForTest
        {
            public float m_colorStartPos;
            public Color m_color;
        }


        [Header("绘制方向，手动指定")]
        public DrawingDirection m_drawingDirection;

        public ColorInfoForTest[] m_colorInfoForTestList;


        /// <summary>
        /// Colour stops keyed by a normalized position. The list starts empty, so nothing is drawn
        /// until SetUIGradualColorList supplies stops.
        /// </summary>
        private List<KeyValuePair<float, Color>> m_drawingColorInfoList = new List<KeyValuePair<float, Color>>();

        //排序List<KeyValuePair>
        private static System.Comparison<KeyValuePair<float, Color>> s_colorPosComparison = delegate(KeyValuePair<float, Color> elem1, KeyValuePair<float, Color> elem2)
          {
              if (object.ReferenceEquals(elem1, elem2))
              {
                  return 0;
              }
              // Orders the stops by ascending position. List.Sort is not stable, so stops with
              // equal positions may end up in either order.
              return elem1.Key.CompareTo(elem2.Key);

          };

        /// <summary>
        /// The caller's list object is stored as it is, so the clamping and sorting below also
        /// change the list the caller still holds.
        /// </summary>
        [ExecuteInEditMode]
        public void SetUIGradualColorList(List<KeyValuePair<float, Color>> colorList)
        {
            m_drawingColorInfoList = colorList;

            //Ensure that all colour blocks will not exceed the range
            for (int i = 0; i < m_drawingColorInfoList.Count; i++)
            {
                KeyValuePair<float, Color> item = m_drawingColorInfoList[i];

                float colorStartPos = item.Key;
                // Out-of-range positions are clamped to the nearest bound, e.g. -0.2 becomes 0 and
                // 1.5 becomes 1.
                if (colorStartPos < 0.0f || colorStartPos > 1.0f)
                {
                    colorStartPos = Mathf.Max(item.Key, 0);
                    colorStartPos = Mathf.Min(colorStartPos, 1);
                }

                Color color = item.Value;
                m_drawingColorInfoList[i] = new KeyValuePair<float, Color>(colorStartPos, color);
            }

            // Sorting is needed because the mesh builder pairs each stop with the next one;
            // unsorted input would produce overlapping or reversed bands.
            m_drawingColorInfoList.Sort(s_colorPosComparison);

            // Tells the Graphic that its geometry changed, so OnPopulateMesh runs again on the
            // next rebuild.
            SetVerticesDirty();
        }

        protected override void OnPopulateMesh(VertexHelper vh)
        {
            // Clearing first stops quads from earlier rebuilds from piling up in the helper.
            vh.Clear();
            DrawGradualColorToUI(vh);
        }

        private void DrawGradualColorToUI(VertexHelper vh)
        {
            if (m_drawingColorInfoList.Count == 0)
            {
                return;
            }

            Rect rectTransformRect = GetPixelAdjustedRect();

            // A single stop fills the whole rect with one solid colour.
            if (m_drawingColorInfoList.Count == 1)
            {
                Vector2 leftBottomPoint = new Vector2(rectTransformRect.xMin, rectTransformRect.yMin);
                Vector2 leftTopPoint = new Vector2(rectTransformRect.xMin, rectTransformRect.yMax);
                Vector2 rightTopPoint = new Vector2(rectTransformRect.xMax, rectTransformRect.yMax);
                Vector2 rightBottomPoint = new Vector2(rectTransformRect.xMax, rectTransformRect.yMin);
                vh.AddUIVertexQuad(new UIVertex[] {
                                                    GetUIVertex(leftBottomPoint, m_drawingColorInfoList[0].Value),
                                                    GetUIVertex(leftTopPoint, m_drawingColorInfoList[0].Value),
                                                    GetUIVertex(rightTopPoint, m_drawingColorInfoList[0].Value),
                                                    GetUIVertex(rightBottomPoint, m_drawingColorInfoList[0].Value)
                                                    });
            }
            else
            {
                Vector2[] points = new Vector2[4];
                // Each pair of neighbouring stops makes one quad, so n stops give n−1 quads. Space
                // before the first stop or after the last one is not covered, e.g. stops at 0.2
                // and 0.8 leave 0–0.2 and 0.8–1 empty.
                for (int i = 0; i < m_drawingColorInfoList.Count - 1; i++)
                {
                    float firstColorStartPos = m_drawingColorInfoList[i].Key;
                    Color firstColorValue = m_drawingColorInfoList[i].Value;

                    float secondColorStartPos = m_drawingColorInfoList[i + 1].Key;
                    Color secondColorValue = m_drawingColorInfoList[i + 1].Value;
                    if (m_drawingDirection == DrawingDirection.Horizontal)
                    {
                        // Positions scale the rect width from its left edge. For example, with
                        // width 200, xMin -100 and stops 0.25 and 0.5, the band runs from x -50 to
                        // x 0.
                        float firstPosWidth = rectTransformRect.width * firstColorStartPos;
                        float nextPosWidth = rectTransformRect.width * secondColorStartPos;
                        points[0] = new Vector2(rectTransformRect.xMin + firstPosWidth, rectTransformRect.yMin);
                        points[1] = new Vector2(rectTransformRect.xMin + firstPosWidth, rectTransformRect.yMax);
                        points[2] = new Vector2(rectTransformRect.xMin + nextPosWidth, rectTransformRect.yMax);
                        points[3] = new Vector2(rectTransformRect.xMin + nextPosWidth, rectTransformRect.yMin);
                        vh.AddUIVertexQuad(new UIVertex[] {
                                                                GetUIVertex(points[0], firstColorValue),
                                                                GetUIVertex(points[1], firstColorValue),
                                                                GetUIVertex(points[2], secondColorValue),
                                                                GetUIVertex(points[3], secondColorValue) });
                    }
                    else
                    {
                        // Vertical positions are measured downward from the top edge, so position
                        // 0 is yMax. For example, with height 100, yMax 50 and stops 0 and 0.5,
                        // the band runs from y 50 down to y 0.
                        float firstPosHeight = rectTransformRect.height * firstColorStartPos;
                        float nextPosHeight = rectTransformRect.height * secondColorStartPos;
                        points[0] = new Vector2(rectTransformRect.xMin, rectTransformRect.yMax - nextPosHeight);
                        points[1] = new Vector2(rectTransformRect.xMin, rectTransformRect.yMax - firstPosHeight);
                        points[2] = new Vector2(rectTransformRect.xMax, rectTransformRect.yMax - firstPosHeight);
                        points[3] = new Vector2(rectTransformRect.xMax, rectTransformRect.yMax - nextPosHeight);
                        // The vertex order stays bottom-left, top-left, top-right, bottom-right,
                        // so the upper pair takes the first colour and the lower pair takes the
                        // second.
                        vh.AddUIVertexQuad(new UIVertex[] {
                                                                GetUIVertex(points[0], secondColorValue),
                                                                GetUIVertex(points[1], firstColorValue),
                                                                GetUIVertex(points[2], firstColorValue),
                                                                GetUIVertex(points[3], secondColorValue) });
                    }
                }
            }
        }

        /// <summary>
        /// Sets only position and colour; all other vertex fields, such as UVs, keep their default
        /// values.
        /// </summary>
        private UIVertex GetUIVertex(Vector2 point, Color color)
        {
            UIVertex vertex = new UIVertex();
            vertex.position = point;
            vertex.color = color;
            return vertex;
        }
    }
}
