/*
 * Holds one serializable point of a 2D line: its position, width, color, direction and tangent.
 */
using UnityEngine;

namespace Line2D
{
    [System.Serializable]
    public partial class Line2DPoint
    {
        public float width  = 1f;
        public Vector3 dir { get; set; }
        public Vector3 tangent { get; set; }
        public Color32 color = Color.white;

        /// <summary>
        /// The parameterless constructor replaces the white default of the color field with grey.
        /// </summary>
        public Line2DPoint()
        {
            pos = Vector3.zero;
            width = 1f;
            color = Color.grey;
        }

        public Line2DPoint(Vector3 _pos, float _width, Color _color)
        {
            pos = _pos;
            width = _width;
            color = _color;
        }
    }
}
